/*
 * Plays one of five floor bonus animations on the FloorBonusZone attached to the same GameObject,
 * chosen by a zero-based index. The zone is looked up on first use and then cached.
 */
using UnityEngine;

public class FloorBonusManager : MonoBehaviour {

    private FloorBonusZone _mZone;
    public FloorBonusZone mZone 
    {
        get 
        {
            if(_mZone == null)
            {
                _mZone = GetComponent<FloorBonusZone>();
            }
            return _mZone;
        }
    }

    public void turnOnFloorBonus(int floorBonusNumber)
    {
        // Index 0 fires floorBonus1, and so on up to index 4, which fires floorBonus5; any other
        // value, such as 5 or -1, sets no trigger.
        switch(floorBonusNumber)
        { 
            case 0:
                mZone.floorBonusAnimator.SetTrigger(HashId.floorBonus1);
                break;
            case 1:
                mZone.floorBonusAnimator.SetTrigger(HashId.floorBonus2);
                break;
            case 2:
                mZone.floorBonusAnimator.SetTrigger(HashId.floorBonus3);
                break;
            case 3:
                mZone.floorBonusAnimator.SetTrigger(HashId.floorBonus4);
                break;
            case 4:
                mZone.floorBonusAnimator.SetTrigger(HashId.floorBonus5);
                break;
            default:
                break;
        }
    }
}
