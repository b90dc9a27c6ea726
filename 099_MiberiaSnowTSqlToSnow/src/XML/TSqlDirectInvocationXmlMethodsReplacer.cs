/*
 * Flags calls of the XML methods modify and nodes on values whose resolved type is xml. Such a
 * call is left untranslated: it is replaced by the untransformed node from the context and marked
 * with an XMLMethodNotSupported issue that names the method. Receivers that do not resolve to a
 * type symbol are skipped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;

namespace Miberia.Snow.TSqlToSnow.XML
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlDirectInvocationXmlMethodsReplacer : TSqlSingleReplaceAstDelegate<SqlDirectInvocation, SqlDirectInvocation, TSqlToSnowContext>
    {
        private static readonly HashSet<string> SupportedXMLFunctions = new(StringComparer.OrdinalIgnoreCase) {"modify", "nodes"};
        private readonly TSqlXmlFunctionHandler xmlFunctionHandler;

        public override PriorityLevel SCPriority => PriorityLevel.HRG;

        [ImportingConstructor]
        public TSqlDirectInvocationXmlMethodsReplacer(TSqlXmlFunctionHandler xmlFunctionHandler)
        {
            this.xmlFunctionHandler = xmlFunctionHandler;
        }

        protected override bool IsApplicable(SqlDirectInvocation node, TSqlToSnowContext context)
        {
            // The symbol is looked up by the text of the receiver's last token, not by the whole
            // receiver expression.
            var sqlTypeSymbol = context.SymbolResolver.GetSymbol<ISqlTypeSymbol>(node.ValueExpressionPrimary.GetEnd().Text);
            if (sqlTypeSymbol is null)
                return false;

            // Method names match case-insensitively through the set's comparer, but only the first
            // token of the method name is compared.
            if (sqlTypeSymbol.Type != SqlType.Xml ||
                !SupportedXMLFunctions.Contains(node.MethodName.GetStart().Text))
                return false;

            return !IsClaimedByTheExistRewrite(node);
        }

        protected override SqlDirectInvocation NewNode(SqlDirectInvocation node, TSqlToSnowContext ctx)
        {
            var calledName = node.MethodName.GetStart().Text;
            // Returning the original node discards any changes other delegates made inside this
            // call, so the warning sits on the untranslated source text.
            var originalNode = (SqlDirectInvocation)ctx.OriginalNode;

            EwiProcessor.AddEwiDecoration(originalNode, ctx, IssueName.XMLMethodNotSupported, CommentPos.Front, calledName);

            return originalNode;
        }

        private bool IsClaimedByTheExistRewrite(SqlDirectInvocation node)
        {
            // Claims only exist calls whose first argument is a literal path that the XML function
            // handler accepts for its exist rewrite.
            if (!node.MethodName.GetStart().Text.Equals("exist", StringComparison.OrdinalIgnoreCase)
                || !node.ArgumentList.HasValue)
                return false;

            var path = TSqlXmlFunctionHandler.TryGetLiteralArgument(node.ArgumentList.Value.Arguments, 0);

            return path is not null && xmlFunctionHandler.CheckArgumentForExist(path);
        }
    }
}
