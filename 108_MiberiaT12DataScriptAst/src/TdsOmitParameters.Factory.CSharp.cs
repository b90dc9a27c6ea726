/*
 * Builds a TdsOmitParameters node holding either a keyword or a literal punctuator sequence. No
 * tokens are added, and the Choice goes straight to the constructor, so the caller picks the
 * alternative.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TdsOmitParameters OmitParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            return CreateOmitParameters(parameters);
        }

        [ExcludeFromCodeCoverage]
        internal TdsOmitParameters CreateOmitParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            return new TdsOmitParameters(parameters);
        }
    }
}
