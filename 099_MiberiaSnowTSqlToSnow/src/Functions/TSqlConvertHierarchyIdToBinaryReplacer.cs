using System;
using System.Linq;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// T-SQL -> Snowflake replacer for <c>CONVERT(BINARY, hid)</c> or
    /// <c>CONVERT(VARBINARY, hid)</c> calls where the source operand is a
    /// HierarchyId.
    ///
    /// This replacer rewrites the call to a UDF invocation.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlConvertHierarchyIdToBinaryReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        private const string UdfName = "HIERARCHY_TO_BINARY_UDF";
        private const string Convert = "CONVERT";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object[] GetSelectionKeys()
        {
            // Both the bare and the bracket-quoted spelling are keys, so CONVERT and [CONVERT]
            // calls are both offered to this replacer.
            object[] keys = new object[] { Convert, "[" + Convert + "]" };
            return keys;
        }

        /// <summary>
        /// Applies when the target is a binary type and the operand resolves
        /// to a HierarchyId.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) 
        {
            // The first argument must be a data type whose name is in the context's binary type
            // set; any other first argument leaves the call alone.
            bool isTargetBinaryType = node.ArgumentList.Arguments.First.GetExpr() 
                is TSqlDataTypeArgument dataTypeArgument
                && context.Mappings.BinaryTypes.Contains(dataTypeArgument.DataType.Value);
            SqlExpr operand = node.ArgumentList.Arguments[1].GetExpr();
            // The operand type comes from the type solver; a null result means the type is unknown
            // and the call is not treated as a HierarchyId.
            SqlSymbolType operandType = TSqlTypeSolver.Instance.GetType(operand, key => context.SymbolResolver.GetSymbol(key)!);
            bool isSourceHid = operandType != null && operandType.Value == SqlType.HierarchyId;
            
            return isSourceHid && isTargetBinaryType;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Only the operand is passed on; the binary target type is dropped because the UDF
            // fixes the result type.
            List<SqlArgumentBase> arguments = new List<SqlArgumentBase> 
            { 
                Sql.Argument(node.ArgumentList.Arguments[1].GetExpr())
            };

            // With no UDF manager the result is null instead of an invocation.
            return ctx.UdfManager?.GetUdfInvocation(UdfName, Sql.ArgumentList(arguments), ctx);
        }
    }
}
