/*
 * Carries the result of checking whether a column's data type can be used in a hybrid index. The
 * result is either the shared Supported instance, whose details are all null, or an Unsupported
 * result. An Unsupported result is always tagged with the HybridIndexColumnDataTypeNotSupported
 * issue and records the column, the type name, the constraint kind and the reason.
 */
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common.Utils;

/// <summary>
/// Outcome of checking whether a column's data type can be used in a hybrid table index.
/// </summary>
public sealed class HybridColumnDataTypeValidationResult
{
    /// <summary>
    /// The constructor is private, so outside code can only get a result through the two factories
    /// below, which keeps IsSupported matched with whether Issue is set.
    /// </summary>
    private HybridColumnDataTypeValidationResult(
        bool isSupported,
        IssueName? issue,
        string? reason,
        string? columnName,
        string? dataTypeName,
        HybridIndexedColumnConstraintKind? constraintKind)
    {
        IsSupported = isSupported;
        Issue = issue;
        Reason = reason;
        ColumnName = columnName;
        DataTypeName = dataTypeName;
        ConstraintKind = constraintKind;
    }

    public bool IsSupported { get; }

    public IssueName? Issue { get; }

    public string? Reason { get; }

    public string? ColumnName { get; }

    public string? DataTypeName { get; }

    public HybridIndexedColumnConstraintKind? ConstraintKind { get; }

    public static HybridColumnDataTypeValidationResult Unsupported(
        string columnName,
        string dataTypeName,
        HybridIndexedColumnConstraintKind constraintKind,
        string reason)
        => new(false, IssueName.HybridIndexColumnDataTypeNotSupported, reason, columnName, dataTypeName, constraintKind);

    public static HybridColumnDataTypeValidationResult Supported { get; } =
        new(true, null, null, null, null, null);
}
