/*
 * Abstract base for the grammar's compound (non-leaf) nodes. Every constructor forwards to
 * Compound and then reads InitToken, so the language services are initialized before any node
 * exists, and Services returns the shared SMapLanguageServices instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    /// <summary>
    /// Represents a SMapCompound node of the AST.
    /// </summary>
    public abstract class SMapCompound : Compound, ISMapCompound, ISMapAst
    {
        public const string NodeName = "Compound";

        private static readonly Nil InitToken = SMapLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected SMapCompound(int __filler) : base(0)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SMapCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SMapCompound(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError as true, so nodes built through this overload are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SMapCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SMapCompound(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SMapLanguageServices.Instance; } }
    }
}
