using SocketIO;

namespace com.quavovel.bball.api {
    /// <summary>
    /// Socket.IO connection to the monitor: which Facebook friends are online, and play-with-friends challenges.
    /// One of the three socket components on the "SocketIO" GameObject; SocketManager tells them apart by type.
    /// </summary>
    public class OnlineMonitorSocket : SocketIOComponent {
    }
}
