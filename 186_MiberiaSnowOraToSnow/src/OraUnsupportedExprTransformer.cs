/*
 * Replaces SQL expressions that reach this delegate in the Ora->Js pass, except a few listed
 * wrapper types, with a JavaScript error expression. That expression carries an Unsupported issue,
 * uses JS null as its value and includes the pretty-printed source. It then saves the
 * interpolated-expression decoration for the node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraUnsupportedExprTransformer : OraBaseTransformAstDelegate<SqlExpr, OraToJsContext>
    {
        /// <summary>
        /// Matching uses the exact runtime type, so subclasses of these types are not excluded and
        /// still get the error expression.
        /// </summary>
        private readonly HashSet<Type> supportedWrapperTypes =
        [
            typeof(SqlArgument),
            typeof(OraPlBulkCollectionItem),
            typeof(SqlConcatenation),
            typeof(SqlSubQuery)
        ];

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override Zenletia.Common.AST.ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override bool IsApplicable(SqlExpr delegator, OraToJsContext context)
        {
            return !supportedWrapperTypes.Contains(delegator.GetType());
        }

        protected override bool Transform(SqlExpr node, ref PostfixResult postfixResult, OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            // The pretty-printed source text becomes part of the issue on the error expression.
            var prettyPrint = CommonUtils.PrettyPrint(node, context.CurrentFileLocator, true);
            result = ToJsCommentUtils.GetJsErrorExpression(node, Js.Null(), IssueName.Unsupported, context, prettyPrint);

            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
