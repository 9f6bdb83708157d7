using SocketIO;

namespace com.quavovel.bball.api {
    /// <summary>
    /// Socket.IO connection to the multiplayer hub: Find, then HUBCircleFound / HUBCircleClosed with the match it put together.
    /// One of the three socket components on the "SocketIO" GameObject; SocketManager tells them apart by type.
    /// </summary>
    public class MPHubSocket : SocketIOComponent {
    }
}
