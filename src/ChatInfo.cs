/*
 * Holds one chat message string and is not marked Serializable.
 */
using UnityEngine;

public class ChatInfo {
    public string message;
}
