// Stands in for the packet layer of "socket.io for Unity" (SocketIO.Packet, Encoder, Decoder and the packet type
// enums), speaking Engine.IO v4 / Socket.IO v4 text frames: "0{open}", "2"/"3" ping/pong, "40" connect, "42[...]" event.
using System;
using System.Globalization;
using System.Text;

namespace SocketIO
{
	public enum EnginePacketType { UNKNOWN = -1, OPEN = 0, CLOSE = 1, PING = 2, PONG = 3, MESSAGE = 4, UPGRADE = 5, NOOP = 6 }

	public enum SocketPacketType { UNKNOWN = -1, CONNECT = 0, DISCONNECT = 1, EVENT = 2, ACK = 3, ERROR = 4, BINARY_EVENT = 5, BINARY_ACK = 6 }

	public class Packet
	{
		public EnginePacketType enginePacketType;
		public SocketPacketType socketPacketType = SocketPacketType.UNKNOWN;
		public string nsp = "/";
		public int id = -1;
		public JSONObject json;

		public Packet() : this(EnginePacketType.UNKNOWN) { }

		public Packet(EnginePacketType enginePacketType) { this.enginePacketType = enginePacketType; }

		public Packet(EnginePacketType enginePacketType, SocketPacketType socketPacketType, string nsp, int id, JSONObject json)
		{
			this.enginePacketType = enginePacketType;
			this.socketPacketType = socketPacketType;
			this.nsp = nsp;
			this.id = id;
			this.json = json;
		}

		public override string ToString()
		{
			return string.Format("[Packet: enginePacketType={0}, socketPacketType={1}, nsp={2}, id={3}, json={4}]", enginePacketType, socketPacketType, nsp, id, json);
		}
	}

	public class Encoder
	{
		public string Encode(Packet packet)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append((int)packet.enginePacketType);
			if (packet.enginePacketType != EnginePacketType.MESSAGE)
			{
				if (packet.json != null) builder.Append(packet.json.ToString());
				return builder.ToString();
			}
			builder.Append((int)packet.socketPacketType);
			if (!string.IsNullOrEmpty(packet.nsp) && packet.nsp != "/") builder.Append(packet.nsp).Append(',');
			if (packet.id > -1) builder.Append(packet.id.ToString(CultureInfo.InvariantCulture));
			if (packet.json != null && !packet.json.IsNull) builder.Append(packet.json.ToString());
			return builder.ToString();
		}
	}

	public class Decoder
	{
		// Decodes one text frame; throws FormatException on a frame that is not Engine.IO.
		public Packet Decode(string data)
		{
			if (string.IsNullOrEmpty(data) || data[0] < '0' || data[0] > '6') throw new FormatException("Invalid Engine.IO packet: " + data);
			Packet packet = new Packet((EnginePacketType)(data[0] - '0'));
			int offset = 1;
			if (packet.enginePacketType != EnginePacketType.MESSAGE)
			{
				if (packet.enginePacketType == EnginePacketType.OPEN && data.Length > 1) packet.json = new JSONObject(data.Substring(1));
				return packet;
			}
			if (data.Length < 2 || data[1] < '0' || data[1] > '6') throw new FormatException("Invalid Socket.IO packet: " + data);
			packet.socketPacketType = (SocketPacketType)(data[1] - '0');
			offset = 2;
			if (packet.socketPacketType == SocketPacketType.BINARY_EVENT || packet.socketPacketType == SocketPacketType.BINARY_ACK)
			{
				int dash = data.IndexOf('-', offset);
				if (dash < 0) throw new FormatException("Invalid Socket.IO binary packet: " + data);
				offset = dash + 1;
			}
			if (offset < data.Length && data[offset] == '/')
			{
				int comma = data.IndexOf(',', offset);
				if (comma < 0) { packet.nsp = data.Substring(offset); offset = data.Length; }
				else { packet.nsp = data.Substring(offset, comma - offset); offset = comma + 1; }
			}
			int start = offset;
			while (offset < data.Length && char.IsDigit(data[offset])) offset++;
			if (offset > start) packet.id = int.Parse(data.Substring(start, offset - start), CultureInfo.InvariantCulture);
			if (offset < data.Length) packet.json = new JSONObject(data.Substring(offset));
			return packet;
		}
	}
}
