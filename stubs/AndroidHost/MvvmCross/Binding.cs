// Stand-in for MvvmCross 7's binding engine (MvvmCross.Binding.*, MvvmCross.Converters): binding contexts, the Swiss-syntax
// text binder behind the layouts' local:MvxBind, the fluent binding sets, and the value converters found by name.
// A binding follows its source path through INotifyPropertyChanged objects ("User.FullName"; "." is the data context itself),
// converts the value and sets its target; a two-way target writes back through ConvertBack. Target bindings are made by name:
// a registered custom one, else the target's property (two-way when the target has a "<Name>Changed" event), else its event,
// which executes the bound command.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Logging;

namespace MvvmCross.Binding
{
    /// <summary>
    /// Only these two modes exist in this stub, while MvvmCross's enum also has Default, OneTime
    /// and OneWayToSource. Here a binding's mode comes from the target's DefaultMode alone.
    /// </summary>
    public enum MvxBindingMode
    {
        TwoWay,
        OneWay
    }

    public static class MvxBindingConstant
    {
        public static readonly object UnsetValue = new object();
    }

    public static class MvxBindingLog
    {
        public static void Warning(string message, params object[] args)
            => MvxLog.Instance?.Log(MvxLogLevel.Warn, () => "MvxBind: " + message, null, args);
    }
}

namespace MvvmCross.Binding.Attributes
{
    // Marks a target property that is set to null when its binding is cleared, so the view lets go of the ViewModel's data.
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MvxSetToNullAfterBindingAttribute : Attribute
    {
    }
}

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.UnsetValue;

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.UnsetValue;
    }

    // Every IMvxValueConverter class of the assemblies, by its name without "ValueConverter" (or "Converter").
    public class MvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();

        public MvxValueConverterRegistry(IEnumerable<Assembly> assemblies)
        {
            foreach (var type in assemblies.Distinct().SelectMany(a => a.GetTypes())
                .Where(t => typeof(IMvxValueConverter).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null))
                _converters[Regex.Replace(type.Name, "(Value)?Converter$", "")] = (IMvxValueConverter)Activator.CreateInstance(type);
        }

        public IMvxValueConverter Find(string name) => _converters.TryGetValue(name, out var converter) ? converter : null;
    }
}

namespace MvvmCross.Binding.Bindings
{
    public class MvxBindingDescription
    {
        public string TargetName { get; set; }

        public string SourcePath { get; set; } = ".";

        public string ConverterName { get; set; }

