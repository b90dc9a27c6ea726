/*
 * Abstract base for if statements, holding the if keyword, the condition expression, the colon and
 * the block. It performs no null checks and leaves validation to subclasses. Its error
 * constructors leave all four fields null.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public abstract class PyIf : PyCompoundStat
    {
        public readonly PyKeyword If;
        public readonly PyNamedExpr NamedExpr;
        public readonly PyPunctuator Colon;
        public readonly PyBlock Block;

        public const string NodeName = "If";

        [ExcludeFromCodeCoverage]
        protected PyIf(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, int __filler) : base(0)
        {
            If = @if;
            NamedExpr = namedExpr;
            Colon = colon;
            Block = block;
        }

        
        [ExcludeFromCodeCoverage]
        protected PyIf(ref LocationInfo locationInfo, PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block) : base(ref locationInfo, false)
        {
            If = @if;
            NamedExpr = namedExpr;
            Colon = colon;
            Block = block;
        }

        [ExcludeFromCodeCoverage]
        protected PyIf(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected PyIf(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected PyIf(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyIf(PlainAtom node) : base(node) { }

        /// <summary>
        /// Non-virtual entry point that dispatches to the subclass's CopyIf. A caller holding only
        /// a PyIf therefore gets a copy of the concrete type with the given condition or block.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyIf Copy(PyNamedExpr namedExpr = null, PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null) => CopyIf(namedExpr, block, trackerTokenSource);

        /// <summary>
        /// Implementations return their own concrete type, as PyIfElif does by forwarding to its
        /// Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract PyIf CopyIf(PyNamedExpr namedExpr, PyBlock block, ICopyTrackerTokenSource trackerTokenSource);
    }

}
