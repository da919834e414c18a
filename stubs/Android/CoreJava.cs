// Android device stand-in: Java.Lang (Object with wrapped values, ICharSequence, String, Throwable, JavaSystem) and Android.Runtime.
using System;

namespace Java.Lang
{
    public interface ICharSequence
    {
        int Length();
        char CharAt(int index);
        string ToString();
    }

    public class Object : IDisposable
    {
        object _value;
        public Object() { }
        /// <summary>
        /// The ownership argument is ignored and no reference is adopted; in Xamarin.Android it
        /// decides how the JNI reference passed in is taken over.
        /// </summary>
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { Handle = handle; }
        internal Object(object value) { _value = value; }
        public IntPtr Handle { get; protected set; }
        public object Value => _value;
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Object(value);
        public static implicit operator Object(long value) => new Object(value);
        public static implicit operator Object(bool value) => new Object(value);
        public static implicit operator Object(float value) => new Object(value);
        public static implicit operator Object(double value) => new Object(value);
        public override string ToString() => _value != null ? Convert.ToString(_value, System.Globalization.CultureInfo.InvariantCulture) : base.ToString();
        public override bool Equals(object obj) => _value != null && obj is Object o ? Equals(_value, o._value) : base.Equals(obj);
        public override int GetHashCode() => _value?.GetHashCode() ?? base.GetHashCode();
        public void Dispose() { Dispose(true); }
        /// <summary>
        /// Empty here, so disposing releases nothing, whereas in Xamarin.Android it releases the
        /// object's Java reference.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
    }

    public class String : Object, ICharSequence
    {
        public String(string value) : base((object)(value ?? "")) { }
        public int Length() => ((string)Value).Length;
        public char CharAt(int index) => ((string)Value)[index];
        public override string ToString() => (string)Value;
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception cause) : base(message, cause) { }
    }

    public class RuntimeException : Throwable
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }
    public class IllegalStateException : RuntimeException { public IllegalStateException(string message) : base(message) { } }
    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string message) : base(message) { } }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
