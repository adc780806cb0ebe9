// Stand-in for MvvmCross 7 (MvvmCross.Commands).
using System;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    // Nothing in the app ever changes whether a command can run, so CanExecute is always true and never changes.
    public class MvxCommand : ICommand
    {
        private readonly Action _execute;

        public MvxCommand(Action execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Handlers are dropped here, while MvvmCross's MvxCommand keeps them for
        /// RaiseCanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute();
    }

    public class MvxCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public MvxCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute((T)(parameter ?? default(T)));
    }
}
