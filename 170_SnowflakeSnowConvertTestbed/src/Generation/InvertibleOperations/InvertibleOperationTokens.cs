/*
 * Tokens for invertible operations: three arithmetic symbols and four upper-case function names.
 * ExprOps and NeutralNames spell cast in lower case instead.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal static class InvertibleOperationTokens
{
    internal const string Multiply = "*";
    internal const string Add = "+";
    internal const string Subtract = "-";
    internal const string Abs = "ABS";
    internal const string Cast = "CAST";
    internal const string Convert = "CONVERT";
    internal const string DateAdd = "DATEADD";
}
