using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// A set of claimed batch-exit label names. Lookups match names by
/// <see cref="TSqlForwardGotoSkipClaim.SameSpelling"/>, and the loop label
/// generated for a claimed name is that name prefixed with
/// <see cref="LoopLabelPrefix" />.
/// </summary>
public class TSqlBatchExitLabelClaim
{
    public const string LoopLabelPrefix = "LBL_";

    private readonly List<string> labels;

    /// <summary>
    /// The list is held by reference, not copied, so later changes by the caller show up in
    /// lookups.
    /// </summary>
    public TSqlBatchExitLabelClaim(List<string> labels) { this.labels = labels; }

    /// <summary>
    /// A fresh empty instance is built on every access, so changes to one never leak into another.
    /// </summary>
    public static TSqlBatchExitLabelClaim None =>
        new(new List<string>());

    public IReadOnlyList<string> Labels => labels;

    public bool IsEmpty => labels.Count == 0;

    public bool ContainsLabel(string name) => FindLabel(name) is not null;

    /// <summary>
    /// Returns null for an unclaimed name; otherwise the stored spelling is prefixed, for example a
    /// claimed `Done` gives `LBL_Done` even when it was looked up as `DONE`.
    /// </summary>
    public string GetLoopLabel(string name)
    {
        var label = FindLabel(name);
        return label is null ? null : LoopLabelPrefix + label;
    }

    private string FindLabel(string name) =>
        labels.FirstOrDefault(label => TSqlForwardGotoSkipClaim.SameSpelling(label, name));

}
