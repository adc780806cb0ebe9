/*
 * Lets a command run without a parameter by passing null to Execute.
 */
using System.Windows.Input;

namespace teltaRo.Android.Views.Common
{
    public static class CommandExtensions
    {
        public static void Execute(this ICommand command)
        {
            command.Execute(null);
        }
    }
}
