using System;

namespace com.quavovel.bball.util
{
    /// <summary>
    /// One chat emote: the message and the mood message shown with it.
    /// </summary>
    [Serializable]
    public class ChatArray
    {
        public string Text;
        public string moodMsg;
    }
}
