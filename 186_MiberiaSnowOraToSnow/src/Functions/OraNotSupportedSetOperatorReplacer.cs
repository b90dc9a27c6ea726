/*
 * Rewrites set-operation parts whose operator text is INTERSECT ALL, MINUS ALL or EXCEPT ALL into
 * the same kind of operator built with a null argument. The result is tagged with an Ora503 issue
 * that carries the original operator text. NewNode gets the text and checks it against a
 * case-insensitive set, then EmitNewOperator picks the replacement by operator type. All other
 * parts are returned unchanged.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Custom replacer for the INTERSECT ALL, MINUS ALL and EXCEPT ALL set operators,
    /// which are not supported.
    /// This replacer drops the ALL quantifier from the INTERSECT, EXCEPT and MINUS operators.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNotSupportedSetOperatorReplacer :
        OraSingleReplaceAstDelegate<SqlSetOperationPart, SqlSetOperationPart, OraToSnowContext>
    {
        /// <summary>
        /// Matching ignores case, so 'intersect all' matches, but spelling and the single space
        /// must otherwise equal the operator text.
        /// </summary>
        private static HashSet<string> UnsupportedOraOperators { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "INTERSECT All",
            "MINUS All",
            "EXCEPT All",
        };

        /// <inheritdoc />
        public override PriorityLevel SCPriority { get; } =
            PriorityLevel.Low;

        /// <inheritdoc />
        protected override SqlSetOperationPart NewNode(SqlSetOperationPart node, OraToSnowContext ctx)
        {
            string operatorText = node.Operator.GetOperatorText();
            if (UnsupportedOraOperators.Contains(operatorText))
            {
                // Falls back to the original node if the builder returns null, so the issue
                // decoration still has a node to attach to.
                SqlSetOperationPart replacement =
                    Sql.SetOperationPart(EmitNewOperator(node.Operator), node.Query) ?? node;
                this.EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.Ora503, default, operatorText);

                return replacement;
            }
            else
            {
                return node;
            }
        }

        /// <summary>
        /// An operator of any other type is returned as is, so the rebuilt part keeps its original
        /// operator.
        /// </summary>
        private SqlSetOperator EmitNewOperator(SqlSetOperator oldOperator)
            => oldOperator switch
            {
                SqlIntersect => Sql.Intersect(null),
                SqlMinusSet => Sql.MinusSet(null),
                SqlExcept => Sql.Except(null),
                _ => oldOperator,
            };
    }
}
