/*
 * Shows guideline headings as expandable sections, each filling its detail area with rows of up to
 * two document tiles. A tile opens its item's Details link in the browser. Each heading's expanded
 * state lives on its DTO's IsExpanded flag. The header click handler, attached once per holder in
 * OnCreateViewHolder, flips that flag. ConfigureViewHolder reapplies the flag on every bind, so a
 * recycled holder shows the state of the heading it now holds. OnBindViewHolder runs the base
 * binding, sets the DataContext and then rebuilds the holder's content.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CarouselView;
using teltaRo.Android.Controls;
using teltaRo.Android.Views.PatientsAndVisitors;
using teltaRo.Core.Model.Dto;
using teltaRo.Core.ViewModels.HealthInformation;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Xamarin.Essentials;
using Activity = Android.App.Activity;
using Color = Android.Graphics.Color;
using Uri = Android.Net.Uri;

namespace teltaRo.Android.Views.HealthInformation
{
    public class PatientEducationAdapter : MvxRecyclerAdapter
    {
        GuidelinesandLeafletsViewModel _vm;
        Activity _activity;
        /// <summary>
        /// Keeps the view model for the click handler and the activity used as the context for the
        /// tiles built at bind time.
        /// </summary>
        public PatientEducationAdapter(
          IMvxAndroidBindingContext bindingcontext, GuidelinesandLeafletsViewModel vm, Activity activity) : base(bindingcontext)
        {
            _vm = vm;
            _activity = activity;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets its own binding context from the parent's context and the adapter's
            // shared inflater holder.
            MvxAndroidBindingContext context = new MvxAndroidBindingContext(
              parent.Context, BindingContext.LayoutInflaterHolder);
            var viewholder = new PatientEducationViewHolder(InflateViewForHolder(parent, viewType, context), context, _vm, _activity);

            // Attached here rather than on bind, so a recycled holder never collects a second
            // handler.
            viewholder._llHeader.Click += (sender, e) =>
            {
                // The heading is found by the holder's position at click time in the view model's
                // GuidelinesHeadings list, so that list must match the adapter's items in the same
                // order.
                var heading = _vm.GuidelinesHeadings[viewholder.AdapterPosition];
                heading.IsExpanded = !heading.IsExpanded;
                viewholder._llDetails.Visibility = heading.IsExpanded? ViewStates.Visible:ViewStates.Gone;
                viewholder.IvTransDropdown.SetBackgroundResource(heading.IsExpanded?Resource.Drawable.drop_up:Resource.Drawable.drop_down);
            };

            return viewholder;
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var viewholder = holder as PatientEducationViewHolder;
            // The cast yields null for any item that is not a GuidelinesHeadingDto, and
            // ConfigureViewHolder then leaves the row untouched.
            var heading = GetItem(position) as GuidelinesHeadingDto;
            viewholder.DataContext = heading;
            viewholder.ConfigureViewHolder(heading);
        }


    }
    public class PatientEducationViewHolder : MvxRecyclerViewHolder
    {
        GuidelinesandLeafletsViewModel _vm;
        Activity _activity;
        TextView _txtHeaderTitle;

        public ImageView IvTransDropdown;
        public LinearLayout _llHeader,_llDetails;

        public PatientEducationViewHolder(View itemview, IMvxAndroidBindingContext context, GuidelinesandLeafletsViewModel vm, Activity activity) : base(itemview, context)
        {
            _vm = vm;
            _activity = activity;
            _txtHeaderTitle = itemview.FindViewById<TextView>(Resource.Id.txtHeaderTitle);

            _llHeader = itemview.FindViewById<LinearLayout>(Resource.Id.llRow);
            _llDetails = itemview.FindViewById<LinearLayout>(Resource.Id.llDetaails);
            IvTransDropdown = itemview.FindViewById<ImageView>(Resource.Id.ivTransDropdown);
 
        }
        public void ConfigureViewHolder(GuidelinesHeadingDto heading)
        {
            if (heading == null)
                return;


            _txtHeaderTitle.Text = heading.Title;

            // Clears tiles from whatever heading this recycled holder showed before, so rows don't
            // pile up across binds.
            _llDetails.RemoveAllViews();

            List<LinearLayout> Rows = new List<LinearLayout>();
            // Loop through data items
            if (heading.Items != null)
            {
                for (int i = 0; i < heading.Items.Count; i++)
                {
                    LinearLayout _llRow = new LinearLayout(_activity)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent),
                        Orientation = Orientation.Horizontal
                    }; ;

                    // Get first item
                    var firstItem = heading.Items[i];

                    // Get second item if available
                    GuidelinesDto secondItem = null;
                    // Items are paired into two-tile rows by advancing i an extra step. For
                    // example, 5 items give rows (0,1), (2,3) and (4), and the last row holds one
                    // tile.
                    if (i + 1 < heading.Items.Count)
                    {
                        secondItem = heading.Items[i + 1];
                        i++; // Skip next in next loop
                    }

                    // The callback opens the Details text with Xamarin.Essentials Browser, and
                    // does nothing when Details is null or empty.
                    var firstControl = new DocumentControl(_activity, firstItem, item =>
                    {
                        if (!string.IsNullOrEmpty(item.Details))
                        {
                            Xamarin.Essentials.Browser.OpenAsync(firstItem.Details);
                        }
                    });

                    _llRow.AddView(firstControl);
                    if (secondItem != null)
                    {

                        var secondControl = new DocumentControl(_activity, secondItem, item =>
                        {
                            if (!string.IsNullOrEmpty(item.Details))
                            {
                                Xamarin.Essentials.Browser.OpenAsync(secondItem.Details);
                            }


                        });
                        _llRow.AddView(secondControl);

                    }
                    Rows.Add(_llRow);
                }

                foreach (LinearLayout r in Rows)
                { _llDetails.AddView(r); }
                // Visibility and the arrow icon are set from the stored flag, matching what the
                // header click handler sets.
                _llDetails.Visibility = heading.IsExpanded?ViewStates.Visible:ViewStates.Gone;
                IvTransDropdown.SetBackgroundResource(heading.IsExpanded?Resource.Drawable.drop_up:Resource.Drawable.drop_down);
            }
        }
    }

}
