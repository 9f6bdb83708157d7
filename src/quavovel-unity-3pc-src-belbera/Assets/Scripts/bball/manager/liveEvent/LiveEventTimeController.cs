/*
 * Works out which live event and round are running or coming next, from an estimated server time:
 * the dashboard's LAServerTime plus the local time elapsed since the last stored sync.
 * resetEventsData runs three steps in order. getEventCurrentState builds eventState.
 * setRoundsTimespans turns it into time spans to each round's start and end and a play-window
 * span. startTimer then restarts a once-per-second Unity repeating invoke. Each tick adds one
 * second to the elapsed counters, formats what remains, and pushes the strings to the time-event
 * listeners. When a countdown crosses zero, everything is recomputed. The rest of the file syncs
 * round changes and eligibility with the server, schedules happy-hour notifications and starts a
 * play window.
 */
using System;
using com.quavovel.util;
using com.quavovel.bball.data;
using com.quavovel.bball.game;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.bball.play.manager;
using UnityEngine;
using System.Globalization;

namespace com.quavovel.bball.manager
{
	public class LiveEventTimeController : BManager
	{
		/// <summary>
		/// Replaced as a whole on every resetEventsData call. This code uses -1 in its event and
		/// round indices to mean "none".
		/// </summary>
		public ThreePCEventData eventState = new ThreePCEventData();

		private string mainTimer = "eventStartCountdown";
		private string playWindowTimer = "playWindowEndCountdown";

		/// <summary>
		/// Signed spans from the server time at the last recompute to each round's end in the
		/// current event. The matching countdown arrays hold seconds ticked since then, one slot
		/// per round, so remaining time is span minus ticks.
		/// </summary>
		private TimeSpan[] currRndEndTimes;
		private TimeSpan[] currRndStartTimes;

		private double[] currRndEndCountdowns;
		private double[] currRndStartCountdowns;

		/// <summary>
		/// Same as the curr arrays but for the next event, built with next-week wrapping so the
		/// spans point forward in time.
		/// </summary>
		private TimeSpan[] nxtRndEndTimes;
		private TimeSpan[] nxtRndStartTimes;

		private double[] nxtRndEndCountdowns;
		private double[] nxtRndStartCountdowns;

		/// <summary>
		/// Play-window time left at the last recompute. playWindowCountdown counts the seconds
		/// ticked since then, and only while the state is IN_PROG.
		/// </summary>
		private TimeSpan playWindowTS;
		private double playWindowCountdown;

		public void updateTimer ()
		{
			// Refreshes eventState first so roundChangeCheck compares an up-to-date currentRound
			// with the server's round number.
			resetEventsData();

			roundChangeCheck();

			setHappyHourNotifications();
		}
	
