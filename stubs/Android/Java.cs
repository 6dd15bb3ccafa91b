// Stands in for the Java runtime bindings (Java.Lang, Java.Util, Java.IO, Java.Security) as the app calls them, done with .NET.
namespace Java.Lang
{
    using Android.Runtime;

    public class Object
    {
        public Object() { }
        protected Object(nint handle, JniHandleOwnership transfer) { }
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    public class Runtime
    {
        static readonly Runtime _runtime = new();
        public static Runtime GetRuntime() => _runtime;
        public long TotalMemory() => Math.Max(GC.GetTotalMemory(false), GC.GetGCMemoryInfo().TotalCommittedBytes);
        public long FreeMemory() => Math.Max(0, TotalMemory() - GC.GetTotalMemory(false));
    }

    public static class JavaSystem
    {
        // With a handler the host decides what ending the process means; without one the process ends.
        public static event Action<int> Exiting;

        public static void Exit(int status)
        {
            if (Exiting != null)
                Exiting(status);
            else
                Environment.Exit(status);
        }

        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

namespace Java.Util
{
    using System.Globalization;

    public class Locale
    {
        public static Locale Default => new() { Language = CultureInfo.CurrentCulture.Name == "" ? "en" : CultureInfo.CurrentCulture.TwoLetterISOLanguageName };
        public string Language { get; private init; }
    }

    public class Random : Java.Lang.Object
    {
        /// <summary>
        /// Random.Next excludes its upper bound, so int.MaxValue never comes back here, while
        /// Java's nextInt can return any int value.
        /// </summary>
        public int NextInt() => System.Random.Shared.Next(int.MinValue, int.MaxValue);
    }
}

namespace Java.Sql
{
    // Named only by a using directive.
    internal static class Namespace { }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) => AbsolutePath = System.IO.Path.GetFullPath(path);
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child)) { }

        public string AbsolutePath { get; }

        public bool Mkdirs()
        {
            if (Directory.Exists(AbsolutePath))
                return false;
            // A directory that cannot be created throws here, where Java's mkdirs returns false.
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }

        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            while (true)
            {
                // Nothing checks the prefix length or a null directory: Java throws for a prefix
                // under three characters and uses its temp folder for null, where this throws on
                // directory.AbsolutePath.
                var path = System.IO.Path.Combine(directory.AbsolutePath, prefix + System.Random.Shared.NextInt64(long.MaxValue) + (suffix ?? ".tmp"));
                try
                {
                    using (new FileStream(path, FileMode.CreateNew)) { }
                    return new File(path);
                }
                catch (IOException) when (System.IO.File.Exists(path)) { }
            }
        }
    }
}

namespace Java.Security
{
    using System.Security.Cryptography;

    public class NoSuchAlgorithmException(string message) : Java.Lang.Exception(message) { }

    public class MessageDigest : Java.Lang.Object
    {
        readonly IncrementalHash _hash;

        MessageDigest(HashAlgorithmName name) => _hash = IncrementalHash.CreateHash(name);

        public static MessageDigest GetInstance(string algorithm) => new(algorithm.ToUpperInvariant() switch
        {
            "SHA" or "SHA-1" or "SHA1" => HashAlgorithmName.SHA1,
            "SHA-256" => HashAlgorithmName.SHA256,
            "SHA-512" => HashAlgorithmName.SHA512,
            "MD5" => HashAlgorithmName.MD5,
            _ => throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available"),
        });

        public void Update(byte[] input) => _hash.AppendData(input);
    }
}
