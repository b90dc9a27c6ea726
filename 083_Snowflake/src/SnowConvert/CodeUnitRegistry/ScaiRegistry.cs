/*
 * Wraps a native code-unit registry behind an opaque handle. NewInit and NewOpen each take a path,
 * call different native entry points and keep the handle that comes back. Every instance method
 * then passes that handle and its string arguments to the matching Interop function. Those
 * arguments are JSON texts, ids, include lists, filters and checksum modes. Results are unwrapped
 * with AsOk: the void methods drop the success value, and the rest return it as a Utf8String.
 * Dispose destroys the native registry and zeroes the handle, so it has to be the last call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{

    public class ScaiRegistry : IDisposable
    {
        /// <summary>
        /// Held from the factory until Dispose; every method passes it to native code.
        /// </summary>
        IntPtr _context;

        /// <summary>
        /// Private, so an instance exists only through NewInit or NewOpen, each of which sets
        /// _context.
        /// </summary>
        private ScaiRegistry()
        {
        }

        /// <summary>
        /// Differs from NewOpen only in the native entry point it calls; this side does nothing
        /// with the path except pass it on.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static ScaiRegistry NewInit([MarshalAs(UnmanagedType.LPUTF8Str)] string path)
        {
            return new ScaiRegistry
            {
                _context = Interop.scai_registry_new_init(path).AsOk()
            };
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static ScaiRegistry NewOpen([MarshalAs(UnmanagedType.LPUTF8Str)] string path)
        {
            return new ScaiRegistry
            {
                _context = Interop.scai_registry_new_open(path).AsOk()
            };
        }

        /// <summary>
        /// Destroys before clearing, so the destroy call receives the live handle; later calls
        /// would pass IntPtr.Zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Dispose()
        {
            Interop.scai_registry_destroy(_context).AsOk();
            _context = IntPtr.Zero;
        }

        /// <summary>
        /// Both arguments reach native code as text; this side does not parse or check the JSON.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String Create([MarshalAs(UnmanagedType.LPUTF8Str)] string json, [MarshalAs(UnmanagedType.LPUTF8Str)] string options_json)
        {
            return Interop.scai_registry_create(_context, json, options_json).AsOk();
        }

        /// <summary>
        /// Batch form of Create: one JSON text for the whole batch, one native call and one
        /// Utf8String back.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String CreateBatch([MarshalAs(UnmanagedType.LPUTF8Str)] string batch_json, [MarshalAs(UnmanagedType.LPUTF8Str)] string options_json)
        {
            return Interop.scai_registry_create_batch(_context, batch_json, options_json).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String GetById([MarshalAs(UnmanagedType.LPUTF8Str)] string id, [MarshalAs(UnmanagedType.LPUTF8Str)] string include)
        {
            return Interop.scai_registry_get_by_id(_context, id, include).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String FindAll([MarshalAs(UnmanagedType.LPUTF8Str)] string options_json)
        {
            return Interop.scai_registry_find_all(_context, options_json).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String FindByObject([MarshalAs(UnmanagedType.LPUTF8Str)] string partial_json, [MarshalAs(UnmanagedType.LPUTF8Str)] string include)
        {
            return Interop.scai_registry_find_by_object(_context, partial_json, include).AsOk();
        }

        /// <summary>
        /// Unlike UpdateBatch and UpdateWhere, this single-id update returns nothing, because the
        /// success value is dropped after AsOk.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Update([MarshalAs(UnmanagedType.LPUTF8Str)] string id, [MarshalAs(UnmanagedType.LPUTF8Str)] string updates_json, [MarshalAs(UnmanagedType.LPUTF8Str)] string options_json)
        {
            Interop.scai_registry_update(_context, id, updates_json, options_json).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String UpdateBatch([MarshalAs(UnmanagedType.LPUTF8Str)] string batch_json, [MarshalAs(UnmanagedType.LPUTF8Str)] string options_json)
        {
            return Interop.scai_registry_update_batch(_context, batch_json, options_json).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String UpdateWhere([MarshalAs(UnmanagedType.LPUTF8Str)] string filter, [MarshalAs(UnmanagedType.LPUTF8Str)] string updates_json, [MarshalAs(UnmanagedType.LPUTF8Str)] string options_json)
        {
            return Interop.scai_registry_update_where(_context, filter, updates_json, options_json).AsOk();
        }

        /// <summary>
        /// Takes the same argument shape as Create, only a different native entry point, and
        /// returns its Utf8String unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String Upsert([MarshalAs(UnmanagedType.LPUTF8Str)] string json, [MarshalAs(UnmanagedType.LPUTF8Str)] string options_json)
        {
            return Interop.scai_registry_upsert(_context, json, options_json).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String UpsertBatch([MarshalAs(UnmanagedType.LPUTF8Str)] string batch_json, [MarshalAs(UnmanagedType.LPUTF8Str)] string options_json)
        {
            return Interop.scai_registry_upsert_batch(_context, batch_json, options_json).AsOk();
        }

        /// <summary>
        /// Writes the checksum and returns nothing, while ValidateChecksum, Validate and
        /// ValidateUnit return a Utf8String report. All of them pass the checksum mode through as a
        /// plain string.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void UpdateChecksum([MarshalAs(UnmanagedType.LPUTF8Str)] string id, [MarshalAs(UnmanagedType.LPUTF8Str)] string checksum_mode)
        {
            Interop.scai_registry_update_checksum(_context, id, checksum_mode).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String ValidateChecksum([MarshalAs(UnmanagedType.LPUTF8Str)] string id, [MarshalAs(UnmanagedType.LPUTF8Str)] string checksum_mode)
        {
            return Interop.scai_registry_validate_checksum(_context, id, checksum_mode).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String Validate([MarshalAs(UnmanagedType.LPUTF8Str)] string checksum_mode)
        {
            return Interop.scai_registry_validate(_context, checksum_mode).AsOk();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String ValidateUnit([MarshalAs(UnmanagedType.LPUTF8Str)] string id, [MarshalAs(UnmanagedType.LPUTF8Str)] string checksum_mode)
        {
            return Interop.scai_registry_validate_unit(_context, id, checksum_mode).AsOk();
        }

        /// <summary>
        /// Takes the checksum mode first and the filter second, the reverse of the order
        /// UpdateWhere uses for its filter and options.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String FindSqlFileChanges([MarshalAs(UnmanagedType.LPUTF8Str)] string checksum_mode, [MarshalAs(UnmanagedType.LPUTF8Str)] string filter)
        {
            return Interop.scai_registry_find_sql_file_changes(_context, checksum_mode, filter).AsOk();
        }

        /// <summary>
        /// Removes by id alone and returns nothing to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void Delete([MarshalAs(UnmanagedType.LPUTF8Str)] string id)
        {
            Interop.scai_registry_delete(_context, id).AsOk();
        }

        /// <summary>
        /// Needs nothing but the handle; it returns no result.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public void RefreshDependencies()
        {
            Interop.scai_registry_refresh_dependencies(_context).AsOk();
        }

        /// <summary>
        /// Returns the native Utf8String as it comes back from AsOk; like every Utf8String returned
        /// here, it has a Dispose method.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public Utf8String MigrateSchemaAll()
        {
            return Interop.scai_registry_migrate_schema_all(_context).AsOk();
        }

        /// <summary>
        /// Returns the raw handle, which is IntPtr.Zero once Dispose has run.
        /// </summary>
        public IntPtr Context => _context;
    }
}
