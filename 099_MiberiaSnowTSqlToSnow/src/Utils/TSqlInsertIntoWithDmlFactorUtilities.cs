/*
 * Rewrites a T-SQL MERGE whose OUTPUT clause feeds either an enclosing INSERT ... SELECT or an
 * OUTPUT INTO table variable into three statements: a CREATE OR REPLACE of the MERGE_OUT table,
 * the merge, and an insert that reads MERGE_OUT. The static checks decide which nodes qualify, and
 * the two Rewrite entry points build the matching insert and then call FinishMergeOut.
 * FinishMergeOut builds the table and attaches issue decorations. MERGE_OUT is filled by a LEFT
 * OUTER JOIN of the merge source to the target on the merge search condition, with an ACTION_OUT
 * column and a WHERE clause rebuilt from the WHEN MATCHED branches. When the context's original
 * node holds a merge, that merge's output clause is preferred for column positions, aliases and
 * decorations.
 */
using System.ComponentModel.Composition;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Zenletia.Common.Tools;
using Miberia.Common.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// <para>
/// Rewrites an <c>INSERT ... SELECT ... FROM (MERGE ... OUTPUT ...) AS d</c> statement and a
/// <c>MERGE ... OUTPUT $action INTO @table</c> statement.
/// </para>
/// <para>
/// Snowflake does not support MERGE in query factors nor the OUTPUT clause, so a temporary
/// <c>MERGE_OUT</c> table holding the merge action and the output columns is created before
/// the merge, and the insert then reads from that table.
/// </para>
/// </summary>
[Export(typeof(ITSqlMergeOutputRewriter))]
public class TSqlInsertIntoWithDmlFactorUtilities : ITSqlMergeOutputRewriter
{
    /// <summary>
    /// Attaches issue decorations to the generated table and to the merge's output clause.
    /// </summary>
    readonly IEwiProcessor ewiProcessor;
    /// <summary>
    /// Renames @-prefixed table variables when the OUTPUT INTO destination is rebuilt.
    /// </summary>
    readonly ITSqlProcedureVariableTransformationProvider variableProvider;

    /// <summary>
    /// Name of the temporary table that is both created and read, so both sides must stay in step.
    /// </summary>
    private const string MergeOut = "MERGE_OUT";
    /// <summary>
    /// Column holding the computed action in MERGE_OUT; renamed action references in the insert
    /// point to it.
    /// </summary>
    private const string ActionOut = "ACTION_OUT";
    private const string Update = "UPDATE";
    private const string Insert = "INSERT";
    /// <summary>
    /// Compared case-insensitively against the output column's name, after any alias is unwrapped.
    /// </summary>
    private const string ActionColumn = "$action";
    /// <summary>
    /// Positional first-column reference, qualified by the target alias or name.
    /// </summary>
    private const string FirstColumn = "$1";
    /// <summary>
    /// Passed as the extra argument of each NotMigratedOutputClause decoration.
    /// </summary>
    private const string OutputClauseNode = "OUTPUT CLAUSE";
    private const string InsertedTable = "INSERTED";
    private const string DeletedTable = "DELETED";

    [ImportingConstructor]
    public TSqlInsertIntoWithDmlFactorUtilities(IEwiProcessor ewiProcessor, ITSqlProcedureVariableTransformationProvider variableProvider)
    {
        this.ewiProcessor = ewiProcessor;
        this.variableProvider = variableProvider;
    }

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Matches only an insert whose value source is a SELECT with at least one DML table factor in
    /// its FROM list that wraps a MERGE; any other insert shape returns false.
    /// </summary>
    public static bool IsApplicable(SqlInsertStatement node)
    {
        if (node.Body is TSqlInsertBodyStatement insertBody &&
            insertBody.IntoBody.InsertBody is { Value: SqlInsertValuesSubQuery { QueryExpression: SqlSelect { SelectBody.FromClause: { } fromClause } select } } &&
            fromClause.Tables.Any(fromElement => fromElement is TSqlDmlTableFactor { DmlTableFactorSource.Dml: TSqlMergeStatement }))
        {
            return true;
        }

        return false;
    }

