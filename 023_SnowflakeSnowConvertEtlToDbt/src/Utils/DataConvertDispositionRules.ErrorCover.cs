// Written for this build: IsErrorCovered, the member of DataConvertDispositionRules that its other half
// (DataConvertDispositionRules.cs) calls and the first commit does not hold, written from its callers
// and from the cases BuildSafeValue translates.
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

public static partial class DataConvertDispositionRules
{
    /// <summary>
    /// The error disposition is covered when BuildSafeValue can translate it: a string source cast to a
    /// numeric, temporal or boolean target (TRY_CAST), or a numeric source cast to a target with a known range.
    /// </summary>
    private static bool IsErrorCovered(ColumnConversion conversion)
    {
        var target = Normalize(conversion.TargetType);
        if (IsStringSource(conversion))
        {
            return NumericTypes.Contains(target) || TemporalAndBooleanTypes.Contains(target);
        }
        return IsNumericType(conversion.SourceType) && GetNumericSourceRange(conversion, target) is not null;
    }
}
