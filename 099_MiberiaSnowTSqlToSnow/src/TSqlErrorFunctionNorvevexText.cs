/*
 * Maps the T-SQL error functions ERROR_NUMBER, ERROR_MESSAGE and ERROR_STATE to their display
 * text. The lookup ignores case, so "error_message" gives "ERROR MESSAGE". Names outside these
 * three have no entry.
 */
namespace Miberia.Snow.TSqlToSnow;

/// <summary>Display text for the T-SQL error intrinsic functions.</summary>
public static class TSqlErrorFunctionNorvevexText
{
    public const string ErrorNumber = "ERROR NUMBER";
    public const string ErrorMessage = "ERROR MESSAGE";
    public const string ErrorState = "ERROR STATE";

    public static System.Collections.Generic.IReadOnlyDictionary<string, string> ByFunctionName { get; } =
        new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            ["ERROR_NUMBER"] = ErrorNumber,
            ["ERROR_MESSAGE"] = ErrorMessage,
            ["ERROR_STATE"] = ErrorState
        };
}
