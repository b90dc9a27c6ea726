/*
 * Represents a native outcome with no success value, as a tagged union of a bare Ok, Err holding a
 * ScaiError, Panic and Null. Only the Err case carries data, so the managed class has just a tag
 * and an error field. The unmanaged form has one case struct that overlaps the tag. Marshaller
 * converts outgoing values with IntoUnmanaged and incoming ones with Unmanaged.IntoManaged.
 * Callers check an Is property before calling the matching As method, which throws on a mismatch.
 */
namespace Snowflake.SnowConvert.CodeUnitRegistry;

using System.Buffers;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;

[NativeMarshalling(typeof(MarshallerMeta))]
public unsafe partial class ResultScaiError
    : IDisposable
{
    /// <summary>
    /// Tag values: 0 is Ok, 1 is Err, 2 is Panic, 3 is Null. The default of zero means a freshly
    /// constructed object already counts as Ok.
    /// </summary>
    private uint _variant;
    private ScaiError _Err;
    /// <summary>
    /// Disposing the result disposes its ScaiError when the tag is Err. Nothing else needs
    /// releasing, and unknown tags are ignored.
    /// </summary>
    public void Dispose()
    {
        switch (_variant)
        {
            case 0:
                break;
            case 1:
                _Err.Dispose();
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// Writes only the tag for Ok, Panic and Null. For Err, the error from ScaiError.IntoUnmanaged
    /// goes into UnmanagedErr behind that struct's own overlapping tag field, so the tag written
    /// first is kept.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    internal Unmanaged IntoUnmanaged()
    {
        Unmanaged unmanaged = default;
        unmanaged._variant = this._variant;
        switch (this._variant)
        {
            case 0:
                break;
            case 1:
                unmanaged._Err._Err = this._Err.IntoUnmanaged();
                break;
            case 2:
                break;
            case 3:
                break;
        }
        return unmanaged;
    }

    /// <summary>
    /// Mirrors IntoUnmanaged but takes the Err payload from ScaiError.AsUnmanaged.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    internal Unmanaged AsUnmanaged()
    {
        Unmanaged unmanaged = default;
        unmanaged._variant = this._variant;
        switch (this._variant)
        {
            case 0:
                break;
            case 1:
                unmanaged._Err._Err = this._Err.AsUnmanaged();
                break;
            case 2:
                break;
            case 3:
                break;
        }
        return unmanaged;
    }


    /// <summary>
    /// A property, not a method, because Ok has no payload; each access builds a new instance.
    /// </summary>
    public static ResultScaiError Ok => new ResultScaiError() {
        _variant = 0,
    };

    /// <summary>
    /// The result keeps this error and disposes it in its own Dispose.
    /// </summary>
    public static ResultScaiError Err(ScaiError value)
    {
        return new ResultScaiError() {
            _variant = 1,
            _Err = value,
        };
    }

    public static ResultScaiError Panic => new() {
        _variant = 2,
    };
    public static ResultScaiError Null => new() {
        _variant = 3,
    };

    public bool IsOk => _variant == 0;
    public bool IsErr => _variant == 1;
    public bool IsPanic => _variant == 2;
    public bool IsNull => _variant == 3;
    /// <summary>
    /// Returns nothing and only checks the tag. Called on Panic, it throws a plain EnumException.
    /// </summary>
    public void AsOk()
    {
        if (_variant != 0)
            throw ExceptionForVariant();
    }

    public ScaiError AsErr()
    {
        if (_variant != 1)
            throw ExceptionForVariant();
        return _Err;
    }

    public void AsPanic()
    {
        if (_variant != 2)
            throw ExceptionForVariant();
    }

    public void AsNull()
    {
        if (_variant != 3)
            throw ExceptionForVariant();
    }

    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    public override string ToString()
    {
        switch (_variant)
        {
            case 0:
                return "Ok(...)";
            case 1:
                return "Err(...)";
            case 2:
                return "Panic";
            case 3:
                return "Null";
        }
        // Reached only for a tag outside 0 to 3, which IntoManaged can produce because it copies
        // the native tag without checking it.
        throw new InteropException("Illegal enum state detected. This is a severe error and should never happen.");
    }

    /// <summary>
    /// Builds, without throwing, the exception the As methods throw. Only Err carries data into it;
    /// Ok returns a bare EnumException because it has no value.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    public Exception ExceptionForVariant()
    {
        switch (_variant)
        {
            case 0:
                return new EnumException();
            case 1:
                return new EnumException<ScaiError>(_Err);
            case 2:
                return new EnumException();
            case 3:
                return new EnumException();
        }
        throw new InteropException("Illegal enum state detected. This is a severe error and should never happen.");
    }
    /// <summary>
    /// Attribute holder that registers Marshaller as the default-mode marshaller this type uses.
    /// </summary>
    [CustomMarshaller(typeof(ResultScaiError), MarshalMode.Default, typeof(Marshaller))]
    public static unsafe class MarshallerMeta
    {
    }

    public ref partial struct Marshaller
    {
        /// <summary>
        /// ToUnmanaged uses this with the null-forgiving operator, so FromManaged or the
        /// managed-side constructor has to set it beforehand.
        /// </summary>
        ResultScaiError? _managed;
        ResultScaiError.Unmanaged _unmanaged;

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Marshaller(ResultScaiError managed)
        {
            _unmanaged = default;
            _managed = managed;
        }

        /// <summary>
        /// For native-to-managed use: _managed stays null, so only ToManaged applies here.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Marshaller(ResultScaiError.Unmanaged unmanaged)
        {
            _managed = null;
            _unmanaged = unmanaged;
        }


        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void FromManaged(ResultScaiError managed)
        {
            _managed = managed;
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void FromUnmanaged(ResultScaiError.Unmanaged unmanaged)
        {
            _unmanaged = unmanaged;
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Unmanaged ToUnmanaged()
        {
            return _managed!.IntoUnmanaged();
        }


        /// <summary>
        /// Turns the stored unmanaged value into a new managed object. A never-filled marshaller
        /// holds a zeroed value and so yields Ok.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public ResultScaiError ToManaged()
        {
            return _unmanaged.IntoManaged();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Free()
        {
        }
    }
    [StructLayout(LayoutKind.Explicit)]
    public unsafe partial struct Unmanaged
    {
        /// <summary>
        /// The tag and UnmanagedErr both start at offset 0. The tag is the same uint as the leading
        /// field of UnmanagedErr, with the error payload after it.
        /// </summary>
        [FieldOffset(0)]
        internal uint _variant;
        [FieldOffset(0)]
        internal UnmanagedErr _Err;

        /// <summary>
        /// Takes the tag without checking its range, then converts the error through
        /// ScaiError.Unmanaged.IntoManaged only when the tag is Err.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        internal ResultScaiError IntoManaged()
        {
            ResultScaiError managed = new() {
                _variant = _variant,
            };
            switch (_variant)
            {
                case 0:
                    break;
                case 1:
                    managed._Err = _Err._Err.IntoManaged();
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }
            return managed;
        }
    }

    internal unsafe partial struct UnmanagedErr
    {
        /// <summary>
        /// Occupies the same bytes as the outer tag, which keeps the error payload from overlapping
        /// it.
        /// </summary>
        internal uint _variant;
        internal ScaiError.Unmanaged _Err;
    }
}
