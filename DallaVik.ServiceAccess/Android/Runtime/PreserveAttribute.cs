/*
 * Lets shared code mark members for the Xamarin linker to keep, without an Android reference.
 */
using System;

namespace Android.Runtime
{
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;

        public PreserveAttribute()
        {
        }
    }
}
