/*
 * Adds an unsupported-operator issue to calculation operations whose full operator text is one of
 * five multiset or membership phrases, and returns every node unchanged. GetAdditionalOperatorText
 * builds that text from the node's operator token and its concrete type, because the lookup keys
 * are multi-word phrases that the token alone does not spell out.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Functions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNotSupportedBinaryOperatorReplacer : OraSingleReplaceAstDelegate<SqlCalculationOperation, SqlExpr, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        /// <summary>
        /// Lookups ignore case; the keys match the phrases composed by GetAdditionalOperatorText.
        /// </summary>
        private static HashSet<string> UnsupportedOraOperators { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "MULTISET EXCEPT",
            "MULTISET UNION",
            "MULTISET INTERSECT",
            "MEMBER OF",
            "SUBMULTISET OF"
        };

        protected override SqlExpr NewNode(SqlCalculationOperation node, OraToSnowContext ctx)
        {
            // For a SqlMultisetUnion whose token is "multiset", this yields "MULTISET UNION",
            // which is in the set.
            string operatorText = GetAdditionalOperatorText(node.Operator.Text, node);

            if (UnsupportedOraOperators.Contains(operatorText))
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OracleOperatorNotSupported, args: operatorText);
            }

            return node;
        }

        private static string GetAdditionalOperatorText(string baseOperatorName, SqlCalculationOperation node)
        {
            // A null or empty token yields an empty string, which matches no entry, so no issue is
            // added.
            if (string.IsNullOrEmpty(baseOperatorName))
                return String.Empty;

            baseOperatorName = baseOperatorName.ToUpper();
            // The node's runtime type picks the suffix; any other operation type keeps just the
            // upper-cased token.
            return node switch
            {
                SqlMultisetExcept => baseOperatorName + " EXCEPT",
                SqlMultisetUnion => baseOperatorName + " UNION",
                SqlMultisetIntersect => baseOperatorName + " INTERSECT",
                SqlMemberExpression or SqlSubmultisetExpression => baseOperatorName + " OF",
                _ =>baseOperatorName
            };
        }
    }
}
