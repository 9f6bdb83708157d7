/*
 * Manager contract that opens a socket by type and URL, disconnects one, and sends an action with
 * string data.
 */
using UnityEngine;
using SocketIO;
using com.quavovel.util;

namespace com.quavovel.bball.api
{
	public interface ISocketManager : IManager
	{
		void createSocketConnection (string socketType, string url);

		void disconnectSocketConnection (SocketIOComponent socket);

		void sendMessage (SocketIOComponent socket, string action, string data);
	}
}
