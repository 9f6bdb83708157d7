using SocketIO;

namespace com.quavovel.bball.api {
    /// <summary>
    /// Socket.IO connection to the play server named by the hub (MPData.DN): Join, shots, chat, rematch of one match.
    /// One of the three socket components on the "SocketIO" GameObject; SocketManager tells them apart by type.
    /// </summary>
    public class PublicServerSocket : SocketIOComponent {
    }
}
