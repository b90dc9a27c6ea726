/*
 * Translates the ROWCOUNT implicit-cursor attribute into an upper-cased JavaScript member access.
 * The result is also tagged with an ImplicitCursorAttribute_RowCount issue when an EWI processor
 * is present. IsApplicable filters on the keyword before Transform runs.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPercentNumericImplicitCursorTransformer : OraBaseTransformAstDelegate<OraPlSqlPercentNumeric, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
        public override Miberia.Snow.Common.PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(OraPlSqlPercentNumeric delegator, OraToJsContext context)
        {
            // The comparison is ordinal and ignores case, so "rowcount" and "RowCount" both
            // qualify; any other keyword makes the delegate not applicable.
            return delegator.Keyword.Text.Equals("ROWCOUNT", StringComparison.OrdinalIgnoreCase);
        }

        protected override bool Transform(OraPlSqlPercentNumeric node,
            ref Zenletia.Common.Tools.Composition.PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            // For example, sql%rowcount becomes SQL.ROWCOUNT.
            var transform = Js.ExprMemberAccess(
                Js.SingleAccess(node.Sql.Text.ToUpper()),
                    node.Keyword.Text.ToUpper());

            result = transform;

            // When EwiProcessor is null the null-conditional skips the decoration, and the member
            // access is still returned.
            EwiProcessor?.AddEwiDecoration(result, node, context, IssueName.ImplicitCursorAttribute_RowCount);

            return true;
        }
    }
}
