/*
 * Wraps a native logger behind an opaque handle. Four static factories, which differ only in which
 * of process, project id, session id and log directory they pass, create the native logger and
 * store its handle. Each instance method then passes that handle and its string arguments to a
 * matching Interop call and unwraps the result with AsOk. Dispose destroys the native logger and
 * zeroes the handle, so any later call passes IntPtr.Zero.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{

    public class ScaiLoggerService : IDisposable
    {
        /// <summary>
        /// Handle set by a factory; it reads IntPtr.Zero once Dispose has run.
        /// </summary>
        IntPtr _context;

        /// <summary>
        /// Private, so instances come only from the factories, which set _context before the object
        /// is handed out.
        /// </summary>
        private ScaiLoggerService()
        {
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static ScaiLoggerService NewInit([MarshalAs(UnmanagedType.LPUTF8Str)] string process, [MarshalAs(UnmanagedType.LPUTF8Str)] string session_id)
        {
            return new ScaiLoggerService
            {
                _context = Interop.scai_logger_service_new_init(process, session_id).AsOk()
            };
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static ScaiLoggerService NewInitWithProjectId([MarshalAs(UnmanagedType.LPUTF8Str)] string process, [MarshalAs(UnmanagedType.LPUTF8Str)] string project_id, [MarshalAs(UnmanagedType.LPUTF8Str)] string session_id)
        {
            return new ScaiLoggerService
            {
                _context = Interop.scai_logger_service_new_init_with_project_id(process, project_id, session_id).AsOk()
            };
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static ScaiLoggerService NewInitInDir([MarshalAs(UnmanagedType.LPUTF8Str)] string process, [MarshalAs(UnmanagedType.LPUTF8Str)] string log_dir)
        {
            return new ScaiLoggerService
            {
                _context = Interop.scai_logger_service_new_init_in_dir(process, log_dir).AsOk()
            };
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static ScaiLoggerService NewInitInDirWithProjectId([MarshalAs(UnmanagedType.LPUTF8Str)] string process, [MarshalAs(UnmanagedType.LPUTF8Str)] string project_id, [MarshalAs(UnmanagedType.LPUTF8Str)] string log_dir)
        {
            return new ScaiLoggerService
            {
                _context = Interop.scai_logger_service_new_init_in_dir_with_project_id(process, project_id, log_dir).AsOk()
            };
        }

        /// <summary>
        /// Destroys first and clears afterwards, so the destroy call still receives the live
        /// handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Dispose()
        {
            Interop.scai_logger_service_destroy(_context).AsOk();
            _context = IntPtr.Zero;
        }

        /// <summary>
        /// Passes the native byte through unchanged instead of converting it to bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public byte IsEnabled([MarshalAs(UnmanagedType.LPUTF8Str)] string level)
        {
            return Interop.scai_logger_service_is_enabled(_context, level).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Debug([MarshalAs(UnmanagedType.LPUTF8Str)] string message)
        {
            Interop.scai_logger_service_debug(_context, message).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Info([MarshalAs(UnmanagedType.LPUTF8Str)] string message)
        {
            Interop.scai_logger_service_info(_context, message).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Warn([MarshalAs(UnmanagedType.LPUTF8Str)] string message)
        {
            Interop.scai_logger_service_warn(_context, message).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Error([MarshalAs(UnmanagedType.LPUTF8Str)] string message)
        {
            Interop.scai_logger_service_error(_context, message).AsOk();
        }

        /// <summary>
        /// Sends level, message and context in one call; unlike Debug through Error, the level
        /// comes from the caller as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Log([MarshalAs(UnmanagedType.LPUTF8Str)] string level, [MarshalAs(UnmanagedType.LPUTF8Str)] string message, [MarshalAs(UnmanagedType.LPUTF8Str)] string context)
        {
            Interop.scai_logger_service_log(_context, level, message, context).AsOk();
        }

        /// <summary>
        /// The Utf8String returned has its own Dispose, as the result type's Dispose shows.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String LogPath()
        {
            return Interop.scai_logger_service_log_path(_context).AsOk();
        }

        /// <summary>
        /// Exposes the raw handle as it stands, which is IntPtr.Zero after Dispose.
        /// </summary>
        public IntPtr Context => _context;
    }
}
