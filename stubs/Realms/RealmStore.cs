// Stand-in for Realm's storage engine: one in-process object graph per file, saved as JSON on commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Realms
{
    internal sealed class RealmStore
    {
        private static readonly Dictionary<string, RealmStore> Stores = new Dictionary<string, RealmStore>();

        internal readonly object Gate = new object();
        private readonly string _path;
        private readonly Dictionary<Type, List<RealmObject>> _tables = new Dictionary<Type, List<RealmObject>>();
        private readonly HashSet<RealmObject> _managed = new HashSet<RealmObject>(ReferenceEqualityComparer.Instance);

        private RealmStore(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Only DatabasePath is used here. Unlike Realm, this stub ignores EncryptionKey and
        /// SchemaVersion, so the file is not encrypted and no migration runs.
        /// </summary>
        internal static RealmStore Open(RealmConfiguration config)
        {
            // Every Realm opened on one path shares this store from any thread, under a lock,
            // whereas Realm ties each instance to its thread and throws when it is used from
            // another.
            lock (Stores)
            {
                if (!Stores.TryGetValue(config.DatabasePath, out var store))
                {
                    store = new RealmStore(config.DatabasePath);
                    store.Load();
                    Stores.Add(config.DatabasePath, store);
                }
                return store;
            }
        }

        private List<RealmObject> Table(Type type)
        {
            if (!_tables.TryGetValue(type, out var table))
                _tables.Add(type, table = new List<RealmObject>());
            return table;
        }

        internal List<T> Snapshot<T>()
        {
            lock (Gate)
                return Table(typeof(T)).Cast<T>().ToList();
        }

        internal RealmObject Find(Type type, object key)
        {
            var schema = RealmSchema.Of(type);
            // A type without a primary key gives null here, where Realm's Find throws.
            if (key == null || schema.Key == null)
                return null;
            var wanted = Convert.ChangeType(key, schema.Key.PropertyType);
            lock (Gate)
                return Table(type).FirstOrDefault(r => Equals(schema.Key.GetValue(r), wanted));
        }

        internal RealmObject Add(RealmObject obj, bool update)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));
            lock (Gate)
            {
                if (!_managed.Contains(obj))
                {
                    var type = obj.GetType();
                    var schema = RealmSchema.Of(type);
                    var table = Table(type);
                    var existing = schema.Key == null ? null : Find(type, schema.Key.GetValue(obj));
                    if (existing != null)
                    {
                        if (!update)
                            throw new RealmDuplicatePrimaryKeyValueException($"{type.Name} with key {schema.Key.GetValue(obj)} already exists.");
                        table[table.FindIndex(r => ReferenceEquals(r, existing))] = obj;
                        _managed.Remove(existing);
                        Relink(existing, obj);
                    }
                    else
                    {
                        table.Add(obj);
                    }
                    _managed.Add(obj);
                }

                foreach (var child in Children(obj).ToList())
                {
                    if (!_managed.Contains(child))
                        Add(child, true);
                }
                return obj;
            }
        }

        internal void Remove(IEnumerable<RealmObject> objects)
        {
            lock (Gate)
            {
                // Objects that are not managed are skipped silently, whereas Realm's Remove throws
                // for an unmanaged object.
                var removed = new HashSet<RealmObject>(objects.Where(o => _managed.Contains(o)), ReferenceEqualityComparer.Instance);
                foreach (var obj in removed)
                    Table(obj.GetType()).RemoveAll(r => ReferenceEquals(r, obj));
                _managed.ExceptWith(removed);
                Unlink(removed);
            }
        }

        internal void RemoveAll(Type type)
        {
            lock (Gate)
                Remove(Table(type).ToList());
        }

        internal void Clear()
        {
            lock (Gate)
            {
                _tables.Clear();
                _managed.Clear();
            }
        }

        /// <summary>
        /// Takes into the store the objects that were put into stored lists during the write, then saves
        /// the whole store.
        /// </summary>
        internal void Commit()
        {
            lock (Gate)
            {
                // Realm makes an object managed as soon as it is set on a managed link or list.
                // Here that happens only at commit, so queries run earlier in the same write don't
                // see it.
                foreach (var obj in _managed.ToList())
                    Add(obj, true);
                Save();
            }
        }

        private static IEnumerable<RealmObject> Children(RealmObject obj)
        {
            var schema = RealmSchema.Of(obj.GetType());
            foreach (var link in schema.Links)
            {
                if (link.GetValue(obj) is RealmObject child)
                    yield return child;
            }
            foreach (var list in schema.Lists.Where(RealmSchema.IsObjectList))
            {
                if (list.GetValue(obj) is IEnumerable items)
                {
                    foreach (RealmObject child in items)
                        yield return child;
                }
            }
        }

        private IEnumerable<RealmObject> Linking() => _managed.Where(o => RealmSchema.Of(o.GetType()).HasLinks).ToList();

        private void Relink(RealmObject oldObj, RealmObject newObj)
        {
            foreach (var owner in Linking())
            {
                var schema = RealmSchema.Of(owner.GetType());
                foreach (var link in schema.Links.Where(l => ReferenceEquals(l.GetValue(owner), oldObj)))
                    link.SetValue(owner, newObj);
                foreach (var list in schema.Lists.Where(RealmSchema.IsObjectList).Select(l => l.GetValue(owner) as IList).Where(l => l != null))
                {
                    for (var i = 0; i < list.Count; i++)
                    {
                        if (ReferenceEquals(list[i], oldObj))
                            list[i] = newObj;
                    }
                }
            }
        }

        private void Unlink(HashSet<RealmObject> removed)
        {
            if (removed.Count == 0)
                return;
            foreach (var owner in Linking())
            {
                var schema = RealmSchema.Of(owner.GetType());
                foreach (var link in schema.Links.Where(l => l.GetValue(owner) is RealmObject r && removed.Contains(r)))
                    link.SetValue(owner, null);
                foreach (var list in schema.Lists.Where(RealmSchema.IsObjectList).Select(l => l.GetValue(owner) as IList).Where(l => l != null))
                {
                    for (var i = list.Count - 1; i >= 0; i--)
                    {
                        if (removed.Contains((RealmObject)list[i]))
                            list.RemoveAt(i);
                    }
                }
            }
        }

        private static string TypeName(Type type) => type.FullName + ", " + type.Assembly.GetName().Name;

        private void Save()
        {
            var ids = new Dictionary<RealmObject, int>(ReferenceEqualityComparer.Instance);
            foreach (var obj in _tables.Values.SelectMany(t => t))
                ids[obj] = ids.Count + 1;

            var root = new JsonObject();
            foreach (var table in _tables)
            {
                var rows = new JsonArray();
                var schema = RealmSchema.Of(table.Key);
                foreach (var obj in table.Value)
                {
                    var row = new JsonObject { ["$id"] = ids[obj] };
                    foreach (var value in schema.Values)
                        row[value.Name] = JsonSerializer.SerializeToNode(value.GetValue(obj), value.PropertyType);
                    foreach (var link in schema.Links)
                        row[link.Name] = link.GetValue(obj) is RealmObject r && ids.TryGetValue(r, out var id) ? (JsonNode)id : null;
                    foreach (var list in schema.Lists)
                    {
                        var items = ((IEnumerable)list.GetValue(obj) ?? Array.Empty<object>()).Cast<object>();
                        row[list.Name] = RealmSchema.IsObjectList(list)
                            ? new JsonArray(items.Where(i => ids.ContainsKey((RealmObject)i)).Select(i => (JsonNode)ids[(RealmObject)i]).ToArray())
                            : JsonSerializer.SerializeToNode(items.ToList());
                    }
                    rows.Add(row);
                }
                root[TypeName(table.Key)] = rows;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            var temporary = _path + ".tmp";
            File.WriteAllText(temporary, root.ToJsonString());
            File.Move(temporary, _path, true);
        }

        private void Load()
        {
            if (!File.Exists(_path))
                return;

            var byId = new Dictionary<int, RealmObject>();
            var loaded = new List<(RealmObject Obj, JsonObject Row)>();
            foreach (var table in JsonNode.Parse(File.ReadAllText(_path)).AsObject())
            {
                var type = Type.GetType(table.Key);
                if (type == null)
                    continue;
                var schema = RealmSchema.Of(type);
                foreach (JsonObject row in table.Value.AsArray())
                {
                    var obj = (RealmObject)Activator.CreateInstance(type, true);
                    foreach (var value in schema.Values)
                    {
                        if (row[value.Name] is JsonNode node)
                            value.SetValue(obj, node.Deserialize(value.PropertyType));
                    }
                    foreach (var list in schema.Lists.Where(l => !RealmSchema.IsObjectList(l)))
                    {
                        if (row[list.Name] is JsonArray items && list.GetValue(obj) is IList target)
                        {
                            foreach (var item in items)
                                target.Add(item.Deserialize(RealmSchema.ElementType(list.PropertyType)));
                        }
                    }
                    byId[(int)row["$id"]] = obj;
                    Table(type).Add(obj);
                    _managed.Add(obj);
                    loaded.Add((obj, row));
                }
            }

            foreach (var (obj, row) in loaded)
            {
                var schema = RealmSchema.Of(obj.GetType());
                foreach (var link in schema.Links)
                {
                    if (row[link.Name] is JsonNode node && byId.TryGetValue((int)node, out var target))
                        link.SetValue(obj, target);
                }
                foreach (var list in schema.Lists.Where(RealmSchema.IsObjectList))
                {
                    if (row[list.Name] is JsonArray items && list.GetValue(obj) is IList target)
                    {
                        foreach (var item in items)
                        {
                            if (byId.TryGetValue((int)item, out var child))
                                target.Add(child);
                        }
                    }
                }
            }
        }
    }

    public class RealmDuplicatePrimaryKeyValueException : Exception
    {
        public RealmDuplicatePrimaryKeyValueException(string message) : base(message)
        {
        }
    }
}
