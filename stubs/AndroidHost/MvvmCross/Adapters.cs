// Stand-in for MvvmCross 7's Android list views (MvvmCross.Platforms.Android.Binding.Views): MvxAdapter makes a row per item
// of ItemsSource from the item template (local:MvxItemTemplate; a spinner's list from local:MvxDropDownItemTemplate, else the
// item template), inflated with its bindings and the item as DataContext; a collection change refreshes the list.
// MvxListView and MvxSpinner take the templates from their layout element and hand ItemsSource to their adapter.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxAdapter
    {
        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }

        object GetRawItem(int position);

        int GetPosition(object item);
    }

    public class MvxAdapter : BaseAdapter, IMvxAdapter
    {
        private IEnumerable _itemsSource;

        public MvxAdapter(Context context) : this(context, MvxAndroidBindingContext.Current)
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext;
        }

        protected Context Context { get; }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public int ItemTemplateId { get; set; }

        public int DropDownItemTemplateId { get; set; }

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

        public override int Count => _itemsSource?.Cast<object>().Count() ?? 0;

        public object GetRawItem(int position) => _itemsSource.Cast<object>().ElementAt(position);

        public int GetPosition(object item) => _itemsSource?.Cast<object>().ToList().IndexOf(item) ?? -1;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent) => GetBindableView(convertView, GetRawItem(position), parent, ItemTemplateId);

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
            => GetBindableView(convertView, GetRawItem(position), parent, DropDownItemTemplateId != 0 ? DropDownItemTemplateId : ItemTemplateId);

        /// <summary>
        /// convertView is ignored, so every call inflates a fresh row bound to the item; MvvmCross
        /// instead reuses a recycled row made from the same template and only swaps its
        /// DataContext.
        /// </summary>
        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
            => new MvxAndroidBindingContext(Context, BindingContext.LayoutInflaterHolder, dataContext).BindingInflate(templateId, parent, false);

        // The template a list's layout element names, e.g. local:MvxItemTemplate="@layout/item_text".
        internal static int ReadTemplateId(IAttributeSet attributes, string name)
        {
            var reference = attributes.GetAttributeValue(LayoutInflater.AppNs, name);
            return reference == null ? 0 : LayoutInflater.Id(reference);
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
    }

    public class MvxAdapter<TItem> : MvxAdapter where TItem : class
    {
        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }
    }

    // A tapped row runs ItemClick with its item. An adapter the app sets takes over ItemsSource and the item template.
    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs) : base(context)
        {
            Adapter = new MvxAdapter(context) { ItemTemplateId = MvxAdapter.ReadTemplateId(attrs, "MvxItemTemplate") };
            base.ItemClick += (sender, e) =>
            {
                var item = Adapter.GetRawItem(e.Position);
                if (ItemClick?.CanExecute(item) == true)
                    ItemClick.Execute(item);
            };
        }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set
            {
                var existing = Adapter;
                if (existing != null && value != null)
                {
                    value.ItemsSource = existing.ItemsSource;
                    value.ItemTemplateId = existing.ItemTemplateId;
                    existing.ItemsSource = null;
                }
                base.Adapter = (BaseAdapter)value;
            }
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        [MvxSetToNullAfterBinding]
        public new ICommand ItemClick { get; set; }
    }

    // Shows its selected item with the item template; its list of items uses the drop-down template.
    public class MvxSpinner : Spinner
    {
        /// <summary>
        /// Unlike MvvmCross's MvxSpinner, this one has no SelectedItem or HandleItemSelected, so
        /// choosing an item sends nothing back through bindings.
        /// </summary>
        public MvxSpinner(Context context, IAttributeSet attrs) : base(context)
        {
            base.Adapter = new MvxAdapter(context)
            {
                ItemTemplateId = MvxAdapter.ReadTemplateId(attrs, "MvxItemTemplate"),
                DropDownItemTemplateId = MvxAdapter.ReadTemplateId(attrs, "MvxDropDownItemTemplate")
            };
        }

        public new IMvxAdapter Adapter => (IMvxAdapter)base.Adapter;

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }
    }
}
