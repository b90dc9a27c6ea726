/*
 * Builds a TdsRCParameter node. RCParameter creates the RC keyword with the given comments and
 * pairs it with a Choice of a literal or a status code keyword, which CreateRCParameter hands
 * unchanged to the constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TdsRCParameter RCParameter(Choice<TdsLiteral, TdsStatusCodeKeyWord> parameters, Comments comments = null)
        {
            return CreateRCParameter(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.RC, comments), parameters);
        }

        [ExcludeFromCodeCoverage]
        internal TdsRCParameter CreateRCParameter(TdsKeyword rC, Choice<TdsLiteral, TdsStatusCodeKeyWord> parameters)
        {
            return new TdsRCParameter(rC, parameters);
        }
    }
}
