/*
 * An MvvmCross messenger message carrying a clicked image's URL, fixed at construction.
 */
using MvvmCross.Plugin.Messenger;

namespace teltaRo.Core.Messages
{
    public class ImageClickedMessage : MvxMessage
    {
        public ImageClickedMessage(object sender, string imageUrl) : base(sender)
        {
            ImageUrl = imageUrl;
        }

        public string ImageUrl { get; }
    }
}
