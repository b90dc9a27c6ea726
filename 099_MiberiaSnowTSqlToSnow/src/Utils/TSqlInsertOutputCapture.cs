/*
 * Turns a T-SQL INSERT whose OUTPUT ... INTO clause cannot be converted directly into five
 * statements, in this order: create the INSERT_OUT staging table, run the original insert into it,
 * copy the staged rows to the real insert target, copy the OUTPUT items to the OUTPUT target, and
 * drop INSERT_OUT. IsRewritable and BuildStatements share one eligibility check, ReadProfile, run
 * on the unconverted statement. BuildStatements then takes the column list and values from the
 * converted statement. The resulting profile carries the OUTPUT target, its items and the insert
 * column list to the emission step.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Rewrites an INSERT that carries an <c>OUTPUT</c> clause into a sequence:
    /// a staging table, the insert redirected into it, the statements that copy
    /// the staged rows into the insert target and into the OUTPUT target, and the staging table's drop.
    /// </summary>
    [Export(typeof(ITSqlInsertOutputCapture))]
    public class TSqlInsertOutputCapture : ITSqlInsertOutputCapture
    {
        /// <summary>
        /// Compares names through TSql symbol keys; it matches OUTPUT inserted columns against the
        /// insert column list and checks the OUTPUT target against the insert target.
        /// </summary>
        private static readonly IdentifierNameComparer NameComparer = new(TSqlSymbolKeyFactory.Instance);

        /// <summary>
        /// Each emitted statement reaches this name through StagingName, so the create, the insert,
        /// both reads and the drop all refer to one table.
        /// </summary>
        private const string StagingTable = "INSERT_OUT";

        private readonly ITSqlTableNameConverter tableNameConverter;
        private readonly TSqlToSnowNameTransformer nameTransformer;
        private readonly SqlEmit sql = SqlEmit.Instance;

        [ImportingConstructor]
        public TSqlInsertOutputCapture(
            ITSqlTableNameConverter tableNameConverter,
            TSqlToSnowNameTransformer nameTransformer)
        {
            this.tableNameConverter = tableNameConverter;
            this.nameTransformer = nameTransformer;
        }

        /// <summary>
        /// Only the eligibility check is run here; nothing is built.
        /// </summary>
        public bool IsRewritable(SqlInsertStatement node, TSqlToSnowContext ctx)
            => ReadProfile(node, ctx) is not null;

        /// <summary>
        /// Eligibility is read from the pristine statement, but the emitted column list and values
        /// come from the converted one. Null is returned if either fails its shape checks.
        /// </summary>
        public ISqlTopLevelStatement[]? BuildStatements(SqlInsertStatement pristine, SqlInsertStatement converted, TSqlToSnowContext ctx)
        {
            // The converted body is either wrapped in a TSqlInsertBodyStatement or is the
            // into-body itself; any other shape gives null below.
            var body = converted.Body switch
            {
                TSqlInsertBodyStatement tsqlBody => tsqlBody.IntoBody as TSqlInsertIntoBodyStatement,
                TSqlInsertIntoBodyStatement intoBody => intoBody,
                _ => null
            };

            var profile = ReadProfile(pristine, ctx);
            if (profile is null
                || body is null
                || body.InsertionTarget is not SqlInsertionTargetName { InsertionTarget: { } targetName }
                || !body.InsertBody.HasValue
                || !body.ColumnList.HasValue)
                return null;

            // The insert column names are converted once, and the staging select and the
            // write-back both reuse them.
            var insertColumns = profile.InsertColumns
                .Select(column => nameTransformer.Transform(column))
                .ToList();

            // 1) CREATE TEMPORARY TABLE INSERT_OUT AS SELECT <inserted columns> FROM target WHERE 1 = 0
            //    the WHERE 1 = 0 keeps INSERT_OUT empty while it inherits the inserted columns' types.
            var selectSource = sql.Select(
                sql.SelectBody(
                    startOptions: null,
                    columns: [.. insertColumns.Select(column => column.ToNameExpr())],
                    selectBodyClauses:
                    [
                        sql.FromClause(
                            true,
                            tables: [sql.TableOrQueryFactor(targetName, options: null)]),
                        sql.WhereClause(
                            sql.Eql(sql.LiteralExpr(1), sql.LiteralExpr(0)))
                    ]));
            var staging = TSqlOutputCaptureStatementBuilder.CreateTemporaryTableAs(StagingName(), selectSource);

            // 2) the insert itself, redirected into INSERT_OUT with its column list and values preserved
            var stripped = sql.InsertStatement(
                insertStart: sql.InsertStartKeyword(),
                body: TSqlEmit.Instance.InsertIntoBodyStatement(
                    insertionTarget: sql.InsertionTargetName(StagingName()),
                    into: true,
                    withTableHint: null,
                    columnList: body.ColumnList.Value,
                    outputClause: null,
                    defaultValues: null,
                    insertBody: body.InsertBody.Value));

            // 3) INSERT INTO <target> ( <inserted columns> ) SELECT <inserted columns> FROM INSERT_OUT
            var writeBack = Insert(
                targetName,
                [.. insertColumns.Select(column => column.ToNameExpr())],
                [.. insertColumns.Select(column => column.ToNameExpr())]);

            // Each inserted-column item becomes a column of INSERT_OUT, and a literal passes
            // through unchanged. For example, OUTPUT inserted.Id, 'x' INTO Log(a, b) yields INSERT
            // INTO Log(a, b) SELECT INSERT_OUT.Id, 'x' FROM INSERT_OUT.
            var copyValues = new List<SqlExpr>();
            foreach (var item in profile.Items)
            {
                if (item.Kind == TSqlOutputItemKind.InsertedColumn && item.Value is TSqlSingleNameExpr inserted)
                {
                    var column = nameTransformer.Transform(sql.SimpleName(inserted.Name));
                    copyValues.Add(sql.DotName(StagingName(), column).ToNameExpr());
                }
                else
                    copyValues.Add(item.Value);
            }

            // The OUTPUT target is converted as an existing table, not as one being created.
            var writtenTable = tableNameConverter.Convert(profile.Target.Table, ctx, isCreateTarget: false);
            var writeBackFromStaging = Insert(
                writtenTable,
                [.. profile.Target.Columns.Select(column => nameTransformer.Transform(column).ToNameExpr())],
                copyValues);

            // 4) DROP TABLE IF EXISTS INSERT_OUT
            var drop = TSqlOutputCaptureStatementBuilder.DropIfExists(StagingName());

            // This order is required: INSERT_OUT must exist before the insert fills it, and both
            // copies must read it before it is dropped.
            return [staging, stripped, writeBack, writeBackFromStaging, drop];
        }

        /// <summary>
        /// Reads the OUTPUT profile, or null when the insert does not admit the capture.
        /// </summary>
        private static InsertCaptureProfile? ReadProfile(SqlInsertStatement? node, TSqlToSnowContext ctx)
        {
            // Rejected here are a missing node, a TOP, an unnested into-body, a unit not marked as
            // admitting capture, the DML-factor form handled elsewhere, an unnamed target, DEFAULT
            // VALUES, and a missing column list or insert body.
            if (node is null
                || node.Body is not TSqlInsertBodyStatement
                {
                    Top.HasValue: false,
                    IntoBody: TSqlInsertIntoBodyStatement body
                } insertBody
                || !TSqlDecorations.GetDmlOutputUnitAdmitsCapture(node, ctx.ItemInstance)
                || TSqlInsertIntoWithDmlFactorUtilities.IsApplicable(node)
                || body.InsertionTarget is not SqlInsertionTargetName { InsertionTarget: { } targetName }
                || body.DefaultValues.HasValue
                || !body.ColumnList.HasValue
                || !body.InsertBody.HasValue)
                return null;

            // A subquery or values constructor qualifies only when it has no column list of its
            // own; a TSqlInsertIntoValues body always qualifies, and any other body is rejected.
            var valuesAdmitted = body.InsertBody.Value switch
            {
                SqlInsertValuesSubQuery subQuery => !subQuery.ColumnList.HasValue,
                SqlInsertValuesConstructor constructor => !constructor.ColumnList.HasValue,
                TSqlInsertIntoValues => true,
                _ => false
            };
            if (!valuesAdmitted)
                return null;

            // the OUTPUT must sit on exactly one of the statement body and the insert body
            if (insertBody.OutputClause.HasValue == body.OutputClause.HasValue)
                return null;
            var outputClause = TSqlOutputClauseReader.GetOutputClause(node);
            // Capture is used only when the OUTPUT clause cannot be converted directly, so a
            // convertible clause returns null.
            if (outputClause is null || TSqlDecorations.IsOutputClauseConvertible(outputClause, ctx.ItemInstance))
                return null;
            // Only an OUTPUT that writes INTO a target qualifies; an OUTPUT that returns rows to
            // the caller gives null.
            if (TSqlOutputClauseReader.ReadIntoTarget(outputClause) is not { } target)
                return null;

            var insertColumns = new List<SqlSimpleName>();
            // Every insert column must reduce to a plain identifier; a single column that does not
            // rejects the whole statement.
            foreach (SqlExpr col in body.ColumnList.Value.Expr)
            {
                if (TSqlOutputClauseReader.IdentOf(col) is not { } planeIdent)
                    return null;
                insertColumns.Add(SqlEmit.Instance.SimpleName(planeIdent));
            }

            var items = outputClause.ColumnList
                .Select(TSqlOutputClauseReader.ReadItem)
                .OfType<TSqlOutputItem>()
                .ToList();
            // OfType drops items that ReadItem could not read, so a count mismatch means at least
            // one OUTPUT item was unreadable.
            if (insertColumns.Count == 0
                || items.Count == 0
                || items.Count != outputClause.ColumnList.Count)
                return null;

            foreach (var item in items)
            {
                // An item is accepted only if it is an inserted column named in the insert column
                // list, or a literal. Anything else, such as an expression, is rejected, because
                // INSERT_OUT holds only the inserted columns.
                var fedByInsert = item switch
                {
                    { Kind: TSqlOutputItemKind.InsertedColumn, Value: TSqlSingleNameExpr inserted } =>
                        insertColumns.Any(listed => NameComparer.Equals(listed.GetName(NameFormat.Undecorated), inserted.GetName(NameFormat.Undecorated))),
                    { Kind: TSqlOutputItemKind.Literal } => true,
                    _ => false
                };
                if (!fedByInsert)
                    return null;
            }

            // An OUTPUT target with the same name as the insert target is rejected.
            if (NameComparer.Equals(target.Table.GetName(NameFormat.Undecorated), targetName.GetName(NameFormat.Undecorated)))
                return null;

            // When the OUTPUT target has no column list, the table must take all the items by
            // position, one value per column.
            if (target.Columns.Count == 0 && !TSqlOutputClauseReader.TakesEveryValueByPosition(target.Table, items.Count, ctx))
                return null;

            return new InsertCaptureProfile(target, items, insertColumns);
        }

        /// <summary>
        /// the captured change set, carried from the eligibility decision to the emission
        /// </summary>
        private sealed record InsertCaptureProfile(TSqlOutputIntoTarget Target, List<TSqlOutputItem> Items, List<SqlSimpleName> InsertColumns);

        /// <summary>
        /// Builds INSERT INTO table (columnNames) SELECT values FROM INSERT_OUT; both the
        /// write-back and the OUTPUT copy are built with it.
        /// </summary>
        private SqlInsertStatement Insert(SqlName table, List<SqlExpr> columnNames, List<SqlExpr> values)
            => TSqlOutputCaptureStatementBuilder.InsertSelect(
                table,
                columnNames,
                sql.Select(
                    sql.SelectBody(
                        startOptions: null,
                        columns: values,
                        selectBodyClauses:
                        [
                            sql.FromClause(
                                true,
                                tables: [sql.TableOrQueryFactor(StagingName(), options: null)])
                        ])));

        /// <summary>
        /// Wraps the staging constant as a simple name for each place it is used.
        /// </summary>
        private SqlSimpleName StagingName() => sql.SimpleName(sql.Ident(StagingTable));
    }
}
