/*
 * Defines the abstract base shared by the item kinds that can appear in an OraLobParameters
 * sequence, such as OraLobKeywordAsParameter and OraLobRetentionClause. It adds only constructors
 * that forward location, error and text data to OraClause, so derived nodes can choose a normal,
 * error or text-based form.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;

    public abstract class OraLobParametersItem : OraClause
    {
        /// <summary>
        /// The name used in the <see cref="AnsiCopy.Copy"/> operations to enable serialization.
        /// </summary>
        public new const string NodeName = "LobParametersItem";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLobParametersItem(
            int __filler) : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLobParametersItem(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLobParametersItem(
            Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passing the location alone marks the node as an error, because isError is passed as
        /// true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLobParametersItem(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLobParametersItem(PlainAtom node) : base(node)
        {
        }
    }
}
