/*
 * Gathers the Scala names, keywords, punctuation and suffix strings shared by the symbol table, so
 * that each string is spelled in one place.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public static class SclSymbolTableConstants
{
    /// <summary>
    /// Type names keep Scala's capitalization, while Apply, This and Var are lowercase, as they
    /// appear in source.
    /// </summary>
    public const string Any = "Any";
    public const string Apply = "apply";
    public const string Dot = ".";
    public const string LeftParenthesis = "(";
    public const string LeftBracket = "[";
    public const string Null = "Null";
    public const string RightArrow = "=>";
    public const string LambdaName = "lambda";
    public const string RightParenthesis = ")";
    public const string RightBracket = "]";
    /// <summary>
    /// Fully qualified form of Any, so if one of the two changes, the other should change with it.
    /// </summary>
    public const string ScalaAny = "scala.Any";
    /// <summary>
    /// Includes the leading dot, so it can be compared with or appended to a file name as an
    /// extension without adding one.
    /// </summary>
    public const string ScalaExtension = ".scala";
    public const string ScalaTuple = "scala.Tuple";
    public const string StringContext = "scala.StringContext";
    public const string PrivateSymbolsLibraryName = "privateSymbols";
    public const string T = "T";
    public const string This = "this";
    public const string Tuple = "Tuple";
    public const string Unary = "unary";
    public const string Underscore = "_";
    public const string UnderscoreSeq = "_Seq*";
    public const string Unit = "Unit";
    public const string Var = "var";
    /// <summary>
    /// The same dot as Dot, but as a char, for APIs that take a char instead of a string.
    /// </summary>
    public const char DotChar = '.';
    public const string NameUnresolvedPackage = "_Unresolved";
    public const string Comma = ",";
    public const string Seq = "Seq";
}
