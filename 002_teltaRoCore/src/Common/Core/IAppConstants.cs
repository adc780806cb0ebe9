/*
 * Contract supplying a general namespace, a resource root folder and a resource file name.
 */
namespace teltaRo.Core.Common.Core;

public interface IAppConstants
{
    string GeneralNamespace { get; }

    string RootFolderForResources { get; }

    string ResourceFileName { get; }
}