		ThreePCEventData getEventCurrentState ()
		{
			ThreePCEventData state = new ThreePCEventData ();

			int[] currentTimeStamp = new int[2];
			
			EventTimeData[] events = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime;
			int numOfEvents = events.Length;
			
			// Everything below compares against this one estimated time, so all events are judged
			// against the same instant.
			DateTime serverTime = getCurrentTimeStamp (); 
			
			int serverDate = GameConstants.day [serverTime.DayOfWeek];
			
			for (int i = 0; i < numOfEvents; i++) {
				int numOfRounds = events [i].roundTimeData.Length;
				
				// A round's day as an offset from today, prefixed to its time to form a
				// "d.hh:mm:ss" span. With start day 2 and today day 4, "-2.10:00:00" parses as
				// minus 58 hours, so any time of day is past it. With an offset of 0, only today's
				// start time matters.
				int eventStartDay = events [i].roundTimeData [0].StartDay - serverDate;
				string eventStartTime = eventStartDay+"."+events [i].roundTimeData [0].StartTime;

				int eventEndDay = events [i].roundTimeData [numOfRounds - 1].EndDay - serverDate;
				// A positive end offset yields a span above any time of day, so the event counts
				// as still running. On its last day (offset 0), the plain end time is compared
				// instead.
				string eventEndTime = eventEndDay <=0 ? events [i].roundTimeData [numOfRounds - 1].EndTime : eventEndDay+"."+events [i].roundTimeData [numOfRounds - 1].EndTime;

				// Running means today lies within the event's day range, time of day is at or
				// after the start, and time of day is at or before the end. CompareTo < 1 means
				// "not later than".
				if (serverDate >= events [i].roundTimeData [0].StartDay && serverDate <= events [i].roundTimeData [numOfRounds - 1].EndDay) {
					if(serverTime.TimeOfDay.CompareTo (TimeSpan.Parse (eventStartTime)) >=0 ) 
					{
						if(serverTime.TimeOfDay.CompareTo (TimeSpan.Parse (eventEndTime)) <1 )
						{
							state.currentEvent = i;

							Debug.LogWarning ("today " + serverDate + ", ce " + state.currentEvent);
						
							if (i == numOfEvents - 1) {
								// The next event wraps to index 0 after the last one, so events
								// are treated as a weekly cycle in array order.
								state.nextEvent = 0;
							} else {
								state.nextEvent = i + 1;
							}

							Debug.LogWarning ("today " + serverDate + ", numOfEvents " + numOfEvents + ", ne " + state.nextEvent);

							// check Round times 
		
								for (int j=0; j < numOfRounds; j++) {
									
								Debug.LogWarning ("today " + serverDate + ", startDay " + events [i].roundTimeData [j].StartDay);
								Debug.LogWarning ("today " + serverDate + ", endDay " + events [i].roundTimeData [j].EndDay);

								// Only rounds whose day range covers today are examined. nextRound
								// is set provisionally and refined below.
								if (serverDate >= events [i].roundTimeData [j].StartDay && serverDate <= events [i].roundTimeData [j].EndDay) {

									state.nextRound = j;

									Debug.LogWarning ("today " + serverDate + ", serverTime " + serverTime + ", startTime " + events [i].roundTimeData [j].StartTime);
									Debug.LogWarning ("today " + serverDate + ", serverTime " + serverTime + ", endTime " + events [i].roundTimeData [j].EndTime);

									int endDay = events [i].roundTimeData [j].EndDay - serverDate;
									string ropEndTime = endDay <=0 ? events [i].roundTimeData [j].EndTime : endDay+"."+events [i].roundTimeData [j].EndTime;


									int startDay = events [i].roundTimeData [j].StartDay - serverDate;
									string ropStartTime = startDay+"."+events [i].roundTimeData [j].StartTime;

									if(serverTime.TimeOfDay.CompareTo (TimeSpan.Parse (ropStartTime)) >=0 ) {

										if(serverTime.TimeOfDay.CompareTo (TimeSpan.Parse (ropEndTime)) <1 ) {

											state.currentRound = j;

											// If the running round is the last one, nextRound
											// stays at the running round's index.
											if(numOfRounds>j+1) state.nextRound = j+1;

											break;
										} 
									}

									// Reached only when the round covers today but the time is
									// outside its start-to-end window.
									state.currentRound = -1;
									// Before this round's start, this round is next. When it is
									// round 0, the event is moved to "next" and i is pushed past
									// the end so the outer loop stops after the continue.
									if (serverTime.TimeOfDay.CompareTo (TimeSpan.Parse (ropStartTime)) < 1) {
										state.nextRound = j;
										if(j==0)
										{
											state.currentEvent = -1;
											state.nextEvent = i;
											state.nextRound = j;
											i=numOfEvents;
										}
										break;
									} 

									// Past this round's end, the following round becomes next. If
									// there is none, the event is no longer current.
									if(serverTime.TimeOfDay.CompareTo (TimeSpan.Parse (ropEndTime)) > 0 ) {
										if(numOfRounds>j+1) state.nextRound = j+1;
										else state.currentEvent = -1;
									} 

								}
							}

							// No round covers today: pick the first round whose start day is later
							// in the week as the one being waited for.
							if(state.currentRound == -1  && state.nextRound == -1  ) {

								Debug.LogWarning ("today " + serverDate + ", cr " + state.currentRound + ", nr " + state.nextRound );

								// show waiting for next event
								for(int j=0;  j < numOfRounds; j++)
								{
									if(serverDate < events [i].roundTimeData [j].StartDay)
									{
										state.nextRound = j;
										break;
									}
								}
							}

							// Skips the not-running checks so a running event is not also treated
							// as upcoming or finished.
							continue;
						}
					}
				} 

				// event not running
				DateTime startTStamp = getRelativeTimeStamp (events [i].roundTimeData [0].StartDay, serverTime, events [i].roundTimeData [0].StartTime);
				DateTime endTStamp = getRelativeTimeStamp (events [i].roundTimeData [numOfRounds - 1].EndDay, serverTime, events [i].roundTimeData [numOfRounds - 1].EndTime);

				// The first event in array order that has not yet started this week becomes next,
				// starting at round 0, and the search stops.
				if(serverDate <= events [i].roundTimeData [0].StartDay && DateTime.Compare(serverTime, startTStamp) < 0) {
					if(state.currentEvent == -1) {
						state.nextEvent = i;
						state.nextRound = 0;
						break;
					}
				}
				else if(serverDate >= events [i].roundTimeData [numOfRounds - 1].EndDay && DateTime.Compare(serverTime, startTStamp) > 0) {
					if(state.currentEvent == -1 ) {

						if (i == events.Length - 1) {
							state.nextEvent = 0;
						} else {
							state.nextEvent = i + 1;
						}

						state.nextRound = 0;
					}

				}

			}
	
			return state;
		}

