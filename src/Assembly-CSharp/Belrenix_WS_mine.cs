/*
 * Start opens a WebSocket to the multiplayer hub URL and starts two background threads that loop
 * while the connected flag is true. The first sleeps in half-second steps while the socket reports
 * connected. The second encodes and sends an engine PING packet every 1.5 seconds. The
 * CloseConnection coroutine closes the socket after 12 seconds and clears the flag, which ends
 * both loops; OnDestroy does the same. CreateConnection instead connects through the scene's
 * SocketIOComponent with the same URL and header pair.
 */
using System;
using System.Text;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.util;
using WebSocketSharp;
using System.Runtime.CompilerServices;


public class Belrenix_WS_mine : BMonoBehaviour
{
    SocketIO.Encoder encoder;

	SocketIO.SocketIOComponent socket;
    public void Start(){
		encoder = new SocketIO.Encoder();
		CreateConnectionFromScratch();
		StartCoroutine(CloseConnection());
	}

    WebSocket ws;
	/// <summary>
	/// Starts true so both thread loops run as soon as they start; only CloseConnection and
	/// OnDestroy set it to false.
	/// </summary>
	private bool connected = true;

	void CreateConnection()
    {
		socket = FindObjectOfType<SocketIO.SocketIOComponent>().GetComponent<SocketIO.SocketIOComponent>();
		socket.On(SocketConst.ACTION_OPEN, (a) => {
		});
		socket.On(SocketConst.ACTION_CLOSE, (a) => {
		});
		socket.On(SocketConst.ACTION_ERROR, (a) => {
		});
		var uri = SocketConst.MULTIPLAYER_HUB_URL;
		socket.ConnectWithUrl(uri, "mobile", "device");
	}

	void CreateConnectionFromScratch(){
		var uri = SocketConst.MULTIPLAYER_HUB_URL;
		ws = new WebSocket(uri);
		ws.OnOpen += OnOpen;
		ws.OnClose += OnClose;
		ws.OnError += OnError;
		ws.SetHeader("mobile", "device");
		ws.Connect();

		// Each thread receives ws as its start argument and casts it back to WebSocket inside.
		Thread t = new Thread(RunSocketThread);
		t.Start(ws);
		Thread t1 = new Thread(RunPingThread);
		t1.Start(ws);
	}
	void RunSocketThread(object obj)
	{
		WebSocket webSocket = (WebSocket)obj;
		while (connected)
		{
			if (webSocket.IsConnected)
			{
				Thread.Sleep(500);
			}
		}
	}

	void RunPingThread(object obj)
	{
			WebSocket webSocket = (WebSocket)obj;

			while (connected)
			{
				if (webSocket.IsConnected)
				{
					SocketIO.Packet a = new SocketIO.Packet(SocketIO.EnginePacketType.PING);
					webSocket.Send(encoder.Encode(a));
					Thread.Sleep(1500);
				}
			}

	}
		

	private void OnOpen(object sender, EventArgs e){
	}

	private void OnClose(object sender, CloseEventArgs e){
	}

	private void OnError(object sender, ErrorEventArgs e)
	{
	}

	IEnumerator CloseConnection()
	{
		yield return new WaitForSeconds(12f);
		ws.Close();
		connected = false;
	}

	void OnDestroy()
	{
		connected = false;
		if (ws != null)
		{
			ws.Close();
		}
	}
}
