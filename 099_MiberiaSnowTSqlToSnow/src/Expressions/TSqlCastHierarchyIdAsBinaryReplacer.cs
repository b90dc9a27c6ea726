using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.SymbolTable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using ArgumentCollection = System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlArgumentBase>;

namespace Miberia.Snow.TSqlToSnow.Expressions
{
    /// <summary>
    /// Replaces the unsupported <c>CAST(x AS BINARY|VARBINARY [(n)])</c> on a Snowflake GNV <c>HIERARCHYID</c>
    /// with a call to the generated <c>HIERARCHY_TO_BINARY_UDF</c>. GNV HIERARCHYID maps to a JSON-based
    /// VARIANT in Snowflake, which has no direct BINARY cast; the UDF returns the value's JSON encoded as a BINARY.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCastHierarchyIdAsBinaryReplacer : SingleReplaceAstDelegate<SqlCastSpecification, SqlFunctionExpr, TSqlToSnowContext>
    {
        private const string UdfName = "HIERARCHY_TO_BINARY_UDF";

        protected override bool IsApplicable(SqlCastSpecification node, TSqlToSnowContext context)
        {
            // HasValue1 is checked before the operand's type is resolved, so Value1 is only read
            // when that flag is true. Any binary type from the mappings qualifies, and the
            // declared length is ignored.
            return node.CastOperand.Operand.HasValue1
                && OperandIsOfHierarchyType(node.CastOperand.Operand.Value1, context)
                && node.Target is SqlCastTargetType targetType
                && context.Mappings.BinaryTypes.Contains(targetType.TypeTarget.Value);
        }

        protected override SqlFunctionExpr NewNode(SqlCastSpecification node, TSqlToSnowContext ctx)
        {
            var argumentsList = new List<SqlArgumentBase>();
            // The cast operand is passed through as the function's single argument. The target
            // type and length are dropped.
            argumentsList.Add(Sql.Argument(node.CastOperand.Operand.Value1));
            ArgumentCollection args = argumentsList;

            // When there is no UdfManager, the result is null.
            return ctx.UdfManager?.GetUdfInvocation(UdfName, Sql.ArgumentList(args), ctx);
        }

        private bool OperandIsOfHierarchyType(SqlExpr operand, TSqlToSnowContext context)
        {
            // The type is resolved through the context's symbol resolver. An unresolved type is
            // never treated as HIERARCHYID.
            var operandType = TSqlTypeSolver.Instance.GetType(
                operand,
                key => context.SymbolResolver.GetSymbol(key),
                null);

            return operandType is not null && operandType.Value == SqlType.HierarchyId;
        }
    }
}