		void setRoundsTimespans ()
		{

			// Spans are measured from this instant; the tick counters restart from it in
			// startTimer.
			DateTime serverTime = getCurrentTimeStamp (); 

			if (eventState.currentEvent >= 0) {
				EventTimeData currEvent = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime [eventState.currentEvent];
				// Fresh arrays start their countdowns at zero. Rounds already past this week get
				// negative spans.
				currRndStartTimes = new TimeSpan[currEvent.roundTimeData.Length];
				currRndStartCountdowns = new double[currEvent.roundTimeData.Length];
				currRndEndTimes = new TimeSpan[currEvent.roundTimeData.Length];
				currRndEndCountdowns = new double[currEvent.roundTimeData.Length];
			
				for(int j=0; j < currEvent.roundTimeData.Length; j++ ) {
						
					RoundTimeData rTime = currEvent.roundTimeData[j];

					DateTime rST = getRelativeTimeStamp(rTime.StartDay, serverTime, rTime.StartTime);
					DateTime rET = getRelativeTimeStamp(rTime.EndDay, serverTime, rTime.EndTime);

					currRndStartTimes[j] = rST - serverTime;
					currRndEndTimes[j] = rET - serverTime;
				}	 


				//play window state follows the current running round
				if(eventState.currentRound >= 0 ) {

					RoundTimeData rTime = currEvent.roundTimeData[eventState.currentRound];
					
					if(rTime.PlayStart.Trim().Length>0) { 

						// The play window started today at PlayStart. Example: a 1800 s window,
						// PlayStart 10:00:00, now 10:20:00 gives spend 1200 and res 600, so 10
						// minutes are left and the state is IN_PROG.
						DateTime pWStart =  serverTime.Date + DateTime.Parse(rTime.PlayStart.Trim() ).TimeOfDay;
						
						TimeSpan spend = serverTime - pWStart;

						double res = Singleton<ItemsDataManager>.Instance.threePCParamsClass.getPlayWindowInSecs() - spend.TotalSeconds;

						if(res>0) {

							playWindowTS = TimeSpan.FromSeconds(res);


							eventState.playWindowState = PlayWindowState.IN_PROG;

							// fix when playwindow end time beyond current round end time
							TimeSpan currRoundEnd =  currRndEndTimes[eventState.currentRound];
							
							// The window may not outlast the round. If the round ends in 5 minutes
							// while res is 10 minutes, playWindowTS becomes 4 minutes (round end
							// minus one minute), floored at zero.
							if((currRoundEnd -playWindowTS).TotalSeconds <0 ) {
								playWindowTS = currRndEndTimes[eventState.currentRound];
								TimeSpan min = new TimeSpan(0, 1,0);
								playWindowTS = playWindowTS.Subtract(min);
								
								if(playWindowTS.TotalSeconds<0) { 
									playWindowTS = TimeSpan.FromSeconds(0);
								}
							}

						} 
						else {
							playWindowTS = TimeSpan.FromSeconds(0);
							eventState.playWindowState = PlayWindowState.OVER;
						}
	
					}
					else {
						// No recorded PlayStart for the running round means the player may still
						// open the window via startPlayWindow.
						eventState.playWindowState = PlayWindowState.CAN_START;
						playWindowTS = TimeSpan.FromSeconds(0);

					}
				} else {
					eventState.playWindowState = PlayWindowState.CANNOT_START;
				}
			}
			

			if (eventState.nextEvent >= 0) {
				EventTimeData nextEvent = Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime [eventState.nextEvent];
				nxtRndStartTimes = new TimeSpan[nextEvent.roundTimeData.Length];
				nxtRndStartCountdowns = new double[nextEvent.roundTimeData.Length];
				nxtRndEndTimes = new TimeSpan[nextEvent.roundTimeData.Length];
				nxtRndEndCountdowns = new double[nextEvent.roundTimeData.Length];
				for(int j=0; j < nextEvent.roundTimeData.Length; j++ ) {
					
					RoundTimeData rTime = nextEvent.roundTimeData[j];
					
					// Uses the wrapping variant so next-event rounds earlier in the week land in
					// the following week.
					DateTime rST = getRelativeTimeStampNextEvent(rTime.StartDay, serverTime, rTime.StartTime);
					DateTime rET = getRelativeTimeStampNextEvent(rTime.EndDay, serverTime, rTime.EndTime);
					
					nxtRndStartTimes[j] = rST - serverTime;
					nxtRndEndTimes[j] = rET - serverTime;
				}	
			}

			// notify round timespan updated
			Singleton<AllListeners>.Instance.timeEventsListener.ForEach( delegate(ITimeEventsListener listener) { 
				listener.onEventStateChange(eventState); 
			});
		}
	
