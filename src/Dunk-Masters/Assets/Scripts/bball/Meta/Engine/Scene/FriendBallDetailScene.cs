/*
 * Gives BallDetailManager a cached handle to the BallDetailZone that RequireComponent keeps on the
 * same GameObject.
 */
using UnityEngine;
using com.quavovel.bball.bagment.zone;
using com.quavovel.bball.zone;
using com.quavovel.bball.ball.proxy;

namespace com.quavovel.bball.manager
{
    [RequireComponent (typeof(BallDetailZone))]
    public class BallDetailManager : BManager
    {
        private BallDetailZone _mZone;
        public BallDetailZone mZone {
            get {
                // Unity's overloaded bool check also treats a destroyed zone as missing, so the
                // zone is looked up again.
                if (!_mZone){
                    _mZone = GetComponent<BallDetailZone>();
                }
                return _mZone;
            }
       }

        public void setData (ui.BallInfo[] info)
        {
        }
    }
}
