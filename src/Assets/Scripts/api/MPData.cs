using UnityEngine;
using System;
using System.Collections.Generic;

namespace com.quavovel.bball.api {
/// <summary>
/// The match the hub put together (HUBCircleClosed): match id, circle id, play server and the human players in it.
/// </summary>
[Serializable]
public class MPData {
    public string M_ID = string.Empty;
    public string CID = string.Empty;
    public string DN = string.Empty;
    public List<HumanData> Human = new List<HumanData>();

    [Serializable]
    public class HumanData {
        public string UID;
        public int ER;
    }

    public void reset() {
        M_ID = string.Empty;
        CID = string.Empty;
        DN = string.Empty;
        Human.Clear();
    }
}

/* Join : enters the circle CID on the play server */
[Serializable]
public class JoinRequestInfo {
    public string CID;
    public string emailID;
    public string nickName;

    public JoinRequestInfo(string cid, string emailID, string nickName) {
        CID = cid;
        this.emailID = emailID;
        this.nickName = nickName;
    }
}

/* Shoot / ListenShoot : a shot as it is played on both devices */
[Serializable]
public class ShootInfo {
    public Vector3 startPosition;
    public Vector3 targetPosition;
    public float timeToTarget;

    public ShootInfo() {
    }

    public ShootInfo(Vector3 targetPosition, float timeToTarget) {
        this.targetPosition = targetPosition;
        this.timeToTarget = timeToTarget;
    }
}
}
