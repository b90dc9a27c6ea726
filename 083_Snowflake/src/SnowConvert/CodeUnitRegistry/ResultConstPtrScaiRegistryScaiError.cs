// Result of the calls that return a registry handle (scai_registry_new_init/new_open/destroy). The first
// commit holds the same generated type for the logger handle (ResultConstPtrScaiLoggerServiceScaiError.cs)
// but not this one; it is that file with the handle type renamed.
namespace Snowflake.SnowConvert.CodeUnitRegistry;

using System.Buffers;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;

[NativeMarshalling(typeof(MarshallerMeta))]
public unsafe partial class ResultConstPtrScaiRegistryScaiError
    : IDisposable
{
    /// <summary>
    /// Tag of the result: 0 is Ok, 1 is Err, 2 is Panic and 3 is Null, as set by the factory
    /// members below; only the field that belongs to the current tag holds a value.
    /// </summary>
    private uint _variant;
    private nint _Ok;
    private ScaiError _Err;
    /// <summary>
    /// Only the Err case owns something to release, its ScaiError; the Ok handle is a bare nint and
    /// is not freed here, and Panic and Null carry no data.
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

    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    internal Unmanaged IntoUnmanaged()
    {
        Unmanaged unmanaged = default;
        // Setting the tag here also sets the tag field inside _Ok and _Err, since all three share
        // offset 0 of Unmanaged.
        unmanaged._variant = this._variant;
        switch (this._variant)
        {
            case 0:
                unmanaged._Ok._Ok = this._Ok;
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

    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    internal Unmanaged AsUnmanaged()
    {
        Unmanaged unmanaged = default;
        unmanaged._variant = this._variant;
        switch (this._variant)
        {
            case 0:
                unmanaged._Ok._Ok = this._Ok;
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


    public static ResultConstPtrScaiRegistryScaiError Ok(nint value)
    {
        return new ResultConstPtrScaiRegistryScaiError() {
            _variant = 0,
            _Ok = value,
        };
    }

    public static ResultConstPtrScaiRegistryScaiError Err(ScaiError value)
    {
        return new ResultConstPtrScaiRegistryScaiError() {
            _variant = 1,
            _Err = value,
        };
    }

    /// <summary>
    /// Each read of Panic or Null builds a new instance, so two reads never give the same object.
    /// </summary>
    public static ResultConstPtrScaiRegistryScaiError Panic => new() {
        _variant = 2,
    };
    public static ResultConstPtrScaiRegistryScaiError Null => new() {
        _variant = 3,
    };

    public bool IsOk => _variant == 0;
    public bool IsErr => _variant == 1;
    public bool IsPanic => _variant == 2;
    public bool IsNull => _variant == 3;
    /// <summary>
    /// On a tag other than 0 it throws the exception that ExceptionForVariant builds for the actual
    /// tag, e.g. an EnumException&lt;ScaiError&gt; carrying the error when the result is Err.
    /// </summary>
    public nint AsOk()
    {
        if (_variant != 0)
            throw ExceptionForVariant();
        return _Ok;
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
        // Reached only when the tag lies outside 0 to 3, which none of the factory members
        // produce.
        throw new InteropException("Illegal enum state detected. This is a severe error and should never happen.");
    }

    [MethodImpl(MethodImplOptions.AggressiveOptimization)]
    public Exception ExceptionForVariant()
    {
        switch (_variant)
        {
            case 0:
                return new EnumException<nint>(_Ok);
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
    /// The NativeMarshalling attribute on the class points here, and this attribute names
    /// Marshaller as the marshaller for every marshal mode.
    /// </summary>
    [CustomMarshaller(typeof(ResultConstPtrScaiRegistryScaiError), MarshalMode.Default, typeof(Marshaller))]
    public static unsafe class MarshallerMeta
    {
    }

    public ref partial struct Marshaller
    {
        /// <summary>
        /// The marshaller holds one side of the conversion: the managed constructor leaves
        /// _unmanaged at default, and the unmanaged constructor leaves _managed null.
        /// </summary>
        ResultConstPtrScaiRegistryScaiError? _managed;
        ResultConstPtrScaiRegistryScaiError.Unmanaged _unmanaged;

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Marshaller(ResultConstPtrScaiRegistryScaiError managed)
        {
            _unmanaged = default;
            _managed = managed;
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Marshaller(ResultConstPtrScaiRegistryScaiError.Unmanaged unmanaged)
        {
            _managed = null;
            _unmanaged = unmanaged;
        }


        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void FromManaged(ResultConstPtrScaiRegistryScaiError managed)
        {
            _managed = managed;
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void FromUnmanaged(ResultConstPtrScaiRegistryScaiError.Unmanaged unmanaged)
        {
            _unmanaged = unmanaged;
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Unmanaged ToUnmanaged()
        {
            // Needs a managed value from the constructor or FromManaged first; the null-forgiving
            // operator only silences the compiler.
            return _managed!.IntoUnmanaged();
        }


        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public ResultConstPtrScaiRegistryScaiError ToManaged()
        {
            // Builds a new managed result from the stored union, so FromUnmanaged or the unmanaged
            // constructor must run first.
            return _unmanaged.IntoManaged();
        }

        /// <summary>
        /// Nothing is freed here; releasing the Err payload is left to Dispose of the managed
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Free()
        {
        }
    }
    [StructLayout(LayoutKind.Explicit)]
    public unsafe partial struct Unmanaged
    {
        /// <summary>
        /// All three fields start at offset 0, so the struct is a tagged union: _variant reads the
        /// same uint that opens both UnmanagedOk and UnmanagedErr.
        /// </summary>
        [FieldOffset(0)]
        internal uint _variant;
        [FieldOffset(0)]
        internal UnmanagedOk _Ok;
        [FieldOffset(0)]
        internal UnmanagedErr _Err;

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        internal ResultConstPtrScaiRegistryScaiError IntoManaged()
        {
            ResultConstPtrScaiRegistryScaiError managed = new() {
                _variant = _variant,
            };
            // The tag decides which overlay is read; reading the wrong one would reinterpret the
            // bytes of the other payload.
            switch (_variant)
            {
                case 0:
                    managed._Ok = _Ok._Ok;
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
        /// This leading uint sits on the shared tag, so the error payload follows it in the layout,
        /// just as the handle does in UnmanagedOk.
        /// </summary>
        internal uint _variant;
        internal ScaiError.Unmanaged _Err;
    }

    internal unsafe partial struct UnmanagedOk
    {
        internal uint _variant;
        internal nint _Ok;
    }
}