		public void startTimer() {
			
			// A restart must zero every counter, because the spans were just recomputed from a new
			// instant. Otherwise old ticks would be subtracted from them.
			if (IsInvoking ("runEventTimer")) {
				// reset all countdowns
				if(currRndEndCountdowns!=null) {
					for(int j=0; j<currRndEndCountdowns.Length; j++) {
						currRndEndCountdowns[j] =0;
					}
				}
				
				if(nxtRndEndCountdowns!=null) {
					for(int j=0; j<nxtRndEndCountdowns.Length; j++) {
						nxtRndEndCountdowns[j] =0;
					}
				}
				
				if(currRndStartCountdowns!=null) {
					for(int j=0; j<currRndStartCountdowns.Length; j++) {
						currRndStartCountdowns[j] =0;
					}
				}
				
				if(nxtRndStartCountdowns!=null) {
					for(int j=0; j<nxtRndStartCountdowns.Length; j++) {
						nxtRndStartCountdowns[j] =0;
					}
				}
				
				playWindowCountdown =0;
				CancelInvoke ("runEventTimer");
			}
			// First tick after one second, then once per second. Elapsed time is approximated by
			// the tick count, not read from the clock.
			InvokeRepeating ("runEventTimer",  1f, 1.0f);
		}


		void runEventTimer() {

			// Counters advance before formatting, so the first tick shows span minus one second.
			increaseTimer ();
			
			if(currRndEndCountdowns!=null) calculateCurrEventEndTimers (currRndEndTimes, currRndEndCountdowns);
			if(nxtRndEndCountdowns!=null) calculateNxtEventEndTimers (nxtRndEndTimes, nxtRndEndCountdowns);
			if(currRndStartCountdowns!=null) calculateCurrEventStartTimers (currRndStartTimes, currRndStartCountdowns);
			if(nxtRndStartCountdowns!=null) calculateNxtEventStartTimers (nxtRndStartTimes, nxtRndStartCountdowns);
			calculatePlayWindowEndTimer ();
			
		}

		void increaseTimer() {
		
			if(currRndEndCountdowns!=null)
			{
				for(int j=0; j<currRndEndCountdowns.Length; j++) {
					currRndEndCountdowns[j]++;
				}
			}		
			
			if(nxtRndEndCountdowns!=null)
			{
				for(int j=0; j<nxtRndEndCountdowns.Length; j++) {
					nxtRndEndCountdowns[j]++;
				}
			}
			
			if(currRndStartCountdowns!=null)
			{
				for(int j=0; j<currRndStartCountdowns.Length; j++) {
					currRndStartCountdowns[j]++;
				}
			}
			
			if(nxtRndStartCountdowns!=null)
			{
				for(int j=0; j<nxtRndStartCountdowns.Length; j++) {
					nxtRndStartCountdowns[j]++;
				}
			}
			
			if(eventState.playWindowState == PlayWindowState.IN_PROG)
			{
				playWindowCountdown++;
			}

		}


		/// <summary>
		/// Order matters: spans need the new eventState, and startTimer zeros the counters those
		/// spans are measured against.
		/// </summary>
		public void resetEventsData() {

				eventState = getEventCurrentState ();
				setRoundsTimespans ();
				startTimer ();
		}

