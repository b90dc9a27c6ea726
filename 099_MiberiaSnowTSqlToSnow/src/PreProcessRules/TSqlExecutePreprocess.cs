using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlExecutePreprocess : BaseSearchAstDelegate<SqlExecute, TSqlPreProcessContext>
    {
        private readonly ITSqlDynamicSqlUsagesHelper TSqlDynamicSqlUsagesHelper;

        /// <summary>
        /// Create an instance of the <see cref="TSqlExecutePreprocess"/> class.
        /// </summary>
        /// <param name="tSqlDynamicSqlUsagesHelper">
        /// Detects statements that generate Dynamic SQL (EXECUTE, sp_executesql) and
        /// marks the AST node with a decoration.
        /// </param>
        [ImportingConstructor]
        public TSqlExecutePreprocess(
            [Import(AllowDefault = true)] ITSqlDynamicSqlUsagesHelper tSqlDynamicSqlUsagesHelper)
        {
            TSqlDynamicSqlUsagesHelper = tSqlDynamicSqlUsagesHelper;
        }

        protected override void Visit(SqlExecute node, TSqlPreProcessContext ctx)
        {
            // An execute through a variable that holds a literal procedure name
            // is tracked for that procedure.
            switch (node.ExecuteBody)
            {
                // A variable reassigned after its literal initializer is checked first, so it is
                // never treated as holding a fixed procedure name even if an initializer is also
                // known.
                case TSqlExecuteBody { ModuleName: { Name: TSqlAtName } procedureNameExpression } exactExecuteBody when ctx.ReassignedLiteralVariableInitializers.Contains(
                    procedureNameExpression.Name.GetName()):
                    ctx.TrackReassignedLiteralDynamicProcedureExecute(
                        procedureNameExpression.Name.GetName(),
                        node);
                    break;

                // The literal value is recorded on the node so later rules can resolve the callee
                // without the variable.
                case TSqlExecuteBody { ModuleName: { Name: TSqlAtName } procedureNameExpression } exactExecuteBody when ctx.LiteralVariableInitializers.TryGetValue(
                        procedureNameExpression.Name.GetName(),
                        out var executeBodyValue):
                    TSqlDecorations.SetLiteralDynamicProcedureName(node, ctx.ItemInstance, executeBodyValue);
                    ctx.TrackLiteralDynamicProcedureExecute(
                        procedureNameExpression.Name.GetName(),
                        executeBodyValue,
                        node);
                    break;
            }

            //Mark statements that generate Dynamic SQL; the helper may be absent because its import allows a default
            TSqlDynamicSqlUsagesHelper?.MarkDynamicSqlUsage(node, ctx);

            ctx.NamedConstraintOwners.RegisterRenameExecute(node, ctx);

            TSqlMsReplRaiseErrorCall.RecordMappableCall(
                node,
                ctx.SymbolResolver,
                ctx.ItemInstance);

            // Only a top-level statement of a script that needs an anonymous block, outside any
            // procedure, adds to the block's result-set count.
            if (ctx.NeedsAnonymousBlock &&
                !ctx.IsInsideProcedure &&
                ctx.Parent is TSqlsStat &&
                TSqlDynamicProcedureCallUtilities.IsVariableProcedureExecute(node))
            {
                ctx.BlockResultSetCount += 1;
            }
        }
    }
}
