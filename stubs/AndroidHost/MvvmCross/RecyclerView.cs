// Stand-in for MvvmCross 7's MvvmCross.DroidX.RecyclerView: MvxRecyclerView with its IMvxRecyclerAdapter (by default an
// MvxRecyclerAdapter on the binding context that inflates the layout, with local:MvxItemTemplate as its item template; an
// adapter the app sets takes over ItemsSource, ItemClick and the template). The adapter makes an MvxRecyclerViewHolder per
// item from the template with its own binding context, binds it to the item, and runs ItemClick with the item of a tapped row;
// a collection change refreshes the rows.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using Widget = AndroidX.RecyclerView.Widget;

namespace MvvmCross.DroidX.RecyclerView.ItemTemplates
{
    public interface IMvxTemplateSelector
    {
        int GetItemLayoutId(int fromViewType);
    }

    // The one item template of every item.
    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        private readonly int _itemTemplateId;

        public MvxDefaultTemplateSelector(int itemTemplateId)
        {
            _itemTemplateId = itemTemplateId;
        }

        public int GetItemLayoutId(int fromViewType) => _itemTemplateId;
    }
}

namespace MvvmCross.DroidX.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }

        ICommand ItemClick { get; set; }

        IMvxTemplateSelector ItemTemplateSelector { get; set; }

        // RecyclerView.Adapter's; the app calls it on MvxRecyclerView.Adapter.
        void NotifyDataSetChanged();
    }

    public class MvxRecyclerView : Widget.RecyclerView
    {
        /// <summary>
        /// The attributes go only to reading the item template id. The RecyclerView base gets just
        /// the context, not the attributes as in MvvmCross, so it reads none of the view's other
        /// XML attributes.
        /// </summary>
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context)
        {
            SetAdapter(new MvxRecyclerAdapter { ItemTemplateSelector = new MvxDefaultTemplateSelector(MvxAdapter.ReadTemplateId(attrs, "MvxItemTemplate")) });
        }

        public new IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (existing == value)
                    return;
                if (existing != null && value != null)
                {
                    value.ItemsSource = existing.ItemsSource;
                    value.ItemClick = existing.ItemClick;
                    value.ItemTemplateSelector = existing.ItemTemplateSelector;
                    existing.ItemsSource = null;
                }
                SetAdapter((Widget.RecyclerView.Adapter)value);
            }
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        [MvxSetToNullAfterBinding]
        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => Adapter.ItemClick = value;
        }
    }

    public class MvxRecyclerAdapter : Widget.RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable _itemsSource;

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext = null)
        {
            BindingContext = bindingContext ?? MvxAndroidBindingContext.Current;
        }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public ICommand ItemClick { get; set; }

        public IMvxTemplateSelector ItemTemplateSelector { get; set; }

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_itemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnItemsSourceCollectionChanged;
                _itemsSource = value;
                if (value is INotifyCollectionChanged changing)
                    changing.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => _itemsSource?.Cast<object>().Count() ?? 0;

        public virtual object GetItem(int viewPosition) => _itemsSource.Cast<object>().ElementAt(viewPosition);

        public override Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext);
        }

        public override void OnBindViewHolder(Widget.RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (MvxRecyclerViewHolder)holder;
            viewHolder.DataContext = GetItem(position);
            viewHolder.Click -= OnItemViewClick;
            viewHolder.Click += OnItemViewClick;
        }

        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
            => bindingContext.BindingInflate(ItemTemplateSelector.GetItemLayoutId(viewType), parent, false);

        private void OnItemViewClick(object sender, EventArgs e)
        {
            var item = ((MvxRecyclerViewHolder)sender).DataContext;
            if (ItemClick?.CanExecute(item) == true)
                ItemClick.Execute(item);
        }

        /// <summary>
        /// Any collection change redraws every row here, where MvvmCross's adapter reports added,
        /// removed or moved ranges to the RecyclerView.
        /// </summary>
        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
    }

    // A row: its bindings follow DataContext; a tap on its view raises Click.
    public class MvxRecyclerViewHolder : Widget.RecyclerView.ViewHolder
    {
        private readonly IMvxBindingContext _bindingContext;

        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            _bindingContext = context;
            itemView.Click += (sender, e) => Click?.Invoke(this, EventArgs.Empty);
        }

        public object DataContext
        {
            get => _bindingContext.DataContext;
            set => _bindingContext.DataContext = value;
        }

        public event EventHandler Click;
    }
}