		void calculateCurrEventEndTimers(TimeSpan[] timespan, double[] countdown) {
			
			string[] currEventTimers = new string[timespan.Length];
			
			// calculate currentEvent roundEndTimers
			for(int j=0; j < timespan.Length; j++) {
				
				TimeSpan ts = timespan[j];
				
				// Remaining seconds = span at last recompute minus ticks since. Over one day, days
				// are shown too.
				double tSeconds = ts.TotalSeconds - countdown[j];
				ts = TimeSpan.FromSeconds(tSeconds);
				
				if(tSeconds > 24*60*60 ) {
					
					string eventStartTimer  = ts.Days + "D " + ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					currEventTimers[j] = eventStartTimer;
					
				}
				else if(tSeconds < 0 && tSeconds >= -(1)) {
					resetEventsData();
				}
				else {
					string eventStartTimer  = ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					currEventTimers[j] = eventStartTimer;
				}
			}
			
			// notify currEventTimer countdown change
			Singleton<AllListeners>.Instance.timeEventsListener.ForEach( delegate(ITimeEventsListener listener) { 
				listener.updateCurrEventEndTimers(currEventTimers);
			});
		}

		void calculateNxtEventEndTimers(TimeSpan[] timespan, double[] countdown) {
			
			// Same formatting and zero-crossing recompute as calculateCurrEventEndTimers, reported
			// through updateNxtEventEndTimers.
			string[] nxtEventTimers = new string[timespan.Length];
			
			// calculate nextEvent roundEndTimers
			for(int j=0; j < timespan.Length; j++) {
				
				TimeSpan ts = timespan[j];
				
				double tSeconds = ts.TotalSeconds - countdown[j];
				ts = TimeSpan.FromSeconds(tSeconds);
				
				if(tSeconds > 24*60*60 ) {
					
					string eventStartTimer  = ts.Days + "D " + ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					nxtEventTimers[j] = eventStartTimer;
					
				}
				else if(tSeconds < 0 && tSeconds >= -(1)) {
					resetEventsData();
				}
				else {
					string eventStartTimer  = ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					nxtEventTimers[j] = eventStartTimer;
				}
				
			}
			
			// notify nxtEventTimer countdown change
			Singleton<AllListeners>.Instance.timeEventsListener.ForEach( delegate(ITimeEventsListener listener) { 
				listener.updateNxtEventEndTimers(nxtEventTimers);
			});
			
		}

		void calculateCurrEventStartTimers(TimeSpan[] timespan, double[] countdown) {
			
			// Same logic for the current event's round starts, reported through
			// updateCurrEventStartTimers.
			string[] currEventTimers = new string[timespan.Length];
			
			// calculate currentEvent roundStartTimers
			for(int j=0; j < timespan.Length; j++) {
				
				TimeSpan ts = timespan[j];
				
				double tSeconds = ts.TotalSeconds - countdown[j];
				ts = TimeSpan.FromSeconds(tSeconds);
				
				if(tSeconds > 24*60*60 ) {
					
					string eventStartTimer  = ts.Days + "D " + ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					currEventTimers[j] = eventStartTimer;
					
				}
				else if(tSeconds < 0 && tSeconds >= -(1)) {
					resetEventsData();
				}
				else {
					string eventStartTimer  = ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					currEventTimers[j] = eventStartTimer;
				}
			}
			
			// notify currEventTimer countdown change
			Singleton<AllListeners>.Instance.timeEventsListener.ForEach( delegate(ITimeEventsListener listener) { 
				listener.updateCurrEventStartTimers(currEventTimers);
			});
		}
		
		void calculateNxtEventStartTimers(TimeSpan[] timespan, double[] countdown) {
			
			// Same logic for the next event's round starts, reported through
			// updateNxtEventStartTimers.
			string[] nxtEventTimers = new string[timespan.Length];
			
			// calculate nextEvent roundStartTimers
			for(int j=0; j < timespan.Length; j++) {
				
				TimeSpan ts = timespan[j];
				
				double tSeconds = ts.TotalSeconds - countdown[j];
				ts = TimeSpan.FromSeconds(tSeconds);
				
				if(tSeconds > 24*60*60 ) {
					
					string eventStartTimer  = ts.Days + "D " + ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					nxtEventTimers[j] = eventStartTimer;
					
				}
				else if(tSeconds < 0 && tSeconds >= -(1)) {
					resetEventsData();
				}
				else {
					string eventStartTimer  = ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					nxtEventTimers[j] = eventStartTimer;
				}
				
			}
			
			// notify nxtEventTimer countdown change
			Singleton<AllListeners>.Instance.timeEventsListener.ForEach( delegate(ITimeEventsListener listener) { 
				listener.updateNxtEventStartTimers(nxtEventTimers);
			});
		}