        public object ConverterParameter { get; set; }
    }

    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { set; }
    }

    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly MvxTargetBinding _target;
        private readonly IMvxValueConverter _converter;
        private readonly string[] _path;
        private readonly List<Action> _unsubscribe = new List<Action>();
        private object _dataContext;
        private bool _updatingTarget;

        public MvxFullBinding(MvxBindingDescription description, MvxTargetBinding target, object dataContext)
        {
            _description = description;
            _target = target;
            // The path is split on dots into plain property names, with no indexer steps such as
            // Items[0], which MvvmCross's source paths accept. Here a name with brackets matches
            // no property, and Property logs a warning.
            _path = description.SourcePath == "." ? new string[0] : description.SourcePath.Split('.');
            if (description.ConverterName != null && (_converter = Mvx.IoCProvider.Resolve<MvxValueConverterRegistry>().Find(description.ConverterName)) == null)
                MvxBindingLog.Warning("Could not find named converter {0}", description.ConverterName);
            if (target.DefaultMode == MvxBindingMode.TwoWay)
                target.ValueChanged += OnTargetValueChanged;
            DataContext = dataContext;
        }

        public object DataContext
        {
            set
            {
                _dataContext = value;
                Subscribe();
            }
        }

        public void Dispose()
        {
            Unsubscribe();
            _target.ValueChanged -= OnTargetValueChanged;
            _target.Dispose();
        }

        internal static PropertyInfo Property(object owner, string name)
        {
            var property = owner.GetType().GetProperties().FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
            if (property == null)
                MvxBindingLog.Warning("Unable to bind: source property {0} not found on {1}", name, owner.GetType().Name);
            return property;
        }

        // Walks the path from the data context, listening for a change at each step, and sets the target from its end.
        private void Subscribe()
        {
            Unsubscribe();
            var current = _dataContext;
            foreach (var name in _path)
            {
                if (current == null)
                    break;
                if (current is INotifyPropertyChanged notifier)
                {
                    PropertyChangedEventHandler handler = (sender, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                            Subscribe();
                    };
                    notifier.PropertyChanged += handler;
                    _unsubscribe.Add(() => notifier.PropertyChanged -= handler);
                }
                current = Property(current, name)?.GetValue(current);
            }
            var value = _converter == null ? current : _converter.Convert(current, _target.TargetValueType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
            _updatingTarget = true;
            try
            {
                _target.SetValue(value == MvxBindingConstant.UnsetValue ? null : value);
            }
            finally
            {
                _updatingTarget = false;
            }
        }

        private void Unsubscribe()
        {
            _unsubscribe.ForEach(unsubscribe => unsubscribe());
            _unsubscribe.Clear();
        }

        private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_updatingTarget || _path.Length == 0)
                return;
            var owner = _dataContext;
            for (var i = 0; i < _path.Length - 1 && owner != null; i++)
                owner = Property(owner, _path[i])?.GetValue(owner);
            var property = owner == null ? null : Property(owner, _path[_path.Length - 1]);
            if (property == null || !property.CanWrite)
                return;
            var value = _converter == null ? e.Value : _converter.ConvertBack(e.Value, property.PropertyType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
            if (value != MvxBindingConstant.UnsetValue)
                property.SetValue(owner, MvxPropertyInfoTargetBinding.Coerce(value, property.PropertyType));
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public abstract class MvxTargetBinding : IDisposable
    {
        protected MvxTargetBinding(object target)
        {
            Target = target;
        }

        protected object Target { get; }

        public abstract Type TargetValueType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        public abstract void SetValue(object value);

        public virtual void Dispose()
        {
        }

        protected void FireValueChanged(object newValue) => ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));

        // A handler of the target's event type calling back (object sender, EventArgs e).
        protected Delegate Subscribe(EventInfo e, string handlerName)
        {
            var handler = Delegate.CreateDelegate(e.EventHandlerType, this, GetType().GetMethod(handlerName, BindingFlags.Instance | BindingFlags.NonPublic));
            e.AddEventHandler(Target, handler);
            return handler;
        }
    }

    // A property of the target; two-way when the target raises an event as the property changes.
    public class MvxPropertyInfoTargetBinding : MvxTargetBinding
    {
        private readonly PropertyInfo _property;
        private readonly EventInfo _changed;
        private readonly Delegate _handler;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property, EventInfo changed = null) : base(target)
        {
            _property = property;
            _changed = changed;
            if (changed != null)
                _handler = Subscribe(changed, nameof(OnTargetChanged));
        }

        public override Type TargetValueType => _property.PropertyType;

        public override MvxBindingMode DefaultMode => _changed == null ? MvxBindingMode.OneWay : MvxBindingMode.TwoWay;

        public override void SetValue(object value) => _property.SetValue(Target, Coerce(value, _property.PropertyType));

        public override void Dispose()
        {
            _changed?.RemoveEventHandler(Target, _handler);
            if (_property.IsDefined(typeof(MvxSetToNullAfterBindingAttribute)))
                _property.SetValue(Target, null);
        }

        // The value as the type: text for a string, Visible/Gone for a bool shown as a visibility, else a plain conversion.
        internal static object Coerce(object value, Type type)
        {
            if (value == null)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return value.ToString();
            if (type == typeof(ViewStates) && value is bool visible)
                return visible ? ViewStates.Visible : ViewStates.Gone;
            return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.CurrentCulture);
        }

        private void OnTargetChanged(object sender, EventArgs e) => FireValueChanged(_property.GetValue(Target));
    }

    // An event of the target (Click...): it executes the bound command.
    public class MvxEventHandlerEventInfoTargetBinding : MvxTargetBinding
    {
        private readonly EventInfo _event;
        private readonly Delegate _handler;
        private ICommand _command;

        public MvxEventHandlerEventInfoTargetBinding(object target, EventInfo targetEvent) : base(target)
        {
            _event = targetEvent;
            _handler = Subscribe(targetEvent, nameof(OnEvent));
        }

        public override Type TargetValueType => typeof(ICommand);

        public override void SetValue(object value) => _command = value as ICommand;

        public override void Dispose() => _event.RemoveEventHandler(Target, _handler);

        private void OnEvent(object sender, EventArgs e)
        {
            if (_command?.CanExecute(null) == true)
                _command.Execute(null);
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public static class MvxTargetBindingFactoryRegistry
    {
        private static readonly Dictionary<(Type, string), Func<object, MvxTargetBinding>> Factories = new Dictionary<(Type, string), Func<object, MvxTargetBinding>>();
        private static readonly Dictionary<Type, string> DefaultNames = new Dictionary<Type, string>();

        public static void RegisterCustomBindingFactory<TTarget>(string name, Func<TTarget, MvxTargetBinding> factory)
            => Factories[(typeof(TTarget), name)] = target => factory((TTarget)target);

        // The target name a fluent binding uses when it names none.
        public static void RegisterDefaultBindingName<TTarget>(string name) => DefaultNames[typeof(TTarget)] = name;

        public static string DefaultBindingName(object target)
            => TypeAndBases(target.GetType()).Select(t => DefaultNames.TryGetValue(t, out var name) ? name : null).FirstOrDefault(n => n != null);

        public static MvxTargetBinding CreateBinding(object target, string name)
        {
            var type = target.GetType();
            var custom = TypeAndBases(type).Select(t => Factories.TryGetValue((t, name), out var factory) ? factory : null).FirstOrDefault(f => f != null);
            if (custom != null)
                return custom(target);
            var property = type.GetProperties().FirstOrDefault(p => p.Name == name && p.CanWrite);
            if (property != null)
                return new MvxPropertyInfoTargetBinding(target, property, type.GetEvent(name + "Changed"));
            var targetEvent = type.GetEvent(name);
            return targetEvent == null ? null : new MvxEventHandlerEventInfoTargetBinding(target, targetEvent);
        }

        private static IEnumerable<Type> TypeAndBases(Type type)
        {
            for (; type != null; type = type.BaseType)
                yield return type;
        }
    }
}

namespace MvvmCross.Binding.Binders
{
    // The Swiss syntax of local:MvxBind: "Target Path[, Converter=Name[, ConverterParameter=Value]]; Target2 Path2" (no path: ".").
    public static class MvxFromTextBinder
    {
        public static IEnumerable<MvxBindingDescription> Parse(string text)
        {
            foreach (var part in text.Split(';').Select(p => p.Trim()).Where(p => p.Length > 0))
            {
                // Clauses are split at every comma, with no quoting as in MvvmCross's binding
                // parser. A quoted value that holds a comma is therefore not kept whole here.
                var clauses = part.Split(',');
                var head = clauses[0].Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                var description = new MvxBindingDescription { TargetName = head[0], SourcePath = head.Length > 1 ? head[1].Trim() : "." };
                foreach (var pair in clauses.Skip(1).Select(c => c.Split(new[] { '=' }, 2)))
                {
                    var value = pair[1].Trim().Trim('\'', '"');
                    // Only the Converter and ConverterParameter keys are read here, and other
                    // Swiss-syntax keys of MvvmCross, such as Mode or FallbackValue, are passed
                    // over. The parameter is always kept as a string here, where MvvmCross reads
                    // unquoted numbers and true/false as such.
                    if (pair[0].Trim() == "Converter")
                        description.ConverterName = value;
                    else if (pair[0].Trim() == "ConverterParameter")
                        description.ConverterParameter = value;
                }
                yield return description;
            }
        }

        public static IEnumerable<IMvxUpdateableBinding> Bind(object source, object target, IEnumerable<MvxBindingDescription> descriptions)
        {
            foreach (var description in descriptions)
            {
                var targetBinding = MvxTargetBindingFactoryRegistry.CreateBinding(target, description.TargetName);
                if (targetBinding == null)
                    MvxBindingLog.Warning("Failed to create target binding for {0} on {1}", description.TargetName, target.GetType().Name);
                else
                    yield return new MvxFullBinding(description, targetBinding, source);
            }
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }

        void RegisterBinding(IMvxUpdateableBinding binding);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    // Its bindings follow its data context.
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<IMvxUpdateableBinding> _bindings = new List<IMvxUpdateableBinding>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                _bindings.ToList().ForEach(b => b.DataContext = value);
            }
        }

        public void RegisterBinding(IMvxUpdateableBinding binding) => _bindings.Add(binding);

        public void ClearAllBindings()
        {
            _bindings.ForEach(b => b.Dispose());
            _bindings.Clear();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget target) where TTarget : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TTarget, TSource>(target);
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<(object Target, MvxBindingDescription Description)> _bindings = new List<(object, MvxBindingDescription)>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxBindingDescription { TargetName = MvxTargetBindingFactoryRegistry.DefaultBindingName(childTarget) };
            _bindings.Add((childTarget, description));
            return new MvxFluentBindingDescription<TChildTarget, TSource>(description);
        }

        public void Apply()
        {
            var context = _owner.BindingContext;
            foreach (var binding in _bindings.SelectMany(b => MvxFromTextBinder.Bind(context.DataContext, b.Target, new[] { b.Description })).ToList())
                context.RegisterBinding(binding);
            _bindings.Clear();
        }
    }

    /// <summary>
    /// Only To and WithConversion are offered, while MvvmCross's fluent description also has For
    /// and mode and fallback settings. Here the target name is always the default registered for
    /// the target's type.
    /// </summary>
    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        private readonly MvxBindingDescription _description;

        internal MvxFluentBindingDescription(MvxBindingDescription description)
        {
            _description = description;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            var names = new List<string>();
            var body = sourceProperty.Body is UnaryExpression convert ? convert.Operand : sourceProperty.Body;
            for (var member = body as MemberExpression; member != null; member = member.Expression as MemberExpression)
                names.Insert(0, member.Member.Name);
            _description.SourcePath = names.Count == 0 ? "." : string.Join(".", names);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            _description.ConverterName = converterName;
            _description.ConverterParameter = converterParameter;
            return this;
        }
    }
}
