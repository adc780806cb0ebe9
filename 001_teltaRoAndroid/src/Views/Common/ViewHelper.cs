/*
 * Builds Android views in code for the app's screens, from small factory helpers for labels,
 * inputs, layouts and separators up to CreateContent, which turns one ContentDto into a finished
 * view. Sizes, paddings and margins are passed through Helper.dpToPx, and many of them switch
 * between a phone value and a larger tablet value via Helper.IsTabletDevice. CreateContent picks
 * the Arabic or English text with BaseViewModel.IsArabic, then branches on the content type, and
 * reuses CreateLabel, CreateHeadingSeperator and CreateSeperator for its pieces. Several content
 * types pack extra fields into the one text value with ";;" and "||" delimiters. Links open
 * through Xamarin.Essentials Browser, and image taps are published on the MvvmCross messenger.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics;
using FFImageLoading;
using Xamarin.Essentials;
using teltaRo.Android.Utilities;
using FFImageLoading.Views;
using System.Net.Http;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using Color = Android.Graphics.Color;
using teltaRo.Core.Messages;
using teltaRo.Core.Common.Core;
using MvvmCross.Plugin.Messenger;

namespace teltaRo.Android.Views.Common
{
    public static class ViewHelper
    {
        /// <summary>
        /// Returns a TextView whose layout params are match-parent width with weight 1, so inside a
        /// horizontal LinearLayout it takes a share of the free space alongside other weighted
        /// children.
        /// </summary>
        public static TextView CreateTextView(Context context, string text = "")
        {
            var tv = new TextView(context)
            {
                Text = text
            };
            tv.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1f);
            return tv;
        }

        /// <summary>
        /// Builds a single-line input with resource White background and DarkBlue text, 5-unit
        /// padding on each side, and margins of 10 left and right and 5 top and bottom. textSize is
        /// assigned to the TextSize property, which Android reads as scaled pixels, so the default
        /// 16 follows the user's font scale.
        /// </summary>
        public static EditText CreateEditText(Context context, string text = "", string placeholder = "", int textSize = 16)
        {
            var tf = new EditText(context)
            {
                Text = text,
                Hint = placeholder,
                Gravity = GravityFlags.CenterVertical
            };

            tf.SetBackgroundColor(context.Resources.GetColor(Resource.Color.White));
            tf.SetTextColor(context.Resources.GetColor(Resource.Color.DarkBlue));
            tf.TextSize = textSize;

            tf.SetPadding(Helper.dpToPx(5), Helper.dpToPx(5), Helper.dpToPx(5), Helper.dpToPx(5));

            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1f);

            lp.SetMargins(Helper.dpToPx(10), Helper.dpToPx(5), Helper.dpToPx(10), Helper.dpToPx(5));

            tf.LayoutParameters = lp;
            tf.SetSingleLine(true);
            return tf;
        }

        /// <summary>
        /// Vertical container with 5-unit padding and a 10-unit margin on all four sides; it is
        /// weighted 1 like the other factory views.
        /// </summary>
        public static LinearLayout CreateLinearLayout(Context context)
        {
            var view = new LinearLayout(context);
            view.Orientation = global::Android.Widget.Orientation.Vertical;
            view.SetPadding(Helper.dpToPx(5), Helper.dpToPx(5), Helper.dpToPx(5), Helper.dpToPx(5));
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1f);
            lp.SetMargins(Helper.dpToPx(10), Helper.dpToPx(10), Helper.dpToPx(10), Helper.dpToPx(10));
            view.LayoutParameters = lp;
            return view;
        }

        /// <summary>
        /// Horizontal counterpart of CreateLinearLayout, with a smaller margin: 5 left, right and
        /// bottom and 0 at the top, so rows stacked in a vertical parent sit closer together.
        /// </summary>
        public static LinearLayout CreateLinearLayoutHorizontal(Context context)
        {
            var view = new LinearLayout(context);
            view.Orientation = global::Android.Widget.Orientation.Horizontal;
            view.SetPadding(Helper.dpToPx(5), Helper.dpToPx(5), Helper.dpToPx(5), Helper.dpToPx(5));
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1f);
            lp.SetMargins(Helper.dpToPx(5), 0, Helper.dpToPx(5), Helper.dpToPx(5));
            view.LayoutParameters = lp;
            return view;
        }

        /// <summary>
        /// Draws a thin line as a coloured TextView. The horizontal form passes width straight
        /// through as the height in pixels, while the vertical form passes it through Helper.dpToPx
        /// and weights it 1.
        /// </summary>
        public static TextView CreateSeperator(Context context, bool horizontal = true, int width = 2)
        {
            TextView v = new TextView(context);
            v.LayoutParameters = horizontal ? new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, width) : new LinearLayout.LayoutParams(Helper.dpToPx(width), LinearLayout.LayoutParams.MatchParent, 1f);
            v.SetBackgroundColor(Color.ParseColor("#00aaad"));
            return v;
        }

        /// <summary>
        /// Like CreateSeperator but coloured with the LightBlue resource, and in either orientation
        /// it adds a bottom margin of 20 on tablets or 10 on phones to space the heading from the
        /// content below. CreateContent places it under Heading text.
        /// </summary>
        public static TextView CreateHeadingSeperator(Context context, bool horizontal = true, int width = 2)
        {
            TextView v = new TextView(context);
            v.LayoutParameters = horizontal ? new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, width) { BottomMargin = Helper.IsTabletDevice() ? Helper.dpToPx(20) : Helper.dpToPx(10) } : new LinearLayout.LayoutParams(Helper.dpToPx(width), LinearLayout.LayoutParams.MatchParent, 1f) { BottomMargin = Helper.IsTabletDevice() ? Helper.dpToPx(20) : Helper.dpToPx(10) };
            v.SetBackgroundColor(context.Resources.GetColor(Resource.Color.LightBlue));
            return v;
        }

        /// <summary>
        /// Standard body label: DarkBlue text at 16 on phones or 20 on tablets, full width, with
        /// the same 20 or 10 bottom margin. CreateContent's Text, CardText and Link branches start
        /// from this label and then adjust it.
        /// </summary>
        public static TextView CreateLabel(Context context, string text = "")
        {
            var textView = new TextView(context);
            textView.SetTextColor(context.Resources.GetColor(Resource.Color.DarkBlue));
            textView.TextSize = !Helper.IsTabletDevice() ? 16 : 20;
            textView.Text = text;
            textView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent) { BottomMargin = Helper.IsTabletDevice() ? Helper.dpToPx(20) : Helper.dpToPx(10) };
            return textView;
        }

        /// <summary>
        /// Sets only centered alignment and text; no layout params are assigned, so the parent
        /// generates its default params when the view is added.
        /// </summary>
        public static TextView CreateHeaderLabel(Context context, string text = "          ", bool multiLine = false)
        {
            var textView = new TextView(context);
            textView.TextAlignment = TextAlignment.Center;
            textView.Text = text;
            return textView;


        }

        /// <summary>
        /// Bare EditText holding the text and hint, with none of the styling, padding or layout
        /// params that CreateEditText applies.
        /// </summary>
        public static EditText CreateTextField(Context context, string text = "", string placeholder = "")
        {
            EditText editText = new EditText(context);
            editText.Text = text;
            editText.Hint = placeholder;
            return editText;
        }

        /// <summary>
        /// Same as CreateTextField apart from a gray background.
        /// </summary>
        public static EditText CreateDropDownField(Context context, string text = "", string placeholder = "")
        {
            EditText editText = new EditText(context);
            editText.Text = text;
            editText.Hint = placeholder;
            editText.SetBackgroundColor(Color.Gray);
            return editText;
        }

        /// <summary>
        /// Maps one ContentDto to a view. The language flag picks the text, an empty value yields
        /// an empty View, and Type selects a branch. Types with no branch, and a Button whose text
        /// has no "||", return the plain View created on the first line of the method.
        /// </summary>
        public static View CreateContent(Context context, ContentDto content)
        {
            // Fallback result, overwritten by every branch that builds something.
            View contentView = new View(Helper.CurrentActivity);
            var cv = BaseViewModel.IsArabic ? content.ContentAr : content.ContentEn;
            if (string.IsNullOrEmpty(cv))
            {
                return new View(context);
            }

            // Text and CardText share the label styling; CardText is then centered and given top
            // and bottom margins, while plain Text is aligned to the reading side.
            if (content.Type == ContentType.Text || content.Type == ContentType.CardText)
            {
                TextView textView = CreateLabel(context, cv);
                if (content.Bold)
                {
                    textView.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                }

                if (content.Underline)
                {
                    textView.PaintFlags |= PaintFlags.UnderlineText;
                }

                // Replacing LayoutParameters here discards CreateLabel's params and adds a top
                // margin equal to the bottom one, 20 on tablets or 10 on phones.
                if (content.Type == ContentType.CardText)
                {
                    textView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent) { BottomMargin = Helper.IsTabletDevice() ? Helper.dpToPx(20) : Helper.dpToPx(10), TopMargin = Helper.IsTabletDevice() ? Helper.dpToPx(20) : Helper.dpToPx(10) };
                    textView.Gravity = GravityFlags.CenterHorizontal;
                }
                else
                {
                    textView.Gravity = BaseViewModel.IsArabic ? GravityFlags.Right : GravityFlags.Left;
                }

                // FontColor must be a string Color.ParseColor accepts, such as "#RRGGBB". The 14
                // dip size is set only when no colour is given, so a coloured label keeps
                // CreateLabel's 16 or 20.
                if (!string.IsNullOrEmpty(content.FontColor))
                {
                    textView.SetTextColor(Color.ParseColor(content.FontColor));
                }
                else
                {
                    textView.SetTextColor(context.Resources.GetColor(Resource.Color.DarkBlue));
                    textView.SetTextSize(global::Android.Util.ComplexUnitType.Dip, 14);
                }


                contentView = textView;
            }
            else if (content.Type == ContentType.Image)
            {
                ImageView imageView = new ImageView(context);
                imageView.SetAdjustViewBounds(true);
                imageView.SetScaleType(ImageView.ScaleType.FitCenter);
                imageView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Helper.dpToPx(300)) { Gravity = GravityFlags.Center, BottomMargin = Helper.IsTabletDevice() ? Helper.dpToPx(20) : Helper.dpToPx(10) };
                // Shows a placeholder while loading and an error image on failure, retries up to 3
                // times with a 300 ms delay, and downsamples to 300 dip height to match the view,
                // so large images are not decoded at full size.
                ImageService.Instance.LoadUrl(cv).LoadingPlaceholder("ic_placeholder.jpg", FFImageLoading.Work.ImageSource.CompiledResource).ErrorPlaceholder("ic_error.png", FFImageLoading.Work.ImageSource.CompiledResource).Retry(3, 300).DownSampleInDip(0, 300).Into(imageView);

                contentView = imageView;
                // A tap publishes an ImageClickedMessage carrying this view and the URL; any
                // subscriber to that message on the messenger resolved here receives it.
                imageView.Click += (sender, e) =>
                {
                    Resolver.CurrentResolver.Resolve<IMvxMessenger>().Publish(new ImageClickedMessage(contentView, cv));
                };
            }
            else if (content.Type == ContentType.Heading)
            {
                TextView textView = new TextView(context);
                textView.SetTextColor(context.Resources.GetColor(Resource.Color.DarkBlue70));
                textView.TextSize = !Helper.IsTabletDevice() ? 16 : 22;
                textView.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                textView.Text = cv.Trim();
                textView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent) { BottomMargin = Helper.IsTabletDevice() ? Helper.dpToPx(10) : Helper.dpToPx(5) };
                textView.Gravity = BaseViewModel.IsArabic ? GravityFlags.Right : GravityFlags.Left;

                var separator = CreateHeadingSeperator(context);

                var lView = new LinearLayout(context)
                { LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent) { BottomMargin = Helper.IsTabletDevice() ? Helper.dpToPx(10) : Helper.dpToPx(5) },
                    Orientation = global::Android.Widget.Orientation.Vertical
                };
                lView.AddView(textView);
                lView.AddView(separator);
                contentView = lView;
            }
            else if (content.Type == ContentType.File)
            {
                LinearLayout ll = new LinearLayout(context);
                ll.Orientation = global::Android.Widget.Orientation.Vertical;
                ll.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);


                var imageView = new ImageView(Helper.CurrentActivity);

                imageView.LayoutParameters = Helper.IsTabletDevice() ? new LinearLayout.LayoutParams(Helper.dpToPx(200), Helper.dpToPx(200)) { BottomMargin = Helper.dpToPx(10) } : new LinearLayout.LayoutParams(Helper.dpToPx(150), Helper.dpToPx(150)) { BottomMargin = Helper.dpToPx(5) };

                // Gravity is set on the existing params object and the params are assigned back,
                // so the image is centered within the vertical layout.
                LinearLayout.LayoutParams lpp = (LinearLayout.LayoutParams)imageView.LayoutParameters;
                lpp.Gravity = GravityFlags.Center;
                imageView.LayoutParameters = lpp;

                var textView = new TextView(Helper.CurrentActivity);
                textView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent) { BottomMargin = Helper.IsTabletDevice() ? Helper.dpToPx(10) : Helper.dpToPx(5) };
                LinearLayout.LayoutParams lp = (LinearLayout.LayoutParams)textView.LayoutParameters;
                lp.Gravity = GravityFlags.Center;
                textView.LayoutParameters = lp;
                textView.TextSize = Helper.IsTabletDevice() ? 18 : 14;
                textView.SetTextColor(context.Resources.GetColor(Resource.Color.DarkBlue));
                textView.Gravity = GravityFlags.CenterHorizontal;

                string pdfUrl;

                // The "||" test is on the whole text, but the split on ";;" comes first, so "||"
                // is only handled inside the second part. Without "||" the block shows image and
                // caption and has no click handler.
                if (!cv.Contains("||"))
                {
                    var split = cv.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries);
                    pdfUrl = split[0];
                    textView.Text = split[1];
                }
                else
                {
                    var split = cv.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries);
                    var splitUrl = split[1].Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                    pdfUrl = split[0];
                    textView.Text = splitUrl[0];
                    ll.Click += (sender, e) =>
                    {
                        var url = splitUrl[1];
                        Browser.OpenAsync(url);
                    };
                }

                // The image loads the same way as in the Image branch, but with no retry or
                // downsampling.
                ImageService.Instance.LoadUrl(pdfUrl).LoadingPlaceholder("ic_placeholder.jpg", FFImageLoading.Work.ImageSource.CompiledResource).ErrorPlaceholder("ic_error.png", FFImageLoading.Work.ImageSource.CompiledResource).Into(imageView);

                ll.AddView(imageView);
                ll.AddView(textView);
                contentView = ll;
            }
            else if (content.Type == ContentType.Link)
            {
                TextView textView = CreateLabel(context, "");
                textView.Gravity = BaseViewModel.IsArabic ? GravityFlags.Right : GravityFlags.Left;
                // Assigning rather than OR-ing replaces all other paint flags on the label with
                // underline alone.
                textView.PaintFlags = PaintFlags.UnderlineText;
                string labelLink;

                if (!cv.Contains(";;"))
                {
                    textView.Text = cv;
                    labelLink = cv;
                }
                else
                {
                    var split = cv.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries);
                    string labelText = split[0];
                    labelLink = split[1];

                    textView.Text = labelText;
                }

                textView.Click += (sender, e) =>
                {
                    Browser.OpenAsync(labelLink);
                };

                contentView = textView;
            }
            else if (content.Type == ContentType.Button)
            {
                var ll = new LinearLayout(context);

                // Single-row case: there is no ";;" to split on, so the text is split on "||"
                // alone and a separator is added under the row.
                if (!cv.Contains(";;") && cv.Contains("||"))
                {
                    ll.Orientation = global::Android.Widget.Orientation.Vertical;
                    var horizontalView = new LinearLayout(context);
                    horizontalView.SetGravity(GravityFlags.CenterVertical);
                    horizontalView.SetPadding(0, Helper.dpToPx(5), 0, Helper.dpToPx(5));
                    horizontalView.Orientation = Orientation.Horizontal;
                    var split = cv.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                    string text = split[0];
                    string pdfUrl = split[1];

                    var label = new TextView(context);
                    label.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1f);
                    label.Text = text;
                    label.Gravity = BaseViewModel.IsArabic ? GravityFlags.Right : GravityFlags.CenterVertical;
                    label.SetTextColor(context.Resources.GetColor(Resource.Color.DarkBlue));
                    label.TextSize = !Helper.IsTabletDevice() ? 16 : 20;

                    label.Click += (sender, e) =>
                    {
                        Browser.OpenAsync(pdfUrl);
                    };

                    var button = new Button(context);
                    // The arrow button is a fixed square, 50 on tablets or 30 on phones, while the
                    // weighted label takes the rest of the row.
                    button.LayoutParameters = new LinearLayout.LayoutParams(Helper.IsTabletDevice() ? Helper.dpToPx(50) : Helper.dpToPx(30), Helper.IsTabletDevice() ? Helper.dpToPx(50) : Helper.dpToPx(30));
                    button.Gravity = GravityFlags.CenterVertical;
                    button.SetBackgroundResource(Resource.Drawable.forward);

                    button.Click += (sender, e) =>
                    {
                        Browser.OpenAsync(pdfUrl);
                    };

                    horizontalView.AddView(label);
                    horizontalView.AddView(button);

                    ll.AddView(horizontalView);
                    ll.AddView(CreateSeperator(context));
                    contentView = ll;
                }
                else if (cv.Contains("||"))
                {
                    var split = cv.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var s in split)
                    {
                        var splitString = s.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                        string text = splitString[0];
                        // pdfUrl is declared inside the loop, so each click lambda captures its
                        // own row's URL instead of the last one.
                        string pdfUrl = splitString[1];

                        ll.Orientation = global::Android.Widget.Orientation.Vertical;
                        var localView = new LinearLayout(context);
                        localView.Orientation = Orientation.Horizontal;
                        localView.SetPadding(0, Helper.dpToPx(5), 0, Helper.dpToPx(5));
                        localView.SetGravity(GravityFlags.CenterVertical);

                        var label = new TextView(context);
                        label.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1f);
                        label.Text = text;
                        label.Gravity = BaseViewModel.IsArabic ? GravityFlags.Right : GravityFlags.CenterVertical;
                        label.SetTextColor(context.Resources.GetColor(Resource.Color.DarkBlue));
                        label.TextSize = !Helper.IsTabletDevice() ? 16 : 20;
                        label.Click += (sender, e) =>
                        {
                            Browser.OpenAsync(pdfUrl);
                        };

                        var button = new Button(context);
                        button.LayoutParameters = new LinearLayout.LayoutParams(Helper.IsTabletDevice() ? Helper.dpToPx(50) : Helper.dpToPx(30), Helper.IsTabletDevice() ? Helper.dpToPx(50) : Helper.dpToPx(30));
                        button.Gravity = GravityFlags.CenterVertical;
                        button.SetBackgroundResource(Resource.Drawable.forward);
                        button.Click += (sender, e) =>
                        {
                            Browser.OpenAsync(pdfUrl);
                        };

                        localView.AddView(label);
                        localView.AddView(button);

                        ll.AddView(localView);
                        ll.AddView(CreateSeperator(context));
                    }
                    contentView = ll;
                }
            }

            // Callers get either the built view or the fallback View, never null.
            return contentView;
        }

    }
}
