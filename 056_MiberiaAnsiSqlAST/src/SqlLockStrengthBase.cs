/*
 * Declares an abstract base node for lock-strength variants that adds no children of its own. Its
 * protected constructors only forward to SqlCompound, passing either 0, a location with an isError
 * flag, raw text or a single PlainAtom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlLockStrengthBase : SqlCompound
    {
        public const string NodeName = "LockStrengthBase";

        [ExcludeFromCodeCoverage]
        protected SqlLockStrengthBase(
             int __filler
        ) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlLockStrengthBase(
            ref LocationInfo locationInfo
            , bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlLockStrengthBase(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// This location-only overload always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLockStrengthBase(
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlLockStrengthBase(PlainAtom node)
            : base(node) { }
    }
}
