/*
 * Serves as the common base for T-SQL script syntax-tree nodes, passing every construction form on
 * to Compound and tying each node to TSqlsLanguageServices.Instance as its language services.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Script.Ast
{
    public abstract class TSqlsCompound : Compound, ITSqlsCompound
    {
        /// <summary>
        /// Every constructor reads this static field, so its initializer, which reads
        /// TSqlsLanguageServices.InitToken, has run before any node of a derived type exists.
        /// </summary>
        private static readonly Nil InitToken = TSqlsLanguageServices.InitToken;

        public const string NodeName = "Compound";

        [ExcludeFromCodeCoverage]
        protected TSqlsCompound(int __filler) : base(0)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsCompound(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag, so a node built from a location alone is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlsCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsCompound(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlsLanguageServices.Instance;
    }
}
