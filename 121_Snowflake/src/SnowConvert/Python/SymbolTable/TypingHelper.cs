/*
 * Type-name constants for the symbol table: builtin Python type names, the typing union name, the
 * DataFrame and Column type names, and the package prefixes. BuiltinsPackageName joins the two
 * prefixes with a dot, giving "$stdlib.$builtins". The global-statement loader types newly created
 * module variables with AnyTypeName.
 */
namespace Snowflake.SnowConvert.Python.SymbolTable;

public static class TypingHelper
{

    public const string StdLibPackagePrefix = "$stdlib";
    public const string BuiltinsPackageNamePrefix = "$builtins";
    public const string BuiltinsPackageName = StdLibPackagePrefix + "." + BuiltinsPackageNamePrefix;
    public const string AnyTypeName = "any";
    public const string BoolTypeName = "bool";
    public const string DictTypeName = "dict";
    public const string FloatTypeName = "float";
    public const string IntTypeName = "int";
    public const string ListTypeName = "list";
    public const string NoneTypeName = "None";
    public const string SetTypeName = "set";
    public const string StringTypeName = "str";
    public const string TupleTypeName = "tuple";
    public const string UnionTypeName = "typing.Union";
    public const string SelfTypeName = "Self";
    public const string TypeGuardTypeName = "TypeGuard";

    //SQL
    public const string DataFrameTypeName = "pyspark.sql.dataframe.DataFrame";
    public const string ColumnTypeName = "pyspark.sql.column.Column";
}
