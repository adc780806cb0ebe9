/*
 * Loads localized text from a JSON resource into the MvvmCross text dictionary.
 * TextProviderBuilder constructs a TextProvider and passes it, with the namespace and resource
 * folder, to the base builder. It then calls LoadResources for the one file named in
 * ResourceFiles. In TextProvider, LoadJsonFromResource reads the raw text through a lazily
 * resolved loader and hands it to LoadJsonFromText. That method stores each non-empty entry and
 * logs empty ones.
 */
using MvvmCross.Base;
using MvvmCross.Logging;
using MvvmCross.Plugin.JsonLocalization;
using teltaRo.Core.Common.Core;
using System.Collections.Generic;
using System.IO;
using static teltaRo.Core.Common.Helpers.AppHelper;

namespace teltaRo.Core.CommonBusiness
{
    public class TextProvider : MvxJsonDictionaryTextProvider
    {

        private IMvxResourceLoader _resourceLoader;

        private IMvxLog _mvxLog;

        protected IMvxResourceLoader ResourceLoader
        {
            get
            {
                // The loader is resolved on first use and cached in the field, so later calls
                // reuse the same instance.
                _resourceLoader = _resourceLoader ?? Resolver.CurrentResolver.Resolve<IMvxResourceLoader>();
                return _resourceLoader;
            }
        }
        protected IMvxLog MvxLog
        {
            get
            {
                _mvxLog = _mvxLog ?? Resolver.CurrentResolver.Resolve<IMvxLog>();
                return _mvxLog;
            }
        }



        /// <summary>
        /// maskErrors defaults to true and is passed straight to the base provider.
        /// </summary>
        public TextProvider(bool maskErrors = true) : base(maskErrors)
        {

        }

       

        public override void LoadJsonFromResource(string namespaceKey,
                                                    string typeKey,
                                                    string resourcePath)
        {

            var rawJson = ResourceLoader.GetTextResource(resourcePath);
            if (string.IsNullOrEmpty(rawJson))
            {
                // An empty file is treated the same as a missing one and stops loading with this
                // exception.
                throw new FileNotFoundException("Unable to find resource file " + resourcePath);
            }

            LoadJsonFromText(namespaceKey, typeKey, rawJson);
        }

        public  void LoadJsonFromText(string namespaceKey,string typeKey,string rawJson)
        {
            // The JSON must be a flat object whose values are all strings.
            var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(rawJson);

            foreach (var kv in dictionary)
            {
                if (!string.IsNullOrEmpty(kv.Value))
                {
                    // AddOrReplace means a key loaded again overwrites the earlier value.
                    AddOrReplace(namespaceKey, typeKey, kv.Key, kv.Value);
                }
                else
                {
                    // Empty values are only logged, so lookups for that key fall back to the base
                    // provider's handling.
                    MvxLog.Trace("Empty resource: {0}", kv.Key);
                }
            }
        }

        
    }

    public class TextProviderBuilder : MvxTextProviderBuilder
    {

        

        public TextProviderBuilder() :
            base(Constants.Instance.GeneralNamespace, Constants.Instance.RootFolderForResources, new TextProvider())
        {

            LoadResources(string.Empty);
            
        }

        

        

        protected override IDictionary<string, string> ResourceFiles
        {
            get
            {

              

                // The file name serves as both the dictionary key and the resource path.
                return new Dictionary<string, string>
                {
                    {Constants.Instance.ResourceFileName, Constants.Instance.ResourceFileName}
                };
            }
        }

       
    }



    
}
