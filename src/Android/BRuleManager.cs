/*
 * A MonoBehaviour base whose virtual hooks cover challenge start, shot detection, shot balls,
 * out-of-bounds, timers, timer display, game end and player readiness, all with empty bodies, so a
 * subclass overrides only the events it handles.
 */
using UnityEngine;
using com.quavovel.bball.api;
using com.quavovel.bball.util;

public class BRuleManager : MonoBehaviour {

	virtual public void startChallenge()
	{
	}

	virtual public void onShootDetectionStart() 
	{
	}

	virtual public void onShootDetectionFinish(float force, float angle) 
	{
	}

	virtual public void onShootDetectionFinish(ShootInfo shootInfo) 
	{
	}
	
	virtual public void onShootBall(GameObject shotBall, float normalizedShotForce, float normalizedShotAngle, MP_PlayerID mpPlayerId) 
	{
	}

	virtual public void onOutOfBounds() 
	{
	
	}
	
	virtual public void onListeningShoot(ShootInfo shootInfo) 
	{
	
	}

	virtual public void onTimerFinished()
	{
		
	}

	virtual public void onGameFinish()
	{
				
	}
	
	virtual public void updateTimerDisplay(string time)
	{
		
	}
	
	virtual public void onPlayersReady()
	{
		
	}
}
