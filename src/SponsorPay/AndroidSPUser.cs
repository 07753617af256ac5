/*
 * Implements the SPUser native hooks on Android by forwarding put and get calls to one Java
 * wrapper object, which is created on first use and then reused.
 */
using System;
using UnityEngine;


namespace SponsorPay
{
	public class AndroidSPUser : SPUser 
	{
		AndroidJavaObject spUser;
		
		AndroidJavaObject SPUserObject
		{
			get
			{
				if(spUser == null)
				{
					spUser = new AndroidJavaObject("com.sponsorpay.unity.SPUserWrapper");
				}
				return spUser;
			}
		}
		
		protected override void NativePut(string json)
		{
			SPUserObject.Call("put", json);
		}
		
		protected override String GetJsonMessage(string key)
		{
			return SPUserObject.Call<String>("get", key);
		}

	}
}
