/*
 * NGUI input that accepts only ASCII letters, digits, underscore, dot and hyphen.
 */
using System.Runtime.InteropServices;
using System.Security;
using UnityEngine;

public class LoginInput : UIInput
{
	private void Start()
	{
		this.onValidate += new UIInput.OnValidate(this.Validate);
	}

	/// <summary>
	/// Returns the character to insert, or '\0' to reject it. For example, 'a' is kept, while '@'
	/// or 'é' returns '\0' and nothing is added.
	/// </summary>
	private char Validate(string text, int charIndex, char addedChar)
	{
		if (addedChar >= 'A' && addedChar <= 'Z')
		{
			return addedChar;
		}
		if (addedChar >= 'a' && addedChar <= 'z')
		{
			return addedChar;
		}
		if (addedChar >= '0' && addedChar <= '9')
		{
			return addedChar;
		}
		if (addedChar == '_')
		{
			return addedChar;
		}
		if (addedChar == '.')
		{
			return addedChar;
		}
		if (addedChar == '-')
		{
			return addedChar;
		}
		return '\0';
	}
}
