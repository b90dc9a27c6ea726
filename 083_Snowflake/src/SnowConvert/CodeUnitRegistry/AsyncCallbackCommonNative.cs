/*
 * Declares a sequential-layout struct holding two pointers, plus three callback delegates taking
 * native pointers, one marked cdecl for unmanaged calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    /// <summary>
    /// Sequential layout keeps _ptr before _ts when marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AsyncCallbackCommonNative
    {
        internal IntPtr _ptr;
        internal IntPtr _ts;
    }

    public delegate void AsyncCallbackCommon(IntPtr data, IntPtr callback_data);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void AsyncHelperNative(IntPtr data, IntPtr callback_data);

    public delegate void AsyncHelperDelegate(IntPtr data);
}
