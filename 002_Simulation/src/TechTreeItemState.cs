/*
 * Fills a tech tree entry's sprite and labels from its assigned TechTreeCubeButton each time it is
 * enabled.
 */
using UnityEngine;

public class TechTreeItemState : MonoBehaviour 
{
	public UILabel nameLabel;
	public UISprite cubeSprite;
	public UILabel buttonLabel;
	public UILabel premiumCountdown;
	public UILabel techPointsTierView;

	/// <summary>
	/// Shared by all instances, this holds the first tier label's authored text as the prefix.
	/// </summary>
	static string TechPointsTierViewString;

	TechTreeCubeButton _techTreeItem;

	public TechTreeCubeButton techTreeItem
	{
		get { return _techTreeItem; }
		set { _techTreeItem = value; }
	}
	
	void Awake()
	{
		// Capturing it only once stops the prefix from growing, because OnEnable appends the tier
		// to this label.
		if(techPointsTierView != null && TechPointsTierViewString == null)
		{
			TechPointsTierViewString = techPointsTierView.text;
		}
	}
	
	void OnEnable()
	{
		// techTreeItem must be assigned before enabling.
		cubeSprite.spriteName = techTreeItem.cubeSpriteName;
		nameLabel.text = techTreeItem.cubeName;
		if(buttonLabel != null)
			buttonLabel.text = techTreeItem.buttonLabelText;

		if(techPointsTierView != null)
			techPointsTierView.text = TechPointsTierViewString + techTreeItem.techPointsTier;
	}
}
