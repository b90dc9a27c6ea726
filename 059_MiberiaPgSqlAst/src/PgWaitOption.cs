using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents a node of type <c>WaitOption</c> in the AST for the Pg language.
    /// </summary>
    public abstract class PgWaitOption : SqlCompound
    {
        /// <summary>
        /// The name of this node as it appears in the right hand side of a non-terminal definition in the .mar file.
        /// </summary>
        public new const string NodeName = "WaitOption";
        /// <summary>
        /// Read by every constructor so the Pg language services are initialized before any wait
        /// option node exists.
        /// </summary>
        private static readonly Nil InitToken;
        static PgWaitOption()
        {
            // Shares the Pg language services' initialization token with the other Pg node types.
            InitToken = PgLanguageServices.InitToken;
        }
        /// <summary>
        /// Initializes a new instance of the <c>PgWaitOption</c> class.
        /// </summary>
        /// <param name="__filler">
        /// Unused parameter, added to prevent infinite recursion due to argument promotion on overload resolution.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgWaitOption(int __filler) : base(0)
        {
            // A discarded read that forces the static constructor to run before the base
            // constructor's work is used.
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <c>PgWaitOption</c> class.
        /// </summary>
        /// <param name="isError">
        /// Unused parameter, added to prevent infinite recursion due to argument promotion on overload resolution.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgWaitOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <c>WaitOption</c> class.
        /// </summary>
        /// <param name="text">
        /// The text represented by this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgWaitOption(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an instance of the <c>WaitOption</c> class for a <c>WaitOption</c> 
        /// node with invalid input that was otherwise parsed successfully.
        /// </summary>
        /// <param name="locationInfo">
        /// The AST location for the spanning of this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgWaitOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Initializes a new instance of the <c>WaitOption</c> class.
        /// </summary>
        /// <param name="node">
        /// The node immediately preceding this one on the parse tree.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected PgWaitOption(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// All derived wait options resolve to the Pg language services through this override.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services =>
            PgLanguageServices.Instance;
    }
}
