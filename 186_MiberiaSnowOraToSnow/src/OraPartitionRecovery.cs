using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Shared Oracle PARTITION-extension recovery for emitters that encounter <see cref="OraNameObjectReference"/>
/// in a FROM position: synthesizes the predicate the partition clause selected, and strips the
/// partition extension from a FROM clause.
/// </summary>
internal static class OraPartitionRecovery
{
    /// <summary>
    /// Synthesizes the predicate the partition-conditioned row source selects, resolved against the table's
    /// stored partition enumeration. SINGLE PARTITION only; returns null for SUBPARTITION,
    /// multi-partition, PARTITION FOR, or a table the resolver cannot find. <paramref name="target"/>
    /// is the (clause, table name, effective alias) tuple of the row source.
    /// </summary>
    public static SqlExpr? TrySynthesize(
        (OraPartitionExtensionClause Extension, ISqlName TableName, ISqlName? Alias)? target,
        IAnsiSymbolResolver resolver,
        string? implicitSchema)
    {
        // Only the single named PARTITION form is handled. SUBPARTITION, PARTITION FOR and
        // multi-partition clauses all return null.
        if (target is not { } t || t.Extension.IsSubpartition || t.Extension.IsPartitionFor || t.Extension.SinglePartitionName is null)
        {
            return null;
        }

        ITableSymbol? tableSymbol = ResolveTableSymbol(t.TableName, resolver, implicitSchema);
        if (tableSymbol is null)
        {
            return null;
        }

        // The raw alias name is used, and no alias leaves the key column unqualified.
        string? alias = t.Alias?.GetName(NameFormat.Raw);
        return OraPartitionPredicateSynthesizer.TrySynthesize(
            tableSymbol.Partitions, tableSymbol.PartitionColumn, t.Extension.SinglePartitionName, alias);
    }

    /// <summary>
    /// Returns <paramref name="fromClause"/> with the partition extension of its single Oracle table reference removed, or
    /// <paramref name="fromClause"/> unchanged when it does not hold exactly one such reference.
    /// </summary>
    public static SqlFromClause StripPartitionExtension(SqlFromClause fromClause, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Only a FROM clause holding exactly one Oracle table reference is rewritten. Joins or
        // comma lists come back as the same instance.
        if (fromClause is null || fromClause.Tables.Count != 1 || fromClause.Tables.First is not OraNameObjectReference headRef)
        {
            return fromClause;
        }

        // The clause is copied with a one-element table sequence, and the tracker token source is
        // passed through to both copies.
        return fromClause.Copy(null, Sequence.Create<SqlFromElement, SqlComma>(headRef.WithoutPartitionExtension(trackerTokenSource)), trackerTokenSource);
    }

    /// <summary>
    /// Resolves <paramref name="tableName"/> to its registered table symbol, retrying with the implicit
    /// current schema prefixed when the name alone does not resolve. Returns null when unresolvable.
    /// </summary>
    private static ITableSymbol? ResolveTableSymbol(ISqlName tableName, IAnsiSymbolResolver resolver, string? implicitSchema)
    {
        // The name is tried first exactly as written, including any schema it carries.
        string fullyQualified = tableName.GetName(NameFormat.Raw | NameFormat.WithSchema);
        var tableSymbol = resolver.GetSymbol<ITableSymbol>(fullyQualified);
        if (tableSymbol is not null)
        {
            return tableSymbol;
        }

        // The fallback simply joins the strings, so schema "HR" and table "ORDERS" look up
        // "HR.ORDERS".
        return !string.IsNullOrEmpty(implicitSchema)
            ? resolver.GetSymbol<ITableSymbol>(implicitSchema + "." + fullyQualified)
            : null;
    }
}
