/*
 * Shows the linked sprite only while the button is held down, and hides it again on release.
 */
using UnityEngine;

public class Btn_HoveImg : MonoBehaviour {

	public UISprite obj_img;

	void OnPress(bool isPressed)
	{
		bool ConIsEnable=false;	

		if (isPressed == true)
		{
			ConIsEnable = true;		
		}
		if (obj_img != null)
		{
			if (obj_img.enabled!= ConIsEnable)
			{
				obj_img.enabled = ConIsEnable;
			}
		}

	}

}
