using Zenletia.Common.AST;
using Miberia.T12Data.Script.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Tracks BTEQ <c>.OMIT</c> directives as the script is walked in source order,
/// so the recorded-transaction export can subtract the omitted columns from its
/// Snowflake transport query.
/// </summary>
public sealed class BteqOmitTracker
{
    /// <summary>
    /// One per .OMIT seen. Blocked takes precedence over Reached when the disposition is written.
    /// </summary>
    private sealed class OmitRecord
    {
        public OmitRecord(TdsStatementSColon wrapper)
        {
            Wrapper = wrapper;
        }

        public TdsStatementSColon Wrapper { get; }
        public bool Reached { get; set; }
        public bool Blocked { get; set; }
    }

    private readonly List<OmitRecord> allRecords = new List<OmitRecord>();
    private readonly List<OmitRecord> activeRecords = new List<OmitRecord>();
    /// <summary>
    /// Sorted and deduplicated, so ON 3,1,3 yields 1,3.
    /// </summary>
    private readonly SortedSet<int> omittedColumns = new SortedSet<int>();
    private bool isResolvable = true;

    /// <summary>
    /// The 1-based select-list ordinals omitted so far, or <c>null</c> when
    /// they cannot be resolved statically.
    /// </summary>
    public IReadOnlyList<int>? OmittedColumns => isResolvable ? omittedColumns.ToList() : null;

    /// <summary>Records an unconditional <c>OMIT</c> directive at its position.</summary>
    public void Apply(TdsOmit omit, TdsStatementSColon wrapper)
    {
        var record = new OmitRecord(wrapper);
        allRecords.Add(record);

        // Bare OMIT OFF restores every column and starts a fresh scope.
        if (IsBareOff(omit))
        {
            // The OFF record itself joins the new scope, so later exports mark it reached or
            // blocked too.
            activeRecords.Clear();
            activeRecords.Add(record);
            omittedColumns.Clear();
            isResolvable = true;
            return;
        }

        activeRecords.Add(record);

        // Only a first OMIT ON with a literal column list stays resolvable.
        if (isResolvable && omittedColumns.Count == 0 && TryReadOnColumns(omit, out var parsedColumns))
        {
            omittedColumns.UnionWith(parsedColumns);
            return;
        }

        isResolvable = false;
    }

    /// <summary>
    /// Records a conditional, after which the omitted columns can no longer be
    /// resolved.
    /// </summary>
    public void ApplyConditional()
    {
        isResolvable = false;
    }

    /// <summary>Records that an export is reached within the scope of the active directives.</summary>
    public void MarkReached()
    {
        foreach (var record in activeRecords)
        {
            record.Reached = true;
        }
    }

    /// <summary>
    /// Records that the scope of the active directives contains an export
    /// the omission cannot be carried to.
    /// </summary>
    public void MarkBlocked()
    {
        foreach (var record in activeRecords)
        {
            record.Blocked = true;
        }
    }

    /// <summary>
    /// Records an export-shaped SELECT kept as executable SQL. When no columns
    /// are omitted, the query already emits the full select-list, so the
    /// directives are consumed; otherwise their scope is blocked.
    /// </summary>
    public void MarkUnconvertedExportSelect()
    {
        // A null result, meaning unresolvable, also falls through to blocked.
        if (OmittedColumns is { Count: 0 })
        {
            MarkReached();
            return;
        }
        MarkBlocked();
    }

    /// <summary>
    /// Writes the tracked disposition onto the recorded <c>.OMIT</c> directives.
    /// </summary>
    public void Complete(IDecorable instance)
    {
        foreach (var record in allRecords)
        {
            if (record.Blocked)
            {
                TdDecorations.MarkBteqOmitNotAppliedToExport(record.Wrapper, instance);
            }
            else if (record.Reached)
            {
                TdDecorations.MarkBteqOmitConsumedByExport(record.Wrapper, instance);
            }
            else
            {
                TdDecorations.MarkBteqOmitConsoleOnly(record.Wrapper, instance);
            }
        }
    }

    private static bool IsBareOff(TdsOmit omit)
    {
        return omit.OnOrOff is { Value: { Kind: Keyword.Off } }
            && !omit.Parameters.HasValue;
    }

    /// <summary>
    /// Fails on any non-numeric or zero/negative ordinal, so one bad entry discards the whole list.
    /// Example: "2,x" returns false.
    /// </summary>
    private static bool TryReadOnColumns(TdsOmit omit, out List<int> columns)
    {
        columns = new List<int>();
        if (omit.OnOrOff is not { Value: { Kind: Keyword.On } }
            || omit.Parameters.Value?.Parameters is not { HasValue2: true, Value2: var numbers })
        {
            // OMIT ON with no column list omits all output; not a column set.
            return false;
        }

        foreach (var number in numbers.LiteralPunctuator)
        {
            if (!int.TryParse(number.Text, out var column) || column < 1)
            {
                return false;
            }
            columns.Add(column);
        }
        return columns.Count > 0;
    }
}
