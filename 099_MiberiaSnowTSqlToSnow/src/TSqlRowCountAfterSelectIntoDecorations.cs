/*
 * Links each @@ROWCOUNT read, held as a TSqlAtNameExpr, to the SELECT INTO that loads the created
 * table, with links kept both ways. The read stores its SELECT INTO and the created table's full
 * name, and the SELECT INTO keeps the list of reads registered against it. The read also carries
 * three true flags: one for following a simple assignment, one for following a row-count reset and
 * one for sitting in a WHILE condition after the SELECT INTO. Getters fall back to null, false or
 * an empty list when nothing was set.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decorations linking T-SQL @@ROWCOUNT reads to the preceding SELECT INTO
/// that loads the created table.
/// </summary>
public static class TSqlRowCountAfterSelectIntoDecorations
{
    private const long LoadingSelectIntoKey = 640120000000000101L;
    private const long FollowsSimpleAssignmentKey = 640120000000000103L;
    private const long RowCountReadsKey = 640120000000000104L;
    private const long CreatedTableFullNameKey = 640120000000000105L;
    private const long WhileConditionAfterSelectIntoKey = 640120000000000106L;
    private const long FollowsRowCountResetKey = 640120000000000107L;

    public static void SetLoadingSelectInto(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance,
        SqlSelect selectInto)
        => read.SetDecoration(instance, LoadingSelectIntoKey, selectInto);

    /// <summary>
    /// Null when the read was never linked to a SELECT INTO.
    /// </summary>
    public static SqlSelect GetLoadingSelectInto(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance)
        => read.GetDecoration<SqlSelect>(instance, LoadingSelectIntoKey, null);

    public static void SetFollowsSimpleAssignment(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance)
        => read.SetDecoration(instance, FollowsSimpleAssignmentKey, true);

    public static bool FollowsSimpleAssignment(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance)
        => read.GetDecoration(instance, FollowsSimpleAssignmentKey, false);

    public static void SetFollowsRowCountReset(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance)
        => read.SetDecoration(instance, FollowsRowCountResetKey, true);

    public static bool FollowsRowCountReset(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance)
        => read.GetDecoration(instance, FollowsRowCountResetKey, false);

    /// <summary>
    /// Appends a read to this SELECT INTO's list; a read registered twice is added twice.
    /// </summary>
    public static void RegisterRowCountRead(
        this SqlSelect selectInto,
        Zenletia.Common.AST.IDecorable instance,
        TSqlAtNameExpr read)
    {
        var reads = selectInto.GetDecoration<List<TSqlAtNameExpr>>(instance, RowCountReadsKey, null);
        // On first use the new list is stored before the Add and no save follows, so the read is
        // added to the very list object that was stored.
        if (reads == null)
        {
            reads = new List<TSqlAtNameExpr>();
            selectInto.SetDecoration(instance, RowCountReadsKey, reads);
        }

        reads.Add(read);
    }

    /// <summary>
    /// With nothing registered, a new empty list is returned, so callers can iterate without a null
    /// check.
    /// </summary>
    public static IReadOnlyList<TSqlAtNameExpr> RowCountReads(
        this SqlSelect selectInto,
        Zenletia.Common.AST.IDecorable instance)
        => selectInto.GetDecoration<List<TSqlAtNameExpr>>(instance, RowCountReadsKey, null) ??
           new List<TSqlAtNameExpr>();

    public static void SetCreatedTableFullName(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance,
        string tableName)
        => read.SetDecoration(instance, CreatedTableFullNameKey, tableName);

    /// <summary>
    /// Null when no table name was set for this read.
    /// </summary>
    public static string GetCreatedTableFullName(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance)
        => read.GetDecoration<string>(instance, CreatedTableFullNameKey, null);

    public static void SetWhileConditionAfterSelectInto(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance)
        => read.SetDecoration(instance, WhileConditionAfterSelectIntoKey, true);

    public static bool IsWhileConditionAfterSelectInto(
        this TSqlAtNameExpr read,
        Zenletia.Common.AST.IDecorable instance)
        => read.GetDecoration(instance, WhileConditionAfterSelectIntoKey, false);
}
