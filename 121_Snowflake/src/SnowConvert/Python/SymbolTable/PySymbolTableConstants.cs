/*
 * Shared literals: Python and Jupyter file extensions, dot and comma separators, and the special
 * error package name.
 */
namespace Snowflake.SnowConvert.Python.SymbolTable;

public static class PySymbolTableConstants
{
    public const string PythonExtension = ".py";
    public const string JupyterExtension = ".ipynb";
    public const char Dot = '.';
    public const string SpecialErrorPackage = "_SpecialErrorPackage";
    public const string Comma = ",";

}
