using System.Collections;

using UnityEngine;

using com.quavovel.util;
using com.quavovel.bball.listener;
using com.quavovel.bball.util;

namespace com.quavovel.bball.manager {
	/*
	 The game clock of a match or a 3 point contest: counts down, shows the time to the
	 IGamePlayTimerController listeners and, once the shots in the air have landed, ends the game.
	 */
	public class TimerController : Singleton<TimerController>, IGameStatus {
		// Seconds the clock waits at zero for shots that are still in the air.
		private const float LAST_SHOT_WAIT_TIME = 5f;
		// The last seconds are shown as low time.
		private const float LOW_TIME_ALERT = 10f;

		public bool timerIsRunning = false;
		// The rival of the current match is a bot.
		public bool isBOT = false;

		private float remainingTime = 0f;
		private int timerRunId = 0;
		private int shownSeconds = -1;

		public void setTimer(float time) {
			remainingTime = time;
			shownSeconds = -1;
			showTime();
		}

		public void setAndStartTimer(float time) {
			Singleton<AllListeners>.Instance.Add<IGameStatus>(Singleton<AllListeners>.Instance.gameStatusListeners, this);
			Singleton<GameEndWaitTimeManager>.Instance.setGameEndStatusForPlayer(PlayerType.USER, true);
			Singleton<GameEndWaitTimeManager>.Instance.setGameEndStatusForPlayer(PlayerType.RIVAL, true);

			setTimer(time);
			timerIsRunning = true;
			timerRunId++;
			StartCoroutine(runTimer(timerRunId));
		}

		public float getRemainingTime() {
			return remainingTime;
		}

		// The seconds the app spent in the background count as played.
		public void deductAppBackgroundTime(float seconds) {
			remainingTime = Mathf.Max(0f, remainingTime - seconds);
			showTime();
		}

		public void onQuitGamePracticeGame() {
			stopTimer();
		}

		IEnumerator runTimer(int runId) {
			while(remainingTime > 0f) {
				yield return null;
				if(runId != timerRunId || !timerIsRunning) {
					yield break;
				}
				remainingTime = Mathf.Max(0f, remainingTime - Time.deltaTime);
				showTime();
			}
			timerIsRunning = false;

			float waitEndTime = Time.time + LAST_SHOT_WAIT_TIME;
			while(!lastShotsLanded() && Time.time < waitEndTime) {
				yield return null;
				if(runId != timerRunId) {
					yield break;
				}
			}
			if(runId != timerRunId) {
				yield break;
			}

			foreach(IGamePlayTimerController listener in Singleton<AllListeners>.Instance.gamePlayTimerListeners.ToArray()) {
				listener.OnTimerFinished();
			}
			Singleton<ScoreManager>.Instance.onGamePlayTimeOver();
		}

		private bool lastShotsLanded() {
			GameEndWaitTimeManager gameEndWaitTimeManager = Singleton<GameEndWaitTimeManager>.Instance;
			return gameEndWaitTimeManager.shouldGameEndNowFromUser && gameEndWaitTimeManager.shouldGameEndNowFromRival;
		}

		private void showTime() {
			int seconds = Mathf.CeilToInt(remainingTime);
			if(seconds == shownSeconds) {
				return;
			}
			shownSeconds = seconds;
			string timeToDisplay = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
			bool lowTimeAlert = remainingTime <= LOW_TIME_ALERT;
			foreach(IGamePlayTimerController listener in Singleton<AllListeners>.Instance.gamePlayTimerListeners.ToArray()) {
				listener.OnUpdateTimer(timeToDisplay, lowTimeAlert);
			}
		}

		private void stopTimer() {
			timerIsRunning = false;
			timerRunId++;
		}

		public void OnGameStart() {
		}

		// The game ended another way (the rival left, the 3 point rack is done): the clock stops.
		public void OnGameEnd() {
			stopTimer();
		}

		public void OnGameQuit() {
			stopTimer();
		}
	}
}
