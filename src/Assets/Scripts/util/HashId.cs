/*
 * Caches Animator names as static int IDs, hashing each string once with Animator.StringToHash so
 * that animator calls can pass an int instead of a string. The IDs are computed when the class is
 * first used. Each ID matches only the exact string it was hashed from, case included, so
 * hideTrigger is tied to the spelling HIde and any other casing gives a different ID. The array
 * fields hold seven hashes in order: index 0 of openLocker is LockerOpen1 and index 6 is
 * LockerOpen7, so a caller with a 1-based number must subtract one.
 */
using UnityEngine;

/// <summary>
/// Has no instance members; every field is public and static, read as HashId plus the field name.
/// None is readonly, so an assignment anywhere would change the ID that every caller sees.
/// </summary>
public class HashId
{
	//animation parameters

	//velocityX
	public static int velocityXFloat = Animator.StringToHash ("velocityX");

	//velocityZ
	public static int velocityZFloat = Animator.StringToHash ("velocityZ");

	//joystickTargetX
	public static int joystickTargetXFloat = Animator.StringToHash ("joystickTargetX");

	//joystickTargetY
	public static int joystickTargetYFloat = Animator.StringToHash ("joystickTargetY");

	//dribbleHeight
	public static int dribbleHeight = Animator.StringToHash ("dribbleHeight");

	//dribbleHand
	public static int dribbleHand = Animator.StringToHash ("dribbleHand");

	//distanceFromHoop
	public static int distanceFromHoop = Animator.StringToHash ("distanceFromHoop");

	//autoRunBool
	public static int autoRunBool = Animator.StringToHash ("autoRunBool");

	//random0to99
	public static int randomNumber = Animator.StringToHash ("random0to99");

	//playerNumber
	public static int playerNumber = Animator.StringToHash ("playerNumber");

	//shootButtonDown
	public static int shootTrigger = Animator.StringToHash ("shootButtonDown");

	//celebration
	public static int celebrationTrigger = Animator.StringToHash ("celebration");

	/// <summary>
	/// Hashes celebrationTutorial, a separate string from celebration above, so the two IDs differ
	/// and must exist as separate names in the controller.
	/// </summary>
	public static int celebrationTutorialTrigger = Animator.StringToHash ("celebrationTutorial");
	//disappointment
	public static int disappointmentTrigger = Animator.StringToHash ("disappointment");

	//backtoUI
	public static int backToUITrigger = Animator.StringToHash ("backtoUI");

	//startGame
	public static int startGameTrigger = Animator.StringToHash ("startGame");

	/// <summary>
	/// ID for versusMode, which has no descriptive comment of its own; it is hashed from that exact
	/// string like the rest.
	/// </summary>
	public static int versusModeTrigger = Animator.StringToHash ("versusMode");

	//inUI
	public static int inUiBool = Animator.StringToHash ("inUI");

	//rimImpact
	public static int rimImpactTrigger = Animator.StringToHash ("rimImpact");

	/// <summary>
	/// ID for the name impulse. The Float suffix follows the velocity and joystick fields, but only
	/// the string decides which animator entry it matches.
	/// </summary>
	public static int impulseFloat = Animator.StringToHash ("impulse");

	//allDown
	public static int resetFloorBonus = Animator.StringToHash ("allDown");

	/// <summary>
	/// The floorBonus fields hash the bare digit strings 1 to 5, so the animator must use those
	/// single-character names. The field number equals the digit it hashes, so floorBonus1 is the
	/// hash of 1.
	/// </summary>
	public static int floorBonus1 = Animator.StringToHash ("1");

	/// <summary>
	/// Hash of the digit string 2; any code that picks one of these fields by number has to map 2
	/// to this field by hand, since they are not in an array.
	/// </summary>
	public static int floorBonus2 = Animator.StringToHash ("2");

	/// <summary>
	/// Hash of the digit string 3, following the same one-to-one field-to-digit pattern.
	/// </summary>
	public static int floorBonus3 = Animator.StringToHash ("3");

	/// <summary>
	/// Hash of the digit string 4.
	/// </summary>
	public static int floorBonus4 = Animator.StringToHash ("4");

	/// <summary>
	/// floorBonus5 is the last of the digit names; no field here hashes 0 or 6, so a sixth bonus
	/// would need a new field and a matching controller name.
	/// </summary>
	public static int floorBonus5 = Animator.StringToHash ("5");

	//AllLockerClosed
	public static int lockerAllClosed = Animator.StringToHash ("AllLockerClosed");
	//LockerOpen1
	//LockerOpen2
	//LockerOpen3
	//LockerOpen4
	//LockerOpen5
	//LockerOpen6
	//LockerOpen7
	public static int[] openLocker = {Animator.StringToHash("LockerOpen1"),
									Animator.StringToHash("LockerOpen2"),
									Animator.StringToHash("LockerOpen3"),
									Animator.StringToHash("LockerOpen4"),
									Animator.StringToHash("LockerOpen5"),
									Animator.StringToHash("LockerOpen6"),
									Animator.StringToHash("LockerOpen7")};