		void calculatePlayWindowEndTimer() {
			
			// Runs only while a window span is set. After the recompute triggered below, an OVER
			// window has a zero span, so ticks stop reporting it.
			if(playWindowTS.TotalSeconds>0) {
				
				TimeSpan ts = playWindowTS;
				double tSeconds = ts.TotalSeconds - playWindowCountdown;
				ts = TimeSpan.FromSeconds(tSeconds);
				
				if(tSeconds > 24*60*60 ) {
					
					string timerString  = ts.Days + "D " + ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					Singleton<AllListeners>.Instance.timeEventsListener.ForEach( delegate(ITimeEventsListener listener) { 
						listener.updatePlayWindowEndTimer(timerString);
					});					
				}
				else if(tSeconds>0) {
					string timerString  = ts.Hours.ToString("00") + "H " + ts.Minutes.ToString("00") + "M " + ts.Seconds.ToString("00")+"S";
					Singleton<AllListeners>.Instance.timeEventsListener.ForEach( delegate(ITimeEventsListener listener) { 
						listener.updatePlayWindowEndTimer(timerString);
					});	

				}
				else {
					// Remaining time reached zero or less: recompute, which moves the window to
					// OVER or clamps it again.
					resetEventsData();
				}
			}
		}

		public void setDashboardSyncTime() {

			// Anchor for getCurrentTimeStamp. It is stored in the local clock's default string
			// form and read back with DateTime.Parse under the same culture. It must be written
			// whenever LAServerTime is refreshed, or the elapsed time is added to a new server
			// time.
			PlayerPrefs.SetString (PrefsConsts.DASHBOARD_SYNC_TIME, DateTime.Now + "");
		}

		public DateTime getCurrentTimeStamp() {


			TimeSpan elapsedTime = TimeSpan.FromSeconds(0);

				string dSyncTime = PlayerPrefs.GetString (PrefsConsts.DASHBOARD_SYNC_TIME, string.Empty);
				// With no stored anchor, the server time is used without any elapsed offset.
				if(dSyncTime.Length>0) {
					elapsedTime = DateTime.Now - DateTime.Parse( dSyncTime);
				}

			DateTime laTime = DateTime.Parse (Singleton<DashboardManager>.Instance.dashboardInfo.threePC.LAServerTime);
		
			Debug.Log("LOS Angeles "+laTime);
			Debug.Log("elapsedTime "+elapsedTime.TotalSeconds);
	
			return laTime + elapsedTime;
		}

		private string timeChange(string timeToReduce, int minutesToChange)
		{
			TimeSpan iTime = TimeSpan.Parse(timeToReduce);            
			DateTime nTime = DateTime.Today.Add(iTime);    
			// Formatting as time of day wraps past midnight, so "23:50:00" plus 20 minutes returns
			// "00:10:00".
			return nTime.AddMinutes(minutesToChange).ToString("HH:mm:ss");
		}

		DateTime getRelativeTimeStamp(int dayNumber, DateTime currentTimeStamp, string timeFormatted) {
			
			int currentDayOfWeek = GameConstants.day [currentTimeStamp.DayOfWeek]; 
			// Same-week mapping with no wrap: with today's day number 4 and a target of 2, the
			// date moves back two days.
			int dayRelavtiveToCurrentDay = dayNumber - currentDayOfWeek;

			DateTime currentDateTimeAccordingToday = currentTimeStamp.AddDays(dayRelavtiveToCurrentDay);
			int cmonth = currentDateTimeAccordingToday.Month;
			int cyear = currentDateTimeAccordingToday.Year;
			int cday = currentDateTimeAccordingToday.Day;

			// Builds a month/day/year string with the time appended; the invariant culture parses
			// it month-first.
			timeFormatted = cmonth+"/"+cday +"/"+cyear +" "+timeFormatted;

			DateTime timestamp = DateTime.Parse(timeFormatted, CultureInfo.InvariantCulture); 
			return timestamp;
		}

