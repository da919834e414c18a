using System;

namespace Android.Runtime
{
    // Summary:
    //     An attribute that tells the Xamarin.Android ILLinker that only the custom attribute
    //     and the constructor initializers (if applicable) should be preserved, regardless
    //     of whether the members are used or not.
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Event, AllowMultiple = false, Inherited = false)]
    public sealed class PreserveAttribute : Attribute
    {
        // Summary:
        //     Tells the Mono linker to preserve all of the members of the type with which this attribute
        //     is associated. Use only when other approaches, such as listing the type in a XML
        //     file passed to the mono linker, do not work.
        public bool AllMembers;
        // Summary:
        //     For use by the Mono linker.
        public bool Conditional;
    }
}
