using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One column of an INSERT's explicit target list paired with its corresponding source
/// expression as a serializable value node. <c>Unevaluable</c> holds the reason a source
/// expression could not be derived, when it could not.
/// </summary>
public sealed record InsertColumnDerivationRecord(
    string TargetTable,
    string TargetColumn,
    string FromColumn,
    ValueNode Expression,
    string Unevaluable,
    int Ordinal,
    StatementPosition Insert
);
