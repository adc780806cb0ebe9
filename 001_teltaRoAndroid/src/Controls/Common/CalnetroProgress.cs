/*
 * Thin wrapper that shows and hides a loading indicator through the IUserDialogs given at
 * construction. Show passes its optional title straight on, and that title is null when omitted.
 */
using Acr.UserDialogs;

namespace teltaRo.Android.Controls.Common
{
    public class CalnetroProgress
    {
        private readonly IUserDialogs _userDialogs;

        public CalnetroProgress(IUserDialogs userDialogs)
        {
            _userDialogs = userDialogs;
        }

        public void Show(string title = null)
        {
            _userDialogs.ShowLoading(title);
        }

        public void Hide()
        {
            _userDialogs.HideLoading();
        }
    }
}
