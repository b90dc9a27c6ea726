/*
 * Abstract base for checksum integrity checking option nodes, such as the ON and OFF keyword
 * nodes; it declares no children of its own and ties each node to the T12Data language services.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdChecksumIntegrityCheckingOption : SqlCompound, IT12DataAst, IAst
    {
        public const string NodeName = "ChecksumIntegrityCheckingOption";

        /// <summary>
        /// Every constructor reads this field, which makes sure the class's static initializer, and
        /// with it the read of TdLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected TdChecksumIntegrityCheckingOption(int __filler)
            : base(0)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumIntegrityCheckingOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumIntegrityCheckingOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumIntegrityCheckingOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumIntegrityCheckingOption(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The ON and OFF nodes both report TdLanguageServices.Instance here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
    }
}
