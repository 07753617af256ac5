/*
 * Sets a bonus sprite and its label, with the label text prefixed by a plus sign.
 */
using UnityEngine;

public class ScattarExtra_pre : MonoBehaviour
{
	public UILabel ExtraLab;
	public UISprite ExtraSprite;
	
	public void InitScatarExtra(string SpriteName, string LabName)
	{
		ExtraSprite.spriteName = SpriteName;
		ExtraLab.text = "+" + LabName;
	}
}
