/*
 * Builds a TdsOnParameters node around a Choice between a MaxReqTime parameter and an RC
 * parameter. No tokens or comments are added; both methods only forward the Choice to the
 * constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TdsOnParameters OnParameters(Choice<TdsMaxReqTimeParameter, TdsRCParameter> parameters)
        {
            return CreateOnParameters(parameters);
        }

        [ExcludeFromCodeCoverage]
        internal TdsOnParameters CreateOnParameters(Choice<TdsMaxReqTimeParameter, TdsRCParameter> parameters)
        {
            return new TdsOnParameters(parameters);
        }
    }
}
