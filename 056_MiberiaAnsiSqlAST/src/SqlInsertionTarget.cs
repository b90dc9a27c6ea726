/*
 * Abstract base for the thing an INSERT writes into; SqlInsertIntoBody stores one as its required
 * target, and SqlInsertionTargetName is a name-based kind. It declares no members beyond
 * constructors that forward to SqlCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST 
{
    public abstract class SqlInsertionTarget : SqlCompound
    {

        [ExcludeFromCodeCoverage]
        protected SqlInsertionTarget(int __filler) : base(0)
        {

        }

        [ExcludeFromCodeCoverage]
        protected SqlInsertionTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertionTarget(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Always passes true to the base, so nodes made this way are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertionTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertionTarget(PlainAtom node) : base(node) { }

        public const string NodeName = "InsertionTarget";
    }
}
