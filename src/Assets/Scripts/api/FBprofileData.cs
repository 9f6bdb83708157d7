/*
 * Holds a social-login profile that saveFBprofileData fills from JSON. That call overwrites only
 * the serialized fields present in the text and leaves the rest unchanged. firstname never returns
 * null. Pro_Pic_URL depends on a login type that changeLoginType_ForLocalUse must load from
 * PlayerPrefs first.
 */
using UnityEngine;
using System;

using com.quavovel.bball.util;

namespace com.quavovel.bball.api {
	[Serializable]
	public class FBprofileData {
		[SerializeField] private string email,name,first_name,last_name,id,pro_pic_URL;
        private string loginType_ForLocalUse;
        public Texture profile_pic,cover_pic; //did not save this locally, because of memory constraints
		public string access_token;
		public string[] granted_permissions,declined_permissions;
		public string expiration_timestamp,last_refresh;
		public string EmailID{
			get{return email;}
		}
		public string fullname{
			get{return name;}
		}
		public string firstname{
			get{if(first_name == null) 
					return string.Empty;
				return first_name;
				}
		}
		public string lastname{
			get{return last_name;}
		}
		public string ID{
			get{return id;}
		}
		public string Pro_Pic_URL{
			get{
				// For a guest login a single space is both stored and returned. Otherwise an empty
				// or null URL also yields a single space, so callers never receive null.
				if(loginType_ForLocalUse == LoginType.Guest.ToString())
					pro_pic_URL=" ";				
				if(!string.IsNullOrEmpty(pro_pic_URL))
					return pro_pic_URL;
				return " ";
				}
			set{pro_pic_URL=value;}
		}


        public void changeLoginType_ForLocalUse()
        {
            loginType_ForLocalUse = PlayerPrefs.GetString("Login_Type");
        }

		public void saveFBprofileData(string json) { 
			JsonUtility.FromJsonOverwrite (json, this);
		}
	}
}
