/*
 * Builds a TdsPageBreakParameters node from a Choice between a keyword and a literal punctuator
 * sequence. Neither method creates tokens, so the caller supplies whichever alternative is already
 * built.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TdsPageBreakParameters PageBreakParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            return CreatePageBreakParameters(parameters);
        }

        [ExcludeFromCodeCoverage]
        internal TdsPageBreakParameters CreatePageBreakParameters(Choice<TdsKeyword, TdsLiteralPunctuatorSequence> parameters)
        {
            return new TdsPageBreakParameters(parameters);
        }
    }
}
