/*
 * Keeps arbitrary values under string keys in a Realm database, stored as JSON text in KeyData
 * records. Save serializes the value and inserts or replaces the record. Find looks the key up and
 * deserializes it. Each call opens its own Realm with the app's schema version and disposes it
 * before returning.
 */
using Newtonsoft.Json;
using Realms;
using teltaRo.Core.CommonBusiness.DataObject;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.CommonBusiness.Services
{
    public class KeyDataService : IKeyDataService
    {
        private static Realm GetRealm()
        {
            return Realm.GetInstance(new RealmConfiguration { SchemaVersion = BaseViewModel.RealmSchemaVersion });
        }

        public T Find<T>(string key)
        {
            using var realm = GetRealm();
            var keyData = realm.Find<KeyData>(key);
            // A missing key gives default(T), e.g. null for a class or 0 for int, so a saved 0 and
            // no record look the same.
            return keyData == null ? default(T) : JsonConvert.DeserializeObject<T>(keyData.CodeDescription);
        }

        public void Save<T>(string key, T value)
        {
            using var realm = GetRealm();
            realm.Write(() =>
            {
                // update: true replaces a record with the same primary key instead of throwing on
                // the duplicate key.
                realm.Add(new KeyData { Code = key, CodeDescription = JsonConvert.SerializeObject(value) }, update: true);
            });
        }
    }
}
