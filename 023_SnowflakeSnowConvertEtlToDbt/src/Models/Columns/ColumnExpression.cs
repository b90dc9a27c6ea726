using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Models.Columns;

public class ColumnExpression : Column
{
    /// <summary>
    /// IsLocal and IsLagged mark stage variables; only lagged ones consult SetVariableKind.
    /// </summary>
    public bool IsLocal { get; set; }

    public bool IsLagged { get; set; }

    /// <summary>
    /// When <see cref="IsLagged"/> is true, disambiguates whether the lag-saved value is
    /// this column's own value from the prior row (<see cref="SetVariableKind.Self"/>) or
    /// a copy of another column's value from the prior row
    /// (<see cref="SetVariableKind.SourceLag"/>). Ignored when <see cref="IsLagged"/> is false.
    /// </summary>
    public SetVariableKind SetVariableKind { get; set; }

    public string Expression { get; set; } = string.Empty;

    /// <summary>
    /// Issues queued for attachment to this column, each as an issue name plus its format
    /// arguments; empty by default.
    /// </summary>
    public IReadOnlyList<(IssueName issueName, object[] args)> IssuesToAdd { get; set; } = [];

    /// <summary>
    /// When non-null, this column is a pure passthrough of a column whose
    /// producing transformer emits DataStage default-fill for non-nullable
    /// outputs. The value names the fill literal (e.g. "" for a string
    /// destination) when known, or null when the destination is unresolved.
    /// </summary>
    public string PassthroughOrigin { get; set; }
}
