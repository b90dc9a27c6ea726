/*
 * Turns matched layout statements into Python assignments that hold, as text, a temporary table
 * name, a column-definition list and a select-column list for each layout. ObtainLayoutPattern
 * runs the layout matcher over the script statements and hands each match to
 * CreatePythonCodeForLayout. That method appends three statements to the match's PythonStatements
 * list in a fixed order (table name, columns, conditions) and then records the match in the
 * context's pattern transformation state. Column text goes through the T12-to-Snow orchestrator
 * and the conditions through the embedded SQL transformer, both built from the context's replacer
 * context. One shared instance is exposed through Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Snow.T12ToPython
{
    public sealed class LayoutStatementTransformer
    {
        private static readonly LayoutStatementTransformer InstanceValue = new LayoutStatementTransformer();
        private static readonly Miberia.Python.AST.PyEmit Py = Miberia.Python.AST.PyEmit.Instance;
        private LayoutStatementTransformer()
        {
        }

        public static LayoutStatementTransformer Instance
        {
            get
            {
                return InstanceValue;
            }
        }

        /// <summary>
        /// Normalize the pattern for all the layout statements
        /// </summary>
        /// <param name="stats">Sequence of the found statements.</param>
        public void ObtainLayoutPattern(Sequence<IScriptStat> stats, T12ToPythonContext ctx)
        {
            // A null result means no layout was matched, so nothing is generated and nothing is
            // recorded in the context.
            IList<LayoutStatementInformation> layoutMatch = LayoutStatement.Instance.MatchLayoutPattern(stats.OfType<ITdsScriptStatement>().ToFragment());
            if (layoutMatch is not null)
            {
                foreach (LayoutStatementInformation layoutStatement in layoutMatch)
                {
                    CreatePythonCodeForLayout(layoutStatement, ctx);
                }
            }
        }

        /// <summary>
        /// Creates the python code that represents the functionality of the layout statement.
        /// </summary>
        /// <param name="layoutStatement">Represents the found statements in the body.</param>
        /// <param name="ctx">Represents the transform context.</param>
        private void CreatePythonCodeForLayout(LayoutStatementInformation layoutStatement, T12ToPythonContext ctx)
        {
            // A layout node that isn't a TdsLayout yields an empty name, which gives generated
            // names such as "_TableName".
            string layoutName = (layoutStatement.Layout as TdsLayout)?.Layoutname.Text ?? string.Empty;
            layoutName = Utilities.RenameIfNameIsDynamic(layoutName);
            PyAssignment2 statement = DeclareTempTable(layoutName);
            // pythonStatements refers to the same list as layoutStatement.PythonStatements, so the
            // statements added by DeclareLayoutValues land after the table-name assignment in that
            // list.
            List<PyStat> pythonStatements = layoutStatement.PythonStatements;
            layoutStatement.PythonStatements.Add( statement);
            DeclareLayoutValues(ref pythonStatements, layoutName, layoutStatement.Fields, ctx);
            ctx.PatternTransformationState.LayoutStatements.Add(layoutStatement);
        }

        /// <summary>
        /// Declares the assignation of the table for the layout information.
        /// </summary>
        /// <param name="layoutName">Name of the layout.</param>
        /// <returns>The assignation of the table statement.</returns>
        private PyAssignment2 DeclareTempTable(string layoutName)
        {
            // For a layout named EMP this builds the assignment EMP_TableName = "EMP_TEMP_TABLE".
            return  Py.Assignment2(Py.SingleAccess(Py.Name(layoutName + "_TableName")), Py.SimpleLiteralExpr(layoutName + "_TEMP_TABLE"));
        }

        /// <summary>
        /// Declars the layout values.
        /// </summary>
        /// <param name="pythonStatements">List of python statements.</param>
        private void DeclareLayoutValues(ref List<PyStat> pythonStatements, string layoutName, IEnumerable<LayoutFieldElement> fields, T12ToPythonContext ctx)
        {
            StringBuilder columns = new StringBuilder();
            List<SqlColumnDefinition> columnDefinitions = new List<SqlColumnDefinition>();
            columns.AppendLine();
            // The leading line break is measured here so that the first field is written without a
            // comma and each later field is preceded by "," and a line break.
            int textLength = columns.Length;
            foreach (LayoutFieldElement field in fields)
            {
                string name = field.Name.Text;

                if (columns.Length != textLength)
                {
                    columns.AppendLine(",");
                }

                // A field with a null condition becomes a CASE expression that yields NULL when
                // the condition holds; for example, field B with condition C gives "CASE WHEN C
                // THEN NULL ELSE B END AS B", while a field with no condition gives "B AS B".
                columns.Append(field.NullCondition is null ?
                         name + " AS " + name
                         : $"CASE WHEN {NodePrinter.PrettyPrint(field.NullCondition)} THEN NULL ELSE {name} END AS {name}");

                //Add column definition information
                columnDefinitions.Add(SqlEmit.Instance.ColumnDefinition(CommonUtils.EmitSqlName(name), field.Type.DataType));

            }

            PyStat columnStat = GetLayoutColumns(columnDefinitions, layoutName, ctx);
            PyStat conditions = GetLayoutConditions(columns.ToString(), layoutName, ctx);
            pythonStatements.Add(columnStat);
            pythonStatements.Add(conditions);
        }

        
        /// <summary>
        /// Returns null when the text is empty, when the embedded transform fails, or when the
        /// result isn't a SqlCompilationUnit.
        /// </summary>
        private SqlCompilationUnit TransformSql(string tempSelect, T12ToPythonContext ctx)
        {
            TdEmbeddedTransformer<T12ToSnowReplacerContext> transformer = new TdEmbeddedTransformer<T12ToSnowReplacerContext>(ctx.T12ToSnowReplacerContext, null);
            if (!string.IsNullOrEmpty(tempSelect) && transformer.TryTransformEmbeddedSql(tempSelect, out string exceptionCode, out Zenletia.Common.AST.IAst transformedAst))
            {
                return transformedAst as SqlCompilationUnit;
            }
            return null;
        }
        private PyStat GetLayoutColumns(List<SqlColumnDefinition> columnDefinitions, string layoutName, T12ToPythonContext ctx)
        {
            List<string> columns = new List<string>();
            List<string> reportedEwis = new List<string>();
            var orchestrator = new T12ToSnowOrchestrator(ctx.T12ToSnowReplacerContext);

            foreach (var column in columnDefinitions)
            {
                var columNode = (IAst)column;
                // Columns for which the orchestrator returns false are left out of the generated
                // column text.
                if (orchestrator.ExecuteAndReportEwis(ref columNode, ctx))
                {
                    var currentColumn = columNode as SqlColumnDefinition;
                    string pretty = NodePrinter.PrettyPrint(currentColumn, ctx.ItemInstance);
                    // A printout that contains comment markers carries reported messages. It is
                    // kept whole so it can be emitted as a comment above the assignment, and the
                    // comments are then cut from the column itself.
                    if (pretty.Contains("/*") || pretty.Contains("--"))
                    {
                        reportedEwis.Add(pretty);
                    }

                    //Must remove the ewis
                    CommentUtils.CutNodeComments(ref currentColumn, EmbeddedCommentsBehavior.All);
                    columns.Add(NodePrinter.PrettyPrint(currentColumn));
                }
            }

            string textPretty = string.Join(", " + System.Environment.NewLine, columns.Select(obj => obj));
            string temporalNode = string.Join(", " + System.Environment.NewLine, reportedEwis.Select(obj => obj));
            // The joined text is wrapped in triple quotes and emitted as a name, so it appears in
            // the Python output as a multi-line string literal.
            var textPyNode = Py.SingleAccess(Py.Name("\"\"\"" + textPretty + "\"\"\""));
            return NodeCommentsUtils.AddCommentInPosition(Py.Assignment2(Py.SingleAccess(Py.Name($"{layoutName}_Columns")), textPyNode), CommentPos.Above, temporalNode, SqlEmit.Instance, ctx.ItemInstance);
        }
        private PyStat GetLayoutConditions(string layoutConditions, string layoutName, T12ToPythonContext ctx)
        {
            // The conditions are wrapped in a SELECT over a placeholder table so the embedded SQL
            // transformer can parse them. Only the transformed select columns are kept, joined
            // with ", ".
            string selectStatement = "SELECT " + layoutConditions + " FROM LAYOUY_CONVERSION_FAKE_TABLE";
            var transformedCompilation = TransformSql(selectStatement, ctx);
            string text = string.Join(", ", (transformedCompilation.Statements.First as SqlSelect).SelectBody.Columns.Select(obj => NodePrinter.PrettyPrint(obj)));
            var expressionStatement = Py.SingleAccess(Py.Name("\"\"\"" + text + "\"\"\""));
            return Py.Assignment2(Py.SingleAccess(Py.Name($"{layoutName}_Conditions")), expressionStatement);
        }
    }
}
