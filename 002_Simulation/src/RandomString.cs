/*
 * On Start, sets the attached UILabel's text to an entry picked at random from randomStrings. If
 * there is no label or the array is empty, nothing changes.
 */
using System;
using UnityEngine;

public class RandomString : MonoBehaviour
{
	public string[] randomStrings;

	private UILabel label;
	private void Start()
	{
        int num = UnityEngine.Random.Range(0, this.randomStrings.Length); this.label = base.GetComponent<UILabel>(); if (this.label != null && this.randomStrings.Length > 0) { this.label.text = this.randomStrings[num]; }
	} 

}
