// Added: the first commit uses this node class (PyConstants.Primary, the base of PyPrimaryAtomElem and
// PyPrimaryFuncCall, whose constructors, CopyPrimary overrides and GetName call it, the delegate provider,
// the parser (001) and the symbol table (121)) but does not hold it; written from its callers, in the form of
// the other abstract node classes (PyFExpr), with their public Copy over the protected one (111 calls Copy(tail:)). 076 holds the older, non-abstract twin.
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// A primary expression: an optional await, a head (an atom element or a function call, held by the
    /// subclasses) and the tail accessors that follow it (.name, .f(...), [slices], (arguments)).
    /// </summary>
    public abstract class PyPrimary : PyFExpr
    {
        public new const string NodeName = "Primary";

        public readonly Option<PyAwait> Await;

        public readonly Sequence<PyTail> Tail;

        [ExcludeFromCodeCoverage]
        protected PyPrimary(Option<PyAwait> @await, Sequence<PyTail> @tail, int __filler)
            : base(0)
        {
            Await = @await;
            Tail = @tail;
        }

        [ExcludeFromCodeCoverage]
        protected PyPrimary(ref LocationInfo locationInfo, Option<PyAwait> @await, Sequence<PyTail> @tail)
            : base(ref locationInfo, false)
        {
            Await = @await;
            Tail = @tail;
        }

        [ExcludeFromCodeCoverage]
        protected PyPrimary(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPrimary(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPrimary(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// A copy with another await (null keeps it, false drops it, true adds one) and another tail
        /// (null keeps it); the head of the subclass is kept.
        /// </summary>
        public PyPrimary Copy(bool? @await = null, Sequence<PyTail> @tail = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyPrimary(@await, @tail, trackerTokenSource);
        }

        protected abstract PyPrimary CopyPrimary(bool? @await, Sequence<PyTail> @tail, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// The names of the tail accessors as they follow the head: ".name" for an attribute or a method
        /// call, the accessor's own name for the others ("[i]" for a subscript). Tails without a name add
        /// nothing.
        /// </summary>
        public string GetTailName()
        {
            if (Tail == null)
            {
                return string.Empty;
            }
            return string.Concat(Tail.Select(t => IsDotted(t) ? "." + t.GetName() : t.GetName()));
        }

        /// <summary>
        /// What joins the head to the first tail in a qualified name: "." when the first tail is an
        /// attribute or a method call (a.b, a.f()), nothing otherwise (a[i], f(x)).
        /// </summary>
        public string GetAtomTailSeparator()
        {
            return Tail != null && Tail.Count > 0 && IsDotted(Tail[0]) ? "." : string.Empty;
        }

        private static bool IsDotted(PyTail tail)
        {
            return tail is PyTailDotName || tail is PyTailFuncCall;
        }
    }
}
