// Stands in for WebSocketSharp (the modified copy bundled with "socket.io for Unity": WebSocket with IsConnected and
// SetHeader): a small text-frame client over .NET's ClientWebSocket. Events are raised on the socket's own thread, as
// websocket-sharp does. The URL goes through the GAME_SERVER setting (UnityEngine.WWW.MapToGameServer), as WWW's do.
using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WebSocketSharp
{
	public class MessageEventArgs : EventArgs
	{
		public string Data { get; private set; }
		internal MessageEventArgs(string data) { Data = data; }
	}

	public class ErrorEventArgs : EventArgs
	{
		public string Message { get; private set; }
		public Exception Exception { get; private set; }
		internal ErrorEventArgs(string message, Exception exception) { Message = message; Exception = exception; }
	}

	public class CloseEventArgs : EventArgs
	{
		public ushort Code { get; private set; }
		public string Reason { get; private set; }
		public bool WasClean { get; private set; }
		internal CloseEventArgs(ushort code, string reason, bool wasClean) { Code = code; Reason = reason; WasClean = wasClean; }
	}

	public class WebSocket
	{
		const int ConnectTimeoutMs = 10000;

		readonly string url;
		readonly string[] protocols;
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		readonly object sendLock = new object();
		ClientWebSocket ws;
		CancellationTokenSource cts;
		int closedRaised = 1;
		volatile bool connected;

		public event EventHandler OnOpen;
		public event EventHandler<MessageEventArgs> OnMessage;
		public event EventHandler<ErrorEventArgs> OnError;
		public event EventHandler<CloseEventArgs> OnClose;

		public WebSocket(string url, params string[] protocols)
		{
			if (url == null) throw new ArgumentNullException("url");
			this.url = url;
			this.protocols = protocols;
		}

		public bool IsConnected { get { return connected; } }

		// Header sent with the next opening handshake.
		public void SetHeader(string name, string value) { lock (headers) headers[name] = value; }

		// Opens the connection and waits for the handshake; failures raise OnError then OnClose.
		public void Connect()
		{
			if (connected) return;
			ClientWebSocket socket = new ClientWebSocket();
			CancellationTokenSource source = new CancellationTokenSource();
			try
			{
				string host;
				string target = UnityEngine.WWW.MapToGameServer(url, out host);
				lock (headers) { foreach (KeyValuePair<string, string> h in headers) socket.Options.SetRequestHeader(h.Key, h.Value); }
				if (host != null && target != url) socket.Options.SetRequestHeader("Host", host);
				if (protocols != null) { foreach (string p in protocols) socket.Options.AddSubProtocol(p); }
				using (CancellationTokenSource timeout = new CancellationTokenSource(ConnectTimeoutMs))
				{
					socket.ConnectAsync(new Uri(target), timeout.Token).GetAwaiter().GetResult();
				}
			}
			catch (Exception e)
			{
				socket.Dispose();
				source.Dispose();
				closedRaised = 0;
				RaiseError("An exception has occurred while connecting.", e);
				RaiseClose(1006, e.Message, false);
				return;
			}
			ws = socket;
			cts = source;
			closedRaised = 0;
			connected = true;
			EventHandler open = OnOpen;
			if (open != null) { try { open(this, EventArgs.Empty); } catch (Exception e) { RaiseError("An error has occurred during the OnOpen event.", e); } }
			Task.Run(() => ReceiveLoop(socket, source.Token));
		}

		public void ConnectAsync() { Task.Run(() => Connect()); }

		public void Send(string data)
		{
			ClientWebSocket socket = ws;
			if (!connected || socket == null) { RaiseError("This operation isn't available in: closed", null); return; }
			byte[] bytes = Encoding.UTF8.GetBytes(data);
			try
			{
				lock (sendLock) socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				RaiseError("An exception has occurred while sending data.", e);
				Abort(1006, e.Message);
			}
		}

		public void Close()
		{
			ClientWebSocket socket = ws;
			if (!connected || socket == null) return;
			connected = false;
			try
			{
				using (CancellationTokenSource timeout = new CancellationTokenSource(2000))
				{
					lock (sendLock) socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, timeout.Token).GetAwaiter().GetResult();
				}
			}
			catch (Exception) { }
			// OnClose fires as soon as the close frame is sent, with WasClean true even if the
			// server never answers; websocket-sharp instead waits for the server's close frame and
			// reports WasClean from that handshake.
			RaiseClose(1000, string.Empty, true);
			// the receive loop ends when the server answers the close frame; cut it off if it never does
			CancellationTokenSource source = cts;
			Task.Delay(2000).ContinueWith(_ => { try { source.Cancel(); } catch (ObjectDisposedException) { } });
		}

		async Task ReceiveLoop(ClientWebSocket socket, CancellationToken token)
		{
			byte[] buffer = new byte[16 * 1024];
			StringBuilder message = new StringBuilder();
			System.Text.Decoder utf8 = Encoding.UTF8.GetDecoder();
			char[] chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];
			try
			{
				while (true)
				{
					WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token).ConfigureAwait(false);
					if (result.MessageType == WebSocketMessageType.Close)
					{
						if (connected)
						{
							connected = false;
							try { lock (sendLock) socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).Wait(1000); } catch (Exception) { }
						}
						RaiseClose((ushort)(result.CloseStatus.HasValue ? (int)result.CloseStatus.Value : 1005), result.CloseStatusDescription ?? string.Empty, true);
						break;
					}
					int count = utf8.GetChars(buffer, 0, result.Count, chars, 0, result.EndOfMessage);
					message.Append(chars, 0, count);
					if (!result.EndOfMessage) continue;
					string data = message.ToString();
					message.Clear();
					// Binary messages are read and then dropped here, so only text reaches
					// OnMessage; websocket-sharp raises OnMessage for binary messages too, with
					// IsBinary set and the bytes in RawData.
					if (result.MessageType != WebSocketMessageType.Text) continue;
					EventHandler<MessageEventArgs> handler = OnMessage;
					if (handler != null)
					{
						try { handler(this, new MessageEventArgs(data)); }
						catch (Exception e) { RaiseError("An error has occurred during an OnMessage event.", e); }
					}
				}
			}
			catch (Exception e)
			{
				if (connected) RaiseError("An exception has occurred while receiving.", e);
				Abort(1006, e.Message);
			}
			finally
			{
				socket.Dispose();
			}
		}

		void Abort(ushort code, string reason)
		{
			connected = false;
			RaiseClose(code, reason, false);
		}

		void RaiseError(string message, Exception e)
		{
			EventHandler<ErrorEventArgs> handler = OnError;
			if (handler != null) handler(this, new ErrorEventArgs(message, e));
		}

		void RaiseClose(ushort code, string reason, bool clean)
		{
			if (Interlocked.Exchange(ref closedRaised, 1) != 0) return;
			EventHandler<CloseEventArgs> handler = OnClose;
			if (handler != null) handler(this, new CloseEventArgs(code, reason, clean));
		}
	}
}
