// Stands in for SocketIOComponent and SocketIOEvent of "socket.io for Unity" (fpanettieri), with this game's local
// additions (ConnectWithUrl, SetHeader, CloseCurrentConnection, IsConnected, public handlers): a small Socket.IO v4
// client (Engine.IO v4 text frames over WebSocketSharp.WebSocket). Frames arrive on the socket thread; events are
// queued there and handed to the handlers in Update, on the game's frame loop. The pseudo-events "open" (namespace
// connected), "error" and "close" are raised as the connection changes. A connection asked for in a frame starts
// dialling at the next Update, as over a real network it is never up within the frame that asked for it.
using System;
using System.Collections.Generic;
using UnityEngine;
using WebSocketSharp;

namespace SocketIO
{
	public class SocketIOEvent
	{
		public string name { get; set; }
		public JSONObject data { get; set; }

		public SocketIOEvent(string name) : this(name, null) { }

		public SocketIOEvent(string name, JSONObject data)
		{
			this.name = name;
			this.data = data;
		}

		public override string ToString() { return string.Format("[SocketIOEvent: name={0}, data={1}]", name, data); }
	}

	public class SocketIOComponent : MonoBehaviour
	{
		public string url = string.Empty;

		public Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();

		readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		readonly Queue<SocketIOEvent> eventQueue = new Queue<SocketIOEvent>();
		readonly Encoder encoder = new Encoder();
		readonly Decoder decoder = new Decoder();
		WebSocket ws, dialling;
		volatile bool connected;

		public WebSocket socket { get { return ws; } }

		// True once the server has accepted the namespace connect, until the connection closes.
		public bool IsConnected { get { return connected; } }

		public void On(string ev, Action<SocketIOEvent> callback)
		{
			List<Action<SocketIOEvent>> list;
			if (!handlers.TryGetValue(ev, out list)) { list = new List<Action<SocketIOEvent>>(); handlers[ev] = list; }
			list.Add(callback);
		}

		// Header sent with the next connection's handshake.
		public void SetHeader(string name, string value) { headers[name] = value; }

		// Drops any current connection (without a "close" event) and connects to url, sending headerKey: headerValue
		// with the handshake.
		public void ConnectWithUrl(string url, string headerKey, string headerValue)
		{
			WebSocket old = ws;
			ws = null;
			connected = false;
			if (old != null && old.IsConnected) old.Close();
			this.url = url;
			SetHeader(headerKey, headerValue);
			Connect();
		}

		public void Connect()
		{
			WebSocket socket = new WebSocket(url);
			foreach (KeyValuePair<string, string> h in headers) socket.SetHeader(h.Key, h.Value);
			socket.OnMessage += (s, e) => OnMessage(socket, e.Data);
			socket.OnError += (s, e) => { if (ws == socket) Enqueue(new SocketIOEvent("error", ErrorData(e))); };
			socket.OnClose += (s, e) => OnClosed(socket);
			ws = socket;
			dialling = socket;
		}

		public void CloseCurrentConnection()
		{
			WebSocket socket = ws;
			if (socket == null) return;
			if (socket.IsConnected) socket.Close();
		}

		public void Emit(string ev, JSONObject data) { EmitEvent(ev, data); }

		public void Update()
		{
			WebSocket dial = dialling;
			dialling = null;
			if (dial != null && dial == ws) dial.ConnectAsync();
			while (true)
			{
				SocketIOEvent ev;
				lock (eventQueue)
				{
					if (eventQueue.Count == 0) break;
					ev = eventQueue.Dequeue();
				}
				List<Action<SocketIOEvent>> list;
				if (!handlers.TryGetValue(ev.name, out list)) continue;
				foreach (Action<SocketIOEvent> handler in list.ToArray())
				{
					try { handler(ev); }
					catch (Exception e) { Debug.LogException(e); }
				}
			}
		}

		public void OnDestroy()
		{
			WebSocket socket = ws;
			ws = null;
			connected = false;
			if (socket != null && socket.IsConnected) socket.Close();
		}

		public void OnApplicationQuit() { OnDestroy(); }

		void EmitEvent(string ev, JSONObject data)
		{
			JSONObject args = new JSONObject(JSONObject.Type.ARRAY);
			args.Add(JSONObject.CreateStringObject(ev));
			if (data != null) args.Add(data);
			Send(new Packet(EnginePacketType.MESSAGE, SocketPacketType.EVENT, "/", -1, args));
		}

		void Send(Packet packet)
		{
			WebSocket socket = ws;
			if (socket == null) { Enqueue(new SocketIOEvent("error", ErrorData("not connected"))); return; }
			socket.Send(encoder.Encode(packet));
		}

		// Socket thread.
		void OnMessage(WebSocket socket, string data)
		{
			if (ws != socket) { socket.Close(); return; } // replaced or destroyed while it was connecting
			Packet packet;
			try { packet = decoder.Decode(data); }
			catch (FormatException e) { Enqueue(new SocketIOEvent("error", ErrorData(e.Message))); return; }
			switch (packet.enginePacketType)
			{
				case EnginePacketType.OPEN:
					socket.Send(encoder.Encode(new Packet(EnginePacketType.MESSAGE, SocketPacketType.CONNECT, "/", -1, null)));
					break;
				case EnginePacketType.PING:
					socket.Send(encoder.Encode(new Packet(EnginePacketType.PONG)));
					break;
				case EnginePacketType.CLOSE:
					socket.Close();
					break;
				case EnginePacketType.MESSAGE:
					OnSocketPacket(socket, packet);
					break;
			}
		}

		void OnSocketPacket(WebSocket socket, Packet packet)
		{
			if (!string.IsNullOrEmpty(packet.nsp) && packet.nsp != "/") return;
			switch (packet.socketPacketType)
			{
				case SocketPacketType.CONNECT:
					if (ws != socket) return;
					connected = true;
					// "open" is raised when the server accepts the namespace connect. The library
					// raises it as soon as the WebSocket opens.
					Enqueue(new SocketIOEvent("open", packet.json));
					break;
				case SocketPacketType.DISCONNECT:
					socket.Close();
					break;
				case SocketPacketType.ERROR:
					Enqueue(new SocketIOEvent("error", packet.json));
					socket.Close();
					break;
				case SocketPacketType.EVENT:
					if (packet.json == null || !packet.json.IsArray || packet.json.Count < 1 || !packet.json[0].IsString) return;
					Enqueue(new SocketIOEvent(packet.json[0].str, packet.json.Count > 1 ? packet.json[1] : null));
					break;
			}
		}

		void OnClosed(WebSocket socket)
		{
			if (ws != socket) return;
			connected = false;
			Enqueue(new SocketIOEvent("close"));
		}

		void Enqueue(SocketIOEvent ev)
		{
			lock (eventQueue) eventQueue.Enqueue(ev);
		}

		static JSONObject ErrorData(ErrorEventArgs e)
		{
			return ErrorData(e.Exception != null ? e.Message + " " + e.Exception.Message : e.Message);
		}

		static JSONObject ErrorData(string message)
		{
			JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
			data.AddField("message", message);
			return data;
		}
	}
}