    public static bool IsOutputIntoApplicable(ISqlStatement statement)
    {
        if (statement is not TSqlMergeStatement { Target: SqlMergeTargetName } mergeStatement ||
            mergeStatement.OutputClause is not { HasValue: true, Value: { } outputClause } ||
            outputClause is not { TableVariable.HasValue: true, ColumnNameList.HasValue: false, TableVariable.Value: TSqlAtNameExpr } ||
            outputClause.ColumnList.Count() != 1 ||
            !outputClause.ColumnList.All(IsActionColumn) ||
            mergeStatement.MergeOperation.IsEmpty ||
            !mergeStatement.MergeOperation.All(IsCapturedOperation))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Used during traversal. The node must be the very output clause of the nearest enclosing
    /// merge, compared by reference, and not merely an equal one.
    /// </summary>
    public static bool IsCapturedOutputClause(SqlOutputClause node, ArrayList<Compound>.Array parents, object context)
    {
        var mergeStatement = parents.FirstOfType<TSqlMergeStatement>(context);
        if (mergeStatement?.OutputClause is not { HasValue: true, Value: { } outputClause } ||
            !ReferenceEquals(outputClause, node))
        {
            return false;
        }

        // When an enclosing insert wraps this same merge as a DML factor, the insert-from-merge
        // rules apply. Otherwise the OUTPUT INTO rules apply. Either way the statement must be the
        // one held by the nearest statement wrapper.
        var insertStatement = parents.FirstOfType<SqlInsertStatement>(context);
        if (insertStatement is not null &&
            IsApplicable(insertStatement) &&
            ReferenceEquals(GetMergeStatement(insertStatement), mergeStatement))
        {
            return IsCapturedMerge(mergeStatement) && IsStatementOf(insertStatement, parents, context);
        }

        return IsOutputIntoApplicable(mergeStatement) && IsStatementOf(mergeStatement, parents, context);
    }

    /// <summary>
    /// Puts the original $action columns back at their positions in a rewritten clause. If the
    /// column counts differ, positions cannot be paired, so the node is returned unchanged.
    /// </summary>
    public static SqlOutputClause KeepActionColumnsAsWritten(SqlOutputClause node, SqlOutputClause original, TSqlToSnowContext ctx)
    {
        var columns = node.ColumnList.ToList();
        var originalColumns = original.ColumnList.ToList();
        if (columns.Count != originalColumns.Count)
        {
            return node;
        }

        for (int i = 0; i < originalColumns.Count; i++)
        {
            if (IsActionColumn(originalColumns[i]))
            {
                columns[i] = originalColumns[i];
            }
        }

        return node.Copy(columnList: Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(columns));
    }

    /// <summary>
    /// Looks only at the first DML table factor in FROM. If that factor does not wrap a merge, the
    /// result is null even when a later one does. A null node also yields null.
    /// </summary>
    public static TSqlMergeStatement? GetMergeStatement(SqlInsertStatement node)
    {
        return ((node?.Body as TSqlInsertBodyStatement)?.IntoBody.InsertBody.Value as SqlInsertValuesSubQuery)?.QueryExpression is SqlSelect select
            ? select.SelectBody.FromClause.Tables.FirstOrDefault(element => element is TSqlDmlTableFactor) is TSqlDmlTableFactor { DmlTableFactorSource.Dml: TSqlMergeStatement merge }
                ? merge
                : null
            : null;
    }

    /// <summary>
    /// The insert keeps its SELECT columns and original WHERE, but its FROM becomes MERGE_OUT. No
    /// other SELECT clauses are carried over. Any insert that does not have a SELECT subquery body
    /// is returned as is.
    /// </summary>
    public static SqlInsertStatement GetInsertStatement(SqlInsertStatement node, TSqlMergeStatement mergeStatement, TSqlMergeStatement? sourceMerge, TSqlToSnowContext ctx)
    {
        if (node.Body is not TSqlInsertBodyStatement { IntoBody: { InsertBody.Value: SqlInsertValuesSubQuery { QueryExpression: SqlSelect { SelectBody: { } selectBody } } source } } insertBody)
        {
            return node;
        }

        var fromClause = MergeOutFromClause();
        var body = Sql.SelectBody(
            null,
            selectBody.Columns,
            BuildSelectBodyClauses(fromClause, selectBody.WhereClause));

        ISqlQuery query = Sql.Select(body, null);
        // Action aliases and the derived-table alias come from the source before FROM is replaced,
        // because the new query no longer mentions the DML factor.
        query = ResolveOutputReferences(
            query,
            GetActionAliases(mergeStatement, sourceMerge),
            GetDerivedTableAlias(selectBody));

        var selectSource = source.Copy(queryExpression: query);
        var intoBody = insertBody.IntoBody;

        // A T-SQL into-body is copied so its other parts survive, and only its insert body is
        // swapped. Other into-bodies are rebuilt around the same insertion target.
        if (intoBody is TSqlInsertIntoBodyStatement tSqlInsertIntoBodyStatement)
        {
            var insertedNode = tSqlInsertIntoBodyStatement.Copy(
                insertBody: Zenletia.Common.AST.Option.New<SqlInsertIntoValues>(selectSource));

            return node.Copy(body: insertedNode);
        }

        var insertIntoBody = Sql.InsertIntoBody(
            intoBody.InsertionTarget,
            true,
            selectSource);

        return node.Copy(body: insertIntoBody);
    }

    /// <summary>
    /// Builds INSERT INTO &lt;destination&gt; SELECT ACTION_OUT FROM MERGE_OUT. The null-forgiving
    /// accesses rely on IsOutputIntoApplicable having already required an output clause with a
    /// table variable.
    /// </summary>
    private SqlInsertStatement GetOutputIntoInsertStatement(
        TSqlMergeStatement mergeStatement,
        TSqlMergeStatement? sourceMerge,
        TSqlToSnowContext ctx)
    {
        SqlExpr output = mergeStatement.OutputClause!.Value!.TableVariable!.Value!;
        // The original merge's table variable takes precedence over the current one.
        if (sourceMerge?.OutputClause is { HasValue: true, Value: { TableVariable: { HasValue: true, Value: var sourceOutput } } })
        {
            output = sourceOutput;
        }

        var destination = output;
        // Only @-variables are renamed through the provider; any other destination expression is
        // used unchanged.
        if (output is TSqlAtNameExpr variable)
        {
            destination = TSqlEmit.Instance.AtNameExpr(variableProvider.TransformAtName(variable, ctx));
        }

        var actionColumns = Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr(ActionOut));
        var selectBody = Sql.Select(
            Sql.SelectBody(
                null,
                actionColumns,
                new SqlSelectBodyClause[] { MergeOutFromClause() }),
            null);

        var insertionTarget = TSqlEmit.Instance.InsertionTargetVariable(destination);

        return Sql.InsertStatement(
            Sql.InsertStartKeyword(),
            Sql.InsertIntoBody(
                insertionTarget,
                true,
                Sql.InsertValuesSubQuery(selectBody)));
    }

