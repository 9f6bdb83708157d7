/*
 * Every member has an empty body, so this singleton satisfies the IGameStatus callbacks and a
 * StartEngine hook without reacting to game start, end or quit.
 */
using UnityEngine;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using com.quavovel.util;
using com.quavovel.bball.manager;

public class CheatButtons : Singleton<CheatButtons>, IGameStatus {

	public void StartEngine()
	{
	}

	#region IGameStatus implementation

	public void OnGameStart ()
	{


	}

	public void OnGameEnd ()
	{

	}

	public void OnGameQuit ()
	{

	}

	#endregion


}
