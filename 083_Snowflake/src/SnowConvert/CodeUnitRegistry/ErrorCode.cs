/*
 * Defines the numeric registry error codes, starting at 1001; 1012 is not assigned, so the codes
 * are not contiguous.
 */
namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    public enum ErrorCode
    {
        RegistryNotFound = 1001,
        RegistryAlreadyExists = 1002,
        CodeUnitNotFound = 1003,
        CodeUnitAlreadyExists = 1004,
        InvalidStateTransition = 1005,
        LockError = 1006,
        ValidationError = 1007,
        IoError = 1008,
        JsonError = 1009,
        InvalidPath = 1010,
        FilterError = 1011,
        InvalidChecksumMode = 1013,
        CycleDetected = 1014,
        WriteSucceededRefreshFailed = 1015,
        /// <summary>
        /// The two ScopedRefresh codes separate a scoped refresh that needs a full one from a
        /// scoped refresh with an unresolved dependency.
        /// </summary>
        ScopedRefreshRequiresFullRefresh = 1016,
        ScopedRefreshUnresolvedDependency = 1017,
        HookReentrant = 1018,
        DuplicateBatchId = 1019,
        SchemaVersionNewerThanSupported = 1020,
        SchemaMigrationError = 1021,
        RegistrySchemaMigrationRequired = 1022,
        /// <summary>
        /// FileIoError and StorageError are values of their own, separate from IoError (1008).
        /// </summary>
        FileIoError = 1023,
        StorageError = 1024
    }
}
