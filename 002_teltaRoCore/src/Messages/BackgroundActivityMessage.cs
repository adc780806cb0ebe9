/*
 * An MvvmCross messenger message that view models publish with IsActive true before background
 * work and false after it; Message and MessageType can add text and its kind.
 */
using MvvmCross.Plugin.Messenger;

namespace teltaRo.Core.Messages
{
    public enum MessageType
    {
        Info,
        Error,
        Data
    }

    public class BackgroundActivityMessage : MvxMessage
    {
        public BackgroundActivityMessage(object sender) : base(sender)
        {
        }

        public bool IsActive { get; set; }
        public string Message { get; set; }
        public MessageType MessageType { get; set; }
    }
}
