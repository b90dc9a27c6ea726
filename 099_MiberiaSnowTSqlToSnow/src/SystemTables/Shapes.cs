/*
 * Recognises particular query shapes over SQL Server system catalogs in a parsed T-SQL tree, so
 * that later steps can rewrite them. Three static helpers do the small jobs: matching a system
 * database name, splitting a WHERE condition into its AND terms, and checking that a query reads
 * only the databases catalog view. The column-catalog recognizer then runs a sequence of checks on
 * the FROM list, the aliases, the WHERE terms and every qualified name in the query, and it gives
 * up with null as soon as any check fails. A success yields an immutable object that keeps
 * references to the nodes it found. Its instance helpers find those nodes again by identity, so
 * they need the same tree that was recognised.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>The names of SQL Server's four system databases.</summary>
public static class SqlServerSystemDatabaseNames
{
    /// <summary>Every name SQL Server has just four of, in no useful order.</summary>
    private static readonly FrozenSet<string> Names = FrozenSet.ToFrozenSet(
        ["master", "tempdb", "model", "msdb"],
        StringComparer.OrdinalIgnoreCase);

    /// <summary>Whether <paramref name="name"/>, with trailing spaces trimmed, is one of the four, ignoring case.</summary>
    public static bool Contains(string name) => Names.Contains(name.TrimEnd(' '));
}

/// <summary>Enumerates the conjuncts of a WHERE clause's conjunction.</summary>
public static class SystemCatalogConjuncts
{
    /// <summary>
    /// <paramref name="condition"/>'s conjuncts, left to right, with nested <c>AND</c>s split.
    /// </summary>
    public static IEnumerable<SqlExpr> AndOperands(SqlExpr condition)
    {
        // An explicit stack walks nested ANDs depth-first without recursion.
        var pending = new Stack<SqlExpr>();

        // With no WHERE condition the stack stays empty and nothing is yielded.
        if (condition != null)
        {
            pending.Push(condition);
        }

        while (pending.Count > 0)
        {
            var current = pending.Pop();

            // A node is split only if it is both an AND and a binary operation; any other node,
            // such as an OR, is yielded whole with its subtree intact.
            if (current is SqlAnd and SqlBinaryOperation conjunction)
            {
                // Right is pushed before Left so Left pops first, keeping source order: for (a AND
                // b) AND c, pushing c then (a AND b) and then b then a yields a, b, c.
                pending.Push(conjunction.Right);
                pending.Push(conjunction.Left);
                continue;
            }

            yield return current;
        }
    }
}

/// <summary>Recognises a query that reads the databases catalog view as its only source.</summary>
public static class SystemDatabasesCatalog
{
    /// <summary>The catalog view's two columns.</summary>
    public const string DatabaseIdColumn = "database_id";
    public const string NameColumn = "name";

    /// <summary>
    /// Determines whether <paramref name="selectBody"/> reads exactly one table — the catalog view — and
    /// hands that table back as the source.
    /// </summary>
    /// <param name="selectBody">The statement read as a query.</param>
    /// <param name="symbolResolver">Resolves the table's name to its symbol.</param>
    /// <param name="source">The catalog view's factor, so callers recognise a clean statement by the node itself.</param>
    public static bool TryGetOnlySource(SqlSelectBody selectBody, IAnsiSymbolResolver symbolResolver, [NotNullWhen(true)] out SqlTableOrQueryFactor source)
    {
        // Cleared first so the out parameter is null on every false return.
        source = null;

        // Exactly one FROM element is required, so a comma list of two tables or a query without
        // FROM fails here.
        if (symbolResolver is null || selectBody.FromClause?.Tables is not { Count: 1 } tables)
        {
            return false;
        }

        // A joined table is not a plain factor, so a JOIN, even onto the catalog view, is
        // rejected.
        if (tables[0] is not SqlTableOrQueryFactor candidate)
        {
            return false;
        }

        // The resolver maps the name to its symbol, and the shared check on that symbol decides
        // whether it is the databases view.
        var name = candidate.GetName()?.GetName(NameFormat.Normal);

        if (string.IsNullOrEmpty(name) || !TSqlSystemDatabasesUnusedFlagColumn.IsDatabasesCatalog(symbolResolver.GetSymbol<IDdlSymbol>(name)))
        {
            return false;
        }

        // The factor node itself is returned, not a copy of its name.
        source = candidate;
        return true;
    }
}

/// <summary>
/// Recognises a query that joins <c>sys.syscolumns</c> to <c>sys.sysobjects</c> or <c>sys.tables</c> on the
/// object id, optionally looking the object up by name.
/// </summary>
public sealed class LegacyColumnCatalogLookupShape
{
    /// <summary>
    /// Catalog and column names are all compared ignoring case, and catalog names are matched
    /// against the resolved names from the shared helper.
    /// </summary>
    private const string ObjectCatalogName = "SYS.SYSOBJECTS";
    private const string TablesCatalogName = "SYS.TABLES";
    private const string ColumnCatalogName = "SYS.SYSCOLUMNS";
    private const string IdColumn = "id";
    private const string ObjectIdColumn = "object_id";
    private const string NameColumn = "name";
    private const string ColumnIdColumn = "colid";
    /// <summary>
    /// A join with no declared type is treated as this type.
    /// </summary>
    private const string InnerJoinType = "inner";

    /// <summary>
    /// Instances are built only by TryRecognize, after every check has passed.
    /// </summary>
    private LegacyColumnCatalogLookupShape(
        bool dropsObjectCatalog,
        string columnAlias,
        SqlEql idJoin,
        SqlEql nameLookup,
        SqlTableOrQueryFactor columnFactor,
        SqlJoinedTable join,
        IReadOnlyList<TSqlQualifiedNameExpr> ordinalReferences)
    {
        DropsObjectCatalog = dropsObjectCatalog;
        ColumnAlias = columnAlias;
        IdJoin = idJoin;
        NameLookup = nameLookup;
        ColumnFactor = columnFactor;
        Join = join;
        OrdinalReferences = ordinalReferences;
    }

    /// <summary>Whether the other catalog is <c>sys.sysobjects</c> rather than <c>sys.tables</c>.</summary>
    public bool DropsObjectCatalog {
        get;
    }

    /// <summary>The alias of the <c>sys.syscolumns</c> factor, without delimiters.</summary>
    public string ColumnAlias {
        get;
    }

    /// <summary>The equality joining the two catalogs on the object id.</summary>
    public SqlEql IdJoin {
        get;
    }

    /// <summary>The equality looking the object up by name, if any.</summary>
    public SqlEql NameLookup {
        get;
    }

    /// <summary>The <c>sys.syscolumns</c> factor.</summary>
    public SqlTableOrQueryFactor ColumnFactor {
        get;
    }

    /// <summary>The joined table when the catalogs are joined with <c>ON</c>; otherwise null.</summary>
    public SqlJoinedTable Join {
        get;
    }

    /// <summary>The <c>colid</c> references used as ordering terms.</summary>
    public IReadOnlyList<TSqlQualifiedNameExpr> OrdinalReferences {
        get;
    }

    /// <summary>Whether the <c>sys.syscolumns</c> factor is the joined side of <see cref="Join"/>.</summary>
    public bool ColumnCatalogIsJoinedSource
    {
        get
        {
            // TableReference2 is the right-hand side of the join; the comma form has no Join and
            // so gives false.
            var joined = Join?.Join.TableReference2;
            return joined is { HasValue: true } reference && ReferenceEquals(reference.Value, ColumnFactor);
        }
    }

    /// <summary>Recognises <paramref name="selectBody"/> as the column-catalog lookup, or answers null.</summary>
    public static LegacyColumnCatalogLookupShape TryRecognize(SqlSelectBody selectBody, IAnsiSymbolResolver symbolResolver)
    {
        // Null-conditional access turns a null body or a missing FROM into a null answer.
        var tables = selectBody?.FromClause?.Tables;

        if (tables is null || symbolResolver is null)
        {
            return null;
        }

        if (!TryReadSources(tables, out var first, out var second, out var join, out var joinCondition) || first is null || second is null)
        {
            return null;
        }

        var firstCatalog = LegacyCatalogIdJoinShape.ResolvedCatalogName(first, symbolResolver);
        var secondCatalog = LegacyCatalogIdJoinShape.ResolvedCatalogName(second, symbolResolver);

        SqlTableOrQueryFactor columnFactor;
        string otherCatalog;

        // sys.syscolumns may sit on either side; if both sides were it, the other catalog would
        // also be sys.syscolumns and would fail the check below.
        if (firstCatalog.Equals(ColumnCatalogName, StringComparison.OrdinalIgnoreCase))
        {
            columnFactor = first;
            otherCatalog = secondCatalog;
        }
        else if (secondCatalog.Equals(ColumnCatalogName, StringComparison.OrdinalIgnoreCase))
        {
            columnFactor = second;
            otherCatalog = firstCatalog;
        }
        else
        {
            return null;
        }

        var otherFactor = ReferenceEquals(columnFactor, first) ? second : first;
        // True means the other catalog is sys.sysobjects; otherwise it must be sys.tables.
        var dropsObjectCatalog = otherCatalog.Equals(ObjectCatalogName, StringComparison.OrdinalIgnoreCase);

        if (!dropsObjectCatalog && !otherCatalog.Equals(TablesCatalogName, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var columnAlias = AliasOf(columnFactor);
        var otherAlias = AliasOf(otherFactor);

        // References are matched only by their qualifier text, so both factors need distinct
        // aliases: FROM sys.syscolumns c, sys.tables t passes, while unaliased tables or two
        // aliases c fail.
        if (string.IsNullOrEmpty(columnAlias) || string.IsNullOrEmpty(otherAlias) || columnAlias.Equals(otherAlias, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        // Select-star, any subquery, or a name the shared check cannot attribute to a table makes
        // the shape unrecognisable.
        if (HasStarColumn(selectBody) || HasNestedQuery(selectBody) || LegacyCatalogIdJoinShape.HasUnattributableName(selectBody, false))
        {
            return null;
        }

        // sys.sysobjects keys on id and sys.tables on object_id; the sys.syscolumns side always
        // uses id.
        var otherIdColumn = dropsObjectCatalog ? IdColumn : ObjectIdColumn;
        var conjuncts = SystemCatalogConjuncts.AndOperands(selectBody.WhereClause?.Condition).ToList();

        SqlEql idJoin;

        // In the ON form the whole ON condition must be the single id equality, so an ON holding
        // an AND fails.
        if (joinCondition != null)
        {
            if (joinCondition is not SqlEql onEquality || !IsIdJoin(onEquality, otherAlias, otherIdColumn, columnAlias))
            {
                return null;
            }

            idJoin = onEquality;
        }
        else
        {
            // In the comma form exactly one WHERE term must be the id equality; none or a
            // duplicate rejects the query.
            var idJoins = conjuncts.OfType<SqlEql>().Where(eql => IsIdJoin(eql, otherAlias, otherIdColumn, columnAlias)).ToList();

            if (idJoins.Count != 1)
            {
                return null;
            }

            idJoin = idJoins[0];
        }

        // A lookup compares the other catalog's name column with a string literal or a variable.
        var nameLookups = conjuncts.OfType<SqlEql>().Where(eql => IsNameLookup(eql, otherAlias)).ToList();
        SqlEql nameLookup = null;

        // sys.sysobjects needs exactly one lookup; sys.tables takes zero or one, and with two or
        // more lookups NameLookup is simply left null.
        if (dropsObjectCatalog)
        {
            if (nameLookups.Count != 1)
            {
                return null;
            }

            nameLookup = nameLookups[0];
        }
        else if (nameLookups.Count == 1)
        {
            nameLookup = nameLookups[0];
        }

        var ordinalReferences = new List<TSqlQualifiedNameExpr>();

        // Every qualified name in the query is checked, and references to sys.syscolumns must each
        // fall into an allowed role.
        foreach (var reference in selectBody.Descendants(false).OfType<TSqlQualifiedNameExpr>())
        {
            var qualifier = CommonUtils.StripIdentifierDelimiters(reference.Left.GetName(NameFormat.Normal));
            var column = CommonUtils.StripIdentifierDelimiters(reference.Right.GetName(NameFormat.Normal));
            var inIdJoin = ReferenceEquals(reference, idJoin.Left) || ReferenceEquals(reference, idJoin.Right);

            if (qualifier.Equals(columnAlias, StringComparison.OrdinalIgnoreCase))
            {
                // && binds tighter than ||, so a reference passes if it is in the id join, or if
                // it is the name column used as a select item or ordering term.
                if (inIdJoin || column.Equals(NameColumn, StringComparison.OrdinalIgnoreCase) && (IsSelectItem(selectBody, reference) || IsOrderingTerm(selectBody, reference)))
                {
                    continue;
                }

                // colid is kept only as an ordering term, and is recorded so callers can reach
                // those terms.
                if (column.Equals(ColumnIdColumn, StringComparison.OrdinalIgnoreCase) && IsOrderingTerm(selectBody, reference))
                {
                    ordinalReferences.Add(reference);
                    continue;
                }

                // Any other sys.syscolumns column, such as c.colid in the select list, rejects the
                // query.
                return null;
            }

            // With sys.sysobjects the only reference allowed outside the id join is the
            // name-lookup operand; with sys.tables any column other than object_id may appear, so
            // t.name in the select list passes there but fails with sysobjects.
            if (qualifier.Equals(otherAlias, StringComparison.OrdinalIgnoreCase) && !inIdJoin)
            {
                var inNameLookup = nameLookup != null && (ReferenceEquals(reference, nameLookup.Left) || ReferenceEquals(reference, nameLookup.Right));

                if (dropsObjectCatalog && !inNameLookup)
                {
                    return null;
                }

                if (!dropsObjectCatalog && column.Equals(ObjectIdColumn, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            }
        }

        return new LegacyColumnCatalogLookupShape(dropsObjectCatalog, columnAlias, idJoin, nameLookup, columnFactor, join, ordinalReferences);
    }

    /// <summary>The index of <see cref="ColumnFactor"/> among <paramref name="fromClause"/>'s tables, or -1.</summary>
    public int ColumnFactorPosition(SqlFromClause fromClause)
    {
        // Identity comparison means the ON form returns -1, because its single FROM element is the
        // joined table and not the factor.
        for (var i = 0; i < fromClause.Tables.Count; i++)
        {
            if (ReferenceEquals(fromClause.Tables[i], ColumnFactor))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>The operand of <see cref="NameLookup"/> that is the <c>name</c> column, or null without a lookup.</summary>
    public SqlExpr NameLookupColumnOperand()
    {
        if (NameLookup is null)
        {
            return null;
        }

        // IsNameLookup puts the name column on one side and a literal or variable on the other, so
        // when Left is not the name column the operand is Right.
        if (NameLookup.Left is TSqlQualifiedNameExpr qualified && IsColumn(qualified.Right, NameColumn))
        {
            return NameLookup.Left;
        }

        return NameLookup.Right;
    }

    /// <summary>
    /// Two forms are accepted: a comma list of exactly two plain factors, or one joined table whose
    /// ON condition links two plain factors.
    /// </summary>
    private static bool TryReadSources(Sequence<SqlFromElement, SqlComma> tables, out SqlTableOrQueryFactor first, out SqlTableOrQueryFactor second, out SqlJoinedTable join, out SqlExpr joinCondition)
    {
        first = null;
        second = null;
        join = null;
        joinCondition = null;

        if (tables.Count == 2 && tables[0] is SqlTableOrQueryFactor left && tables[1] is SqlTableOrQueryFactor right)
        {
            first = left;
            second = right;
            return true;
        }

        // Natural, partitioned and non-ON joins are rejected, as are a missing right side and any
        // join type other than inner.
        if (tables.Count != 1
            || tables[0] is not SqlJoinedTable joined
            || joined.TableReference is not SqlTableOrQueryFactor joinedLeft
            || joined.Join is not SqlNaturalQualifiedJoin qualifiedJoin
            || qualifiedJoin.Natural.HasValue
            || qualifiedJoin.PartitionBy.HasValue
            || qualifiedJoin.PartitionBy2.HasValue
            || !qualifiedJoin.Specification.HasValue
            || !joined.Join.TableReference2.HasValue
            || joined.Join.TableReference2.Value is not SqlTableOrQueryFactor joinedRight
            || qualifiedJoin.Specification.Value is not SqlOnCondition onCondition
            || !InnerJoinType.Equals(joined.GetDeclaredJoinType()?.GetJoinTypeName() ?? InnerJoinType, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        first = joinedLeft;
        second = joinedRight;
        join = joined;
        joinCondition = onCondition.Condition;
        return true;
    }

    private static string AliasOf(SqlTableOrQueryFactor factor)
    {
        // With no alias this yields an empty string, which TryRecognize rejects.
        return CommonUtils.StripIdentifierDelimiters(factor.GetTableAlias()?.GetName(NameFormat.Simple) ?? string.Empty);
    }

    private static bool HasStarColumn(SqlSelectBody selectBody)
    {
        // Both a qualified c.* and a bare * count as a star.
        return selectBody.Columns.Any(column => column is SqlQualifiedAsterisk || column is ISqlSelectAllColumns { HasAsterisk: true });
    }

    private static bool HasNestedQuery(SqlSelectBody selectBody)
    {
        // Compared by identity, so the body itself never counts as nested.
        return selectBody.Descendants(false).OfType<SqlSelectBody>().Any(nested => !ReferenceEquals(nested, selectBody));
    }

    private static bool IsIdJoin(SqlEql equality, string otherAlias, string otherIdColumn, string columnAlias)
    {
        // Either operand order matches, and the sys.syscolumns side must always be its id column.
        return References(equality.Left, otherAlias, otherIdColumn) && References(equality.Right, columnAlias, IdColumn)
            || References(equality.Left, columnAlias, IdColumn) && References(equality.Right, otherAlias, otherIdColumn);
    }

    private static bool IsNameLookup(SqlEql equality, string objectAlias)
    {
        return References(equality.Left, objectAlias, NameColumn) && IsLookupValue(equality.Right)
            || References(equality.Right, objectAlias, NameColumn) && IsLookupValue(equality.Left);
    }

    private static bool IsLookupValue(SqlExpr operand)
    {
        // A string literal, an @-variable node, or a plain name starting with @ all count as
        // lookup values.
        return TSqlSystemObjectKindPredicate.TryReadStringLiteral(operand, out _)
            || operand is TSqlAtNameExpr
            || operand is SqlExprName name && name.GetName(NameFormat.Simple).StartsWith('@');
    }

    private static bool IsSelectItem(SqlSelectBody selectBody, TSqlQualifiedNameExpr reference)
    {
        // A reference counts whether it is selected bare or under an alias.
        return selectBody.Columns.Any(column => ReferenceEquals(column, reference) || column is SqlExprAliasBase alias && ReferenceEquals(alias.Expr, reference));
    }

    private static bool IsOrderingTerm(SqlSelectBody selectBody, TSqlQualifiedNameExpr reference)
    {
        // A reference counts whether it is an ordering term bare or wrapped with a direction; a
        // query without ORDER BY has no ordering terms.
        return selectBody.OrderByClause is { } orderBy
            && orderBy.Columns.Any(term => ReferenceEquals(term, reference) || term is SqlOrderDirection direction && ReferenceEquals(direction.Expr, reference));
    }

    private static bool References(SqlExpr operand, string qualifier, string column)
    {
        // Only qualified names match, and both the qualifier and the column are compared without
        // delimiters and ignoring case, so [c].[id] matches c.id.
        return operand is TSqlQualifiedNameExpr qualified
            && CommonUtils.StripIdentifierDelimiters(qualified.Left.GetName(NameFormat.Normal)).Equals(qualifier, StringComparison.OrdinalIgnoreCase)
            && IsColumn(qualified.Right, column);
    }

    private static bool IsColumn(TSqlSingleNameExpr part, string column)
    {
        return CommonUtils.StripIdentifierDelimiters(part.GetName(NameFormat.Normal)).Equals(column, StringComparison.OrdinalIgnoreCase);
    }
}
