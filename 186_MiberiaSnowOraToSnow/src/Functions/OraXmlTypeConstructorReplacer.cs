/*
 * Rewrites a one-argument XMLTYPE(x) constructor call into PARSE_XML(x) and marks the new call
 * with a constructor-transformation issue. Calls with any other argument count are left to
 * OraXmlTypeConstructorNotSupportedReplacer.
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
    public class OraXmlTypeConstructorReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        private static readonly object[] SelectionKeys = ["XMLTYPE", "\"XMLTYPE\""];
        private const string FunctionName = "XMLTYPE";

        protected override object[] GetSelectionKeys()
        {
            return SelectionKeys;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Exactly one argument is required. This is the exact complement of the count test in
            // the not-supported replacer.
            return node.ArgumentList.Arguments.Count == 1 &&
                node.Name is ISqlName sqlName &&
                OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeName(sqlName);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
           // The argument list is copied through the context, so its contents are converted too.
           // For example, XMLTYPE('<a/>') becomes PARSE_XML('<a/>').
           var replacement = OraXmlFunctionCallBuilder.Call("PARSE_XML", node.ArgumentList.Copy(null, ctx));
            EwiProcessor.AddEwiDecoration(replacement, ctx, Snow.Issues.IssueName.ConstructorTransformationNotSupported);
            return replacement;
        }
    }
}
