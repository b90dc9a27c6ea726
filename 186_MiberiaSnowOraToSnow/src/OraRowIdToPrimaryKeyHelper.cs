using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Shared recognition and mutation helpers for Oracle ROWID-based cursor loops and DML WHERE rewrites.
/// </summary>
public static class OraRowIdTransformationUtils
{
    private const string RowId = "ROWID";

    /// <summary>True when the expression is a <c>ROWID</c> reference.</summary>
    public static bool IsRowIdExpr(SqlExpr expr)
    {
        return expr switch
        {
            SqlMemberAccessExpr memberAccess => IsRowIdName(memberAccess.Member.GetName()),
            SqlQualifiedNameExpr qualifiedName => IsRowIdName(qualifiedName.GetName(NameFormat.Value)),
            SqlExprName name => IsRowIdName(name.GetName()),
            _ => false
        };
    }

    /// <summary>True when the ORDER BY clause includes a <c>ROWID</c> sort key.</summary>
    public static bool HasRowIdSortKey(SqlSelectBody node)
    {
        var orderBy = node?.OrderByClause;
        if (orderBy == null)
        {
            return false;
        }

        return orderBy.Columns.Any(IsRowIdSortKey);
    }

    /// <summary>
    /// Removes <c>ORDER BY ROWID</c> keys; returns null when no keys remain.
    /// </summary>
    public static SqlOrderBy StripRowIdSortKeys(SqlOrderBy orderBy, OraToSnowContext ctx)
    {
        if (orderBy == null)
        {
            return null;
        }

        var remaining = orderBy.Columns
            .Where(column => !IsRowIdSortKey(column))
            .ToList();
        // An unchanged count means no ROWID key was present, so the original node is returned as
        // is and no copy is made.
        if (remaining.Count == orderBy.Columns.Count)
        {
            return orderBy;
        }

        // When every key was ROWID, null is returned, which lets the caller drop the whole ORDER
        // BY clause instead of keeping an empty one.
        if (!remaining.Any())
        {
            return null;
        }

        return orderBy.Copy(
            Sequence.Create<SqlOrderByValue, SqlComma>(remaining),
            ctx);
    }

    /// <summary>
    /// Base table name for a FROM clause that holds a single table reference.
    /// </summary>
    public static SqlName GetSingleTableName(SqlFromClause fromClause)
    {
        // Joins and multi-table FROM lists give null, because the target table would be ambiguous.
        if (fromClause?.Tables == null || fromClause.Tables.Count != 1)
        {
            return null;
        }

        if (fromClause.Tables[0] is not ISqlSingleTableReference singleTableRef)
        {
            return null;
        }

        return singleTableRef.GetBaseTableName();
    }

    /// <summary>WHERE condition from an UPDATE statement, if present.</summary>
    public static SqlExpr GetUpdateWhereCondition(SqlUpdateStatement update)
    {
        // Only the first WHERE option is returned, if more than one exists.
        foreach (var option in update.UpdateOptions)
        {
            if (option is SqlUpdateWhereOption whereOption)
            {
                return whereOption.WhereClause.Condition;
            }
        }

        return null;
    }

    /// <summary>WHERE condition from a DELETE statement, if present.</summary>
    public static SqlExpr GetDeleteWhereCondition(SqlDeleteStatement delete)
    {
        return delete.Where.HasValue ? delete.Where.Value.Condition : null;
    }

    /// <summary>
    /// Finds the ROWID projection in a cursor SELECT and reports its result-column alias (for locator mapping).
    /// </summary>
    public static bool TryGetRowIdSelectItem(
        SqlSelectBody selectBody,
        out string tableAlias,
        out string locatorAlias,
        out int selectItemIndex)
    {
        tableAlias = string.Empty;
        locatorAlias = string.Empty;
        selectItemIndex = -1;

        if (selectBody.Columns == null)
        {
            return false;
        }

        for (var i = 0; i < selectBody.Columns.Count; i++)
        {
            var item = selectBody.Columns[i];
            var unwrapped = UnwrapSelectItem(item);
            if (!IsRowIdExpr(unwrapped))
            {
                continue;
            }

            switch (unwrapped)
            {
                // Only a qualified reference such as "e.ROWID" sets tableAlias; a bare ROWID
                // leaves it empty.
                case SqlMemberAccessExpr memberAccess:
                    if (memberAccess.Owner is ISqlName ownerName)
                    {
                        tableAlias = ownerName.GetName(NameFormat.Value);
                    }

                    break;
            }

            if (item is SqlExprAliasBase aliasItem)
            {
                locatorAlias = aliasItem.GetAliasName();
            }
            else
            {
                // With no AS alias, the column name is the locator; for example, "e.ROWID" gives
                // "ROWID".
                locatorAlias = unwrapped is SqlMemberAccessExpr member
                    ? member.Member.GetName(NameFormat.Value)
                    : unwrapped is SqlExprName exprName
                        ? exprName.GetName(NameFormat.Value)
                        : string.Empty;
            }

            // A ROWID item with no alias and no usable name makes the method return false at once,
            // without looking at later columns; only the first ROWID projection is ever
            // considered.
            if (string.IsNullOrEmpty(locatorAlias))
            {
                return false;
            }

            selectItemIndex = i;
            return true;
        }

        return false;
    }

