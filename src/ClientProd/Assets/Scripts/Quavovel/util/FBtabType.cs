/*
 * FB panel tabs: friends, inbox, gifts and invite.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum FBtabType
	{
		FRIENDS, INBOX, GIFTS ,INVITE
	}
}
