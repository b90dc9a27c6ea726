using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

/// <summary>
/// Defines how rows are validated during the data validation process.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum RowValidationMode
{
    /// <summary>
    /// All-or-nothing hash comparison of row digests (default).
    /// </summary>
    [EnumMember(Value = "row")]
    Row = 0,

    /// <summary>
    /// Per-cell audit trail, capped at <c>maxCellMismatchRows</c>.
    /// </summary>
    [EnumMember(Value = "cell")]
    Cell = 1,

    /// <summary>
    /// Row digest comparison first; expand mismatches to cell-level detail.
    /// </summary>
    [EnumMember(Value = "hybrid")]
    Hybrid = 2,
}