		DateTime getRelativeTimeStampNextEvent(int dayNumber, DateTime currentTimeStamp, string timeFormatted) {
			
			int currentDayOfWeek = GameConstants.day [currentTimeStamp.DayOfWeek]; 

			// Target days earlier in the week move to next week: with today 5 and a target of 2,
			// it becomes 9, four days ahead.
			if(currentDayOfWeek>dayNumber) dayNumber += 7;
			
			int dayRelavtiveToCurrentDay = dayNumber - currentDayOfWeek;
			
			DateTime currentDateTimeAccordingToday = currentTimeStamp.AddDays(dayRelavtiveToCurrentDay);
			int cmonth = currentDateTimeAccordingToday.Month;
			int cyear = currentDateTimeAccordingToday.Year;
			int cday = currentDateTimeAccordingToday.Day;
			
			timeFormatted = cmonth+"/"+cday +"/"+cyear +" "+timeFormatted;
			
			DateTime timestamp = DateTime.Parse(timeFormatted, CultureInfo.InvariantCulture); 

			// A same-day time that has already passed also moves a week ahead, so the result never
			// lies before currentTimeStamp.
			if(currentTimeStamp.CompareTo(timestamp)>0) timestamp = timestamp.AddDays( 7);

			return timestamp;
		}

		void roundChangeCheck() { 

				// Cleared up front. It stays false until the eligibility callback answers, and
				// also when no event is running.
				Singleton<UIManager>.Instance.threePCMgr.EligibleForCurrRound = false;

			if (eventState.currentEvent >= 0) {
				// check if local round and latest sever round have changed
				if(eventState.currentRound !=  Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.RoundNumber)
				{
					// The local round no longer matches the server's round number, so the server
					// data is resynced.
					ThreePCSyncInfo syncInfo = Singleton<UIManager>.Instance.threePCMgr.getThreePCSyncInfo(false);
					syncAndUpdateThreePCData(syncInfo);
					
				}
				else {
					// check eligibility
					Singleton<DashboardManager>.Instance.checkNextRoundEligibility(delegate(string eligibleResult) {
						
						// Asynchronous: the flag updates only when the server reply arrives.
						RoundEligibleInfo res = JsonUtility.FromJson<RoundEligibleInfo>(eligibleResult);	
						Singleton<UIManager>.Instance.threePCMgr.EligibleForCurrRound =  res.eligibleForCurrRound;
					});
				}
			}
		}

		public void syncAndUpdateThreePCData(ThreePCSyncInfo syncInfo) {
			// Chain: send the sync, then fetch fresh dashboard data, then overwrite dashboardInfo
			// in place. Each step runs only in the previous step's callback.
			Singleton<DashboardManager>.Instance.syncThreePCData (syncInfo, delegate(string result) {

				Singleton<DashboardManager>.Instance.GetOnFocusAPI(delegate(string result_) {
					if (BManager<GameManager>.Instance.checkIfDownloadSuccesful (result_)) {
						JsonUtility.FromJsonOverwrite(result_, Singleton<DashboardManager>.Instance.dashboardInfo);

							// Re-anchors elapsed time to the LAServerTime just received.
							setDashboardSyncTime();
							//check eligible for next play;
							if(eventState.currentRound<0) {
								Singleton<UIManager>.Instance.threePCMgr.EligibleForCurrRound = false;
								
								Singleton<DashboardManager>.Instance.checkNextRoundEligibility(delegate(string eligibleResult) {
									
									RoundEligibleInfo res = JsonUtility.FromJson<RoundEligibleInfo>(eligibleResult);	
									Singleton<UIManager>.Instance.threePCMgr.EligibleForCurrRound =  res.eligibleForCurrRound;
								});						
							
							}
						}
					});										

				});   
		} 

