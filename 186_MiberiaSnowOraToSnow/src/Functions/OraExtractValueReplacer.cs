/*
 * Rewrites a two-argument EXTRACTVALUE call whose path is a plain element path into a new
 * expression. The source is walked segment by segment, the element value is read with GET(...,
 * '$'), and the result is cast to a string. IsApplicable filters calls by argument count, argument
 * kind and path shape, so NewNode reads the segments without checking them again.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using static Miberia.Snow.Common.FunctionArgumentUtils;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraExtractValueReplacer
        : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        internal const string FunctionName = "EXTRACTVALUE";

        protected override object SelectionKey => FunctionName;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            var args = node.ArgumentList.Arguments;
            if (args.Count != 2)
            {
                return false;
            }

            if (args[0] is not SqlArgument)
            {
                return false;
            }

            if (args[1] is not SqlArgument pathArgument)
            {
                return false;
            }

            // Only the success of the parse matters here; NewNode recomputes the segments with
            // GetSegments once this check has passed.
            return OraXmlPlainElementPath.TryGetSegments(pathArgument, out _);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var segments = OraXmlPlainElementPath.GetSegments(node.ArgumentList.Arguments[1]);

            // The source comes from a copy of the argument list made with the context, not from
            // the original node's arguments.
            var sourceExpr = node.ArgumentList.Copy(null, ctx).Arguments[0].GetExpression();
            if (!OraDecorations.HasExtractValueXmlTypeSource(node, ctx.ItemInstance))
            {
                // Sources not known to be XMLTYPE are converted to VARCHAR and parsed as XML.
                sourceExpr = ParseXmlVariant(sourceExpr);
            }

            var accessor = OraXmlPlainElementPath.BuildXmlGetChain(sourceExpr, segments);
            var elementValueCall = OraXmlFunctionCallBuilder.Call("GET", accessor, Sql.LiteralExpr("$"));
            var cast = Sql.ExplicitCast(elementValueCall, Sf.StringType());

            // Every rewritten call carries this issue marker, whether or not the source was
            // wrapped with PARSE_XML.
            base.EwiProcessor.AddEwiDecoration(cast, ctx, IssueName.NotLogged_EXTRACTVALUE_XMLTYPE_SOURCE_ASSUMED);
            
            return cast;
        }

        /// <summary>
        /// Produces PARSE_XML(TO_VARCHAR(source)), so a value of any type is turned into text
        /// before it is parsed as XML.
        /// </summary>
        private static SqlExpr ParseXmlVariant(SqlExpr source)
        {
            var ofChr = OraXmlFunctionCallBuilder.Call("TO_VARCHAR", source);
            return OraXmlFunctionCallBuilder.Call("PARSE_XML", ofChr);
        }
    }
}
