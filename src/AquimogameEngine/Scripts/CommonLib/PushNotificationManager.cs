/*
 * Records push-notification consent, where -1 means never asked, which is kept apart from rejected
 * (0).
 */
using UnityEngine;
 
namespace com.quavovel.util {
    internal enum PushNotificationStatus
    {
        NeverAsked = -1,
        Rejected = 0,
        Accepted = 1
    }
}
