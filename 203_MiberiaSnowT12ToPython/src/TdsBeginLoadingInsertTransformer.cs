using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToPython
{
    /// <summary>
    /// This transformer is used to translate TpInsert and TpInsertValues used within a BEGIN LOADING statement.
    /// When a SQL statement (such as INSERT) is found and a BEGIN LOADING is active, ssc_begin_loading_columns
    /// and ssc_begin_loading_values variables are populated with the required values.
    /// 
    /// For example, a TpInsert statement:
    /// INSERT INTO tgt_schema_name.tgt_table_name ( colName1, colName2 ) VALUES ( :header_column1, trim(:value.col2) );
    /// 
    /// Will produce the following variables:
    /// ssc_begin_loading_columns = '(colName1,colName2)'
    /// ssc_begin_loading_values = "['(header_column1')', '(trim(case(value_col2)') :: VARCHAR,'))')']"
    /// </summary>
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsBeginLoadingInsertTransformer
        : TdBaseTransformAstDelegate<ISqlTopLevelStatement, T12ToPythonContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Level_3;

        /// <summary>
        /// Applies only to INSERT INTO with a column/values or values-only body, and only while a
        /// BEGIN LOADING block is active; any other insert falls to other handlers.
        /// </summary>
        protected override bool IsApplicable(ISqlTopLevelStatement delegator, T12ToPythonContext context)
        {
            if (delegator is SqlInsertStatement insertStatement          // Child of TD_INSERT
                && insertStatement.Body is SqlInsertIntoBody insertBody  // Child of TD_INSERT_INTO
                && insertBody.InsertBody is { HasValue: true } option
                && (option.Value is TdInsertColumnsValuesSequence || option.Value is TdInsertValuesSequence))    // TpInsert, TpInsertValues
            {
                return context.IsBeginLoadingActive;
            }
            return false;
        }

        /// <summary>
        /// Clears the record flag after each insert, so the next insert in the block uses the
        /// default delimiter unless a SET RECORD sets it again.
        /// </summary>
        protected override void ExitNode(ISqlTopLevelStatement node, T12ToPythonContext ctx)
        {
            ctx.HasSetRecord = false;
            base.ExitNode(node, ctx);
        }

        protected override void Transform(ISqlTopLevelStatement node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // The original insert is commented out first so the generated assignments and call
            // appear after it in the output.
            Utilities.CommentOutWithEWI(node, target, ctx, IssueName.NotSupportedStatement,
                "TRANSLATED BELOW AS PART OF THE BEGIN LOADING TRANSLATION");

            // The body comes from the Snowflake-converted tree, so column names and value
            // expressions are printed in their converted form.
            var convertedBody = GetConvertedBody(node, ctx);
            var sibr = convertedBody.InsertBody.Value as ISqlInsertColumnsAndValues;
            var columns = sibr?.GetColumnList();

            // A body without values yields an empty Python list.
            var values = sibr?.GetValues() ?? Sequence<SqlExpr, SqlComma>.Empty;
            var tableName = (convertedBody.InsertionTarget as SqlInsertionTargetName).InsertionTarget.GetName(NameFormat.Packed);
            // With no column list the columns variable becomes an empty string literal.
            var columnsString = columns is not null
                ? NodePrinter.PrettyPrint(columns)
                : string.Empty;
            var assign1 = Py.Assignment2(
                Py.SingleAccess("ssc_begin_loading_columns"),
                Py.SimpleLiteralExpr(columnsString));

            target.Add(assign1);
            
            var valuesList = GetValues(values);
            var assign2 = Py.Assignment2(
                Py.SingleAccess("ssc_begin_loading_values"),
                valuesList);

            target.Add(assign2);
            // The call reads ssc_define_columns and ssc_define_file, which only exist if a DEFINE
            // statement was emitted earlier in the script.
            var call = Utilities.CreateFunctionCall("BeginLoading",
                    "import_file_to_table",
                    Py.SimpleLiteralExpr(tableName.ToLString()),
                    Py.SingleAccess("ssc_define_columns"),
                    Py.SingleAccess("ssc_define_file"),
                    Py.SingleAccess("ssc_begin_loading_columns"),
                    Py.SingleAccess("ssc_begin_loading_values"),
                    !ctx.HasSetRecord
                        ? Py.SimpleLiteralExpr(",") //default field delimiter
                        : Py.SingleAccess("ssc_set_record"));

            target.Add(call);
        }

        /// <summary>
        /// Returns the original body when the conversion reports no change or yields another
        /// shape.
        /// </summary>
        private SqlInsertIntoBody GetConvertedBody(ISqlTopLevelStatement node, T12ToPythonContext ctx)
        {
            var t12ToSnowOrchestrator = new T12ToSnowOrchestrator(ctx.T12ToSnowReplacerContext);
            
            IAst tmpNode = node;
            var issuesModified = t12ToSnowOrchestrator.ExecuteAndReportEwis(ref tmpNode, ctx); // to update ewis

            if (issuesModified)
                if (tmpNode is SqlInsertStatement s
                    && s.Body is SqlInsertIntoBody body)
                    return body;
            return (node as SqlInsertStatement)?.Body as SqlInsertIntoBody;
        }

        /// <summary>
        /// Gets a list of Python Expressions that represent each 
        /// value from an insert with values body.
        /// </summary>
        /// <param name="tableValues">The values from a TdInsertValuesSequence.</param>
        /// <returns>The values converted into a list of PyExpr</returns>
        private PyListExpr GetValues(Sequence<SqlExpr, SqlComma> tableValues)
        {
            // Each value is printed as SQL text and emitted as a string literal, preserving the
            // order of the VALUES list.
            var exprList = new List<PyExpr>();

            foreach (var t in tableValues)
            {
                exprList.Add(Py.SimpleLiteralExpr(NodePrinter.PrettyPrint(t)));
            }

            return Py.ListExpr(Py.ExprSequence(exprList));
        }
    }
}
