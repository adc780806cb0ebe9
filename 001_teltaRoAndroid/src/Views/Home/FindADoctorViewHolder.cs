/*
 * Binds one physician row in a MvvmCross RecyclerView. The constructor looks up the row's child
 * views once and wires the booking button to the view model's command. Configure then fills those
 * views from the holder's current DataContext, so it expects DataContext to already hold a
 * PhysicianDto. The click handler reads DataContext at click time, so after the holder is recycled
 * it books for whichever item is bound at that moment.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using Google.Android.Material.TextField;
using Microsoft.AppCenter.Crashes;
using MvvmCross.Base;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using System;

namespace teltaRo.Android.Views.Home
{
    public class FindADoctorViewHolder : MvxRecyclerViewHolder
    {
        FindDoctorViewModel _vm;
        Activity _activity;
        ImageView ivPhysician;
        TextView lblPhysicianName, lblPhysicianSpeciality;
        LinearLayout llPhysicianRow;
        Button btnBookAppointment;
        public FindADoctorViewHolder(View itemView, IMvxAndroidBindingContext context, FindDoctorViewModel vm,  Activity activity) : base(itemView, context)
        {
            this._vm = vm;
            this._activity = activity;
            DepartmentDto item = this.DataContext as DepartmentDto;

            llPhysicianRow = itemView.FindViewById<LinearLayout>(Resource.Id.llPhysicianRow);
            ivPhysician = itemView.FindViewById<ImageView>(Resource.Id.iConImageView);
            lblPhysicianName = itemView.FindViewById<TextView>(Resource.Id.lblPhysicianName);
            lblPhysicianSpeciality = itemView.FindViewById<TextView>(Resource.Id.lblPhysicianSpeciality);
            btnBookAppointment = itemView.FindViewById<Button>(Resource.Id.btnBookAppointment);
            // The handler is attached once per holder here, not in Configure, so binding the
            // holder to new items adds no extra handlers.
            btnBookAppointment.Click += (sender, e) =>
            {
                _vm.RequestAppointmentCommand.Execute(DataContext);
            };
        }
        public void Configure()
        {
            PhysicianDto item = this.DataContext as PhysicianDto;

            LinearLayout.LayoutParams cardparams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            cardparams.Gravity = GravityFlags.CenterVertical;

            // The decode size is in dips: 100 on tablets and 70 otherwise. It is passed to
            // DownSampleInDip to limit decoded image size.
            int height = Helper.IsTabletDevice() ? 100 : 70;
            int width = Helper.IsTabletDevice() ? 100 : 70;

            // Crops the image to a circle and shows a placeholder while loading. A failed load is
            // retried up to 3 times, 300 ms apart, before the error image is shown.
            ImageService.Instance.LoadUrl(item.ImageUrl)
                        .Transform(new CircleTransformation())
                        .LoadingPlaceholder("ic_placeholder.jpg", FFImageLoading.Work.ImageSource.CompiledResource)
                        .ErrorPlaceholder("ic_error.png", FFImageLoading.Work.ImageSource.CompiledResource)
                        .Retry(3, 300)
                        .DownSampleInDip(height, width).Into(ivPhysician);

            lblPhysicianName.Text = item.PhysicianName.Trim();
            // A missing title becomes an empty string so the visibility check below can hide the
            // label.
            if (!string.IsNullOrEmpty(item.PhysicianTitle))
            {
                lblPhysicianSpeciality.Text = item.PhysicianTitle.Trim();
            }
            else
            {
                lblPhysicianSpeciality.Text = "";
            }
            // A whitespace-only title such as "  " passes the check above, trims to "", and so
            // hides the label.
            lblPhysicianSpeciality.Visibility = string.IsNullOrEmpty( lblPhysicianSpeciality.Text)?ViewStates.Gone : ViewStates.Visible;
            // The label is read from the static IsArabic flag each time Configure runs.
            if (BaseViewModel.IsArabic)
            {
                btnBookAppointment.Text = "موعد الكتاب";
            } else
            {
                btnBookAppointment.Text = "Book Appointment";

            }
        }

    }
}
