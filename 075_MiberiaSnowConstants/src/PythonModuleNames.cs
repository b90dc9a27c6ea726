/*
 * Holds module names; the helper module value contains a dot, making it a qualified package path,
 * and os is Python's standard module.
 */
namespace Miberia.Snow.Constants
{
    public static class PythonModuleNames
    {
        public const string SnowConvertHelperModuleName = "snowconvert.helpers";
        public const string MessageOutHelperModuleName = "MessageOut";
        public const string ExportHelperModuleName = "Export";
        public const string Os = "os";
    }
}
