/*
 * Base class that gives subclasses the MvvmCross messenger and a network check. The constructor
 * resolves the messenger through Resolver.CurrentResolver, so that resolver must be set before any
 * instance is built.
 */
using System.Threading.Tasks;
using teltaRo.Core.Common.Core.CommonBusiness;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;

namespace teltaRo.Core.Common.Core;

public class BaseDelegate
{
    public IMvxMessenger Messenger { get; set; }

    public BaseDelegate()
    {
        Messenger = Resolver.CurrentResolver.Resolve<IMvxMessenger>();
    }

    public bool IsPromptShown { get; set; }

    public virtual async Task<bool> GetNetworkStatus(bool offline = true)
    {
        IsPromptShown = true;
        var networkAccess = false;


        var _calnetroPrompt = Resolver.CurrentResolver.Resolve<ICalnetroPrompt>();
        // Only full internet access counts. Local or constrained access returns false and leaves
        // IsPromptShown true.
        networkAccess = Connectivity.NetworkAccess == NetworkAccess.Internet;

        if (!networkAccess)
            return networkAccess;

        IsPromptShown = false;
        return networkAccess;
    }
}
