/*
 * Turns Teradata script DML into Snowflake statements. TransformInsertToCopyInto first runs the
 * replacers on an INSERT and splits it into target table, column list and value expressions. It
 * then fills one COPY INTO builder: a subquery source selecting those values over the label's FROM
 * elements, the target name and columns, and an options list of CSV file format, ON_ERROR and an
 * optional FILES clause. TransformLabelQuery runs the replacer orchestrator over a statement and
 * wraps the result as a Snowflake statement. Private helpers can build an upsert MERGE from an
 * UPDATE and an INSERT, qualifying column references with the merge_table and load_temp aliases.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// The MEF export makes this class available to a composition container under the
/// ITdsToSSDmlLabelTransformer contract.
/// </summary>
[Export(typeof(ITdsToSSDmlLabelTransformer))]
public sealed class TdsToSSDmlLabelQueryTransformer : ITdsToSSDmlLabelTransformer
{
    /// <summary>
    /// Short handles to the shared ANSI SQL and Snowflake node emitters used to build every node
    /// here.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;
    /// <summary>
    /// This alias names the USING subquery in the upsert MERGE. Right-hand operands of ON and SET
    /// comparisons and every inserted value are qualified with it.
    /// </summary>
    private const string TempTableAlias = "load_temp";
    /// <summary>
    /// This alias names the MERGE target. Left-hand operands of ON and SET comparisons are
    /// qualified with it.
    /// </summary>
    private const string MergeTableAlias = "merge_table";
    /// <summary>
    /// These are the option keywords written into the COPY INTO file format and options lists.
    /// </summary>
    private const string FieldDelimiterOption = "FIELD_DELIMITER";
    private const string SkipHeaderOption = "SKIP_HEADER";
    private const string OnErrorOption = "ON_ERROR";
    private const string OnErrorContinue = "CONTINUE";

    /// <summary>
    /// Transforms a Teradata INSERT statement into a Snowflake COPY INTO statement.
    /// Applies T12-ToSnow replacers to the Teradata INSERT statement first, then transforms it into Snowflake COPY INTO syntax.
    /// </summary>
    /// <param name="insertStatement">The Teradata INSERT statement to transform.</param>
    /// <param name="copyIntoInfo">The COPY INTO information.</param>
    /// <param name="ctx">The transformation context.</param>
    /// <returns>A SnowFlake statement builder with the COPY INTO statement.</returns>
    public SfStat.Builder TransformInsertToCopyInto(SqlInsertStatement insertStatement, TdsCopyIntoInfo copyIntoInfo, T12ScriptsToSnowTransformerContext ctx)
    {
        // Apply T12-ToSnow replacers to Teradata INSERT statement first
        SqlInsertStatement t12ToSnowReplacedStatement = (SqlInsertStatement)ApplyT12ToSnowReplacers(insertStatement, ctx);
        // The components come from the replaced statement rather than the input, so whatever the
        // replacers rewrote is carried into COPY INTO.
        var (targetTable, insertColumns, solitaryColumnValues) = ExtractInsertComponents(t12ToSnowReplacedStatement);
        // Semicolon = true makes the emitted statement end with a semicolon.
        SfStat.Builder statBuilder = new SfStat.Builder(null) { Semicolon = true };
        var copyIntoBuilder = statBuilder.GetStatBuilder<SfCopyInto, SfCopyInto.Builder>(SfCopyInto.Factory);
        ConfigureCopyIntoSource(copyIntoBuilder, copyIntoInfo, solitaryColumnValues);
        ConfigureCopyIntoTarget(copyIntoBuilder, targetTable, insertColumns);
        ConfigureCopyIntoOptions(copyIntoBuilder, copyIntoInfo);
        return statBuilder;
    }

    /// <summary>
    /// If the body is not a SqlInsertIntoBody, or its value does not expose columns and values, the
    /// method still returns the target name. In that case it gives a null column list and an empty
    /// value sequence, so the source SELECT gets no columns and ColNames stays null.
    /// </summary>
    private static (string targetTable, SqlInsertColumnList? insertColumns, Sequence<SqlExpr, SqlComma> solitaryColumnValues) ExtractInsertComponents(SqlInsertStatement insertStatement)
    {
        var columnsAndValues = (insertStatement.Body as SqlInsertIntoBody)?.InsertBody.Value as ISqlInsertColumnsAndValues;
        string targetTable = insertStatement.GetNonTopLevelObjectName();
        if (columnsAndValues == null)
        {
            return (targetTable, null, Sequence<SqlExpr, SqlComma>.Empty);
        }
        return (
            targetTable,
            columnsAndValues.GetColumnList(),
            columnsAndValues.GetValues()
        );
    }

    /// <summary>
    /// Builds the FROM part of COPY INTO as a clause holding the parenthesized SELECT subquery,
    /// then attaches it to the COPY INTO builder.
    /// </summary>
    private static void ConfigureCopyIntoSource(SfCopyInto.Builder copyIntoBuilder, TdsCopyIntoInfo copyIntoInfo, Sequence<SqlExpr, SqlComma> columnValues)
    {
        var fromClauseBuilder = copyIntoBuilder.GetSourceBuilder<SfCopyIntoFromClause, SfCopyIntoFromClause.Builder>(SfCopyIntoFromClause.Factory);
        var selectSubQueryBuilder = BuildCopyIntoSourceSubquery(copyIntoInfo, columnValues);
        fromClauseBuilder.SetSubQueryBuilder(selectSubQueryBuilder);
        copyIntoBuilder.SetSourceBuilder(fromClauseBuilder);
    }

    private static void ConfigureCopyIntoTarget(SfCopyInto.Builder copyIntoBuilder, string targetTable, SqlInsertColumnList? columnList)
    {
        copyIntoBuilder.TargetName = Sql.SimpleName(Sql.Ident(targetTable));
        // ColNames is left null when the INSERT named no columns. Otherwise it copies the INSERT's
        // column list.
        copyIntoBuilder.ColNames = columnList != null ? Sf.CopyIntoColNames(columnList.ColumnList) : null;
    }

    /// <summary>
    /// Builds the options: a parenthesized CSV file format carrying the delimiter and header
    /// options, then ON_ERROR set to CONTINUE. The path's FILES clause is appended last, and only
    /// when one is present.
    /// </summary>
    private static void ConfigureCopyIntoOptions(SfCopyInto.Builder copyIntoBuilder, TdsCopyIntoInfo copyIntoInfo)
    {
        var formatOptions = BuildFileFormatOptions(copyIntoInfo.Delimiter, copyIntoInfo.FromLiteral);
        var fileFormat = Sf.FileFormat(
            Sf.FileTypeKeyword(FileType.Csv),
            formatOptions
        );

        var fileFormatClause = Sf.FileFormatClause(fileFormat, lpar: true, rpar: true);
        var onErrorOption = Sf.NameExprValue(Sql.SimpleName(OnErrorOption), equal: true, Sql.LiteralExpr(OnErrorContinue));
        var optionsList = new List<ISfCopyIntoOption> { fileFormatClause, onErrorOption };
        if (copyIntoInfo.PathInfo.FilesClause != null)
        {
            optionsList.Add(copyIntoInfo.PathInfo.FilesClause);
        }

        copyIntoBuilder.Options = optionsList;
    }

    /// <summary>
    /// Each format option is optional, so the returned list may be empty when there is no delimiter
    /// and no usable FROM value.
    /// </summary>
    private static List<SqlNameExprValue> BuildFileFormatOptions(string delimiter, string fromLiteral)
    {
        var formatOptions = new List<SqlNameExprValue>();
        if (!string.IsNullOrEmpty(delimiter))
        {
            formatOptions.Add(Sf.NameExprValue(Sql.SimpleName(FieldDelimiterOption), equal: true, Sql.LiteralExpr(delimiter)));
        }

        // FROM counts records from 1, so n becomes SKIP_HEADER = n-1. For example, "3" gives 2.
        // Values of "1" or less, non-numeric text, and numbers outside the int range add no
        // option.
        if (!string.IsNullOrEmpty(fromLiteral) && int.TryParse(fromLiteral, out int fromValue) && fromValue > 1)
        {
            var skipHeader = (fromValue - 1).ToString();
            // The skip count is emitted as a name expression, while the delimiter is emitted as a
            // literal.
            formatOptions.Add(Sf.NameExprValue(Sql.SimpleName(SkipHeaderOption), equal: true, Sql.SingleNameExpr(Sql.Ident(skipHeader))));
        }

        return formatOptions;
    }

    /// <summary>
    /// Produces "( SELECT [DISTINCT] values FROM source )". The INSERT's value expressions become
    /// the select list, and the label's FROM elements become the FROM clause.
    /// </summary>
    private static SqlSubQuery.Builder BuildCopyIntoSourceSubquery(TdsCopyIntoInfo copyIntoInfo, Sequence<SqlExpr, SqlComma> columnValues)
    {
        var subQueryBuilder = new SqlSubQuery.Builder(null)
        {
            Lpar = true,
            Rpar = true
        };
        var selectBodyBuilder = subQueryBuilder
            .GetQueryExpressionBuilder<SfQuerySyntax, SfQuerySyntax.Builder>(SfQuerySyntax.Factory)
            .GetQueryBuilder<SqlSelect, SqlSelect.Builder>(SqlSelect.Factory)
            .GetSelectBodyBuilder<SqlSelectBody, SqlSelectBody.Builder>(SqlSelectBody.Factory);
        selectBodyBuilder.SelectBodyClausesBuilder.Add(Sql.FromClause(from: true, copyIntoInfo.SourceFromElements));
        selectBodyBuilder.Columns = columnValues;
        // When the DML label has a MARK IGNORE clause, DISTINCT is added so duplicate source rows
        // collapse to one.
        if (copyIntoInfo.DmlLabel.MarkIgnoreClause.HasValue)
        {
            selectBodyBuilder.StartOptions = new List<ISqlSelectBodyStartOption> { Sql.SetQuantifierDistinct() };
        }

        return subQueryBuilder;
    }

    /// <summary>
    /// Applies T12-ToSnow replacers to a T12 statement.
    /// </summary>
    /// <param name="query">The T12 statement.</param>
    /// <param name="ctx">The transformation context.</param>
    /// <returns>The transformed T12 statement with T12-ToSnow replacers applied.</returns>
    private static ISqlStatement ApplyT12ToSnowReplacers(ISqlTopLevelStatement query, T12ScriptsToSnowTransformerContext ctx)
    {
        // The cast assumes the applier returns a statement node. A different node type would throw
        // InvalidCastException here, or at the caller's later cast to SqlInsertStatement.
        return (ISqlStatement)T12ScriptReplacersApplier.Apply(query, ctx);
    }

    /// <summary>
    /// Wraps a T12 statement in a Snowflake SqlStat using SF.Stat.
    /// Applies T12ToSnow replacers to the T12 statement before wrapping.
    /// </summary>
    /// <param name="statement">The T12 statement to wrap.</param>
    /// <param name="ctx">The transformation context.</param>
    /// <returns>A SnowFlake statement wrapping the T12 statement.</returns>
    public SqlStat TransformLabelQuery(ISqlTopLevelStatement statement, T12ScriptsToSnowTransformerContext ctx)
    {
        // The orchestrator is built from the context's replacer context. It receives the node by
        // ref because it may replace it, which is why the wrapped value is read back from s
        // afterwards.
        T12ToSnowOrchestrator orchestrator = new T12ToSnowOrchestrator(ctx.T12ToSnowReplacerContext);
        IAst s = statement;
        orchestrator.ExecuteAndReportEwis(ref s, ctx, false);
        return Sf.Stat((ISqlStatement)s, true);
    }

    /// <summary>
    /// Builds a merge statement for UPSERT operations. This method constructs a SnowFlake MERGE statement
    /// with the appropriate WHEN MATCHED and WHEN NOT MATCHED clauses for UPSERT operations.
    /// </summary>
    /// <param name="selectSubQueryBuilder">The original select subquery builder from the delete statement.</param>
    /// <param name="updateStatement">The T12 update statement.</param>
    /// <param name="insertStatement">The T12 insert statement.</param>
    /// <returns>A SnowFlake statement builder containing the merge statement.</returns>
    private static SfStat.Builder BuildMergeStatementForUpsert(
        SqlSubQuery.Builder selectSubQueryBuilder,
        SqlUpdateStatement updateStatement,
        SqlInsertStatement insertStatement)
    {
        // Builds "MERGE INTO target AS merge_table USING (subquery) AS load_temp ON cond WHEN
        // MATCHED THEN UPDATE ... WHEN NOT MATCHED THEN INSERT ...".
        SfStat.Builder statBuilder = new SfStat.Builder(null) { Semicolon = true };
        SqlMergeStatement.Builder mergeStatementBuilder = statBuilder.GetStatBuilder<SqlMergeStatement, SqlMergeStatement.Builder>(SqlMergeStatement.Factory);
        var mergeUsingBuilder = mergeStatementBuilder
            .GetMergeUsingBuilder<SqlMergeUsingTableReference, SqlMergeUsingTableReference.Builder>(SqlMergeUsingTableReference.Factory)
            .GetTableReferenceBuilder<SqlDerivedTableFactor, SqlDerivedTableFactor.Builder>(SqlDerivedTableFactor.Factory);
        // Precondition: the UPDATE must carry a WHERE-or-ALL option, because its condition is read
        // on the next lines to become the ON condition.
        var updateWhereOrAll = updateStatement.UpdateOptions.OfType<TdUpdateWhereOrAllOption>().FirstOrDefault();
        // The first update target must be a SqlUpdateTargetName. Its name becomes the MERGE
        // target.
        var existingUpdateTargetName = (SqlUpdateTargetName)updateStatement.TargetTable.First;
        // For example, WHERE id = :id becomes ON merge_table.id = load_temp.id.
        var mergeOn = QualifyBinaryExpressionForUpsert(MergeTableAlias, TempTableAlias, updateWhereOrAll.WhereOrAll.Value1.Condition);
        var whenMatchedThenUpdate = BuildUpdateClauseForUpsert(updateStatement);
        // The INSERT body must be a column-names-plus-values sequence, because both its columns
        // and its values are read to build the NOT MATCHED insert.
        var insertBodyValue = (TdInsertColumnsValuesSequence)((SqlInsertIntoBody)insertStatement.Body).InsertBody.Value;
        var whenNotMatchedThenInsert = BuildInsertClauseForUpsert(insertBodyValue);
        mergeUsingBuilder.SetDerivedTableBuilder(selectSubQueryBuilder);
        mergeUsingBuilder.Options = TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[]
        {
            Sql.AsCorrelationName(correlationName: Sql.SimpleName(TempTableAlias))
        });
        mergeStatementBuilder.Target = Sql.MergeTargetName(existingUpdateTargetName.NameTarget);
        mergeStatementBuilder.SearchCondition = mergeOn;
        mergeStatementBuilder.Into = true;
        mergeStatementBuilder.AsCorrelationName = Sql.AsCorrelationName(correlationName: Sql.SimpleName(MergeTableAlias));
        // The MATCHED update clause is listed before the NOT MATCHED insert clause.
        mergeStatementBuilder.MergeOperation = Sequence.Create(new List<ISqlMergeMatchOperation> { whenMatchedThenUpdate, whenNotMatchedThenInsert });
        return statBuilder;
    }

    /// <summary>
    /// Builds the INSERT clause for a MERGE statement for UPSERT operations.
    /// </summary>
    private static SqlMergeWhenMatchedClause BuildInsertClauseForUpsert(TdInsertColumnsValuesSequence insertBodyValue)
    {
        // Every inserted value is qualified with load_temp. For example, :name becomes
        // load_temp.name, while literals and other expressions pass through unchanged.
        var insertValuesSequence = insertBodyValue.ValuesSequence.Expressions.Select((expr) => QualifyExpressionWithSourceTable(TempTableAlias, expr)).Where((expr) => expr is not null).Cast<SqlExpr>().ToList();
        // The NOT keyword turns this into the WHEN NOT MATCHED clause. The inserted columns are
        // the INSERT's own column names, in their original order.
        return Sql.MergeWhenMatchedClause(
            Sql.MergeInsertSpecification(
            Sql.MergeInsertValuesBody(true, insertValuesSequence),
              columns: Sql.InsertColumnList(insertBodyValue.ColumnNamesSequence.ColumnNames)
            ),
            Sql.NotKeyword()
          );
    }

    /// <summary>
    /// Builds the UPDATE clause for a MERGE statement for UPSERT operations.
    /// </summary>
    private static SqlMergeWhenMatchedClause BuildUpdateClauseForUpsert(SqlUpdateStatement updateStatement)
    {
        // Only expression-style SET elements with a non-null expression are kept, and other
        // element kinds are dropped. Each kept element is qualified as a comparison, so col = :col
        // becomes merge_table.col = load_temp.col.
        var updateSetList = updateStatement.SetClause.SetClauseList
            .OfType<SqlUpdateSetExprElement>()
            .Where((element) => element.Expr is not null)
            .Select((element) => QualifyBinaryExpressionForUpsert(MergeTableAlias, TempTableAlias, element.Expr!))
            .Where((expr) => expr is not null)
            .Cast<SqlExpr>()
            .ToList();
        return Sql.MergeWhenMatchedClause(
            Sql.MergeUpdateSpecification(
                updateSetList
            )
        );
    }

    /// <summary>
    /// Applies a left table name and a right table name to binary expression for UPSERT MERGE statements.
    /// </summary>
    private static SqlExpr QualifyBinaryExpressionForUpsert(string leftTableName, string rightTableName, SqlExpr expr)
    {
        // Recurses through AND and OR, and qualifies both sides of = and <> with the left and
        // right aliases. Any other expression is returned untouched, so its operands stay
        // unqualified.
        switch (expr)
        {
            case SqlAnd and:
                return Sql.And(
                    QualifyBinaryExpressionForUpsert(leftTableName, rightTableName, and.Left),
                    QualifyBinaryExpressionForUpsert(leftTableName, rightTableName, and.Right));
            case SqlOr or:
                return Sql.Or(
                    QualifyBinaryExpressionForUpsert(leftTableName, rightTableName, or.Left),
                    QualifyBinaryExpressionForUpsert(leftTableName, rightTableName, or.Right));
            case SqlNotEq notEq:
                return Sql.NotEq(
                    QualifyExpressionWithSourceTable(leftTableName, notEq.Left),
                    QualifyExpressionWithSourceTable(rightTableName, notEq.Right));
            case SqlEql eql:
                return Sql.Eql(
                    QualifyExpressionWithSourceTable(leftTableName, eql.Left),
                    QualifyExpressionWithSourceTable(rightTableName, eql.Right));
            default:
                return expr;
        }
    }

    /// <summary>
    /// Qualify a <paramref name="expr"/> in USING table.
    /// </summary>
    private static SqlExpr QualifyExpressionWithSourceTable(string tableName, SqlExpr? expr)
    {
        // A host parameter keeps only its identifier under the table name, so :x becomes t.x, and
        // a plain name n becomes t.n. Anything else is returned as is, including null.
        return expr switch
        {
            SqlHostParameterName { Identifier: SqlSingleNameExpr hostParam} =>
                Sql.QualifiedNameExpr(Sql.SingleNameExpr(Sql.Ident(tableName)), hostParam),
            SqlSingleNameExpr value => Sql.QualifiedNameExpr(Sql.SingleNameExpr(Sql.Ident(tableName)), value),
            _ => expr!
        };
    }
}
