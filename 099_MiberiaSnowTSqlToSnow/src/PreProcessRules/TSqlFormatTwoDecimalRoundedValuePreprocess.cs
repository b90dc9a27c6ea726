/*
 * Finds FORMAT calls whose value a shared classifier proves is already rounded to two decimals,
 * and stores the kind and any float type name on the call for later stages.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    // Classifies the FORMAT calls whose value is already rounded to two decimals and
    // records that classification on the call.
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlFormatTwoDecimalRoundedValuePreprocess
        : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
    {
        protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
        {
            // The name match ignores case, so format and Format are also checked.
            if (FunctionArgumentUtils.CompareFunctionName(node, "FORMAT", StringComparison.OrdinalIgnoreCase))
            {
                TSqlTwoDecimalRoundedValueKind kind = TSqlNumericFormatFunctionReplacer.ClassifyTwoDecimalRoundedValue(
                    node, ctx.SymbolResolver, out string? floatTypeName);
                // An Unproved result leaves the call undecorated; the float type name is stored
                // together with the kind.
                if (kind != TSqlTwoDecimalRoundedValueKind.Unproved)
                {
                    TSqlFormatValueDecorations.SetTwoDecimalRoundedValueKind(node, ctx.ItemInstance, kind, floatTypeName);
                }
            }

            // base.Visit runs after the check whether or not the call was decorated, keeping the
            // base class's handling of this node.
            base.Visit(node, ctx);
        }
    }
}
