/*
 * Builds a TdsMaxReqTimeParameter node from a MaxReqTime keyword, the required literal t and an
 * optional RC parameter; CreateMaxReqTimeParameter only forwards its arguments to the constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// The MaxReqTime keyword is always created with the given comments, and rCParameter is
        /// wrapped by Option.New whether or not it was supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMaxReqTimeParameter MaxReqTimeParameter(TdsLiteral t, TdsRCParameter rCParameter = null, Comments comments = null)
        {
            return CreateMaxReqTimeParameter(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.MaxReqTime, comments), t, Option.New(rCParameter));
        }

        [ExcludeFromCodeCoverage]
        internal TdsMaxReqTimeParameter CreateMaxReqTimeParameter(TdsKeyword maxReqTime, TdsLiteral t, Option<TdsRCParameter> rCParameter)
        {
            return new TdsMaxReqTimeParameter(maxReqTime, t, rCParameter);
        }
    }
}