    /// <summary>
    /// Applies only to a merge that has an output clause and whose merge (the original if known)
    /// passes IsCapturedMerge. The output clause, taken from a Copy of the original's when
    /// available, is decorated as not migrated and placed back on the merge.
    /// </summary>
    private TSqlMergeStatement GetMergeWithLiveOutputIssue(
        TSqlMergeStatement mergeStatement,
        TSqlMergeStatement? sourceMerge,
        TSqlToSnowContext ctx)
    {
        if (mergeStatement.OutputClause is not { HasValue: true, Value: var outputClause } ||
            !IsCapturedMerge(sourceMerge ?? mergeStatement))
        {
            return mergeStatement;
        }

        if (sourceMerge?.OutputClause is { HasValue: true, Value: var sourceOutputClause })
        {
            outputClause = sourceOutputClause.Copy();
        }

        ewiProcessor.AddEwiDecoration(outputClause, ctx, IssueName.NotMigratedOutputClause, CommentPos.Above, OutputClauseNode);
        return mergeStatement.Copy(outputClause: Zenletia.Common.AST.Option.New<SqlOutputClause>(outputClause));
    }

    /// <summary>
    /// Builds CREATE OR REPLACE &lt;scope&gt; TABLE MERGE_OUT AS SELECT ACTION_OUT, &lt;non-action
    /// output columns&gt; FROM source LEFT OUTER JOIN target ON &lt;search condition&gt; [WHERE
    /// ...].
    /// </summary>
    public static SqlCreateTable CreateTemporaryTable(TSqlMergeStatement mergeStatement, TSqlMergeStatement? sourceMerge)
    {
        // The null-forgiving operator assumes the target has an alias or is a named target.
        // IsOutputIntoApplicable guarantees the second.
        var targetQualifier = GetTargetQualifier(mergeStatement)!;
        // ACTION_OUT is a CASE on whether the target's first positional column passes the not-null
        // test, choosing one of the two literal action names.
        var actionExpression = Sql.CaseExpr(
            null,
            new SqlCaseOption[]
            {
                Sql.CaseWhen(
                    Sql.NullPredicate(GetFirstColumn(targetQualifier), Sql.NullPredicateIsNotNull()),
                    Sql.LiteralExpr(Insert)),
                Sql.CaseElse(Sql.LiteralExpr(Update)),
            });
        var columns = new List<SqlExpr> { Sql.ExprAlias(actionExpression, Sql.AsClause(Sql.SimpleName(ActionOut))) };
        // Output columns other than $action follow ACTION_OUT in their original order, becoming
        // further columns of MERGE_OUT.
        columns.AddRange(GetSpecialColumns(mergeStatement, sourceMerge));
        var projection = Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(columns);
        var fromClause = Sql.FromClause(
            true,
            new SqlFromElement[]
            {
                Sql.JoinedTable(
                    GetSourceFactor(mergeStatement),
                    Sql.NaturalQualifiedJoin(
                        type: Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left)),
                        tableReference2: GetTargetFactor(mergeStatement),
                        specification: Sql.OnCondition(mergeStatement.SearchCondition)))
            });
        return Sql.CreateTable(
            Sql.CreateTableStart(Sql.OrReplace(), Sf.TableScope()),
            Sql.SimpleName(MergeOut),
            null,
            Sql.AsSubqueryClause(
                Sql.SubQuery(
                    Sql.Select(
                        Sql.SelectBody(null,
                        projection,
                        BuildSelectBodyClauses(
                            fromClause,
                            GetWhereClause(mergeStatement, targetQualifier))),
                        null)),
                null,
                true));
    }

    public TSqlInsertIntoWithDmlFactorUtilities.MergeOutStatements RewriteMergeOutputInto(TSqlMergeStatement mergeStatement, TSqlToSnowContext ctx)
    {
        var sourceMerge = SourceMerge(ctx);
        var insertStatement = GetOutputIntoInsertStatement(mergeStatement, sourceMerge, ctx);
        return FinishMergeOut(mergeStatement, sourceMerge, ctx, insertStatement);
    }

    /// <summary>
    /// Entry point for INSERT ... SELECT FROM (MERGE ... OUTPUT ...) AS d. The original merge is
    /// found through the original insert in the context.
    /// </summary>
    public TSqlInsertIntoWithDmlFactorUtilities.MergeOutStatements RewriteInsertFromMergeOutput(SqlInsertStatement insert, TSqlMergeStatement mergeStatement, TSqlToSnowContext ctx)
    {
        var sourceMerge = SourceMergeOfInsert(ctx);
        var insertStatement = GetInsertStatement(insert, mergeStatement, sourceMerge, ctx);
        return FinishMergeOut(mergeStatement, sourceMerge, ctx, insertStatement);
    }

    /// <summary>
    /// Every result gets OutputClauseNotSupported on the table. NotMigratedOutputClause is added to
    /// the table only when output columns reference INSERTED or DELETED, since those row images are
    /// not reproduced in MERGE_OUT.
    /// </summary>
    private TSqlInsertIntoWithDmlFactorUtilities.MergeOutStatements FinishMergeOut(TSqlMergeStatement mergeStatement, TSqlMergeStatement? sourceMerge, TSqlToSnowContext ctx, SqlInsertStatement insert)
    {
        var table = CreateTemporaryTable(mergeStatement, sourceMerge);
        ewiProcessor.AddEwiDecoration(table, ctx, IssueName.OutputClauseNotSupported, CommentPos.Above);
        if (HasPseudoTableOutputReference(mergeStatement, sourceMerge))
        {
            ewiProcessor.AddEwiDecoration(table, ctx, IssueName.NotMigratedOutputClause, CommentPos.Above, OutputClauseNode);
        }

        var merge = GetMergeWithLiveOutputIssue(mergeStatement, sourceMerge, ctx);
        return new MergeOutStatements(table, merge, insert);
    }

    /// <summary>
    /// Only the two statement-wrapper kinds are unwrapped. Any other original node gives null, and
    /// callers then fall back to the current merge.
    /// </summary>
    private static TSqlMergeStatement? SourceMerge(TSqlToSnowContext ctx)
    {
        return ctx.OriginalNode switch
        {
            TSqlStat { Stat: TSqlMergeStatement merge } => merge,
            TSqlsStat { Statement: TSqlMergeStatement merge } => merge,
            _ => null
        };
    }

    private static TSqlMergeStatement? SourceMergeOfInsert(TSqlToSnowContext ctx)
    {
        var insert = ctx.OriginalNode switch
        {
            TSqlStat { Stat: SqlInsertStatement statement } => statement,
            TSqlsStat { Statement: SqlInsertStatement statement } => statement,
            _ => null,
        };

        // If the original node is not a wrapped insert, insert is null and GetMergeStatement
        // returns null for it.
        return GetMergeStatement(insert!);
    }

    /// <summary>
    /// Each call builds a new FROM MERGE_OUT node, so no node is shared between the table reader
    /// and the insert.
    /// </summary>
    private static SqlSelectBodyClause MergeOutFromClause()
    {
        return Sql.FromClause(
            true,
            new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(MergeOut)) });
    }

    /// <summary>
    /// True when the nearest TSqlStat or TSqlsStat ancestor holds exactly this statement instance.
    /// </summary>
    private static bool IsStatementOf(ISqlStatement statement, ArrayList<Compound>.Array parents, object context)
    {
        return parents.FirstOfType<TSqlStat>(context) is { Stat: { } tSqlStatement } && ReferenceEquals(tSqlStatement, statement)
            || parents.FirstOfType<TSqlsStat>(context) is { Statement: { } tSqlsStatement } && ReferenceEquals(tSqlsStatement, statement);
    }

    private static bool IsActionColumn(SqlExpr column)
    {
        // Unwraps an alias, so "$ACTION AS act" counts as an action column as well as a bare
        // $action.
        var expression = column is SqlExprAliasBase alias ? alias.Expr : column;
        return expression is (TSqlSingleNameExpr or SqlSingleNameExpr) and SqlExprName name &&
            string.Equals(name.GetName(NameFormat.Id), ActionColumn, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Checks each output column, and every qualified name nested inside it, for an INSERTED or
    /// DELETED qualifier. Example: ISNULL(deleted.qty, 0) matches through its descendant
    /// deleted.qty.
    /// </summary>
    private static bool HasPseudoTableOutputReference(TSqlMergeStatement mergeStatement, TSqlMergeStatement? sourceMerge)
    {
        var outputClause = mergeStatement.OutputClause.Value;
        if (sourceMerge?.OutputClause is { HasValue: true, Value: var sourceOutputClause })
        {
            outputClause = sourceOutputClause;
        }

        return outputClause.ColumnList.Any(column =>
            IsPseudoTableReference(column) ||
            column.DescendentCompounds().OfType<SqlQualifiedNameExprBase>().Any(IsPseudoTableReference));
    }

    /// <summary>
    /// Only the first name part is compared, using the identifier comparer.
    /// </summary>
    private static bool IsPseudoTableReference(object node)
    {
        return node is SqlQualifiedNameExprBase qualifiedName &&
            qualifiedName.Names.FirstOrDefault() is { } qualifier &&
            (SnowflakeIdentifierComparer.Instance.Equals(qualifier, InsertedTable) ||
             SnowflakeIdentifierComparer.Instance.Equals(qualifier, DeletedTable));
    }

    /// <summary>
    /// Only a WHEN MATCHED branch whose action is UPDATE or DELETE is captured. Every other branch
    /// kind or clause type returns false.
    /// </summary>
    private static bool IsCapturedOperation(ISqlMergeMatchOperation operation)
    {
        return operation is SqlMergeWhenMatchedClause clause && clause.GetBranchKind() switch
        {
            SqlBranchKind.MERGE_WHEN_MATCHED => clause.MergeQuerySpecification.Type is MergeAction.DELETE or MergeAction.UPDATE,
            _ => false,
        };
    }

    private static bool IsCapturedMerge(TSqlMergeStatement mergeStatement)
    {
        return !mergeStatement.MergeOperation.IsEmpty && mergeStatement.MergeOperation.All(IsCapturedOperation);
    }

    /// <summary>
    /// Positions are read from the original clause only when its column count matches the current
    /// one, because only then do indexes pair one-to-one. Example: [$action AS act, inserted.id]
    /// gives {0}.
    /// </summary>
    private static HashSet<int> GetActionColumnPositions(TSqlMergeStatement mergeStatement, TSqlMergeStatement? sourceMerge)
    {
        var columns = mergeStatement.OutputClause!.Value!.ColumnList.ToList();
        var positionColumns = columns;
        if (sourceMerge?.OutputClause is { HasValue: true, Value: var sourceOutputClause })
        {
            var sourceColumns = sourceOutputClause.ColumnList.ToList();
            if (sourceColumns.Count == columns.Count)
            {
                positionColumns = sourceColumns;
            }
        }

        var positions = new HashSet<int>();
        for (var index = 0; index < positionColumns.Count; index++)
        {
            if (IsActionColumn(positionColumns[index]))
            {
                positions.Add(index);
            }
        }

        return positions;
    }

    /// <summary>
    /// Returns the output columns whose index is not an action position. Example: [$action,
    /// inserted.id, deleted.qty] gives [inserted.id, deleted.qty]. Without an output clause, the
    /// list is empty.
    /// </summary>
    private static List<SqlExpr> GetSpecialColumns(TSqlMergeStatement mergeStatement, TSqlMergeStatement? sourceMerge)
    {
        if (mergeStatement.OutputClause is not { HasValue: true, Value: { } outputClause })
        {
            return new();
        }

        var actionPositions = GetActionColumnPositions(mergeStatement, sourceMerge);
        return outputClause.ColumnList.Where((_, index) => !actionPositions.Contains(index)).ToList();
    }

    /// <summary>
    /// Collects the alias names of action columns so that references to them in the outer SELECT
    /// can be mapped to ACTION_OUT. Unaliased or empty-named action columns add nothing.
    /// </summary>
    private static HashSet<string> GetActionAliases(TSqlMergeStatement mergeStatement, TSqlMergeStatement? sourceMerge)
    {
        var aliases = new HashSet<string>(SnowflakeIdentifierComparer.Instance);
        if (mergeStatement.OutputClause is not { HasValue: true, Value: var outputClause })
        {
            return aliases;
        }

        var actionPositions = GetActionColumnPositions(mergeStatement, sourceMerge);
        var index = 0;
        foreach (var column in outputClause.ColumnList)
        {
            if (actionPositions.Contains(index) && column is SqlExprAliasBase alias)
            {
                var name = alias.GetAliasName();
                if (name is not null && name.Length > 0)
                {
                    aliases.Add(name);
                }
            }
            index++;
        }
        return aliases;
    }

    private static string? GetDerivedTableAlias(SqlSelectBody selectBody)
    {
        // Returns the correlation name of the first DML factor. For example, "(MERGE ...) AS d"
        // gives "d", and no alias gives null.
        return selectBody.FromClause?.Tables.OfType<TSqlDmlTableFactor>().FirstOrDefault()?.GetOption<SqlAsCorrelationName>()?.CorrelationName is { HasValue: true, Value: { } name }
            ? name.GetName(NameFormat.Id)
            : null;
    }

    /// <summary>
    /// Rewrites names in the new query. With derived alias d and action alias act: act and d.act
    /// become ACTION_OUT, d.id becomes id, and t.id stays as written.
    /// </summary>
    private static ISqlQuery ResolveOutputReferences(ISqlQuery query, HashSet<string> actionAliases, string? derivedTableAlias)
    {
        SqlExpr ReplaceName(SqlExprName name, ReplaceState state)
        {
            // A name nested in another name, or used as a function's own name, is left alone so
            // that only whole column references are rewritten.
            if (state.Parent is SqlExprName || (state.Parent is SqlFunctionExpr function && ReferenceEquals(function.Name, name)))
            {
                return name;
            }

            var names = name.Names.ToList();
            var isDerivedTableReference = names.Count == 2 &&
                derivedTableAlias is not null &&
                SnowflakeIdentifierComparer.Instance.Equals(names[0], derivedTableAlias);
            // Multi-part names are kept unless they are exactly two parts qualified by the
            // derived-table alias.
            if (names.Count > 1 && !isDerivedTableReference)
            {
                return name;
            }

            if (actionAliases.Contains(names[names.Count - 1]))
            {
                return Sql.SingleNameExpr(ActionOut);
            }

            // Strips the derived-table qualifier, because MERGE_OUT is read without that alias.
            if (isDerivedTableReference && name is SqlQualifiedNameExprBase qualifiedName &&
                qualifiedName.GetRightPart() is SqlExprName unqualifiedName)
            {
                return unqualifiedName;
            }

            return name;
        }

        var replacer = new ReplaceSearcher
        {
            Spec =
                RSpec<ReplaceState>.New<SqlSingleNameExpr, ReplaceState, SqlExpr>(ReplaceName)
                | RSpec<ReplaceState>.New<TSqlSingleNameExpr, ReplaceState, SqlExpr>(ReplaceName)
                | RSpec<ReplaceState>.New<SqlQualifiedNameExpr, ReplaceState, SqlExpr>(ReplaceName)
                | RSpec<ReplaceState>.New<TSqlQualifiedNameExpr, ReplaceState, SqlExpr>(ReplaceName)
        };
        // The replacer works on the query by reference, and the updated query is returned.
        replacer.Execute(ref query);
        return query;
    }

    /// <summary>
    /// FROM always comes first, and WHERE is added only when one exists.
    /// </summary>
    private static List<SqlSelectBodyClause> BuildSelectBodyClauses(SqlSelectBodyClause fromClause, SqlWhereClause? whereClause)
    {
        var clauses = new List<SqlSelectBodyClause> { fromClause };
        if (whereClause is not null)
        {
            clauses.Add(whereClause);
        }
        return clauses;
    }

    /// <summary>
    /// Prefers the merge alias, then the named target. Returns null when neither exists.
    /// </summary>
    private static string? GetTargetQualifier(TSqlMergeStatement mergeStatement)
    {
        return mergeStatement.AsCorrelationName is { HasValue: true, Value: { CorrelationName.HasValue: true, CorrelationName.Value: { } correlationName } }
            ? correlationName.GetName(NameFormat.Id)
            : (mergeStatement.Target as SqlMergeTargetName)?.Name.GetName(NameFormat.Id);
    }

    private static SqlExpr GetFirstColumn(string targetQualifier)
    {
        return Sql.QualifiedNameExpr(Sql.SingleNameExpr(targetQualifier), Sql.SingleNameExpr(FirstColumn));
    }

    /// <summary>
    /// The merge alias is kept as a table option so the reused ON condition still resolves target
    /// references.
    /// </summary>
    private static SqlTableReference GetTargetFactor(TSqlMergeStatement mergeStatement)
    {
        var options = new List<ISqlTableFactorOption>();
        if (mergeStatement.AsCorrelationName is { HasValue: true, Value: var correlationName })
        {
            options.Add(correlationName);
        }

        if (mergeStatement.Target is SqlMergeTargetName target)
        {
            return Sql.TableOrQueryFactor(target.Name, options);
        }

        return Sql.TableOrQueryFactor(Sql.SimpleName(GetTargetQualifier(mergeStatement)!), options);
    }

    /// <summary>
    /// A USING subquery becomes a derived table. Any other source is referenced by its full name,
    /// and its alias is kept either way.
    /// </summary>
    private static SqlTableReference GetSourceFactor(TSqlMergeStatement mergeStatement)
    {
        var mergeSource = mergeStatement.MergeUsing as SfMergeUsing;
        var options = new List<ISqlTableFactorOption>();
        if (mergeSource?.AsName is { HasValue: true, Value: var asName })
        {
            options.Add(asName);
        }

        if (mergeSource?.Expression is SqlSubQuery subQuery)
        {
            return Sql.DerivedTableFactor(subQuery, options);
        }

        return Sql.TableOrQueryFactor(Sql.SimpleName(mergeSource == null ? null! : NameManipulationUtils.GetExpressionName(mergeSource.Expression, NameFormat.FullId)), options);
    }

    /// <summary>
    /// Keeps the joined rows that the merge branches affect. Only the first WHEN MATCHED UPDATE is
    /// considered, and all DELETE conditions are joined with OR.
    /// </summary>
    private static SqlWhereClause? GetWhereClause(TSqlMergeStatement mergeStatement, string targetQualifier)
    {
        var matchedClauses = mergeStatement.MergeOperation.OfType<SqlMergeWhenMatchedClause>().ToList();
        var updateClause = matchedClauses.FirstOrDefault(clause =>
            clause.GetBranchKind() == SqlBranchKind.MERGE_WHEN_MATCHED &&
            clause.MergeQuerySpecification.Type == MergeAction.UPDATE);
        var deleteClauses = matchedClauses.Where(clause =>
            clause.GetBranchKind() == SqlBranchKind.MERGE_WHEN_MATCHED &&
            clause.MergeQuerySpecification.Type == MergeAction.DELETE).ToList();
        // A DELETE with no condition matches every matched row, so its presence makes the delete
        // conditions unnecessary.
        var hasUnconditionalDelete = deleteClauses.Any(clause => !clause.SearchCondition.HasValue);
        var deletePredicates = deleteClauses
            .Where(clause => clause.SearchCondition.HasValue)
            .Select(clause => clause.SearchCondition.Value)
            .ToList();
        SqlExpr? pendingDeletePredicate = null;
        foreach (var predicate in deletePredicates)
        {
            pendingDeletePredicate = pendingDeletePredicate is null ? predicate : Sql.Or(pendingDeletePredicate, predicate);
        }

        var firstColumnPredicate = Sql.NullPredicate(
            GetFirstColumn(targetQualifier),
            Sql.NullPredicateIsNotNull());
        var negatedFirstColumnPredicate = Sql.NullPredicate(
            GetFirstColumn(targetQualifier),
            Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
        // With no UPDATE, rows come from the negated first-column test alone, or from that test
        // AND the delete conditions when only conditional deletes exist.
        if (updateClause is null)
        {
            if (hasUnconditionalDelete || pendingDeletePredicate is null)
            {
                return Sql.WhereClause(negatedFirstColumnPredicate);
            }

            return Sql.WhereClause(Sql.And(negatedFirstColumnPredicate, AsOperand(pendingDeletePredicate)));
        }

        // With an unconditional UPDATE, any unconditional delete means all rows qualify and there
        // is no WHERE. Otherwise the filter is the first-column test, optionally ORed with the
        // delete conditions.
        if (!updateClause.SearchCondition.HasValue)
        {
            if (hasUnconditionalDelete)
            {
                return null;
            }

            if (pendingDeletePredicate is null)
            {
                return Sql.WhereClause(firstColumnPredicate);
            }

            return Sql.WhereClause(Sql.Or(firstColumnPredicate, pendingDeletePredicate));
        }

        // With a conditional UPDATE on c1 and a delete on c2, the result is (test AND c1) OR
        // (negated test AND c2).
        var updatePredicate = Sql.And(firstColumnPredicate, AsOperand(updateClause.SearchCondition.Value));
        if (hasUnconditionalDelete)
        {
            return Sql.WhereClause(Sql.Or(updatePredicate, negatedFirstColumnPredicate));
        }

        if (pendingDeletePredicate is null)
        {
            return Sql.WhereClause(updatePredicate);
        }

        return Sql.WhereClause(Sql.Or(updatePredicate, Sql.And(negatedFirstColumnPredicate, AsOperand(pendingDeletePredicate))));
    }

    /// <summary>
    /// Only a top-level OR is parenthesized, so "a AND (b OR c)" keeps its grouping instead of
    /// becoming "a AND b OR c".
    /// </summary>
    private static SqlExpr AsOperand(SqlExpr predicate)
    {
        return predicate is SqlOr
            ? Sql.ParenthesizedExpr(new List<SqlExpr> { predicate })
            : predicate;
    }

    /// <summary>
    /// Holds the three statements in the order the output lists them: the table, then the merge,
    /// then the insert.
    /// </summary>
    public readonly record struct MergeOutStatements(
        SqlCreateTable TemporaryTable,
        TSqlMergeStatement Merge,
        SqlInsertStatement Insert);
}
