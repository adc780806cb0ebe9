/*
 * Recycler adapters and view holders for the home screen's departments, options and navigation,
 * and for the rooms-and-suites list. Each adapter gives every new holder its own binding context.
 * OnBindViewHolder casts the item at the position to its DTO, then calls the holder's configure
 * method, which fills the views by hand. Department icons load through FFImageLoading as circles.
 * Options map fixed ids to card images, navigation rows adjust only layout, and room rows choose
 * Arabic or English text plus the first image content.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.ViewModels;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using System.Linq;

namespace teltaRo.Android.Views.Home.Adapters
{
    /// <summary>
    /// Configure reads DataContext, so the DataContext must be set to a DepartmentDto before it is
    /// called.
    /// </summary>
    public class HomeDepartmentItemHolder : MvxRecyclerViewHolder
    {
        private HomeViewModel _departmentsListViewModel;
        private Context _activity;
        private ImageView _imageView;
        private TextView _deptName;
        private TextView _txtTeam;

        public HomeDepartmentItemHolder(View itemView, IMvxAndroidBindingContext context, HomeViewModel departmentsListViewModel, Context activity)
            : base(itemView, context)
        {
            _departmentsListViewModel = departmentsListViewModel;
            _activity = activity;

            var departmentDto = DataContext as DepartmentDto;

            _imageView = itemView.FindViewById<ImageView>(Resource.Id.DepartmentListItemImageView);
            _deptName = itemView.FindViewById<TextView>(Resource.Id.DepartmentListItemNameTextView);
            // Department names wrap to at most two lines, with an ellipsis at the end when longer.
            _deptName.SetMaxLines(2);
            _deptName.Ellipsize = TextUtils.TruncateAt.End;
        }

        public void Configure()
        {
            var departmentDto = DataContext as DepartmentDto;
            // Cancels any load still running for this image view and clears it first, so a slow
            // load for the previous department cannot overwrite a recycled row.
            ImageService.Instance.CancelWorkForView(_imageView);
            _imageView.SetImageDrawable(null);

            // A DataContext that is not a DepartmentDto gives null here, and reading Name then
            // throws.
            _deptName.Text = departmentDto.Name;

            // The icon is decoded down to 50 by 50 dip before the circle crop.
            var width = 50;
            var height = 50;
            // A failed download is retried up to 3 times, 300 ms apart; placeholders come from
            // compiled resources.
            ImageService.Instance.LoadUrl(departmentDto.Icon)
                .LoadingPlaceholder("ic_placeholder.jpg", ImageSource.CompiledResource)
                .ErrorPlaceholder("ic_error.png", ImageSource.CompiledResource)
                .Transform(new CircleTransformation()).Retry(3, 300)
                .DownSampleInDip(width, height)
                .Into(_imageView);
        }
    }

    public class HomeoptionAdapter : MvxRecyclerAdapter
    {
        private HomeViewModel _vm;

        public HomeoptionAdapter(IMvxAndroidBindingContext bindingcontext, HomeViewModel vm) : base(bindingcontext)
        {
            _vm = vm;
        }
        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new HomeOptionViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext);
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var viewHolder = holder as HomeOptionViewHolder;
            // The cast throws InvalidCastException if the bound source holds anything other than
            // HomeOptionDto.
            var opt = (teltaRo.Core.Home.Contract.Dto.HomeOptionDto)GetItem(position);
            viewHolder.DataContext = opt;
            viewHolder.ConfigureViewHolder(opt);
        }
    }

    public class HomeOptionViewHolder : MvxRecyclerViewHolder
    {
        private TextView _lblName;
        private ImageView _ivPreview;

        public teltaRo.Core.Home.Contract.Dto.HomeOptionDto HomeOption { get; set; }

        public HomeOptionViewHolder(View itemview, IMvxAndroidBindingContext context) : base(itemview, context)
        {
            _lblName = itemview.FindViewById<TextView>(Resource.Id.home_op_lbl_name);
            _ivPreview = itemview.FindViewById<ImageView>(Resource.Id.home_op_iv_preview);
        }

        public void ConfigureViewHolder(teltaRo.Core.Home.Contract.Dto.HomeOptionDto option)
        {
            // Stored before the null check, so a null option clears HomeOption.
            HomeOption = option;
            if (option == null) { return; }
            _lblName.Text = option.TitleName;

            // Ids 1 to 4 each pick a card drawable. Any other id leaves the image the recycled
            // view last showed; for example, a holder that showed id 2 and is rebound to id 7
            // keeps cardhome3.
            if (option.Id == 1)
            {
                _ivPreview.SetImageResource(Resource.Drawable.cardemergency2);
            }
            else if (option.Id == 2)
            {
                _ivPreview.SetImageResource(Resource.Drawable.cardhome3);
            }
            else if (option.Id == 3)
            {
                _ivPreview.SetImageResource(Resource.Drawable.cardappointment3);
            }
            else if (option.Id == 4)
            {
                _ivPreview.SetImageResource(Resource.Drawable.cardambulance);
            }
        }
    }

    public class NavigationAdapter : MvxRecyclerAdapter
    {
        public NavigationAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {

        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, viewType, bindingContext);

            return new NavigationViewHolder(view, bindingContext);
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // The cast throws if the item is not a NavigationOptionDto; UpdateView sets only
            // layout, not the row's content.
            var item = (teltaRo.Core.Home.Contract.Dto.NavigationOptionDto)GetItem(position);

            var viewHolder = (NavigationViewHolder)holder;
            viewHolder.UpdateView(item);
        }
    }

    public class NavigationViewHolder : MvxRecyclerViewHolder
    {
        private LinearLayout _llMain;
        private TextView _txtTitle;

        public NavigationViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            _llMain = itemView.FindViewById<LinearLayout>(Resource.Id.nav_ll_main);
            _txtTitle = itemView.FindViewById<TextView>(Resource.Id.nav_txt_title);
        }

        public void UpdateView(teltaRo.Core.Home.Contract.Dto.NavigationOptionDto option)
        {
            // Reset on every bind: the title fills the row's width and takes weight 1 inside the
            // LinearLayout.
            _txtTitle.LayoutParameters = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent,
                ViewGroup.LayoutParams.WrapContent) { Weight = 1f };


            if (BaseViewModel.IsArabic)
            {
                // SetPadding works in pixels; this gives 30 px right padding in Arabic and zeroes
                // the other sides, replacing padding from the layout.
                _txtTitle.SetPadding(0, 0, 30, 0);
            }
        }
    }

    public class RoomsAndSuitesAdapter : MvxRecyclerAdapter
    {
        private teltaRo.Core.ViewModels.PatientsAndVisitors.PatientsAndVisitorsViewModel _vm;

        public RoomsAndSuitesAdapter(IMvxAndroidBindingContext bindingcontext, teltaRo.Core.ViewModels.PatientsAndVisitors.PatientsAndVisitorsViewModel vm) : base(bindingcontext)
        {
            _vm = vm;
        }
        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new RoomsAndSuitesViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext);
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var viewHolder = holder as RoomsAndSuitesViewHolder;
            // Items must be HeadingDto; anything else throws InvalidCastException.
            var heading = (HeadingDto)GetItem(position);
            viewHolder.DataContext = heading;
            viewHolder.ConfigureViewHolder(heading);
        }

    }

    public class RoomsAndSuitesViewHolder : MvxRecyclerViewHolder
    {
        private TextView _txtTitle;
        private TextView _txtDescription;
        private ImageView _ivRoom;
        private ImageView _ivArrow;
        private LinearLayout _llDetails;
        public HeadingDto Rooms { get; set; }

        public RoomsAndSuitesViewHolder(View itemview, IMvxAndroidBindingContext context) : base(itemview, context)
        {
            _txtDescription = itemview.FindViewById<TextView>(Resource.Id.rooms_adp_suites_txt_description);
            _txtTitle = itemview.FindViewById<TextView>(Resource.Id.rooms_adp_suites_txt_title);
            _ivRoom = itemview.FindViewById<ImageView>(Resource.Id.rooms_adp_suite_rooms_iv);
            _ivArrow = itemview.FindViewById<ImageView>(Resource.Id.rooms_adp_suites_arrow_iv);
            _llDetails = itemview.FindViewById<LinearLayout>(Resource.Id.rooms_adp_suites_llDetails);

        }

        public void ConfigureViewHolder(HeadingDto rooms)
        {
            // Stored before the null check, so a null heading clears Rooms and leaves the views as
            // last drawn.
            Rooms = rooms;
            if (rooms == null) { return; }

            _txtTitle.Text = BaseViewModel.IsArabic ? rooms.NameAr : rooms.NameEn;
            // First throws InvalidOperationException when Contents is empty; the description comes
            // from the first content of any type.
            var des = rooms.Contents.First();
            _txtDescription.Text = BaseViewModel.IsArabic ? des.ContentAr : des.ContentEn;
            // Collects the language-matched text of every Image-typed content. For example,
            // contents [text, image A, image B] give description text and image A.
            var imgUrl = rooms.Contents
                        .Where(x => x.Type == ContentType.Image)
                        .Select(x => BaseViewModel.IsArabic ? x.ContentAr : x.ContentEn)
                        .ToList();

            // Null when the heading has no Image content.
            var url = imgUrl.FirstOrDefault();
            // Placeholders come from the application bundle, whereas department icons use compiled
            // resources; the previous load is not cancelled before this one starts.
            ImageService.Instance.LoadUrl(url)
                 .LoadingPlaceholder("ic_placeholder.jpg", ImageSource.ApplicationBundle)
                 .ErrorPlaceholder("ic_error.png", ImageSource.ApplicationBundle)
                 .Into(_ivRoom);

        }
    }
}
