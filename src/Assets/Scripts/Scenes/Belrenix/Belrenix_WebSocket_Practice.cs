/*
 * Connects the scene to a Socket.IO server when it starts. CreateSocketConnection takes the
 * inspector-assigned socket or finds one in the scene, and registers one handler per SocketConst
 * event name. Only then does it pick the URL from socketType and connect with the device/mobile
 * pair. The handler methods below are the targets of those registrations and receive a
 * SocketIOEvent.
 */
using System;
using com.quavovel.bball.api;
using com.quavovel.util;
using SocketIO;
using UnityEngine;

public class Belrenix_WebSocket_Practice : BMonoBehaviour
{
	public  SocketIOComponent socket;

    private bool startCounting;
    private int frames;

	void Start()
    {
        // Passes the string form of MULTIPLAYER_HUB_DNS, which CreateSocketConnection compares
        // against MULTIPLAYER_HUB_DNS to choose the hub URL.
        CreateSocketConnection(SocketConst.MULTIPLAYER_HUB_DNS.ToString());
    }

	void CreateSocketConnection(string socketType)
    {
        // When no socket is assigned, this needs a GameObject named SocketIO that carries a
        // SocketIOComponent. Without one, Find returns null and the GetComponent call throws.
        if (socket == null)
			socket = GameObject.Find ("SocketIO").GetComponent<SocketIOComponent> ();

		// Each On call binds one SocketConst event name to one handler method, so adding an event
		// means adding both a constant and a method.
		socket.On (SocketConst.ACTION_OPEN, SocketOpen);
		socket.On (SocketConst.ACTION_ERROR, SocketError);
		socket.On (SocketConst.ACTION_CLOSE, SocketClose);
		socket.On (SocketConst.ACTION_HUB_CIRCLE_CLOSED, OnHUBCircleClosed);

		socket.On (SocketConst.ACTION_HUB_CIRCLE_FOUND, OnHUBCircleFound);
		socket.On (SocketConst.ACTION_SERVER_CIRCLE_FOUND, OnServerCircleFound);
		socket.On (SocketConst.ACTION_SERVER_CIRCLE_CLOSED, OnServerCircleClosed);
		socket.On (SocketConst.ACTION_LISTEN, OnMessageReceived);
		socket.On (SocketConst.ACTION_LISTEN_SHOOT, onListeningShoot);
		socket.On (SocketConst.ACTION_LISTEN_BLOCK, onListeningBlock);
		socket.On (SocketConst.ACTION_LISTEN_MOVE, onListeningMove);
		socket.On (SocketConst.ACTION_LISTEN_REMATCH, onListeningRematch);
		socket.On (SocketConst.ACTION_LISTEN_REMATCH_RESPONSE, onListeningRematchResponse);
		socket.On (SocketConst.ACTION_YOU_LEFT, OnYouLeft);
		socket.On (SocketConst.ACTION_PLAYER_LEFT, OnPlayerLeft);
		socket.On (SocketConst.ACTION_NEW_PLAYER_JOINED, OnNewPlayerJoined);
		socket.On (SocketConst.ACTION_ALINK_MESSAGE, OnMessageReceivedFromAlink);
		socket.On (SocketConst.ACTION_ALINK_DISCONNECTED, OnAlinkDisconnected);

		// PUBLIC_URL is the default for any socketType other than the hub DNS value.
		string URL = SocketConst.PUBLIC_URL;
		if (socketType.Equals(SocketConst.MULTIPLAYER_HUB_DNS))
		{
			URL = SocketConst.MULTIPLAYER_HUB_URL;
		}

		socket.ConnectWithUrl (URL, "device", "mobile");
		socket.SetHeader ("device", "mobile");
	}

	public void SocketOpen(SocketIOEvent e){
	}

	public void SocketError(SocketIOEvent e){
	}

	public void SocketClose(SocketIOEvent e){
	}

	public void OnHUBCircleFound(SocketIOEvent e){
	}

	public void OnHUBCircleClosed(SocketIOEvent e){
	}
	
	public void OnServerCircleClosed(SocketIOEvent e){
	}

	public void createOtherConnection(){
	}

	public void OnServerCircleFound(SocketIOEvent e){
	}

	public void OnNewPlayerJoined(SocketIOEvent e){
	}

	public void OnYouLeft(SocketIOEvent e){
	}

	public void OnPlayerLeft(SocketIOEvent e){
	}

	public void OnRematchRequest(SocketIOEvent e){
	}

	public void OnMessageReceived(SocketIOEvent e){
	}

	public void onListeningShoot(SocketIOEvent e){
	}

	public void onListeningBlock(SocketIOEvent e){
	}

	public void onListeningMove(SocketIOEvent e){
	}

	public void onListeningRematch(SocketIOEvent e){
	}

	public void onListeningRematchResponse(SocketIOEvent e){
	}

	public void OnMessageReceivedFromAlink(SocketIOEvent e){
	}

	public void OnAlinkDisconnected(SocketIOEvent e){
	}
}
