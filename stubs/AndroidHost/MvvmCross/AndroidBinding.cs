// Stand-in for MvvmCross 7's Android binding (MvvmCross.Platforms.Android.Binding, .BindingContext, .Target): the binding
// context that inflates layouts through the host's LayoutInflater and binds each view's local:MvxBind to its data context,
// BindingInflate for activities and fragments, and the Android target bindings (a spinner's SelectedItem, a compound
// button's Checked, both two-way; TextView's Text is two-way through its TextChanged event).
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding
{
    public static class MvxAndroidBindingBuilder
    {
        public static void DoRegistration(IEnumerable<Assembly> valueConverterAssemblies)
        {
            MvxTargetBindingFactoryRegistry.RegisterCustomBindingFactory<MvxSpinner>("SelectedItem", spinner => new MvxSpinnerSelectedItemBinding(spinner));
            MvxTargetBindingFactoryRegistry.RegisterCustomBindingFactory<CompoundButton>("Checked", button => new MvxPropertyInfoTargetBinding(
                button, typeof(CompoundButton).GetProperty(nameof(CompoundButton.Checked)), typeof(CompoundButton).GetEvent(nameof(CompoundButton.CheckedChange))));
            MvxTargetBindingFactoryRegistry.RegisterDefaultBindingName<TextView>("Text");
            Mvx.IoCProvider.RegisterSingleton(new MvxValueConverterRegistry(valueConverterAssemblies));
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    // Set to one of the spinner's items (a value not among them is ignored); changes as an item is picked.
    public class MvxSpinnerSelectedItemBinding : MvxTargetBinding
    {
        private readonly MvxSpinner _spinner;

        public MvxSpinnerSelectedItemBinding(MvxSpinner spinner) : base(spinner)
        {
            _spinner = spinner;
            spinner.ItemSelected += OnItemSelected;
        }

        public override Type TargetValueType => typeof(object);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override void SetValue(object value)
        {
            var position = _spinner.Adapter.GetPosition(value);
            if (position >= 0)
                _spinner.SetSelection(position);
        }

        public override void Dispose() => _spinner.ItemSelected -= OnItemSelected;

        private void OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e) => FireValueChanged(_spinner.Adapter.GetRawItem(e.Position));
    }
}

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }

        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToParent);
    }

    // While it inflates it is the Current context: MvvmCross lists made by the layout take it for their default adapters.
    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        /// <summary>
        /// droidContext is ignored in this stub; inflation goes only through the layout inflater
        /// holder.
        /// </summary>
        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null) : base(source)
        {
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        internal static MvxAndroidBindingContext Current { get; private set; }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToParent)
        {
            var outer = Current;
            Current = this;
            try
            {
                return LayoutInflaterHolder.LayoutInflater.Inflate(resourceId, viewGroup, attachToParent, Bind);
            }
            finally
            {
                Current = outer;
            }
        }

        private void Bind(View view, IAttributeSet attributes)
        {
            var text = attributes.GetAttributeValue(LayoutInflater.AppNs, "MvxBind");
            if (text != null)
                foreach (var binding in MvxFromTextBinder.Bind(DataContext, view, MvxFromTextBinder.Parse(text)))
                    RegisterBinding(binding);
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToParent)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToParent);
    }
}
