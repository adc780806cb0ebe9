// Stand-in for Realm .NET (Realms). Objects are kept in a JSON file ("default.realm" in Xamarin.Essentials'
// FileSystem.AppDataDirectory, i.e. TELTARO_DATA_DIR), one array per class, so they survive a restart of the process.
// Instances of one path share one store (reread when the file changed underneath); changes are made inside Write and saved
// when it ends (a failing Write leaves the file as it was).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;

namespace Realms
{
    public abstract class RealmObject
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }

    public class RealmConfiguration
    {
        public string DatabasePath { get; } = Path.Combine(FileSystem.AppDataDirectory, "default.realm");

        /// <summary>
        /// Kept but never read: no migration runs here, whereas Realm checks it against the version
        /// in the file.
        /// </summary>
        public ulong SchemaVersion { get; set; }
    }

    public class Realm : IDisposable
    {
        private static readonly Dictionary<string, Store> Stores = new Dictionary<string, Store>();
        private readonly Store _store;
        private bool _writing;

        private Realm(Store store)
        {
            _store = store;
        }

        public static Realm GetInstance(RealmConfiguration config)
        {
            var path = Path.GetFullPath(config.DatabasePath);
            Store store;
            lock (Stores)
                if (!Stores.TryGetValue(path, out store))
                    Stores[path] = store = new Store(path);
            lock (store)
                if (store.Stale)
                    store.Load();
            // Unlike Realm, whose instances throw when used off the thread that opened them, this
            // one works from any thread; the store's lock orders the calls.
            return new Realm(store);
        }

        // The instance holds no handle of its own: its store stays open for the other instances of the path.
        public void Dispose()
        {
        }

        public void Write(Action action)
        {
            lock (_store)
            {
                _writing = true;
                try
                {
                    action();
                    _store.Save();
                }
                catch
                {
                    _store.Load();
                    throw;
                }
                finally
                {
                    _writing = false;
                }
            }
        }

        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            EnsureWriting();
            var key = PrimaryKey<T>();
            lock (_store)
            {
                var table = _store.Table<T>();
                var index = key == null ? -1 : table.FindIndex(o => Equals(key.GetValue(o), key.GetValue(obj)));
                if (index < 0)
                    table.Add(obj);
                else if (update)
                    table[index] = obj;
                else
                    throw new InvalidOperationException($"A {typeof(T).Name} with primary key {key.GetValue(obj)} already exists");
            }
            // Returns the caller's own object: unlike Realm, setting its properties outside Write
            // does not throw, and such changes can reach the file with a later Write.
            return obj;
        }

        public T Find<T>(string primaryKey) where T : RealmObject
        {
            var key = PrimaryKey<T>();
            lock (_store)
                return _store.Table<T>().Find(o => Equals(key.GetValue(o), primaryKey));
        }

        public void RemoveAll()
        {
            EnsureWriting();
            lock (_store)
                _store.Clear();
        }

        private void EnsureWriting()
        {
            if (!_writing)
                throw new InvalidOperationException("Cannot modify managed objects outside of a write transaction.");
        }

        private static PropertyInfo PrimaryKey<T>() => typeof(T).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute)));

        private sealed class Store
        {
            private readonly string _path;
            private readonly Dictionary<Type, IList> _tables = new Dictionary<Type, IList>();
            private JObject _saved;
            private DateTime _stamp;

            public Store(string path)
            {
                _path = path;
                Load();
            }

            public bool Stale => File.GetLastWriteTimeUtc(_path) != _stamp;

            public void Load()
            {
                _saved = File.Exists(_path) ? JObject.Parse(File.ReadAllText(_path)) : new JObject();
                _tables.Clear();
                _stamp = File.GetLastWriteTimeUtc(_path);
            }

            public List<T> Table<T>()
            {
                if (!_tables.TryGetValue(typeof(T), out var table))
                    _tables[typeof(T)] = table = _saved[typeof(T).Name]?.ToObject<List<T>>() ?? new List<T>();
                return (List<T>)table;
            }

            public void Clear()
            {
                _saved = new JObject();
                foreach (var table in _tables.Values)
                    table.Clear();
            }

            public void Save()
            {
                foreach (var table in _tables)
                    _saved[table.Key.Name] = JArray.FromObject(table.Value);
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllText(_path, _saved.ToString());
                _stamp = File.GetLastWriteTimeUtc(_path);
            }
        }
    }
}
