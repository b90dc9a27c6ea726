/*
 * Detects T-SQL WITH statements whose UPDATE writes through a CTE, and tries to replace them with
 * a standalone statement. WritesCte says whether an update targets a CTE, either by name or
 * through an alias in its FROM options. BuildOrFlag checks the source query, cuts comments from
 * the query being rewritten and has Recognize read it into a CteTarget. BuildRebuild then turns
 * that target into an insert overwrite when it has window columns, and BuildUnwrappedUpdate turns
 * it into a plain update otherwise. Any failed check yields null, which sends BuildOrFlag down the
 * error-decoration path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

/// <summary>
/// Folds the T-SQL update-through-CTE pattern into a standalone update.
/// </summary>
/// <remarks>
/// Snowflake does not let an update statement target a CTE [1]. The statement is therefore rewritten without the CTE:
/// when none of the CTE's columns are window functions, straight into an update of the base table; when some are, into
/// an insert overwrite that materializes the CTE before updating. Unsupported shapes keep the WITH migration error.
/// [1]: https://docs.snowflake.com/en/sql-reference/constructs/with
/// </remarks>
[Export(typeof(IWithUpdateCteTargetRewriter))]
public class WithUpdateCteTargetRewriter : IWithUpdateCteTargetRewriter
{
    /// <summary>
    /// Both IsSameName overloads use this one comparer, so every name match in the class follows
    /// the same identifier rules from the T-SQL symbol key factory.
    /// </summary>
    private static readonly IdentifierNameComparer IdentifierComparer = new(TSqlSymbolKeyFactory.Instance);
    private static SqlEmit Sql { get; } = SqlEmit.Instance;
    private static SfEmit Sf { get; } = SfEmit.Instance;

    /// <summary>
    /// Used only by BuildOrFlag, to attach the unsupported-WITH issue when no replacement could be
    /// built.
    /// </summary>
    private readonly IEwiProcessor ewiProcessor;

    [ImportingConstructor]
    public WithUpdateCteTargetRewriter(IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    /// <inheritdoc />
    public bool WritesCte(SqlWithCte withQuery)
    {
        // Only an update whose first target is a plain name can write a CTE; other statements and
        // other target kinds return false.
        if (withQuery.Statement is not SqlUpdateStatement update ||
            update.TargetTable is not { First: SqlUpdateTargetName { NameTarget: { } target } })
        {
            return false;
        }

        // Direct case, as in WITH c AS (...) UPDATE c SET ...
        if (IsCteName(withQuery, target))
        {
            return true;
        }

        // Alias case, as in UPDATE x SET ... FROM c AS x: the target x is an alias that AliasesCte
        // maps to a CTE, searching joined tables as well.
        return update.UpdateOptions.OfType<SqlUpdateFromOption>()
            .Any(option => option.FromClause.Tables.Any(table => AliasesCte(table, withQuery, target)));
    }

    /// <inheritdoc />
    public SqlDataManipulationLanguage? BuildOrFlag(
        SqlWithCte withQuery,
        SqlWithCte sourceWithQuery,
        TSqlToSnowContext ctx)
    {
        // The error decoration and the invalid-object mark are applied only when TryBuild gives
        // up, so a successful rewrite carries neither.
        SqlDataManipulationLanguage? replacement = TryBuild(withQuery, sourceWithQuery, ctx.ItemInstance);
        if (replacement is not null)
        {
            return replacement;
        }

        ewiProcessor.AddEwiDecoration(withQuery, ctx, IssueName.WithQueryNotSupporteInSnowFlake, CommentPos.Above,
            "WITH CTE");
        Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, withQuery);
        return null;
    }

    private static SqlDataManipulationLanguage? TryBuild(
        SqlWithCte withQuery,
        SqlWithCte sourceWithQuery,
        Zenletia.Common.AST.IDecorable instance)
    {
        // The source check runs first, so comments are cut from withQuery only once the source
        // shape is accepted.
        if (!IsPlainSourceUpdate(sourceWithQuery, instance))
        {
            return null;
        }

        // CutNodeComments takes withQuery by ref, so Recognize reads the node it leaves behind;
        // the cut comments are put back on the replacement at the end.
        Dictionary<CommentPos, List<Zenletia.Common.AST.IComment>>? withQueryComments = CommentUtils
            .CutNodeComments(ref withQuery, EmbeddedCommentsBehavior.All);
        CteTarget? target = Recognize(withQuery);
        if (target is null)
        {
            return null;
        }

        SqlDataManipulationLanguage? replacement;
        // The presence of window columns alone picks the output form: insert overwrite with them,
        // plain update without them.
        if (target.WindowColumns.Any())
        {
            replacement = BuildRebuild(target);
        }
        else
        {
            replacement = BuildUnwrappedUpdate(target);
        }

        if (replacement is null)
        {
            return null;
        }

        return replacement.AddOriginalComments(withQueryComments!);
    }

    /// <summary>
    /// Whether the final query statement is the source side of a T-SQL source-to-target update-through-CTE.
    /// </summary>
    /// <remarks>
    /// The query must have a single CTE, be an update with no top clause and have every reference to the CTE in its
    /// from options. Any other shape leaves the rewrite in the generic error path.
    /// </remarks>
    private static bool IsPlainSourceUpdate(SqlWithCte sourceWithQuery, Zenletia.Common.AST.IDecorable instance)
    {
        if (sourceWithQuery.CTEs.Count != 1 ||
            sourceWithQuery.CTEs.First is not SqlCommonTableExpression sourceCtes ||
            sourceWithQuery.Statement is not SqlUpdateStatement sourceUpdate ||
            sourceUpdate is TSqlUpdateStatement { TopClause.HasValue: true })
        {
            return false;
        }

        // Counts the FROM options that reference the CTE. Where options are skipped, and any other
        // option, or a FROM list that is not exactly one CTE name, rejects the source.
        var sourceReferenceCount = 0;
        foreach (SqlUpdateOption option in sourceUpdate.UpdateOptions)
        {
            if (option is SqlUpdateWhereOption)
            {
                continue;
            }

            if (option is not SqlUpdateFromOption { FromClause.Tables: { Count: 1 } tables } ||
                tables[0] is not SqlTableOrQueryFactor { TableOrQuery: { } from } ||
                !IsCteName(sourceWithQuery, from))
            {
                return false;
            }

            sourceReferenceCount++;
        }

        // The CTE's recorded reference count must equal the FROM references counted here. For
        // example, two FROM options naming the CTE and a recorded count of 2 pass, while a third
        // reference anywhere else fails.
        return TSqlCommonTableExpressionDecorations.GetReferenceCount(sourceCtes, instance) == sourceReferenceCount;
    }

    private static CteTarget? Recognize(SqlWithCte withQuery)
    {
        // Recognize needs exactly one non-recursive CTE with no column list, whose query is a
        // select, and a statement that is an update.
        if (withQuery.CTEs.Count != 1 ||
            withQuery.CTEs.First is not SqlCommonTableExpression
            {
                Recursive: not { HasValue: true },
                WithColumnNameList: not { HasValue: true },
                Query: SqlSelect cteSelect
            } cte ||
            withQuery.Statement is not SqlUpdateStatement update)
        {
            return null;
        }

        SqlSelectBody selectBody = cteSelect.SelectBody;
        // The CTE select must read one base table whose name differs from the CTE's own name, and
        // it may use only FROM and WHERE clauses, with no ORDER BY, start options or INTO.
        if (cteSelect.OrderBy.HasValue ||
            selectBody.StartOptions.Any() ||
            selectBody.IntoClause is not null ||
            selectBody.SelectBodyClauses.Any(
                clause => clause is not SqlFromClause and not SqlWhereClause) ||
            selectBody.FromClause is not { Tables: { Count: 1 } from } ||
            from[0] is not SqlTableOrQueryFactor
            {
                TableOrQuery: { } baseTable
            } source ||
            IsSameName(baseTable, cte.QueryName))
        {
            return null;
        }

        // A filtered CTE with window columns is rejected, because BuildRebuild reads the whole
        // base table and carries no where of its own.
        SqlExpr? baseWhere = selectBody.WhereClause?.Condition;
        if (!TryReadColumns(selectBody.Columns, out List<string> plainColumns, out bool hasAsterisk,
                out List<SqlExprAliasBase> windowColumns) ||
            (baseWhere is not null && windowColumns.Any()))
        {
            return null;
        }

        List<string> windowNames = windowColumns.Select(column => column.GetAliasName()).ToList();
        // A window alias that matches a plain column name is rejected, since BuildRebuild removes
        // window columns by name through EXCLUDE.
        if (plainColumns.Any(plain => windowNames.Any(window => IsSameName(plain, window))))
        {
            return null;
        }

        // The update may have only where options, so an update with its own FROM is rejected, and
        // its SET clause must read as column-value pairs.
        if (!update.UpdateOptions.All(option => option is SqlUpdateWhereOption) ||
            !TSqlTopTableRewriteUtils.TryReadAssignments(update.SetClause, out List<(SqlName Column, SqlExpr Value)> assignments))
        {
            return null;
        }

        // Each assigned column must be a plain CTE column, or any non-window column when the list
        // has an asterisk. For a CTE selecting a and ROW_NUMBER() OVER (...) AS rn, SET a = 1
        // passes, while SET rn = 1 or SET b = 1 returns null.
        foreach ((SqlName column, SqlExpr _) in assignments)
        {
            string columnName = column.GetName();
            if (windowNames.Any(name => IsSameName(name, columnName)) ||
                (!hasAsterisk && !plainColumns.Any(name => IsSameName(name, columnName))))
            {
                return null;
            }
        }

        // This is the qualifier that SET values and the update's where may use for CTE columns:
        // the update's alias when one is given, otherwise the CTE name.
        SqlName correlationName = update.AsCorrelationName?.CorrelationName.Value ?? cte.QueryName;
        // Only the first where option is taken.
        SqlExpr? updateWhere = update.UpdateOptions.OfType<SqlUpdateWhereOption>().FirstOrDefault()?.WhereClause
            .Condition;
        return new CteTarget(baseTable, source.GetOption<SqlAsCorrelationName>(), baseWhere, windowColumns, assignments,
            updateWhere, correlationName);
    }

    /// <summary>
    /// Reads the CTE select list into its plain column names and its extra window-function columns.
    /// </summary>
    private static bool TryReadColumns(
        Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> columns,
        out List<string> plainColumns,
        out bool hasAsterisk,
        out List<SqlExprAliasBase> windowColumns)
    {
        // Each item is read in order. An asterisk sets the flag; a name gives its last part, so
        // t.a gives a; a AS a counts as plain; an aliased function with OVER is a window column;
        // anything else fails the whole read.
        plainColumns = new List<string>();
        windowColumns = new List<SqlExprAliasBase>();
        hasAsterisk = false;
        foreach (SqlExpr column in columns)
        {
            if (column is ISqlSelectAllColumns { HasAsterisk: true })
            {
                hasAsterisk = true;
                continue;
            }

            if (column is ISqlName name && name.Names.LastOrDefault() is { } plainName)
            {
                plainColumns.Add(plainName);
                continue;
            }

            // An unaliased expression that is not a name, or an empty alias, cannot be mapped onto
            // a base column.
            if (column is not SqlExprAliasBase { } aliased || string.IsNullOrEmpty(aliased.GetAliasName()))
            {
                return false;
            }

            if (aliased.Expr is ISqlName exprName &&
                IsSameName(exprName.Names.LastOrDefault(), aliased.GetAliasName()))
            {
                plainColumns.Add(aliased.GetAliasName());
            }
            else if (aliased.Expr is SqlCompositeFunction function &&
                     function.PostFunctions.OfType<SqlOverExpression>().Any())
            {
                windowColumns.Add(aliased);
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Rebuilds a CTE with window-function columns as an insert overwrite that materializes it first.
    /// </summary>
    private static SqlInsertStatement BuildRebuild(CteTarget target)
    {
        // Builds SELECT *, window columns FROM base, wraps it as a derived table named by the
        // correlation name, then selects * EXCLUDE (window aliases) REPLACE (assignments) from it.
        // Assignment values can thus read window columns, while the rows written back have only
        // base columns.
        var innerColumns = new List<SqlExpr> { Sql.SingleNameExpr("*") };
        innerColumns.AddRange(target.WindowColumns);
        var innerFrom = new SqlFromElement[] { BuildBaseFactor(target.BaseTable, target.BaseAlias) };
        SqlSelectBodyClause[] innerClauses =
        [
            Sql.FromClause(true, innerFrom)
        ];
        SqlSelect inner = Sql.Select(Sql.SelectBody(default, innerColumns, innerClauses), default, default, default);

        ISqlTableFactorOption[] aliasOptions =
        [
            Sql.AsCorrelationName(true, Sql.SimpleName(target.CorrelationName.GetName()))
        ];
        // Naming the derived table with the correlation name lets values qualified by the update
        // alias or CTE name resolve against it.
        SqlDerivedTableFactor derivedTable = Sql.DerivedTableFactor(Sql.SubQuery(inner, true, true), aliasOptions);

        List<SqlArgumentBase> excludeArguments = target.WindowColumns
            .Select(column => Sql.Argument(Sql.SingleNameExpr(column.GetAliasName())))
            .ToList<SqlArgumentBase>();
        // The outer select has no where and reads every base row, so each replacement is built
        // with the update's where condition along with its column and value.
        List<SqlArgumentBase> replaceArguments = target.Assignments
            .Select(assignment =>
                TSqlTopTableRewriteUtils.BuildReplacement(assignment.Column, assignment.Value, target.UpdateWhere))
            .ToList<SqlArgumentBase>();
        SfSelectAsterisk selectAsterisk = Sf.SelectAsterisk(
            Sql.SingleNameExpr("*"),
            Sql.FunctionExpr(Sql.SingleNameExpr("EXCLUDE"), Sql.ArgumentList(excludeArguments)),
            Sql.FunctionExpr(Sql.SingleNameExpr("REPLACE"), Sql.ArgumentList(replaceArguments)));
        SqlExpr[] outerColumns = [selectAsterisk];
        SqlFromElement[] outerFrom = [derivedTable];
        SqlSelectBodyClause[] outerClauses =
        [
            Sql.FromClause(true, outerFrom)
        ];
        SqlSelect outer =
            Sql.Select(Sql.SelectBody(default, outerColumns, outerClauses), default, default, default);

        // The base table is overwritten with every row of the outer select.
        return TSqlTopTableRewriteUtils.BuildInsertOverwrite(target.BaseTable, outer);
    }

    /// <summary>
    /// Rewrites a CTE without window-function columns as an update of the base table.
    /// </summary>
    private static SqlUpdateStatement? BuildUnwrappedUpdate(CteTarget target)
    {
        SqlAsCorrelationName? alias = target.BaseAlias;
        string correlation = target.CorrelationName.GetName();
        string? aliasName = alias?.CorrelationName.Value?.GetName();
        // Qualifying is needed when some SET value or the update's where uses the correlation name
        // as a qualifier, and the base table's own alias differs from it.
        bool qualifiesColumns =
            target.Assignments.Select(assignment => assignment.Value).Append(target.UpdateWhere)
                .Any(expression => IsQualifiedBy(expression, correlation)) &&
            !IsSameName(aliasName, correlation);

        // Adding the alias hides the base-table name, so a CTE where with qualified names cannot be kept.
        if (qualifiesColumns)
        {
            // The correlation name can only be added as an alias when the base table has no alias
            // of its own.
            if (aliasName is not null || IsQualifiedBy(target.CteWhere, null))
            {
                return null;
            }

            // For example, UPDATE c SET x = c.y over a CTE c on table t becomes UPDATE t AS c SET
            // x = c.y.
            alias = Sql.AsCorrelationName(true, Sql.SimpleName(correlation));
        }

        // Both conditions are kept. For example, a CTE where of a > 0 and an update where of b = 1
        // become (a > 0) AND (b = 1); the parentheses stop an OR in either part from changing the
        // grouping.
        SqlExpr? where = target.UpdateWhere;
        if (target.CteWhere is not null && where is not null)
        {
            where = Sql.And(Parenthesize(target.CteWhere), Parenthesize(where));
        }
        else if (target.CteWhere is not null)
        {
            where = target.CteWhere;
        }

        var updateOptions = new List<SqlUpdateOption>();
        // With neither condition present, the update gets no options at all and touches every row,
        // which matches an update through an unfiltered CTE.
        if (where is not null)
        {
            updateOptions.Add(Sql.UpdateWhereOption(Sql.WhereClause(where)));
        }

        // Each assignment becomes one column = value element of the SET clause.
        List<SqlUpdateSetElement> setElements = target.Assignments.Select(
                assignment => (SqlUpdateSetElement)Sql.UpdateSetExprElement(
                    Sql.Eql(assignment.Column.ToNameExpr(), assignment.Value)))
            .ToList();

        // The target is the base table with the alias chosen above: its own alias, the added
        // correlation alias, or none.
        return Sql.UpdateStatement(
            Sql.UpdateKeywordStart(),
            Zenletia.Common.AST.Sequence.Create<ISqlUpdateTarget>(Sql.UpdateTargetName(target.BaseTable, alias)),
            Sql.UpdateSetClause(Zenletia.Common.AST.Sequence.Create<SqlUpdateSetElement, SqlComma>(setElements, null)),
            updateOptions);
    }

    /// <summary>
    /// The base alias is carried over so that names in the window columns qualified by it still
    /// resolve in the inner select.
    /// </summary>
    private static SqlTableOrQueryFactor BuildBaseFactor(SqlName baseTable, SqlAsCorrelationName? baseAlias)
    {
        return Sql.TableOrQueryFactor(
            baseTable,
            TableFactorOptionEmitter.CreateSequence(baseAlias));
    }

    private static SqlExpr Parenthesize(SqlExpr expression)
    {
        return Sql.ParenthesizedExpr(Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(expression));
    }

    /// <summary>
    /// Whether any name node in an expression is qualified, and by the given qualifier when one is given.
    /// </summary>
    private static bool IsQualifiedBy(SqlExpr? expression, string? qualifier)
    {
        // The expression itself is checked along with its descendants. With a null qualifier, any
        // multi-part name counts; otherwise the name must have exactly two parts and a matching
        // first part, so c.a matches c but dbo.c.a does not.
        return expression is not null && expression.Descendants(false).Prepend(expression).OfType<SqlQualifiedNameExprBase>()
            .Any(
                name =>
                {
                    List<string> parts = name.Names.ToList();
                    return qualifier is null ? parts.Count > 1 : parts.Count == 2 && IsSameName(parts[0], qualifier);
                });
    }

    /// <summary>
    /// Joined tables are searched on both sides, recursing into nested joins and into the second
    /// reference only when it is present.
    /// </summary>
    private static bool AliasesCte(SqlFromElement element, SqlWithCte withQuery, ISqlName target)
    {
        if (element is SqlJoinedTable joinedTable)
        {
            return AliasesCte(joinedTable.TableReference, withQuery, target) ||
                   joinedTable.Join.TableReference2.HasValue &&
                   AliasesCte(joinedTable.Join.TableReference2.Value, withQuery, target);
        }

        // A factor matches only when it names a CTE and carries an alias equal to the target; an
        // unaliased CTE reference never matches here.
        return element is SqlTableOrQueryFactor { TableOrQuery: { } tableOrQueryFactor } table &&
               IsCteName(withQuery, tableOrQueryFactor) &&
               table.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value is { } alias &&
               IsSameName(alias, target);
    }

    private static bool IsCteName(SqlWithCte withQuery, ISqlName name)
    {
        return withQuery.CTEs.Any(element => element is SqlCommonTableExpression cte && IsSameName(cte.QueryName, name));
    }

    private static bool IsSameName(ISqlName left, ISqlName right)
    {
        // Compares the quote-free forms of both names through the shared comparer.
        return IdentifierComparer.Equals(left.GetName(NameFormat.AllWithoutQuotes),
            right.GetName(NameFormat.AllWithoutQuotes));
    }

    private static bool IsSameName(string? left, string? right)
    {
        // A null on either side never matches, not even when both are null.
        return left is not null && right is not null && IdentifierComparer.Equals(left, right);
    }

    /// <summary>
    /// Holds what Recognize read from an accepted query: the base table and its alias, the CTE's
    /// where, the window columns, the SET pairs, the update's where and the name used to qualify
    /// CTE columns.
    /// </summary>
    private sealed class CteTarget
    {
        public CteTarget(SqlName baseTable, SqlAsCorrelationName? baseAlias, SqlExpr? cteWhere,
            List<SqlExprAliasBase> windowColumns, List<(SqlName Column, SqlExpr Value)> assignments,
            SqlExpr? updateWhere, SqlName correlationName)
        {
            BaseTable = baseTable;
            BaseAlias = baseAlias;
            CteWhere = cteWhere;
            WindowColumns = windowColumns;
            Assignments = assignments;
            UpdateWhere = updateWhere;
            CorrelationName = correlationName;
        }

        public SqlName BaseTable { get; }

        public SqlAsCorrelationName? BaseAlias { get; }

        public SqlExpr? CteWhere { get; }

        public List<SqlExprAliasBase> WindowColumns { get; }

        public List<(SqlName Column, SqlExpr Value)> Assignments { get; }

        public SqlExpr? UpdateWhere { get; }

        public SqlName CorrelationName { get; }
    }
}
