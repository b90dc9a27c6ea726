/*
 * Visits each function call during preprocessing and attaches decorations, keyed by
 * ctx.ItemInstance, for later stages to read. It flags calls made on an XML-type receiver and
 * EXTRACTVALUE calls whose first argument can yield an XML type. It also tags an enclosing INSERT
 * VALUES constructor when the call is an XMLTYPE constructor or CREATEXML call, or a user-defined
 * function. Finally it sets ctx.CanBeTransformedToJsFunction before handing the node to
 * base.Visit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Parser;
using Miberia.Ora.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Functions;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraFunctionExprPreProcess : BaseSearchAstDelegate<SqlFunctionExpr, OraPreprocessContext>
    {
        protected override void Visit(SqlFunctionExpr node, OraPreprocessContext ctx)
        {
            if (OraXmlTypeTransformationUtils.HasXmlTypeReceiver(node, ctx))
            {
                OraDecorations.MarkXmlTypeMemberCall(node, ctx.ItemInstance);
            }

            // The name is upper-cased before the ordinal comparison, so a call written as
            // extractValue still becomes EXTRACTVALUE and matches.
            var functionName = LiteralEmitterUtils.RemoveQuotes(FunctionArgumentUtils.GetFunctionName(node, NameFormat.Original).ToUpperInvariant());
            // The count check keeps index 0 valid for a call with no arguments.
            if (functionName.Equals("EXTRACTVALUE", StringComparison.Ordinal) && node.ArgumentList.Arguments.Count > 0)
            {
                // A first argument that is not a SqlArgument yields null and is skipped.
                var source = node.ArgumentList.Arguments[0] as SqlArgument;
                if (source != null && OraXmlTypeTransformationUtils.CanYieldXmlType(source.Expr, ctx))
                {
                    OraDecorations.MarkExtractValueXmlTypeSource(node, ctx.ItemInstance);
                }
            }

            MarkXmlTypeInsertContainer(node, ctx);
            MarkUserDefinedFunctionInsertContainer(node, ctx);
            // The flag is overwritten on every function visit: true only at embedment level zero,
            // false at any deeper level.
            ctx.CanBeTransformedToJsFunction = ctx.FunctionEmbedmentLevel == 0;
            base.Visit(node, ctx);
        }

        private static void MarkXmlTypeInsertContainer(SqlFunctionExpr node, OraPreprocessContext ctx)
        {
            // Requires exactly one argument and the built-in XML type name or its CREATEXML
            // member, so a two-argument call with that name is not marked.
            bool isXmlTypeConstructor = node.ArgumentList.Arguments.Count == 1
                && node.Name is ISqlName name
                && (OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeName(name)
                    || OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeMember(name, "CREATEXML"));
            if (!isXmlTypeConstructor)
            {
                return;
            }

            var insert = GetEnclosingInsertValues(ctx);
            if (insert != null)
            {
                OraDecorations.MarkInsertContainsConvertedXmlType(insert, ctx.ItemInstance);
            }
        }

        private static void MarkUserDefinedFunctionInsertContainer(SqlFunctionExpr node, OraPreprocessContext ctx)
        {
            // Symbols are looked up through ctx.SymbolResolver, and the resolved function from the
            // out parameter is discarded.
            if (!OraTypeSolver.Instance.IsUserDefinedFunction(node, key => ctx.SymbolResolver.GetSymbol(key), out _))
            {
                return;
            }

            var insert = GetEnclosingInsertValues(ctx);
            if (insert != null)
            {
                OraDecorations.MarkInsertContainsUserDefinedFunction(insert, ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Returns the first SqlInsertValuesConstructor in the parent list, or null when the call
        /// is not inside one.
        /// </summary>
        private static SqlInsertValuesConstructor GetEnclosingInsertValues(OraPreprocessContext ctx)
        {
            return ctx.GetParents().FirstOfType<SqlInsertValuesConstructor>(ctx);
        }
    }
}
