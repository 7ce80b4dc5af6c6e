/*
 * Holds inspector-assigned labels for showing a new garage's price.
 */
using UnityEngine;

public sealed class NewGarageButton : MonoBehaviour 
{
	public UILabel[] newGaragePriceLabel;	

}
