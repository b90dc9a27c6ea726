/*
 * Abstract syntax-tree node for an elif clause: the elif keyword, a named-expression condition, a
 * colon and a block. Its constructors build either a normal node, with or without a source
 * location, or an error node from a location, from text or from a plain atom. Copy hands the
 * replacement condition and block to the abstract CopyElifStat, so each subclass decides how they
 * are combined with the other members.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public abstract class PyElifStat : PyCompound
    {
        public readonly PyKeyword Elif;
        public readonly PyNamedExpr NamedExpr;
        public readonly PyPunctuator Colon;
        public readonly PyBlock Block;
        public const string NodeName = "ElifStat";
        [ExcludeFromCodeCoverage]
        protected abstract PyElifStat CopyElifStat(PyNamedExpr namedExpr, PyBlock block, ICopyTrackerTokenSource trackerTokenSource);
        [ExcludeFromCodeCoverage]
        protected PyElifStat(PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, int __filler) : base(0)
        {
            Elif = elif;
            NamedExpr = namedExpr;
            Colon = colon;
            Block = block;
        }
        [ExcludeFromCodeCoverage]
        protected PyElifStat(ref LocationInfo locationInfo, PyKeyword elif, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block) : base(ref locationInfo, false)
        {
            Elif = elif;
            NamedExpr = namedExpr;
            Colon = colon;
            Block = block;
        }
        [ExcludeFromCodeCoverage]
        protected PyElifStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyElifStat(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Marks the node as an error, and the four fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyElifStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyElifStat(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        public PyElifStat Copy(PyNamedExpr namedExpr = null, PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null) => CopyElifStat(namedExpr, block, trackerTokenSource);
    }
}
