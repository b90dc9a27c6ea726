/*
 * Holds lowercase identifier strings, several in snake_case (configure_log, foldline_all,
 * title_dashes), while the member names are PascalCase; this file uses block namespace syntax
 * rather than a file-scoped namespace.
 */
namespace Miberia.Snow.Constants
{
    public static class PythonFunctionNames
    {
        public const string File = "file";
        public const string Report = "report";
        public const string Data = "data";
        public const string ConfigureLog = "configure_log";
        public const string Defaults = "defaults";
        public const string Width = "width";
        public const string String = "string";
        public const string GetEnv = "getenv";
        public const string Foldline = "foldline";
        public const string FoldlineAll = "foldline_all";
        public const string TitleDashes = "title_dashes";
        public const string Titles = "titles";
    }
}
