/*
 * Rewrites CONVERT calls whose target is hierarchyid and whose operand the type solver types as a
 * binary or string type. IsApplicable resolves the operand type once and stores it in the local
 * context, and NewNode reads it back instead of resolving again. String operands are returned
 * unchanged. Binary operands become the single argument of BINARY_TO_HIERARCHY_UDF, invoked
 * through the UDF manager.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlConvertToHierarchyReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr,TSqlToSnowContext, CastToHierarchyIdLocalContext>
    {   
        private const string Convert = "CONVERT";
        private const string BinaryUdf = "BINARY_TO_HIERARCHY_UDF";

        public override PriorityLevel SCPriority => PriorityLevel.Low;
        /// <summary>
        /// Matches the function name both plain and in bracket-delimited form.
        /// </summary>
        protected override object[] GetSelectionKeys() => new object[] {Convert, "[CONVERT]"};
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context, out CastToHierarchyIdLocalContext localCtx)
        {       
            localCtx = default;         
            // Get the 1st argument: Data type
            var dataType0 = node.ArgumentList.Arguments.First.GetExpr() as TSqlDataTypeArgument;
            // Only a data-type first argument can qualify; any other first argument leaves
            // dataType0 null and the call inapplicable.
            var isHierarchyIdDataType = dataType0 != null && dataType0.DataType.Value == SqlType.HierarchyId;
            // Get the 2nd argument: SqlType
            var operand = node.ArgumentList.Arguments[1].GetExpr();
            localCtx.OperandType = TSqlTypeSolver.Instance.GetType(operand, key => context.SymbolResolver.GetSymbol(key));
            var isStringOrBinElement = localCtx.OperandType != null && (context.Mappings.BinaryTypes.Contains(localCtx.OperandType.Value) || context.Mappings.StringTypes.Contains(localCtx.OperandType.Value));
            //*1st element is 'hierarchyid' 2nd Element is binary or string type
            return isHierarchyIdDataType && isStringOrBinElement;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx, ref CastToHierarchyIdLocalContext localCtx)
        {
            var operand = node.ArgumentList.Arguments[1].GetExpr();
            // IsApplicable already limited the operand to binary or string types, so anything not
            // binary here is a string and is returned without conversion.
            if (!ctx.Mappings.BinaryTypes.Contains(localCtx.OperandType!.Value))
            {
                return operand;
            }

            var newArgumentList = new List<SqlArgumentBase>()
            {
                Sql.Argument(operand)
            };
            return ctx.UdfManager?.GetUdfInvocation(BinaryUdf, Sql.ArgumentList(newArgumentList), ctx);
        }
    }
}
