using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents the 'Compound' ast node
    /// </summary>
    /// <para>CST contain information about the file path, the character positions in the source code and
    /// other information of the input file.</para>
    public abstract class TdCompound
        : SqlCompound, IT12DataAst
    {
        /// <summary>The name of this ast ndoe.</summary>
        public const string NodeName = "Compound";

        /// <summary>
        /// Reading the field in every constructor makes sure the static constructor has run, so
        /// TdLanguageServices.InitToken is initialized before any node exists.
        /// </summary>
        private static readonly Nil InitToken;

        static TdCompound()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        #region Constructors
        [ExcludeFromCodeCoverage]
        protected TdCompound(int __filler)
            : base(0)
        {
            // The discard read is deliberate; removing it could let a node be built before
            // language services are initialized.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCompound(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCompound(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCompound(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCompound(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region LanguageServices property
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        #endregion
    }
}
