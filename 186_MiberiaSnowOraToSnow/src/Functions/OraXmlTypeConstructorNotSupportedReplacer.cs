/*
 * Flags XMLTYPE constructor calls whose argument count is not one with a not-supported issue and
 * leaves the call unchanged. OraXmlTypeConstructorReplacer takes the one-argument form, and the
 * two IsApplicable tests split on that count, so at most one of them accepts a given call.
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
    public class OraXmlTypeConstructorNotSupportedReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        /// <summary>
        /// Both the plain and the double-quoted spelling of the name are keys, so a quoted call is
        /// selected too.
        /// </summary>
        private static readonly object[] SelectionKeys = ["XMLTYPE", "\"XMLTYPE\""];
        private const string FunctionName = "XMLTYPE";

        protected override object[] GetSelectionKeys()
        {
            return SelectionKeys;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Zero arguments also counts as unsupported. The name must still resolve to the
            // built-in XML type.
            return node.ArgumentList.Arguments.Count != 1 &&
                node.Name is ISqlName sqlName &&
                OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeName(sqlName);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, Snow.Issues.IssueName.ExpressionNotSuported, CommentPos.Above, FunctionName);
            return node;
        }
    }
}
