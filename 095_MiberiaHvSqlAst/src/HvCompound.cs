/*
 * Abstract base for Hv compound nodes: each constructor passes its arguments on to SqlCompound and
 * reads the shared InitToken, and Services sends every derived node to the Hv language services
 * singleton.
 */
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Represents a compound of AST nodes. It is dirived from <see cref="SqlCompound"/>.
    /// </summary>
    public abstract class HvCompound : SqlCompound, IHvAst, IHvCompound
    {
        public const string NodeName = "Compound";
        /// <summary>
        /// Copied from HvLanguageServices.InitToken, so reading it makes the static initialization
        /// of both this class and HvLanguageServices happen before any node is built.
        /// </summary>
        private readonly static Nil InitToken = HvLanguageServices.InitToken;
        [ExcludeFromCodeCoverage]
        protected HvCompound(int __filler) : base(0)
        {
            // The local is unused; only the read matters, and every constructor below repeats it.
            object init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            object init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvCompound(Sequence<PlainAtom> text) : base(text)
        {
            object init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            object init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvCompound(PlainAtom node) : base(node)
        {
            object init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // Overrides the SqlCompound services, so nodes built on this base use
                // HvLanguageServices.Instance.
                return HvLanguageServices.Instance;
            }
        }

    }   
}
