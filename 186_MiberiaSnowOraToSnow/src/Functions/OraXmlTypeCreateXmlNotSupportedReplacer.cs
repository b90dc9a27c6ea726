/*
 * Flags CREATEXML calls on the built-in XML type whose argument count is not one, leaving the call
 * in place with a not-supported issue above it. OraXmlTypeCreateXmlReplacer uses the same key and
 * Normal priority for the one-argument form, so only the argument count decides between them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraXmlTypeCreateXmlNotSupportedReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        private const string MethodName = "CREATEXML";

        /// <summary>
        /// A single key is used here, where other replacers return a key array.
        /// </summary>
        protected override object SelectionKey => MethodName;

        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.Normal;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // IsBuiltInXmlTypeMember requires that the name refers to the CREATEXML member of the
            // built-in XML type.
            return node.ArgumentList.Arguments.Count != 1 &&
                node.Name is ISqlName sqlName &&
                OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeMember(sqlName, MethodName);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, Snow.Issues.IssueName.ExpressionNotSuported, CommentPos.Above, MethodName);
            return node;
        }
    }
}
