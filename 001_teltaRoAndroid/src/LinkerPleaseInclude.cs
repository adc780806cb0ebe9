/*
 * Declares one method per widget, interface or type, and each body subscribes to that type's
 * events, reads or writes its properties, or calls its constructors or methods, so those members
 * appear as direct references in compiled code. The bodies do no useful work at run time: handlers
 * echo values back onto themselves, for example by appending an empty string to Text, and computed
 * results are discarded. The members covered are the ones that layout XML and bindings reach only
 * by name.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.DroidX.RecyclerView;
using AndroidX.RecyclerView.Widget;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Collections.Specialized;
using System.Windows.Input;
using System.ComponentModel;
using Acr.UserDialogs;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using Newtonsoft.Json;

// in the android project - used to make sure that the default
// linker does not throw away unused methods
// code only used in XML Android UI files needs to be manually preserved like this

namespace teltaRo.Android
{
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            // Reassigning Text to itself inside Click references the Click event and both the
            // getter and the setter of Text.
            button.Click += (s, e) => { button.Text = button.Text + ""; };
        }

        public void Include(CheckBox checkBox)
        {
            // The handler references CheckedChange together with the Checked getter and setter.
            checkBox.CheckedChange += (sender, args) => { checkBox.Checked = !checkBox.Checked; };
        }

        public void Include(Switch @switch)
        {
            @switch.CheckedChange += (sender, args) => { @switch.Checked = !@switch.Checked; };
        }

        public void Include(View view)
        {
            view.Click += (s, e) => { view.ContentDescription = view.ContentDescription + ""; };
        }

        public void Include(TextView text)
        {
            text.AfterTextChanged += (sender, args) => text.Text = text.Text + "";
            // Hint is set outside any handler, so the method body itself reads and writes it,
            // while AfterTextChanged and Text are covered by the subscription.
            text.Hint = text.Hint + "";
        }

        public void Include(CheckedTextView text)
        {
            text.TextChanged += (sender, args) => text.Text = text.Text + "";
            text.Hint = text.Hint + "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => cb.Checked = !cb.Checked;
        }

        public void Include(SeekBar sb)
        {
            // Progress is read and written inside ProgressChanged, which covers the event and both
            // accessors.
            sb.ProgressChanged += (sender, args) => sb.Progress = sb.Progress + 1;
        }

        public void Include(Activity act)
        {
            act.Title = act.Title + "";
        }


        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                // Formatting all five NotifyCollectionChangedEventArgs properties references each
                // of their getters; the resulting string is discarded.
                var test = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex);
            };
        }

        public void Include(ICommand command)
        {
            command.CanExecuteChanged += (s, e) =>
            {
                // CanExecute is checked before Execute, so CanExecuteChanged, CanExecute and
                // Execute are all referenced, each with null as the parameter.
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public void Include(MvxPropertyInjector injector)
        {
            // Only the parameterless MvxPropertyInjector constructor matters here, because the
            // passed-in argument is overwritten.
            injector = new MvxPropertyInjector();
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                var test = e.PropertyName;
            };
        }

        public void Include(RecyclerView.ViewHolder vh, MvxRecyclerView list)
        {
            // Empty handlers are enough to reference Click and LongClick on the item view, and
            // ItemsSource and Click on the list.
            vh.ItemView.Click += (sender, args) => { };
            vh.ItemView.LongClick += (sender, args) => { };
            list.ItemsSource = null;
            list.Click += (sender, args) => { };
        }

        public void Include(ConsoleColor color)
        {
            // These lines reference Console.Write, WriteLine, and the ForegroundColor getter and
            // setter, along with several ConsoleColor values.
            Console.Write("");
            Console.WriteLine("");
            color = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.ForegroundColor = ConsoleColor.Magenta;
            Console.ForegroundColor = ConsoleColor.White;
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.DarkGray;
        }
    }
}
