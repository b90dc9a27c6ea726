using Zenletia.Common.AST;
using Zenletia.JavaScript.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.T12Data.Sql.Ast.TdSplitToTable;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(IAddInformationToSelectColumnsHelper))]
    public class AddInformationToSelectColumnsHelper : IAddInformationToSelectColumnsHelper
    {
        private readonly IEwiProcessor ewiProcessor;
        internal readonly ISelectBodyEmitterHelper SelectBodyEmitterHelper;

        /// <summary>
        /// Instantiates the helper.
        /// </summary>
        /// <param name="ewiProcessor">Processor that will generate the custom EWI.</param>
        /// <param name="selectBodyEmitterHelper">Helper to compose a SELECT QUERY.</param>
        [ImportingConstructor]
        public AddInformationToSelectColumnsHelper(IEwiProcessor ewiProcessor, 
            [Import(AllowDefault = true)] ISelectBodyEmitterHelper selectBodyEmitterHelper)
        {
            this.ewiProcessor = ewiProcessor;
            this.SelectBodyEmitterHelper = selectBodyEmitterHelper;
        }

        /// <summary>
        /// This method will add information to the select Columns such as:
        ///
        /// - Aliases
        /// - Complete Table names when not aliased& missing.
        /// </summary>
        /// <param name="node">The Created SQL select body tree.</param>
        /// <param name="ctx">The replacer context</param>
        /// <returns>A SQL select body adjusted.</returns>
        public SqlSelectBody AddInformationToSelectColumns(SqlSelectBody node, T12ToSnowReplacerContext ctx)
        {
            Sequence<SqlExpr, SqlComma> selectBodyColumns = node.Columns;

            // An empty column list is returned unchanged, with no re-emission.
            if (selectBodyColumns.Count > 0)
            {
                TdStrtokSplitToTableInformationModel strtokInformation = ctx.GetQueryContext().StrtokSplitToTableInformation;

                // Column rewriting applies only when a STRTOK split function was collected, it
                // returns exactly three aliased columns, and an asterisk or its first column was
                // found in the select list.
                if (strtokInformation is { HasStrtokFunction: true } && strtokInformation.ReturnColumns?.Aliases?.Count == 3 && strtokInformation.AsteriskOrFirstColumnFound)
                {
                    selectBodyColumns = ctx.GetQueryContext().StrtokSplitToTableInformation.GetColumnsFromStrtokExpressions(selectBodyColumns, ctx, ewiProcessor);
                }

                // Whenever at least one column exists the body is always re-emitted, even if the
                // STRTOK columns were not rewritten.
                node = SelectBodyEmitterHelper.EmitSqlSelectBody(node, ctx, selectBodyColumns);
            }
            
            return node;
        }

        /// <summary>
        /// Collects strtok information from STRTOK_SPLIT_TO_TABLE expression.
        /// </summary>
        /// <param name="node">The sql tree representation.</param>
        /// <param name="ctx">The transformer context.</param>
        public void CollectStrtokFunctionInformation(SqlSelectBody node, T12ToSnowReplacerContext ctx)
        {
            // Only the first split-to-table function in the FROM clause is collected; any later
            // ones are ignored.
            TdTableFunction strtokFunction = node.FromClause?.Tables?.FirstOrDefault(x => x is TdTableFunction { Function: TdSplitToTable } ) as TdTableFunction;
            if (strtokFunction != null)
            {
                // Initial information must be collected before select columns are marked, because
                // marking reads the collected return columns.
                ctx.GetQueryContext().StrtokSplitToTableInformation
                    .CollectInitialInformation(((TdSplitToTable)strtokFunction.Function).ReturnsElements, strtokFunction);

                ctx.GetQueryContext().StrtokSplitToTableInformation.MarkSelectColumnsReferencingStrtokFunctionColumns(node, ctx);
            }
        }
    }
}
