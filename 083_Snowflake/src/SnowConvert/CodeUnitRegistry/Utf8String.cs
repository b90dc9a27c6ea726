using System.Runtime.InteropServices;
using System.Text;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// An owned UTF-8 string as the registry calls pass it (the string type of the generated bindings in
/// CodeUnitRegistry.g.cs; the first commit does not hold it). Managed code keeps it as a .NET string;
/// <see cref="Unmanaged"/> is its native form (pointer, length, capacity), whose memory belongs to the
/// side that receives it.
/// </summary>
public sealed partial class Utf8String : IDisposable
{
    private string? _value;

    public Utf8String(string value)
    {
        _value = value;
    }

    /// <summary>The text; the string stays usable after this call.</summary>
    public string IntoString() => _value ?? throw new ObjectDisposedException(nameof(Utf8String));

    public override string ToString() => _value ?? "";

    public void Dispose()
    {
        _value = null;
    }

    /// <summary>Copies the text to native memory that the receiver frees (see <see cref="Unmanaged.IntoManaged"/>).</summary>
    internal unsafe Unmanaged IntoUnmanaged()
    {
        var bytes = Encoding.UTF8.GetBytes(IntoString());
        var ptr = (byte*)NativeMemory.Alloc((nuint)Math.Max(bytes.Length, 1));
        bytes.AsSpan().CopyTo(new Span<byte>(ptr, bytes.Length));
        return new Unmanaged { _ptr = (nint)ptr, _len = (ulong)bytes.Length, _capacity = (ulong)Math.Max(bytes.Length, 1) };
    }

    /// <summary>Same as <see cref="IntoUnmanaged"/>: the native side always gets its own copy.</summary>
    internal Unmanaged AsUnmanaged() => IntoUnmanaged();

    [StructLayout(LayoutKind.Sequential)]
    public struct Unmanaged
    {
        internal nint _ptr;
        internal ulong _len;
        internal ulong _capacity;

        /// <summary>Reads the text and frees the native memory.</summary>
        internal unsafe Utf8String IntoManaged()
        {
            if (_ptr == 0)
            {
                return new Utf8String("");
            }
            var text = Encoding.UTF8.GetString((byte*)_ptr, checked((int)_len));
            NativeMemory.Free((void*)_ptr);
            _ptr = 0;
            return new Utf8String(text);
        }
    }
}
