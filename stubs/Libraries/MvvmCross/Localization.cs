// Stand-in for MvvmCross 7 (MvvmCross.Localization, MvvmCross.Plugin.JsonLocalization): texts by namespace, type and key.
// MvxTextProviderBuilder.LoadResources(folder) loads "{root}/{folder}/{file}.json" ("{root}/{file}.json" for no folder) into the
// provider; texts of an earlier language stay where the new one has none. A missing text gives its key when errors are masked.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using MvvmCross.Base;
using MvvmCross.Localization;
using MvvmCross.Logging;

namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
    }

    public interface IMvxLanguageBinder
    {
        string GetText(string entryKey);
    }

    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        private readonly string _namespaceName;
        private readonly string _typeName;

        public MvxLanguageBinder(string namespaceName = null, string typeName = null)
        {
            _namespaceName = namespaceName;
            _typeName = typeName;
        }

        public virtual string GetText(string entryKey)
            => Mvx.IoCProvider.Resolve<IMvxTextProvider>().GetText(_namespaceName, _typeName, entryKey);
    }

    public abstract class MvxDictionaryTextProvider : IMvxTextProvider
    {
        private readonly ConcurrentDictionary<string, string> _entries = new ConcurrentDictionary<string, string>();

        protected MvxDictionaryTextProvider(bool maskErrors)
        {
            MaskErrors = maskErrors;
        }

        public bool MaskErrors { get; set; }

        public string GetText(string namespaceKey, string typeKey, string name)
        {
            var key = MakeLookupKey(namespaceKey, typeKey, name);
            if (_entries.TryGetValue(key, out var text))
                return text;
            if (MaskErrors)
                return name;
            throw new KeyNotFoundException("Could not find text lookup for " + key);
        }

        protected void AddOrReplace(string namespaceKey, string typeKey, string name, string value)
            => _entries[MakeLookupKey(namespaceKey, typeKey, name)] = value;

        private static string MakeLookupKey(string namespaceKey, string typeKey, string name) => $"{namespaceKey}|{typeKey}|{name}";
    }
}

namespace MvvmCross.Plugin.JsonLocalization
{
    public abstract class MvxJsonDictionaryTextProvider : MvxDictionaryTextProvider
    {
        protected MvxJsonDictionaryTextProvider(bool maskErrors = true) : base(maskErrors)
        {
        }

        protected IMvxJsonConverter JsonConvert => Mvx.IoCProvider.Resolve<IMvxJsonConverter>();

        public abstract void LoadJsonFromResource(string namespaceKey, string typeKey, string resourcePath);
    }

    public interface IMvxTextProviderBuilder
    {
        void LoadResources(string whichLocalizationFolder);
    }

    public abstract class MvxTextProviderBuilder : IMvxTextProviderBuilder
    {
        private readonly string _generalNamespaceKey;
        private readonly string _rootFolderForResources;
        private readonly MvxJsonDictionaryTextProvider _textProvider;

        protected MvxTextProviderBuilder(string generalNamespaceKey, string rootFolderForResources, MvxJsonDictionaryTextProvider provider)
        {
            _generalNamespaceKey = generalNamespaceKey;
            _rootFolderForResources = rootFolderForResources;
            _textProvider = provider;
        }

        public IMvxTextProvider TextProvider => _textProvider;

        protected abstract IDictionary<string, string> ResourceFiles { get; }

        public virtual void LoadResources(string whichLocalizationFolder)
        {
            foreach (var file in ResourceFiles)
            {
                try
                {
                    _textProvider.LoadJsonFromResource(_generalNamespaceKey, file.Key, GetResourceFilePath(whichLocalizationFolder, file.Value));
                }
                catch (FileNotFoundException)
                {
                    MvxLog.Instance?.Trace("Language file could not be loaded for {0}.{1}", whichLocalizationFolder, file.Key);
                }
                catch (Exception exception)
                {
                    MvxLog.Instance?.Error(exception, "Language file could not be loaded for {0}.{1}", whichLocalizationFolder, file.Key);
                }
            }
        }

        protected virtual string GetResourceFilePath(string whichLocalizationFolder, string whichFile)
            => string.IsNullOrEmpty(whichLocalizationFolder)
                ? $"{_rootFolderForResources}/{whichFile}.json"
                : $"{_rootFolderForResources}/{whichLocalizationFolder}/{whichFile}.json";
    }
}
