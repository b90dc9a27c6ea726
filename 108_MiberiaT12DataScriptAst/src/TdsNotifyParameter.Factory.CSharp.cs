/*
 * Builds a TdsNotifyParameter node. NotifyParameter creates the NotifySecondKeywordParameter
 * keyword with the given comments and wraps the optional literal with Option.New;
 * CreateNotifyParameter only calls the constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TdsNotifyParameter NotifyParameter(TdsLiteral literalParameter = null, Comments comments = null)
        {
            return CreateNotifyParameter(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NotifySecondKeywordParameter, comments), Option.New(literalParameter));
        }

        /// <summary>
        /// Takes an already built keyword instead of creating one, so whatever keyword is passed
        /// here is stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsNotifyParameter CreateNotifyParameter(TdsKeyword notifySecondKeywordParameter, Option<TdsLiteral> literalParameter)
        {
            return new TdsNotifyParameter(notifySecondKeywordParameter, literalParameter);
        }
    }
}
