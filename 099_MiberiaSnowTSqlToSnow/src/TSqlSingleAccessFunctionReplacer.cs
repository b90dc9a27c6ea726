/*
 * Replaces a bare name that TSqlSingleAccessFunctionMapper recognises with a call to the mapped
 * function name, using an empty argument list. Names whose parent is a function expression or a
 * T-SQL qualified name are left unchanged.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(DelegateCatalog.SyContracts.SyToSnow, typeof(IExtensibleAstDelegate))]
    [Export(DelegateCatalog.TSqlContracts.TSqlToSnow, typeof(IExtensibleAstDelegate))]

    public class TSqlSingleAccessFunctionReplacer : TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Each replacer instance creates and keeps its own mapper, which both IsApplicable and
        /// CreateEquivalentFunction query.
        /// </summary>
        private readonly TSqlSingleAccessFunctionMapper singleAccessFunctionMapper = new TSqlSingleAccessFunctionMapper();
        public override PriorityLevel SCPriority => PriorityLevel.Important;

        protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext context)
        {
            var functionName = node.Name.Text;
            // Skipping these parents keeps the rewrite from adding a call inside an existing
            // function expression or from changing one part of a dotted name.
            return context.Parent is not SqlFunctionExpr
                && context.Parent is not TSqlQualifiedNameExpr
                && singleAccessFunctionMapper.IsValidSingleAccessFunction(functionName);
        }
        protected override SqlExpr NewNode(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
        {
            return CreateEquivalentFunction(node);
        }

        private SqlExpr CreateEquivalentFunction(TSqlSingleNameExpr node)
        {
            var functionName = node.Name.Text;
            var equivalentFunctionName = singleAccessFunctionMapper.GetEquivalentFunctionName(functionName);
            SqlArgumentList emptyArgumentList = Sql.ArgumentList();

            // The function name is made by copying the original name node with the mapped
            // identifier, then paired with the empty argument list.
            var equivalentFunction = Sql.FunctionExpr(node.Copy((SqlIdent)equivalentFunctionName), emptyArgumentList);
            return equivalentFunction;
        }
    }
}
