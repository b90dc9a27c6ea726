/*
 * Counts and mines T-SQL constructs during pre-conversion assessment. Every class here is exported
 * as an IExtensibleAstDelegate under the same contract name. Plain collectors add metric counts
 * for top-level GRANT statements, temporary tables, and CREATE FUNCTION kinds. The DDL and DML
 * visitors push a statement category onto the context when they enter a node and pop it when they
 * leave. The testbed collectors record variable write sites and positional INSERT column/value
 * assignments in the shared mining store, but only while the context reports a mineable object
 * scope.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Miberia.Transact.Script.Ast;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Counts GRANT statements as out-of-scope code units, reporting their count and their lines of
    /// code under the two keys returned below.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlGrantStatementCollector : TSqlOutOfScopeCodeUnitCollector<SqlGrantStatement>
    {
        /// <summary>
        /// Only a GRANT that is a top-level code unit of the current item qualifies, so a nested
        /// GRANT adds nothing to either metric.
        /// </summary>
        protected override bool IsApplicable(SqlGrantStatement node, TSqlPreConversionAssessmentContext ctx)
        {
            return Decorations.IsTopLevelCodeUnit(node, ctx.ItemInstance);
        }


        /// <summary>
        /// These keys are fixed literals, so anything reading these metrics must use exactly this
        /// spelling.
        /// </summary>
        protected override string GetNumberOfCodeUnitsKey(SqlGrantStatement node, TSqlPreConversionAssessmentContext context)
        {
            return "GrantStatements";
        }

        protected override string GetLinesOfCodeKey(SqlGrantStatement node, TSqlPreConversionAssessmentContext context)
        {
            return "GrantStatementLinesOfCode";
        }
    }

    /// <summary>
    /// Counts temporary-scope nodes flagged as global outside procedures, using the same key as the
    /// CREATE TABLE name check below.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlGlobalTemporaryTableCollector : TSqlBaseAssessmentCollector<SqlTemporaryScope>
    {
        protected override string Key => "GlobalTemporaryTables";

        protected override bool IsApplicable(SqlTemporaryScope node, TSqlPreConversionAssessmentContext ctx)
        {
            return !ctx.IsProcedure && node.IsGlobalTemporary();
        }
    }

    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlGlobalTemporaryTableNameCollector : TSqlBaseAssessmentCollector<SqlCreateTable>
    {
        protected override string Key => "GlobalTemporaryTables";

        protected override bool IsApplicable(SqlCreateTable node, TSqlPreConversionAssessmentContext ctx)
        {
            string name = node.TableName.GetName();
            // A leading "##" marks a global temporary table: "##Stage" matches and "#Stage" does
            // not; inside a procedure nothing is counted.
            return !ctx.IsProcedure && name.StartsWith("##");
        }
    }

    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlLocalTemporaryTableCollector : TSqlBaseAssessmentCollector<SqlTemporaryScope>
    {
        /// <summary>
        /// Low priority, unlike the High priority set on the function and DDL visitors in this
        /// file.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        protected override string Key => "TemporaryTables";

        protected override bool IsApplicable(SqlTemporaryScope node, TSqlPreConversionAssessmentContext ctx)
        {

            return !ctx.IsProcedure && !node.IsGlobalTemporary();
        }

    }

    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlLocalTemporaryTableNameCollector : TSqlBaseAssessmentCollector<SqlCreateTable>
    {
        protected override string Key => "TemporaryTables";

        protected override bool IsApplicable(SqlCreateTable node, TSqlPreConversionAssessmentContext ctx)
        {
            var name = node.TableName.GetName();
            // The pattern needs one "#" followed by a non-"#" character: "#T" matches, "##T" fails
            // at the second character, and a bare "#" fails because no second character exists.
            var localTemporaryTable = new Regex("^#[^#]");
            return !ctx.IsProcedure && localTemporaryTable.IsMatch(name);
        }

    }

    /// <summary>
    /// Sorts each CREATE FUNCTION into exactly one shape bucket; scalar functions also add to the
    /// FunctionScalarCount total.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlCreateFunctionPreConversionAssessment : SqlBaseCreateFunctionVisitor<SqlCreateFunction, TSqlPreConversionAssessmentContext>
    {
        /// <summary>
        /// May be null, because the import allows a default when no export exists.
        /// </summary>
        private readonly IFunctionPatternRecognition AssessmentFunctionCollector;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        [ImportingConstructor]
        public TSqlCreateFunctionPreConversionAssessment(
            [Import("FunctionCollectorContract", typeof(IFunctionPatternRecognition), AllowDefault = true)] IFunctionPatternRecognition assessmentFunctionCollector)
            : base()
        {
            AssessmentFunctionCollector = assessmentFunctionCollector;
        }

        protected override void VisitLogic(SqlCreateFunction node, TSqlPreConversionAssessmentContext ctx)
        {
            string codeMetticKey = string.Empty;

            // A table return type with an element list counts as multi-statement table-valued, and
            // one without counts as inline. The early return keeps table-valued functions out of
            // the scalar counts.
            if (node.ReturnsClause.Value.ReturnsType is TSqlReturnsTableType tSqlReturnsTable)
            {
                codeMetticKey = tSqlReturnsTable.TableElementList.HasValue ?
                                    "FunctionMultiStatementTableValuedCount" :
                                    "FunctionInlineTableValuedCount";

                SourceCalculator.Add(codeMetticKey, 1, false);
                return;

            }

            // The direct cast assumes a scalar function's body is a TSqlRoutineBody; any other
            // body type throws InvalidCastException.
            TSqlRoutineBody body = (TSqlRoutineBody)node.Body;
            // For example, a body holding only RETURN @a + 1 adds one to
            // FunctionSimpleScalarCount, and both lines below add one to FunctionScalarCount as
            // well.
            codeMetticKey = HasOnlyReturnStatement(body) ?
                                "FunctionSimpleScalarCount" :
                                "FunctionMultiStatementScalarCount";

            SourceCalculator.Add(codeMetticKey, 1, false);
            SourceCalculator.Add("FunctionScalarCount", 1, false);

            // Only source instances provide the origin whose locator token is passed along with
            // the function.
            if (ctx.ItemInstance is TSqlsSourceInstance sourceInstance)
            {
                // The collector import allows a default, so it is skipped when no
                // FunctionCollectorContract export exists.
                AssessmentFunctionCollector?.AddAssessmentInformation(node,
                                                                     sourceInstance.Origin.GetLocatorToken(),
                                                                     string.Empty,
                                                                     "ScalarFunctionLoc");
            }
        }

        /// <summary>
        /// True only for a body with exactly one statement that is a TSqlStat wrapping a RETURN. An
        /// empty body returns false, and so does DECLARE followed by RETURN, because that is two
        /// statements.
        /// </summary>
        private bool HasOnlyReturnStatement(TSqlRoutineBody body)
        {
            var statements = TSqlRoutineBodyHelper.GetStatements(body);
            if (statements.Count == 1)
            {
                return statements[0] is TSqlStat statement && statement.Stat is SqlReturnStatement;
            }

            return false;
        }
    }

    /// <summary>
    /// Adds no logic; exporting it binds the base view visitor to the T-SQL assessment context.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlCreateViewAssessmentVisitor : SqlBaseCreateViewVisitor<TSqlPreConversionAssessmentContext>
    {
    }

    /// <summary>
    /// While a DDL node outside a procedure is open, DDL sits on the context's category stack; Push
    /// and Pop must stay paired so that later nodes see the correct category.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlDdlPreConversionAssessment : BaseAssessmentVisitor<SqlDataDefinitionLanguage, TSqlPreConversionAssessmentContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlDataDefinitionLanguage node, TSqlPreConversionAssessmentContext ctx)
        {
            return !ctx.IsProcedure;
        }

        protected override void EnterNodeLogic(SqlDataDefinitionLanguage node, TSqlPreConversionAssessmentContext ctx)
        {
            ctx.Push(NestedStatementCategories.DDL);
        }

        protected override void ExitNodeLogic(SqlDataDefinitionLanguage node, TSqlPreConversionAssessmentContext ctx)
        {
            ctx.Pop(NestedStatementCategories.DDL);
        }
    }

    /// <summary>
    /// Marks DML around the node's children. It has no IsApplicable override, so unlike the DDL
    /// visitor it also applies inside procedures.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlDmlPreConversionAssessment : BaseAssessmentVisitor<ISqlDml, TSqlPreConversionAssessmentContext>
    {
        protected override void BeforeChildren(ISqlDml node, TSqlPreConversionAssessmentContext ctx)
        {
            ctx.Push(NestedStatementCategories.DML);
        }

        protected override void AfterChildren(ISqlDml node, TSqlPreConversionAssessmentContext ctx)
        {
            ctx.Pop(NestedStatementCategories.DML);
        }
    }

    // --- Testbed behavior assessment (ST-013) ---------------------------------
    // Mines the T-SQL constructs whose converted output can diverge behaviorally
    // from the source. They reuse the `Miberia.Snow.Common.PreConversionAssessment
    // .Mining` substrate (TestbedMiningCollectorBase and the value
    // classifier/copied-column tracer) through thin TSQL subclasses.

    /// <summary>
    /// Stage-4 inspection of procedure OUTPUT parameter bindings (UNF-401).
    /// A variable bound to T-SQL OUTPUT parameters by a caller's
    /// <c>EXECUTE proc @v OUTPUT</c> is recorded as a write site of that variable.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlExecuteOutputVariableWriteCollector : TestbedMiningCollectorBase<TSqlExecuteProcedureArg>
    {
        [ImportingConstructor]
        public TSqlExecuteOutputVariableWriteCollector(ITestbedMiningStore store,
                                                       IMigrationDataService migrationDataService)
            : base(store, migrationDataService)
        { }

        protected sealed override void EnterNodeLogic(TSqlExecuteProcedureArg node,
                                                      PreConversionAssessmentContext ctx)
        {
            // Records only OUTPUT arguments whose value is a name: EXEC p @x OUTPUT records @x,
            // while a literal argument or a non-OUTPUT @x is skipped.
            if (!ctx.IsMineableObjectScope || !node.Output.HasValue || node.Value is not ISqlName target)
                return;

            // The variable name is taken exactly as written in the source.
            RecordVariableWrite(ctx, target.GetName(NameFormat.Exact));
        }
    }

    /// <summary>
    /// Stage-4 inspection of the captured return status (UNF-401). A local that
    /// receives a procedure's return status is recorded as a write site for
    /// the behavior-divergence analysis.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlExecuteReturnStatusWriteCollector : TestbedMiningCollectorBase<TSqlExecuteBody>
    {
        [ImportingConstructor]
        public TSqlExecuteReturnStatusWriteCollector(ITestbedMiningStore store,
                                                     IMigrationDataService migrationDataService)
            : base(store, migrationDataService)
        { }

        protected sealed override void EnterNodeLogic(TSqlExecuteBody node,
                                                      PreConversionAssessmentContext ctx)
        {
            // EXEC @rc = p records @rc as written; an EXEC without a status assignment records
            // nothing.
            if (!ctx.IsMineableObjectScope || !node.ReturnStatusName.HasValue)
                return;

            RecordVariableWrite(ctx, node.ReturnStatusName.Value.GetName(NameFormat.Exact));
        }
    }

    /// <summary>
    /// Stage-4 inspection of an <c>INSERT .. SELECT</c> positional column-to-value
    /// assignment (UNF-403). The collector reads
    /// <see cref="PreConversionAssessmentContext.CurrentInsertTarget"/> to record
    /// one assignment per positional column/value pair.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertSelectAssignmentCollector : TestbedValuePredicateCollectorBase<SqlSelectBody>
    {
        [ImportingConstructor]
        public TSqlInsertSelectAssignmentCollector(ITestbedMiningStore store,
                                                   IMigrationDataService migrationDataService,
                                                   IValueExpressionClassifier classifier,
                                                   ICopiedColumnTracer copiedColumnTracer)
            : base(store, migrationDataService, classifier, copiedColumnTracer)
        { }

        protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
                return;

            // Only the SELECT that is the current insert target's source body is
            // paired with the target's column list.
            var insert = ctx.CurrentInsertTarget;
            // The SELECT must be the very source body object of the current insert target. Other
            // SELECTs, such as subqueries inside the same statement, fail the reference check and
            // are not paired with the target's columns.
            if (insert?.TargetName == null || insert.ColumnNames == null || !ReferenceEquals(node, insert.SourceBody))
                return;

            var selectColumns = node.Columns;
            // Pairing stops at the shorter list: with three target columns and two select items,
            // only the first two columns are recorded.
            var pairCount = System.Math.Min(insert.ColumnNames.Count, selectColumns.Count);
            for (int i = 0; i < pairCount; i++)
            {
                SqlExpr selectItem = selectColumns[i];
                // An aliased item contributes its inner expression, so SELECT a + 1 AS x pairs the
                // target column with a + 1.
                SqlExpr value = selectItem is ISqlColumnAlias aliased
                    ? aliased.GetExpression()
                    : selectItem;

                AddInsertAssignment(ctx, insert.TargetName, insert.ColumnNames[i], value);
            }
        }
    }

    /// <summary>
    /// Stage-4 inspection of a <c>VALUES</c> row-constructor INSERT (UNF-403),
    /// pairing each row column positionally with its row value.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertValuesAssignmentCollector : TestbedValuePredicateCollectorBase<SqlInsertIntoBody>
    {
        [ImportingConstructor]
        public TSqlInsertValuesAssignmentCollector(ITestbedMiningStore store,
                                                   IMigrationDataService migrationDataService,
                                                   IValueExpressionClassifier classifier,
                                                   ICopiedColumnTracer copiedColumnTracer)
            : base(store, migrationDataService, classifier, copiedColumnTracer)
        { }

        protected sealed override void EnterNodeLogic(SqlInsertIntoBody node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
                return;

            // Only row-constructor VALUES bodies are mined here; any other insert body returns at
            // this point.
            if (!node.InsertBody.HasValue || node.InsertBody.Value is not TSqlInsertIntoValues insertValues)
                return;
            // Only a named insertion target can be recorded.
            if (node.InsertionTarget is not SqlInsertionTargetName targetName)
                return;

            var target = targetName.GetName();
            var columns = node.GetInsertColumnList();
            // Without both a target name and a column list, no column can be matched to a
            // position, so nothing is mined.
            if (target == null || columns == null)
                return;

            // Rows that are not parenthesized are skipped. Each row is mined on its own, so VALUES
            // (1,2),(3,4) gives two records for each column.
            foreach (var row in insertValues.RowList)
                if (row is SqlParenthesizedExpr parenthesised)
                    MineRow(ctx, target, columns, parenthesised.Expr);          // one record per column/value pair
        }

        private void MineRow(PreConversionAssessmentContext ctx,
                             ISqlName target,
                             Sequence<SqlExpr, SqlComma> columns,
                             Sequence<SqlExpr, SqlComma> rowValues)
        {
            // Columns (a, b) with the row (1) give one pair, a = 1; the column without a value is
            // not recorded.
            var pairCount = System.Math.Min(columns.Count, rowValues.Count);
            for (int i = 0; i < pairCount; i++)
                AddInsertAssignment(ctx, target, columns[i], rowValues[i]);
        }
    }
}