	//OpenEarlyLabel1
	//OpenEarlyLabel2
	//OpenEarlyLabel3
	//OpenEarlyLabel4
	//OpenEarlyLabel5
	//OpenEarlyLabel6
	//OpenEarlyLabel7
	public static int[] openEarlyLabel = {Animator.StringToHash("OpenEarlyLabel1"),
		Animator.StringToHash("OpenEarlyLabel2"),
		Animator.StringToHash("OpenEarlyLabel3"),
		Animator.StringToHash("OpenEarlyLabel4"),
		Animator.StringToHash("OpenEarlyLabel5"),
		Animator.StringToHash("OpenEarlyLabel6"),
		Animator.StringToHash("OpenEarlyLabel7")};
	//OpenLabel1
	//OpenLabel2
	//OpenLabel3
	//OpenLabel4
	//OpenLabel5
	//OpenLabel6
	//OpenLabel7
	public static int[] openLabel = {Animator.StringToHash("OpenLabel1"),
		Animator.StringToHash("OpenLabel2"),
		Animator.StringToHash("OpenLabel3"),
		Animator.StringToHash("OpenLabel4"),
		Animator.StringToHash("OpenLabel5"),
		Animator.StringToHash("OpenLabel6"),
		Animator.StringToHash("OpenLabel7")};

	//Stash
	public static int stashTrigger = Animator.StringToHash("Stash");

	//Home
	public static int homeTrigger = Animator.StringToHash("Home");

	//Shop
	public static int shopTrigger = Animator.StringToHash("Shop");

	//HIde
	public static int hideTrigger = Animator.StringToHash("HIde");

	//Stash_Bool
	public static int stashBool = Animator.StringToHash("Stash_Bool");
	//Home_Bool
	public static int homeBool = Animator.StringToHash("Home_Bool");
	//Shop_Bool
	public static int shopBool = Animator.StringToHash("Shop_Bool");

	//StashJersey
	public static int jerseyTrigger = Animator.StringToHash("StashJersey");

	//StashBall
	public static int ballTrigger = Animator.StringToHash("StashBall");

	//StashShort
	public static int shortTrigger = Animator.StringToHash("StashShort");

	//StashShoe
	public static int shoeTrigger = Animator.StringToHash("StashShoe");

	//StashBagOpen
	public static int stashBagOpenTrigger = Animator.StringToHash("StashBagOpen");

	//StashBagOpen2
	public static int stashCloseBallsTrigger = Animator.StringToHash("StashBagOpen2");

	//On
	public static int shotBonusOnTrigger = Animator.StringToHash("On");

	//Earned
	public static int shotBonusEarnedTrigger = Animator.StringToHash("Earned");

	//TimeOut
	public static int shotBonusOffTrigger = Animator.StringToHash("TimeOut");

	//play
	public static int playCountDownTrigger = Animator.StringToHash("play");

	//BagInLocker
	public static int bagInLockerTrigger = Animator.StringToHash("BagInLocker");

	//BagOutOfLocker
	public static int bagOutOfLockerTrigger = Animator.StringToHash("BagOutOfLocker");
	//BagDone
	public static int bagDoneTrigger = Animator.StringToHash("BagDone");

	//ShoesUp
	public static int shoesUpTrigger = Animator.StringToHash("ShoesUp");
	//ShoesSpin
	public static int shoesSpinTrigger = Animator.StringToHash("ShoesSpin");
	//ShoesBack
	public static int shoesBackTrigger = Animator.StringToHash("ShoesBack");

	//JerseyUp
	public static int jerseyUpTrigger = Animator.StringToHash("JerseyUp");
	//JerseySpin
	public static int jerseySpinTrigger = Animator.StringToHash("JerseySpin");
	//JerseyBack
	public static int jerseyBackTrigger = Animator.StringToHash("JerseyBack");

	//ShortsUp
	public static int shortsUpTrigger = Animator.StringToHash("ShortsUp");
	//ShortsSpin
	public static int shortsSpinTrigger = Animator.StringToHash("ShortsSpin");
	//ShortsBack
	public static int shortsBackTrigger = Animator.StringToHash("ShortsBack");

	//BallUpgrade1
	public static int ballUpgrage1Trigger = Animator.StringToHash("BallUpgrade1");
	//BallUpgrade2
	public static int ballUpgrage2Trigger = Animator.StringToHash("BallUpgrade2");
	//BallUpgrade3
	public static int ballUpgrage3Trigger = Animator.StringToHash("BallUpgrade3");
	//BallUpgrade4
	public static int ballUpgrage4Trigger = Animator.StringToHash("BallUpgrade4");
	//BallUpgrade5
	public static int ballUpgrage5Trigger = Animator.StringToHash("BallUpgrade5");

	//Exit
	public static int cardExit = Animator.StringToHash ("Exit");
}
