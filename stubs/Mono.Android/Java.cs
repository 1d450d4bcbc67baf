// Stand-in for Mono.Android (Java.* binding namespaces): compile shapes only, no behaviour.
using System;

namespace Java.Lang
{
    public class Object : IDisposable, Android.Runtime.IJavaObject
    {
        public Object() { }
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { }
        public static implicit operator Object(int value) => new Object();
        public static implicit operator Object(long value) => new Object();
        public static implicit operator Object(bool value) => new Object();
        public static implicit operator Object(double value) => new Object();
        public static implicit operator Object(float value) => new Object();
        public static implicit operator Object(string value) => new Object();
        public static explicit operator int(Object value) => 0;
        public static explicit operator long(Object value) => 0;
        public static explicit operator bool(Object value) => false;
        public static explicit operator string(Object value) => null;
    }
    public interface ICharSequence : IDisposable { }
    public sealed class String : Object, ICharSequence
    {
        public String(string value) { }
    }
    public class Throwable : System.Exception { }
    public class Exception : Throwable { }
    public class RuntimeException : Exception { }
    public class IllegalStateException : RuntimeException { }
    public sealed class Integer : Object
    {
        public Integer(int value) { }
    }
}


namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { }
        public File(string parent, string child) { }
        public File(File parent, string child) { }
        public bool Exists() => false;
        public bool Delete() => false;
        public bool CreateNewFile() => false;
    }
    public class InputStream : Java.Lang.Object
    {
        public virtual int Read(byte[] buffer) => -1;
        public virtual void Close() { }
    }
    public class OutputStream : Java.Lang.Object
    {
        public virtual void Write(byte[] buffer, int offset, int count) { }
        public virtual void Close() { }
    }
    public class FileInputStream : InputStream
    {
        public FileInputStream(string path) { }
    }
    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(Java.IO.FileDescriptor fd) { }
    }
    public sealed class FileDescriptor : Java.Lang.Object { }
    public interface ISerializable : Android.Runtime.IJavaObject { }
    public class IOException : Exception
    {
        public void PrintStackTrace() { }
    }
    public class FileNotFoundException : IOException { }
}

namespace Java.Text
{
    public class DecimalFormat : Java.Lang.Object
    {
        public DecimalFormat(string pattern) { }
        public string Format(double number) => number.ToString();
    }
}

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object, Java.IO.ISerializable
    {
        public static Locale Default => new Locale();
    }
}

namespace Java.Util.Logging
{
    public class Logger : Java.Lang.Object { }
}