    /// <summary>True when the expression is exactly <c>WHERE CURRENT OF name</c>.</summary>
    public static bool IsCurrentOfCursor(SqlExpr whereCondition, string cursorName, string declaredCursorName = null)
    {
        if (whereCondition is not SqlCurrentOf currentOf)
        {
            return false;
        }

        string referencedCursor;
        // The cursor reference may be wrapped in parentheses, so a single inner expression is
        // unwrapped first when there is one.
        if ((CommonUtils.GetSingleInnerExpr(currentOf.Expr) ?? currentOf.Expr) is ISqlName cursorRef)
        {
            referencedCursor = cursorRef.GetName(NameFormat.Value);
        }
        else
        {
            referencedCursor = string.Empty;
        }

        if (string.IsNullOrEmpty(referencedCursor))
        {
            return false;
        }

        if (referencedCursor.Equals(cursorName, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // The declared name is a second accepted spelling, and it is only checked when one is
        // passed in.
        return declaredCursorName != null
            && referencedCursor.Equals(declaredCursorName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when the WHERE is exactly <c>ROWID = &lt;cursor&gt;.&lt;localAlias&gt;</c> (either operand order).
    /// </summary>
    public static bool IsRowIdEqualsCursorColumn(SqlExpr whereCondition, string cursorName, string locatorAlias)
    {
        // Redundant parentheses around the whole condition are peeled off first, so "(ROWID =
        // c.x)" still matches; any AND or other operator fails the equality test.
        var condition = whereCondition != null ? CommonUtils.GetSingleInnerExpr(whereCondition) : null;
        if (condition is not SqlEql equality)
        {
            return false;
        }

        var left = CommonUtils.GetSingleInnerExpr(equality.Left);
        var right = CommonUtils.GetSingleInnerExpr(equality.Right);

        SqlExpr columnRef;
        if (IsRowIdExpr(left))
        {
            columnRef = right;
        }
        else if (IsRowIdExpr(right))
        {
            columnRef = left;
        }
        else
        {
            return false;
        }

        // The other operand must be qualified by the cursor name; a bare column name or a
        // different owner never matches.
        if (columnRef is SqlMemberAccessExpr memberAccess
            && memberAccess.Owner is ISqlName ownerName
            && ownerName.GetName(NameFormat.Value).Equals(cursorName, StringComparison.OrdinalIgnoreCase))
        {
            return memberAccess.Member.GetName(NameFormat.Value)
                .Equals(locatorAlias, StringComparison.OrdinalIgnoreCase);
        }

        return false;
    }

    /// <summary>Unwrap <c>AS</c> aliases and single-element parentheses on a SELECT list item.</summary>
    public static SqlExpr UnwrapSelectItem(SqlExpr expr)
    {
        var inner = CommonUtils.GetSingleInnerExpr(expr);
        if (inner is SqlExprAliasBase aliasExpr)
        {
            // Recursion handles stacked aliases and parentheses, for example "((x) AS a)".
            return UnwrapSelectItem(aliasExpr.Expr);
        }

        // GetSingleInnerExpr may return null when there is nothing to unwrap, so the original
        // expression is the fallback.
        return inner ?? expr;
    }

    /// <summary>Unwrap optional <see cref="ISqlNestedQuery"/> wrappers to find the cursor SELECT.</summary>
    public static SqlSelect FindSelect(ISqlQuery query)
    {
        var current = query;
        // Each nested-query wrapper is peeled until a non-nested query remains; null is returned
        // when that query is not a plain SELECT, such as a set operation.
        while (current is SqlNestedQuery nested)
        {
            current = nested.GetInnerQuery();
        }

        return current as SqlSelect;
    }

    /// <summary>Find a <see cref="SqlSelect"/> under a node (query body or nested query).</summary>
    public static SqlSelect FindSelectIn(ICompound node)
    {
        if (node is SqlSelect select)
        {
            return select;
        }

        if (node is ISqlQuery query)
        {
            return FindSelect(query);
        }

        return null;
    }

    /// <summary>
    /// Resolves the target table name for ROWID-rewritable DML (Oracle UPDATE / DELETE).
    /// </summary>
    public static bool TryGetUpdateOrDeleteTargetTableName(ISqlStatement dml, out SqlName tableName)
    {
        // An UPDATE qualifies only when its first target is a plain table name; other target forms
        // fall through to false.
        if (dml is OraUpdateStatement updateStatement
            && updateStatement.TargetTable.First is SqlUpdateTargetName updateTarget)
        {
            tableName = updateTarget.NameTarget;
            return true;
        }

        if (dml is OraDeleteStatement deleteStatement)
        {
            var dmlTableName = OraLoggingErrorsHelper.GetDmlTargetTableName(deleteStatement);
            if (!string.IsNullOrEmpty(dmlTableName))
            {
                // The delete target comes back as text, so it is turned back into a SqlName for
                // the caller.
                tableName = CommonUtils.EmitSqlName(dmlTableName);
                return true;
            }
        }

        tableName = null;
        return false;
    }

    private static bool IsRowIdSortKey(SqlOrderByValue value)
    {
        // Only direction-wrapped sort keys are checked; any other order-by value kind is never
        // treated as ROWID.
        return value is SqlOrderDirection direction && IsRowIdExpr(direction.Expr);
    }

    private static bool IsRowIdName(string name)
    {
        // The comparison ignores case, so "rowid" and "RowId" both match; a null name never does.
        return name != null && name.Equals(RowId, StringComparison.OrdinalIgnoreCase);
    }
}

/// <summary>
/// Records the projection and mapping metadata needed to rewrite ROWID references
/// onto the cursor's physical primary key columns.
/// </summary>
public sealed class OraRowIdPrimaryKeyRewritePlan
{
    private OraRowIdPrimaryKeyRewritePlan()
    {
    }

    public OraRowIdPrimaryKeyRewritePlan(
        string qualifier,
        string locatorAlias,
        int selectItemIndex,
        IReadOnlyList<string> keyColumns)
    {
        Qualifier = qualifier;
        LocatorAlias = locatorAlias;
        SelectItemIndex = selectItemIndex;
        KeyColumns = keyColumns;
    }

    /// <summary>Qualifier on the left of <c>WHERE ROWID = q.locator</c>.</summary>
    public string Qualifier { get; private set; } = string.Empty;

    /// <summary>Result column alias that carries the cursor's ROWID (e.g. <c>EMP_ROWID</c>).</summary>
    public string LocatorAlias { get; private set; } = string.Empty;

    /// <summary>Zero-based SELECT list index of the ROWID projection.</summary>
    public int SelectItemIndex { get; private set; }

    /// <summary>Physical primary key columns to project alongside the locator (<c>sc_rowid_key_0</c>, …).</summary>
    public IReadOnlyList<string> KeyColumns { get; private set; } = new List<string>();

    /// <summary>
    /// The index is zero-based and matches the position in KeyColumns, for example index 1 gives
    /// "sc_rowid_key_1".
    /// </summary>
    public static string GetBindVariableName(int index) => $"sc_rowid_key_{index}";

    /// <summary>Reads the plan attached to a node, or returns null when none is registered.</summary>
    public static OraRowIdPrimaryKeyRewritePlan Read(ICompound node, IDecorable instance)
    {
        return OraDecorations.GetRowIdToPrimaryKeyRewrite(node, instance);
    }

    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private sealed class PlanSerializer : SerializerDelegate<OraRowIdPrimaryKeyRewritePlan>
    {
        /// <summary>
        /// This key identifies the plan type in the serialized stream, so changing it stops
        /// previously stored plans from matching this serializer.
        /// </summary>
        public override long Key => 639412233445566911L;

        protected override OraRowIdPrimaryKeyRewritePlan CreateObject(SerializerContext ctx)
        {
            // The private parameterless constructor lets the serializer create an empty plan;
            // Deserialize then fills every property through the private setters.
            return new OraRowIdPrimaryKeyRewritePlan();
        }

        protected override void Serialize(OraRowIdPrimaryKeyRewritePlan node, SerializerContext ctx)
        {
            // Fields are written in a fixed order and Deserialize reads them back in exactly the
            // same order; reordering, adding or removing a field in one method without the other
            // misreads every later value.
            ctx.Write(node.Qualifier);
            ctx.Write(node.LocatorAlias);
            ctx.Write(node.SelectItemIndex);
            // KeyColumns is written as a List, because Deserialize reads a List<string> back.
            ctx.Write(node.KeyColumns.ToList());
        }

        protected override void Deserialize(OraRowIdPrimaryKeyRewritePlan node, SerializerContext ctx)
        {
            node.Qualifier = ctx.Read<string>();
            node.LocatorAlias = ctx.Read<string>();
            node.SelectItemIndex = ctx.Read<int>();
            node.KeyColumns = ctx.Read<List<string>>();
        }
    }
}
