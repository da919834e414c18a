// Stand-in for Realm's Realm class: reads and writes objects of one store (one file per configuration).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Realms
{
    public sealed class Realm : IDisposable
    {
        private readonly RealmStore _store;

        private Realm(RealmConfiguration config, RealmStore store)
        {
            Config = config;
            _store = store;
        }

        public RealmConfiguration Config { get; }

        public static Realm GetInstance(RealmConfiguration config = null)
        {
            config = config ?? new RealmConfiguration();
            return new Realm(config, RealmStore.Open(config));
        }

        /// <summary>Runs the changes under the store's lock and saves the store when they are done.</summary>
        public void Write(Action action)
        {
            // Unlike Realm, which rolls the transaction back when the action throws, this stub
            // keeps in memory any changes the action already made to the objects.
            lock (_store.Gate)
            {
                action();
                _store.Commit();
            }
        }

        public Task WriteAsync(Action<Realm> action)
        {
            return Task.Run(() =>
            {
                var realm = new Realm(Config, _store);
                realm.Write(() => action(realm));
            });
        }

        /// <summary>
        /// Unlike Realm, which throws when Add is called outside Write, this stub has no
        /// transaction check.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            return (T)_store.Add(obj, update);
        }

        public IQueryable<T> All<T>() where T : RealmObject
        {
            return new Rows<T>(_store).AsQueryable();
        }

        public T Find<T>(long? primaryKey) where T : RealmObject
        {
            return (T)_store.Find(typeof(T), primaryKey);
        }

        public T Find<T>(string primaryKey) where T : RealmObject
        {
            return (T)_store.Find(typeof(T), primaryKey);
        }

        public void Remove(RealmObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));
            _store.Remove(new[] { obj });
        }

        public void RemoveRange<T>(IQueryable<T> range) where T : RealmObject
        {
            _store.Remove(range.ToList());
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            _store.RemoveAll(typeof(T));
        }

        public void RemoveAll()
        {
            _store.Clear();
        }

        /// <summary>
        /// This is empty in this stub, while Realm's Dispose closes the instance.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>The rows of one type, read afresh each time a query runs.</summary>
        private sealed class Rows<T> : IEnumerable<T>
        {
            private readonly RealmStore _store;

            public Rows(RealmStore store)
            {
                _store = store;
            }

            public IEnumerator<T> GetEnumerator() => _store.Snapshot<T>().GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
