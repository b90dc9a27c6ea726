/*
 * Handles TRIM without a specification, the case OraTrimFunctionReplacer skips. A RAW source is
 * rebuilt as TRIM over TO_VARCHAR, then wrapped in NULLIF and TO_BINARY, with an issue decoration
 * on the outer node. Any other source keeps its TRIM node, wrapped in NULLIF.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Zenletia.Common.Tools;
using ExceptionHandler = Zenletia.Common.Tools.ExceptionHandler;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Replaces OracleTrim function calls
    /// </summary>
    [Export("Ora->Snow", typeof (IExtensibleAstDelegate))]
    public class OraTrimFunctionWithoutSpecReplacer : OraSingleReplaceAstDelegate<SqlTrimFunction, SqlExpr, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlTrimFunction node, OraToSnowContext context)
        {
            return !node.Operands.Specification.HasValue;
        }
        protected override SqlExpr NewNode(SqlTrimFunction node, OraToSnowContext ctx)
        {
            var sourceExpr = node.Operands.Source;

            if (OraTrimNullIfHelper.IsRawType(sourceExpr, ctx.SymbolResolver))
            {
                // Route the RAW source through TO_VARCHAR before TRIM,
                // then surface the VARCHAR->BINARY type mismatch via TO_BINARY.
                var toVarchar = OraTrimNullIfHelper.WrapWithToVarchar(sourceExpr);

                // A new one-argument TRIM is built, so only the converted source is trimmed.
                var trimmed = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("TRIM")),
                    Sql.ArgumentList(Sql.Argument(toVarchar)));

                var wrapped = OraTrimNullIfHelper.WrapWithToBinary(
                    OraTrimNullIfHelper.WrapWithNullIf(trimmed));

                base.EwiProcessor.AddEwiDecoration(wrapped, ctx, IssueName.VarcharTypesLengthsDifferentBehavior);
                return wrapped;
            }

            // For non-RAW sources the original node itself is wrapped and its operands are not
            // rebuilt.
            return OraTrimNullIfHelper.WrapWithNullIf(node);
        }
    }
}