		public bool isHappyHour ()
		{
			DateTime serverTime = getCurrentTimeStamp (); 
			int cmonth = serverTime.Month;
			int cyear = serverTime.Year;
			int cday = serverTime.Day;
			
			string curDateStr	= cmonth+"/"+cday +"/"+cyear +" ";
			
			// The happy-hour parameters are indexed by one less than the day number from
			// GameConstants.day.
			int currentDayOfWeek = GameConstants.day [serverTime.DayOfWeek]-1; 
			
			
			string startTime = Singleton<ItemsDataManager>.Instance.threePCParamsClass.getThreePCHappyHourStartTime(currentDayOfWeek).Trim();
			string endTime = Singleton<ItemsDataManager>.Instance.threePCParamsClass.getThreePCHappyHourEndTime(currentDayOfWeek).Trim();
			
			// An empty start or end means no happy hour today.
			if(startTime.Length==0 || endTime.Length==0 ) { 
				return false;
			}
			
			
			startTime = curDateStr+startTime;
			endTime =  curDateStr+endTime;
			
			DateTime sTStamp = DateTime.Parse(startTime, CultureInfo.InvariantCulture); 
			DateTime eTStamp = DateTime.Parse(endTime, CultureInfo.InvariantCulture); 
			
			
			// Both bounds are inclusive and are dated today.
			if(serverTime.CompareTo(sTStamp)>=0 && serverTime.CompareTo( eTStamp)<=0 ) { 
				return true;
			}
			return false;
			
		}

		void setHappyHourNotifications ()
		{
			//ignore past notifications .. 
			
			DateTime serverTime = getCurrentTimeStamp (); 
			
			int currentDayOfWeek = GameConstants.day [serverTime.DayOfWeek]-1; 
			int cmonth = serverTime.Month;
			int cyear = serverTime.Year;
			int cday = serverTime.Day;
			
			string curDateStr	= cmonth+"/"+cday +"/"+cyear +" ";
			// Covers only today through the last day index (6), so days earlier in the week are
			// not scheduled by this call.
			for(int i= currentDayOfWeek; i< 7; i++) {
				string startTime = Singleton<ItemsDataManager>.Instance.threePCParamsClass.getThreePCHappyHourStartTime(i).Trim();

				if(startTime.Length==0 ) continue;

				startTime = curDateStr+startTime;
				// Today's date plus the day offset: at index 2 with i = 4 and start 18:00, the
				// result is 18:00 two days ahead.
				DateTime sTStamp = DateTime.Parse(startTime, CultureInfo.InvariantCulture).AddDays(i-currentDayOfWeek); 
				if(serverTime.CompareTo(sTStamp)>=0 )  continue;

				TimeSpan ts = sTStamp - serverTime ;

				// Cancelling the same ID first makes repeated calls replace the notification
				// instead of stacking duplicates.
				Singleton<LocalPushNotification>.Instance.cancelLocalPushNotification((int)Singleton<ItemsDataManager>.Instance.threePCParamsClass.getNotificationID(i)+string.Empty);
				Singleton<LocalPushNotification>.Instance.sendLocalPushNotification("3 Point Challenge!!! Play Now. Entry Fee Waived for the Happy Hour.", (int)ts.TotalSeconds,(int) Singleton<ItemsDataManager>.Instance.threePCParamsClass.getNotificationID(i), "3PC_HAPPY_HOUR_ROUND_" + (int)Singleton<ItemsDataManager>.Instance.threePCParamsClass.getNotificationID(i) );
			}
		}

		public void startPlayWindow() {
			// CAN_START is set only while a round is running, so currentEvent and currentRound
			// index valid data here.
			if (eventState.playWindowState == PlayWindowState.CAN_START) {

				int  playFee = Singleton<UIManager>.Instance.threePCMgr.matchFee;
				CurrencyType playFeeCurrency = Singleton<UIManager>.Instance.threePCMgr.matchFeeCurrency;
				
				ThreePCSyncInfo syncInfo = new ThreePCSyncInfo(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.NickName,   Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData.ID, "0", string.Empty+playFee, playFeeCurrency, "0", "0");
				
				// sync someone joined match
				Singleton<DashboardManager>.Instance.syncThreePCData(syncInfo, delegate(string result) {

					Singleton<DashboardManager>.Instance.GetOnFocusAPI(delegate(string result_) {
						if (BManager<GameManager>.Instance.checkIfDownloadSuccesful (result_)) {
							JsonUtility.FromJsonOverwrite(result_, Singleton<DashboardManager>.Instance.dashboardInfo);


							setDashboardSyncTime();
						}
					});
				
				});

				eventState.playWindowState = PlayWindowState.IN_PROG;

				// update event time with playWindowStartTime
				Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.LiveEventTime[eventState.currentEvent].roundTimeData [eventState.currentRound].PlayStart = getCurrentTimeStamp().ToString("HH:mm:ss");


				// update event countdown with new start time
				resetEventsData();
			}
		}
	}

}
