/*
 * Limits an NGUI input field to ASCII letters, digits and hyphens. The validator registered in
 * Start returns the typed character to accept it, or '\0' to reject it.
 */
using UnityEngine;

public class PromoInput : UIInput
{
	private void Start()
	{
		onValidate += new UIInput.OnValidate(this.ValidateChar);
	}
	private char ValidateChar(string currentText, int characterPosition, char typedChar)
	{
		if (typedChar >= 'A' && typedChar <= 'Z')
		{
			return typedChar;
		}
		if (typedChar >= 'a' && typedChar <= 'z')
		{
			return typedChar;
		}
		if (typedChar >= '0' && typedChar <= '9')
		{
			return typedChar;
		}
		if (typedChar == '-')
		{
			return typedChar;
		}
		return '\0';
	}
}
