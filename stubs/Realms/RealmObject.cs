// Stand-in for Realm's object base: fills the get-only lists that Realm's weaver would supply.
using System;
using System.Collections.Generic;

namespace Realms
{
    public class RealmObject
    {
        protected RealmObject()
        {
            foreach (var field in RealmSchema.Of(GetType()).ListFields)
            {
                if (field.GetValue(this) == null)
                    field.SetValue(this, Activator.CreateInstance(typeof(List<>).MakeGenericType(field.FieldType.GetGenericArguments())));
            }
        }
    }
}
