/*
 * Supplies fixed names and paths for the app namespace, text resources and configuration; App
 * registers one instance of it as the IAppConstants singleton during core service setup.
 */
using teltaRo.Core.Common.Core;

namespace teltaRo.Core
{
    public class TeltaRoConstant : IAppConstants
    {

        public string GeneralNamespace => "teltaRo";

        public string RootFolderForResources => "teltaRoAppRes/text";

        public string ResourceFileName => "strings";

        public string ConfigLocation => "teltaRoAppRes/";

        public string ResourcesFolder => "teltaRo";
    }
}
