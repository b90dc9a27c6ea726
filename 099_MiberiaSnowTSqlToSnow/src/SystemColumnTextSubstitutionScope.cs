/*
 * Decides, from the syntax-tree ancestors of a system-column reference, whether a numeric source
 * column may be emitted as its text-typed target. AdmitsSubstitution sends a SYS.SEQUENCES
 * SCHEMA_ID reference to an equality-comparison check. It lets columns outside the numeric-to-text
 * set through at once. It sends UID, REQUEST_ID and SQL_HANDLE to an ancestor walk that accepts
 * only listed consumers. Operands on the other side of a comparison are accepted when they are
 * text or null literals, or catalog columns whose mapped targets all lie in the fixed text column
 * set. TryGetSubstitutionIssue supplies the issue for REQUEST_ID and SQL_HANDLE, and its result
 * also lets those two pass through a derived table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decides whether a numeric system column may be replaced by its text-typed
/// mapping in the context where it is referenced, and which issue marks that
/// substitution.
/// </summary>
public static class SystemColumnTextSubstitutionScope
{
    /// <summary>
    /// Compared against delimiter-stripped column names, ignoring case, both for the SYS.SEQUENCES
    /// source and for the operands of a schema comparison.
    /// </summary>
    private const string SchemaIdColumn = "SCHEMA_ID";

    /// <summary>
    /// Source columns whose substitution depends on the consuming context. Membership is tested on
    /// the column name alone after stripping delimiters, so the object name only has to be
    /// non-empty.
    /// </summary>
    private static readonly HashSet<string> NumericToTextColumns = new(StringComparer.OrdinalIgnoreCase)
    {
        "UID",
        "REQUEST_ID",
        "SQL_HANDLE",
    };

    /// <summary>
    /// UID has no entry, so TryGetSubstitutionIssue returns false for it, which in turn stops a UID
    /// reference from passing through a derived table in AdmitsTextOperand.
    /// </summary>
    private static readonly Dictionary<string, IssueName> SubstitutionIssues = new(StringComparer.OrdinalIgnoreCase)
    {
        ["REQUEST_ID"] = IssueName.SemanticsChangeDataTypeDetainedBecauseOfTextOperations,
        ["SQL_HANDLE"] = IssueName.SemanticsChangeDataTypeDetainedBecauseOfTextOperations,
    };

    /// <summary>
    /// Matched against the object name exactly as passed, ignoring case but without stripping
    /// delimiters.
    /// </summary>
    private static readonly HashSet<string> SchemaIdentityOnlyObjects = new(StringComparer.OrdinalIgnoreCase)
    {
        "SYS.SEQUENCES",
    };

    /// <summary>
    /// Target column names treated as text-valued. A catalog operand is accepted only when every
    /// target of its mapped column appears here, and a schema identity operand only when its single
    /// target does.
    /// </summary>
    private static readonly HashSet<string> TextTargetColumns = new(StringComparer.OrdinalIgnoreCase)
    {
        "CHARACTER_SET_CATALOG",
        "CHARACTER_SET_NAME",
        "CHARACTER_SET_SCHEMA",
        "COLLATION_CATALOG",
        "COLLATION_NAME",
        "COLLATION_SCHEMA",
        "COLUMN_DEFAULT",
        "COLUMN_NAME",
        "CONSTRAINT_NAME",
        "DATA_TYPE",
        "DOMAIN_CATALOG",
        "DOMAIN_NAME",
        "DOMAIN_SCHEMA",
        "IS_NULLABLE",
        "OBJECT_CATALOG",
        "OBJECT_NAME",
        "OBJECT_SCHEMA",
        "OBJECT_TYPE",
        "PROCEDURE_NAME",
        "PROCEDURE_SCHEMA",
        "QUERY_ID",
        "SCHEMA_NAME",
        "SEQUENCE_NAME",
        "SEQUENCE_SCHEMA",
        "TABLE_CATALOG",
        "TABLE_NAME",
        "TABLE_SCHEMA",
        "TABLE_TYPE",
    };

    /// <summary>
    /// Example: REQUEST_ID from any object with a non-empty name reaches AdmitsTextOperand with
    /// derived projection allowed, UID reaches it with derived projection refused, and a column
    /// such as NAME returns true at once.
    /// </summary>
    public static bool AdmitsSubstitution(
        string sourceObjectName,
        string sourceColumnName,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper
    )
    {
        if (IsSchemaIdentityOnlyMapping(sourceObjectName, sourceColumnName))
        {
            return AdmitsSchemaIdentityComparison(ctx, mapper);
        }

        if (!IsNumericToTextMapping(sourceObjectName, sourceColumnName))
        {
            return true;
        }

        return AdmitsTextOperand(
            ctx,
            mapper,
            TryGetSubstitutionIssue(sourceObjectName, sourceColumnName, out _)
        );
    }

    /// <summary>
    /// The out value is meaningful only when the method returns true, which happens just for
    /// REQUEST_ID and SQL_HANDLE; for those the dictionary value replaces the preset.
    /// </summary>
    public static bool TryGetSubstitutionIssue(
        string sourceObjectName,
        string sourceColumnName,
        out IssueName issue
    )
    {
        issue = IssueName.NumericColumnMappedToText;
        return IsNumericToTextMapping(sourceObjectName, sourceColumnName)
            && SubstitutionIssues.TryGetValue(
                CommonUtils.StripIdentifierDelimiters(sourceColumnName),
                out issue
            );
    }

    /// <summary>
    /// Checks only the column. For example ("ANY.OBJECT", "[uid]") strips to UID and returns true,
    /// while a null or empty object name returns false whatever the column.
    /// </summary>
    public static bool IsNumericToTextMapping(string sourceObjectName, string sourceColumnName)
    {
        if (string.IsNullOrEmpty(sourceObjectName) || string.IsNullOrEmpty(sourceColumnName))
        {
            return false;
        }

        return NumericToTextColumns.Contains(CommonUtils.StripIdentifierDelimiters(sourceColumnName));
    }

    /// <summary>
    /// Both parts must match: the object must be SYS.SEQUENCES (ignoring case) and the column must
    /// strip to SCHEMA_ID.
    /// </summary>
    private static bool IsSchemaIdentityOnlyMapping(string sourceObjectName, string sourceColumnName)
    {
        return !string.IsNullOrEmpty(sourceObjectName)
            && SchemaIdentityOnlyObjects.Contains(sourceObjectName)
            && CommonUtils.StripIdentifierDelimiters(sourceColumnName)
                .Equals(SchemaIdColumn, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Walks the nodes returned by ctx.GetParents(), skipping wrappers that pass the value through,
    /// and lets the first consumer that matters decide. Statement-level output, concatenation, IS
    /// NULL, grouping, ordering and COUNT arguments admit. Evaluation operations admit only when
    /// both sides are text-compatible. Any unlisted node rejects, and so does running out of
    /// parents.
    /// </summary>
    private static bool AdmitsTextOperand(
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper,
        bool admitsDerivedProjection
    )
    {
        // Set once an alias wraps the value; a later derived-table factor then rejects the
        // substitution.
        var preservesOriginalColumnName = false;
        foreach (var parent in ctx.GetParents())
        {
            if (IsQueryResultPassThrough(parent))
            {
                continue;
            }

            // Reaching the statement means the value ends in the query's own output: SELECT
            // REQUEST_ID FROM ... passes SqlSelectBody and SqlSelect and returns true here.
            if (IsStatementPositionQuery(parent))
            {
                return true;
            }

            switch (parent)
            {
                case SqlParenthesizedExpr:
                case SqlParenthesizedBooleanValueExpression:
                    continue;
                case SqlExprAliasBase:
                    preservesOriginalColumnName = true;
                    continue;
                case SqlConcatenation:
                case SqlNullPredicate:
                    return true;
                // For example x.REQUEST_ID = 'abc' admits, while x.REQUEST_ID = 5 rejects because
                // a numeric literal is not text.
                case SqlEvaluationOperation evaluation:
                    return AdmitsTextValue(evaluation.Left, ctx, mapper) && AdmitsTextValue(evaluation.Right, ctx, mapper);
                case SqlGroupingElement or SqlOrderByValue:
                    return true;
                case SqlArgument or SqlArgumentList:
                    continue;
                // Functions other than COUNT and COUNT_BIG fall to the default and reject.
                case SqlFunctionExpr function when IsRowCount(function):
                    return true;
                case SqlSubQuery when admitsDerivedProjection:
                    // The subquery is only accepted when its enclosing relation is a
                    // derived table; any other enclosing consumer rejects.
                    continue;
                // UID never gets here: its admitsDerivedProjection is false, so its enclosing
                // SqlSubQuery hits the default and rejects.
                case SqlDerivedTableFactor derived when admitsDerivedProjection:
                    return !preservesOriginalColumnName
                        && AdmitsDerivedTableReaders(derived, ctx);
                default:
                    return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Scans the same parent chain again to find the first SqlSelectBody above the factor, which is
    /// the select reading the derived table. SELECT d.* FROM (SELECT REQUEST_ID ...) d rejects,
    /// while SELECT d.REQUEST_ID accepts. The result is false if no select body follows the factor.
    /// </summary>
    private static bool AdmitsDerivedTableReaders(
        SqlDerivedTableFactor factor,
        TSqlToSnowContext ctx
    )
    {
        // A declared derived-column list is rejected; otherwise the reading select
        // must not project with a wildcard.
        if (factor.GetOption<SqlColumnNameList>() is not null)
        {
            return false;
        }

        var sawDerivedQuery = false;
        foreach (var parent in ctx.GetParents())
        {
            if (!sawDerivedQuery)
            {
                // Parents up to and including the factor itself are skipped.
                sawDerivedQuery = ReferenceEquals(parent, factor);
                continue;
            }

            if (parent is SqlSelectBody body)
            {
                return !body.Columns.Any(IsWildcard);
            }
        }

        return false;
    }

    /// <summary>
    /// Treats as a wildcard a qualified t.*, a select-all node flagged with an asterisk, or a bare
    /// name that prints as *.
    /// </summary>
    private static bool IsWildcard(SqlExpr column)
    {
        return column is SqlQualifiedAsterisk or ISqlSelectAllColumns { HasAsterisk: true }
            || column is SqlExprName { } name && name.GetName(NameFormat.UppercaseUnquoted) == "*";
    }

    /// <summary>
    /// Matches by converted function name, so COUNT(REQUEST_ID) admits the text column while other
    /// aggregates reject it.
    /// </summary>
    private static bool IsRowCount(SqlFunctionExpr function)
    {
        return TSqlFunctionIdentity.HasDirectConvertedName(function, "COUNT")
            || TSqlFunctionIdentity.HasDirectConvertedName(function, "COUNT_BIG");
    }

    /// <summary>
    /// Used only for SYS.SEQUENCES SCHEMA_ID. After stepping out of parentheses, the first
    /// enclosing node must be one of the three equality or inequality comparisons, and both sides
    /// must be schema identity operands. Any other consumer, including a plain projection, rejects.
    /// </summary>
    private static bool AdmitsSchemaIdentityComparison(
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper
    )
    {
        foreach (var parent in ctx.GetParents())
        {
            switch (parent)
            {
                case SqlParenthesizedExpr:
                    continue;
                case SqlEql or SqlDifferent or SqlNotEq:
                    // The cast relies on all three comparison types deriving from
                    // SqlBinaryOperation.
                    return IsSchemaIdentityOperand(
                        ((SqlBinaryOperation)parent).Left,
                        ctx,
                        mapper
                    ) && IsSchemaIdentityOperand(
                        ((SqlBinaryOperation)parent).Right,
                        ctx,
                        mapper
                    );
                default:
                    return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Example: s.SCHEMA_ID qualifies when s is an alias of a mapped builtin source whose SCHEMA_ID
    /// maps to exactly one target listed in TextTargetColumns. An unqualified SCHEMA_ID, a literal,
    /// or a mapping to two targets rejects.
    /// </summary>
    private static bool IsSchemaIdentityOperand(
        SqlExpr expr,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper
    )
    {
        if (Unwrap(expr) is not SqlQualifiedNameExprBase qualified || qualified.GetLeftPart() is not { } qualifier)
        {
            return false;
        }

        var columnName = CommonUtils.StripIdentifierDelimiters(
            qualified.GetName(NameFormat.UppercaseUnquoted)
        );
        if (!columnName.Equals(SchemaIdColumn, StringComparison.OrdinalIgnoreCase)
            || !SystemColumnSourceScope.TryGetAliasedBuiltinSourceForQualifier(
                ctx,
                mapper,
                qualifier.GetName(NameFormat.OriginalCase),
                out var alias
            )
            || !mapper.TryGetMapping(alias, out var sourceMapping)
            || sourceMapping is null
            || !sourceMapping.ColumnsMapping.TryGetValue(columnName, out var targetColumns)
            || targetColumns.Count != 1)
        {
            return false;
        }

        return TextTargetColumns.Contains(targetColumns[0]);
    }

    private static bool IsQueryResultPassThrough(Zenletia.Common.AST.Compound parent)
    {
        // The projected record is the output relation itself, not an interior consumer.
        return parent is SqlSelectBody or SqlSelect;
    }

    private static bool IsStatementPositionQuery(Zenletia.Common.AST.Compound parent)
    {
        return parent is TSqlStat or TSqlsStat;
    }

    /// <summary>
    /// Only literals and column names are considered; any other expression, such as a function call
    /// or arithmetic, rejects.
    /// </summary>
    private static bool AdmitsTextValue(SqlExpr expr, TSqlToSnowContext ctx, ISystemCatalogMapper mapper)
    {
        var value = Unwrap(expr);
        if (value is SqlLiteralExpr literal)
        {
            return IsTextOrNullLiteral(literal);
        }

        return value is SqlExprName name && AdmitsCatalogColumnOperand(name, ctx, mapper);
    }

    /// <summary>
    /// Takes GetExpr() when it is non-null, then steps through nested alias wrappers, so an aliased
    /// operand is judged by the expression under its alias.
    /// </summary>
    private static SqlExpr Unwrap(SqlExpr expr)
    {
        var value = expr.GetExpr() ?? expr;
        while (value is SqlExprAliasBase { Expr: { } inner })
        {
            value = inner.GetExpr() ?? inner;
        }

        return value;
    }

    private static bool IsTextOrNullLiteral(SqlLiteralExpr literal)
    {
        // String and national string literals count as text (the literal kinds the parser gives).
        return literal.Literal.Kind switch
        {
            LiteralKind.Null
                or LiteralKind.CharString
                or LiteralKind.UnicodeString => true,
            _ => false,
        };
    }

    private static bool AdmitsCatalogColumnOperand(
        SqlExprName name,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper
    )
    {
        return TryResolveCatalogOperandMapping(name, ctx, mapper, out var mapping)
            && AdmitsCatalogColumnEmission(mapping, name.GetName(NameFormat.UppercaseUnquoted));
    }

    /// <summary>
    /// Resolution order: a column symbol in scope wins and must belong to a builtin view or table.
    /// Otherwise the qualifier is tried as an alias of a mapped builtin source, and then as any
    /// builtin source alias. Returning true with a null mapping means a builtin but unmapped owner,
    /// which AdmitsCatalogColumnEmission accepts.
    /// </summary>
    private static bool TryResolveCatalogOperandMapping(
        SqlExprName name,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper,
        out ISystemCatalogMapper.ObjectMapping? mapping
    )
    {
        mapping = null;

        var localColumn = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(
            name.GetName(NameFormat.OriginalCase)
        );
        if (localColumn is not null)
        {
            if (localColumn.Parent is not IDdlSymbol { } builtinOwner || !mapper.IsBuiltinViewOrTable(builtinOwner))
            {
                return false;
            }

            // The result of TryGetMapping is ignored, so a builtin owner is accepted even without
            // a mapping, leaving mapping null.
            mapper.TryGetMapping(builtinOwner, out mapping);
            return true;
        }

        if (name is not SqlQualifiedNameExprBase { } qualified || qualified.GetLeftPart() is not { } qualifier)
        {
            return false;
        }

        var qualifierName = qualifier.GetName(NameFormat.OriginalCase);
        if (SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(ctx, mapper, qualifierName, out var sourceName))
        {
            var source = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(sourceName);
            return source is not null
                && mapper.TryGetMapping(source, out mapping)
                && mapping is not null;
        }

        return SystemColumnSourceScope.IsBuiltinSourceForAlias(ctx, mapper, qualifierName);
    }

    /// <summary>
    /// Example: a column mapped to [TABLE_NAME] admits, one mapped to [TABLE_NAME, CREATED] rejects
    /// because CREATED is not in TextTargetColumns, and an unmapped column or an empty target list
    /// rejects.
    /// </summary>
    private static bool AdmitsCatalogColumnEmission(
        ISystemCatalogMapper.ObjectMapping? mapping,
        string columnName
    )
    {
        if (mapping is null)
        {
            return true;
        }

        if (!mapping.ColumnsMapping.TryGetValue(CommonUtils.StripIdentifierDelimiters(columnName), out var targetColumns)
            || targetColumns.Count == 0)
        {
            return false;
        }

        return targetColumns.All(TextTargetColumns.Contains);
    }
}
