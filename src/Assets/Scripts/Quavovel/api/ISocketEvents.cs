/*
 * Handlers for Socket.IO events on two connections, the play server and the MPHub: open, error and
 * close for each, then circle, player, message, link and gameplay events such as shoot, block,
 * move and rematch.
 */
using SocketIO;

namespace com.quavovel.bball.api
{
	public interface ISocketEvents
	{
		#region To handle Open, Close and Error events
		void SocketOpenPlayServer (SocketIOEvent e);

		void SocketErrorPlayServer (SocketIOEvent e);

		void SocketClosePlayServer (SocketIOEvent e);

		void SocketOpenMPHub (SocketIOEvent e);

		void SocketErrorMPHub (SocketIOEvent e);

		void SocketCloseMPHub (SocketIOEvent e);
		#endregion

		/// <summary>
		/// Every handler takes the raw SocketIOEvent, so reading its payload is up to the
		/// implementer.
		/// </summary>
		void OnHUBCircleFound (SocketIOEvent e);

		void OnHUBCircleClosed (SocketIOEvent e);

		void OnServerCircleClosed (SocketIOEvent e);

		void OnServerCircleFound (SocketIOEvent e);

		void OnNewPlayerJoined (SocketIOEvent e);

		void OnYouLeft (SocketIOEvent e);

		void OnPlayerLeft (SocketIOEvent e);

		void OnMessageReceived (SocketIOEvent e);

		void OnMessageReceivedFromAlink (SocketIOEvent e);

		void OnAlinkDisconnected (SocketIOEvent e);

		void onListeningShoot (SocketIOEvent e);

		void onListeningBlock (SocketIOEvent e);

		void onListeningMove (SocketIOEvent e);

		void onListeningRematch (SocketIOEvent e);

		void onListeningRematchResponse (SocketIOEvent e);
	}
}
