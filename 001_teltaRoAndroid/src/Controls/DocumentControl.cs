/*
 * A text view that shows a guideline's title and hands that same guideline item to the caller's
 * callback when tapped. Zero width with weight 1 makes it share a horizontal LinearLayout equally
 * with siblings that also have weight 1.
 */
using System;
using Android.App;
using Android.Widget;
using teltaRo.Core.Model.Dto;

namespace teltaRo.Android.Controls
{
    public class DocumentControl : TextView
    {
        public DocumentControl(Activity activity, GuidelinesDto item, Action<GuidelinesDto> onClick) : base(activity)
        {
            Text = item.Title;
            LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 1f);
            Click += (sender, e) => onClick(item);
        }
    }
}
