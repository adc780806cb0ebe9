/*
 * Static shortcut that resolves the registered IAppConstants from the current resolver on every
 * access, so it works only after a resolver is installed.
 */
using teltaRo.Core.Common.Core;

namespace teltaRo.Core
{    

    public static class Constants
    {
        public static IAppConstants Instance => Resolver.CurrentResolver.Resolve<IAppConstants>();
    }
}
