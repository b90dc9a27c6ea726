/*
 * Carries a four-way result to or from native code: Ok holds a Utf8String, Err holds a ScaiError,
 * and Panic and Null hold nothing. The managed class keeps a numeric tag plus one field per
 * payload. IntoUnmanaged and AsUnmanaged pack it into the explicit-layout Unmanaged struct, and
 * that struct's IntoManaged rebuilds it. Marshaller runs these conversions in either direction.
 * Callers test IsOk and the other Is properties, then unwrap with AsOk or AsErr, which throw an
 * exception built by ExceptionForVariant when the tag does not match.
 */
using System;
using System.Buffers;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{

    [NativeMarshalling(typeof(MarshallerMeta))]
    public partial class ResultUtf8StringScaiError : IDisposable
    {
        /// <summary>
        /// Tag values are 0 Ok, 1 Err, 2 Panic and 3 Null; any other value makes ToString and
        /// ExceptionForVariant throw InteropException. Only the payload field chosen by the tag is
        /// meaningful, and the other keeps its default.
        /// </summary>
        uint _variant;
        Utf8String _Ok = default!;
        ScaiError _Err = default!;

        /// <summary>
        /// Disposes only the payload chosen by the tag; Panic and Null hold no payload, so
        /// disposing them does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_variant == 0)
            {
                _Ok.Dispose();
            }
            if (_variant == 1)
            {
                _Err.Dispose();
            }
        }

        /// <summary>
        /// Copies the tag, then converts only the active payload with its own IntoUnmanaged; for
        /// Panic or Null the result is the tag alone, with a zeroed payload area.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        internal Unmanaged IntoUnmanaged()
        {
            Unmanaged target = default;
            target._variant = _variant;

            if (_variant == 0)
            {
                target._Ok._Ok = _Ok.IntoUnmanaged();
            }
            if (_variant == 1)
            {
                target._Err._Err = _Err.IntoUnmanaged();
            }

            return target;
        }

        /// <summary>
        /// Packs exactly like IntoUnmanaged, except that each payload is converted with its
        /// AsUnmanaged instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        internal Unmanaged AsUnmanaged()
        {
            Unmanaged target = default;
            target._variant = _variant;

            if (_variant == 0)
            {
                target._Ok._Ok = _Ok.AsUnmanaged();
            }
            if (_variant == 1)
            {
                target._Err._Err = _Err.AsUnmanaged();
            }

            return target;
        }

        public static ResultUtf8StringScaiError Ok(Utf8String value) => new ResultUtf8StringScaiError { _variant = 0, _Ok = value };

        public static ResultUtf8StringScaiError Err(ScaiError value) => new ResultUtf8StringScaiError { _variant = 1, _Err = value };

        /// <summary>
        /// Each read of Panic or Null builds a fresh instance, so two reads never return the same
        /// object.
        /// </summary>
        public static ResultUtf8StringScaiError Panic { get => new ResultUtf8StringScaiError { _variant = 2 }; }
        public static ResultUtf8StringScaiError Null { get => new ResultUtf8StringScaiError { _variant = 3 }; }

        public bool IsOk { get => _variant == 0; }
        public bool IsErr { get => _variant == 1; }
        public bool IsPanic { get => _variant == 2; }
        public bool IsNull { get => _variant == 3; }

        /// <summary>
        /// On a tag mismatch it throws the exception from ExceptionForVariant; an Err result, for
        /// example, throws EnumException&lt;ScaiError&gt; whose Value is the error, so the caller
        /// can still read it.
        /// </summary>
        public Utf8String AsOk()
        {
            if (_variant != 0)
            {
                throw ExceptionForVariant();
            }
            return _Ok;
        }

        public ScaiError AsErr()
        {
            if (_variant != 1)
            {
                throw ExceptionForVariant();
            }
            return _Err;
        }

        public void AsPanic()
        {
            if (_variant != 2)
            {
                throw ExceptionForVariant();
            }
        }

        public void AsNull()
        {
            if (_variant != 3)
            {
                throw ExceptionForVariant();
            }
        }

        /// <summary>
        /// Prints the variant name but never the payload, e.g. an Err result prints Err(...).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public override string ToString()
        {
            if (_variant == 0)
            {
                return "Ok(...)";
            }

            if (_variant == 1)
            {
                return "Err(...)";
            }

            if (_variant == 2)
            {
                return "Panic";
            }

            if (_variant == 3)
            {
                return "Null";
            }

            throw new InteropException($"Illegal enum state detected. This is a severe error and should never happen.");
        }

        /// <summary>
        /// Returns the mismatch exception rather than throwing it, carrying the payload the value
        /// really holds: Ok gives EnumException&lt;Utf8String&gt;, Err gives
        /// EnumException&lt;ScaiError&gt;, and Panic and Null give the plain EnumException. It
        /// throws only on an out-of-range tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Exception ExceptionForVariant()
        {
            if (_variant == 0)
            {
                return new EnumException<Utf8String>(_Ok);
            }
            if (_variant == 1)
            {
                return new EnumException<ScaiError>(_Err);
            }
            if (_variant == 2)
            {
                return new EnumException();
            }
            if (_variant == 3)
            {
                return new EnumException();
            }

            throw new InteropException($"Illegal enum state detected. This is a severe error and should never happen.");
        }

        /// <summary>
        /// All three fields start at offset 0. UnmanagedOk and UnmanagedErr each begin with a uint
        /// that overlays _variant, with the payload after it, so writing _Ok._Ok or _Err._Err
        /// leaves the tag in place.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct Unmanaged
        {
            [FieldOffset(0)]
            internal uint _variant;
            [FieldOffset(0)]
            internal UnmanagedOk _Ok;
            [FieldOffset(0)]
            internal UnmanagedErr _Err;

            /// <summary>
            /// Reads the shared tag first and then only the matching payload view; reading the
            /// other view would interpret Ok bytes as Err or the reverse.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            internal ResultUtf8StringScaiError IntoManaged()
            {
                ResultUtf8StringScaiError target = new();
                target._variant = _variant;

                if (_variant == 0)
                {
                    target._Ok = _Ok._Ok.IntoManaged();
                }
                if (_variant == 1)
                {
                    target._Err = _Err._Err.IntoManaged();
                }

                return target;
            }
        }

        internal struct UnmanagedOk
        {
            internal uint _variant;
            internal Utf8String.Unmanaged _Ok;
        }

        internal struct UnmanagedErr
        {
            internal uint _variant;
            internal ScaiError.Unmanaged _Err;
        }

        /// <summary>
        /// Holds one side at a time: FromManaged or the managed constructor sets the value for
        /// ToUnmanaged, and FromUnmanaged or the unmanaged constructor sets it for ToManaged.
        /// </summary>
        public ref struct Marshaller
        {
            ResultUtf8StringScaiError? _managed;
            Unmanaged _unmanaged;

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public Marshaller(ResultUtf8StringScaiError? managed)
            {
                _unmanaged = default;
                _managed = managed;
            }

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public Marshaller(Unmanaged unmanaged)
            {
                _managed = default;
                _unmanaged = unmanaged;
            }

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public void FromManaged(ResultUtf8StringScaiError? managed)
            {
                _managed = managed;
            }

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public void FromUnmanaged(Unmanaged unmanaged)
            {
                _unmanaged = unmanaged;
            }

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public Unmanaged ToUnmanaged()
            {
                return _managed!.IntoUnmanaged();
            }

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public ResultUtf8StringScaiError? ToManaged()
            {
                return _unmanaged.IntoManaged();
            }

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public void Free()
            {
            }
        }
    }
}
