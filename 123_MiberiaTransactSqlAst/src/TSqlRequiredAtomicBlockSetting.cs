/*
 * Abstract base node type with no members of its own. Its protected constructors pass straight
 * through to TSqlCompound, so subclasses can use the same construction paths: plain, located,
 * error and raw-text.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public abstract class TSqlRequiredAtomicBlockSetting : TSqlCompound
    {
        public const string NodeName = @"RequiredAtomicBlockSetting";

        [ExcludeFromCodeCoverage]
        protected TSqlRequiredAtomicBlockSetting(int __filler)
            : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlRequiredAtomicBlockSetting(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlRequiredAtomicBlockSetting(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// The location-only form always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRequiredAtomicBlockSetting(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlRequiredAtomicBlockSetting(PlainAtom node)
            : base(node)
        { }
    }
}
