// Stand-in for Realm's schema: which members of an entity are stored, its key and its links.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Realms
{
    internal sealed class RealmSchema
    {
        private static readonly ConcurrentDictionary<Type, RealmSchema> Cache = new ConcurrentDictionary<Type, RealmSchema>();

        public readonly PropertyInfo Key;
        public readonly List<PropertyInfo> Values = new List<PropertyInfo>();
        public readonly List<PropertyInfo> Links = new List<PropertyInfo>();
        public readonly List<PropertyInfo> Lists = new List<PropertyInfo>();
        public readonly List<FieldInfo> ListFields = new List<FieldInfo>();

        private RealmSchema(Type type)
        {
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(IgnoredAttribute), true))
                    continue;
                if (ElementType(property.PropertyType) != null)
                    Lists.Add(property);
                else if (!property.CanWrite)
                    continue;
                else if (typeof(RealmObject).IsAssignableFrom(property.PropertyType))
                    Links.Add(property);
                else
                {
                    // Any writable non-list type is stored as a value here, and with more than one
                    // [PrimaryKey] the last one wins. Realm accepts only its supported types and a
                    // single primary key per class.
                    Values.Add(property);
                    if (property.IsDefined(typeof(PrimaryKeyAttribute), true))
                        Key = property;
                }
            }

            for (var current = type; current != null && current != typeof(object); current = current.BaseType)
            {
                ListFields.AddRange(current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => ElementType(f.FieldType) != null));
            }
        }

        public bool HasLinks => Links.Count > 0 || Lists.Any(l => IsObjectList(l));

        public static RealmSchema Of(Type type) => Cache.GetOrAdd(type, t => new RealmSchema(t));

        public static Type ElementType(Type type) =>
            type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>) ? type.GetGenericArguments()[0] : null;

        public static bool IsObjectList(PropertyInfo list) => typeof(RealmObject).IsAssignableFrom(ElementType(list.PropertyType));
    }
}
