using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using System.Runtime.CompilerServices;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    public static partial class Interop
    {
        public const string NativeLib = "scai_state";

        static Interop()
        {
        }

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial int scai_current_schema_version();

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial long interoptopus_string_create(nint utf8, ulong len, ref Utf8String rval);

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial long interoptopus_string_destroy(Utf8String utf8);

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial long interoptopus_string_clone(ref Utf8String utf8, ref Utf8String rval);

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial Utf8String scai_generate_id();

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial Utf8String scai_list_error_codes();

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_compute_file_checksum(string path);

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial Utf8String scai_query_reference();

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial byte scai_registry_exists(string path);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_validate_bindings(string script_json, string provided_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_parse_database_bindings(string yaml_ptr, string source_wrappers_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_validate_script_io(string script_json, string provided_json);

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultConstPtrScaiRegistryScaiError scai_registry_destroy(nint _context);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultConstPtrScaiRegistryScaiError scai_registry_new_init(string path);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultConstPtrScaiRegistryScaiError scai_registry_new_open(string path);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_create(nint _context, string json, string options_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_create_batch(nint _context, string batch_json, string options_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_get_by_id(nint _context, string id, string include);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_find_all(nint _context, string options_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_find_by_object(nint _context, string partial_json, string include);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultScaiError scai_registry_update(nint _context, string id, string updates_json, string options_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_update_batch(nint _context, string batch_json, string options_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_update_where(nint _context, string filter, string updates_json, string options_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_upsert(nint _context, string json, string options_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_upsert_batch(nint _context, string batch_json, string options_json);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultScaiError scai_registry_update_checksum(nint _context, string id, string checksum_mode);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_validate_checksum(nint _context, string id, string checksum_mode);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_validate(nint _context, string checksum_mode);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_validate_unit(nint _context, string id, string checksum_mode);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_find_sql_file_changes(nint _context, string checksum_mode, string filter);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultScaiError scai_registry_delete(nint _context, string id);

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultScaiError scai_registry_refresh_dependencies(nint _context);

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_registry_migrate_schema_all(nint _context);

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_destroy(nint _context);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_new_init(string process, string session_id);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_new_init_with_project_id(string process, string project_id, string session_id);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_new_init_in_dir(string process, string log_dir);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultConstPtrScaiLoggerServiceScaiError scai_logger_service_new_init_in_dir_with_project_id(string process, string project_id, string log_dir);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultU8ScaiError scai_logger_service_is_enabled(nint _context, string level);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultScaiError scai_logger_service_debug(nint _context, string message);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultScaiError scai_logger_service_info(nint _context, string message);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultScaiError scai_logger_service_warn(nint _context, string message);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultScaiError scai_logger_service_error(nint _context, string message);

        [LibraryImport(NativeLib, StringMarshalling = StringMarshalling.Utf8)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultScaiError scai_logger_service_log(nint _context, string level, string message, string context);

        [LibraryImport(NativeLib)]
        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public static partial ResultUtf8StringScaiError scai_logger_service_log_path(nint _context);
    }

    [NativeMarshalling(typeof(MarshallerMeta))]
    public partial class ScaiError : IDisposable
    {
        public Utf8String info_json;

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        internal Unmanaged IntoUnmanaged()
        {
            return new Unmanaged { info_json = info_json.IntoUnmanaged() };
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        internal Unmanaged AsUnmanaged()
        {
            return new Unmanaged { info_json = info_json.AsUnmanaged() };
        }

        public void Dispose()
        {
            info_json.Dispose();
        }

        [MethodImpl(MethodImplOptions.AggressiveOptimization)]
        public override string ToString()
        {
            return "ScaiError { ... }";
        }

        public struct Unmanaged
        {
            public Utf8String.Unmanaged info_json;

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            internal ScaiError IntoManaged()
            {
                return new ScaiError { info_json = info_json.IntoManaged() };
            }
        }

        public ref struct Marshaller
        {
            private ScaiError _managed;
            private Unmanaged _unmanaged;

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public Marshaller(ScaiError managed)
            {
                _unmanaged = default;
                _managed = managed;
            }

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public Marshaller(Unmanaged unmanaged)
            {
                _managed = null;
                _unmanaged = unmanaged;
            }

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public void FromManaged(ScaiError managed)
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
                return _managed.IntoUnmanaged();
            }

            [MethodImpl(MethodImplOptions.AggressiveOptimization)]
            public ScaiError ToManaged()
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
