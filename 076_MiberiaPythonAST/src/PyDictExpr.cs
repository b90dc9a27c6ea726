/*
 * Defines an immutable syntax node for a dictionary expression with three children in fixed order:
 * an opening punctuator, a sequence of element expressions and a closing punctuator. The internal
 * constructors check that no child is null, then chain to protected constructors that store the
 * fields. The error and text constructors build nodes without children. GetSlot and SlotCount
 * expose the children by index for generic traversal. Copy and Replace rebuild the node through
 * PyEmit, and the nested Serializer writes and reads the three children in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public partial class PyDictExpr : PyExprAtom
    {

        #region Children

        public readonly PyPunctuator Lbrace;
        public readonly PyExprSequence Elements;
        public readonly PyPunctuator Rbrace;
        #endregion // Children

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the chaining call, so the null checks finish before the
        /// storing constructor runs. Because validation either throws or returns true, the
        /// conditional always passes lbrace through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDictExpr(PyPunctuator lbrace, PyExprSequence elements, PyPunctuator rbrace) 
            : this((MemberValidation(lbrace, elements, rbrace)) ? lbrace : null, elements, rbrace, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lbrace, PyExprSequence elements, PyPunctuator rbrace)
        {
            // Reports only the first null child in declaration order. For example, if both lbrace
            // and rbrace are null, the exception names Lbrace.
            var badArgument = 
                (lbrace == null ? "Lbrace" :
                (elements == null ? "Elements" :
                (rbrace == null ? "Rbrace" :
                 null
                )));
            if (badArgument != null) throw new ArgumentNullException(badArgument, "PyDictExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one that takes
        /// the same three children. This constructor stores the children without checking them, so
        /// callers such as the Serializer must pass non-null values themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDictExpr(PyPunctuator lbrace, PyExprSequence elements, PyPunctuator rbrace, int __filler)
            : base(0)
        {
            Lbrace = (lbrace);
            Elements = (elements);
            Rbrace = (rbrace);
        }

        [ExcludeFromCodeCoverage]
        internal PyDictExpr(PyPunctuator lbrace, PyExprSequence elements, PyPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(lbrace, elements, rbrace)) ? lbrace : null, elements, rbrace)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDictExpr(
          ref LocationInfo locationInfo, 
          PyPunctuator lbrace, 
          PyExprSequence elements, 
          PyPunctuator rbrace
        ) : base(ref locationInfo, false)
        {
            Lbrace = (lbrace);
            Elements = (elements);
            Rbrace = (rbrace);
        }

        [ExcludeFromCodeCoverage]
        protected PyDictExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyDictExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyDictExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDictExpr(PlainAtom node)
            : base(node)
        {
        }

        #endregion // Constructors

        #region FormattedText

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.DictExpr; }
        }

        /// <summary>
        /// Indexes 0, 1 and 2 map to Lbrace, Elements and Rbrace, the same order the Serializer
        /// uses, and agree with SlotCount; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
            case 0: return slot.Fill(Lbrace);
            case 1: return slot.Fill(Elements);
            case 2: return slot.Fill(Rbrace);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        
        #endregion // FormattedText
        public const string NodeName = "DictExpr";

        /// <summary>
        /// Backing field for Factory, created on first access and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 636625024530129111L;

        [ExcludeFromCodeCoverage]
        public PyDictExpr Copy(PyExprSequence elements = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null elements argument keeps the current Elements, and both braces are always
            // carried over from this node.
            var newNode = PyEmit.Instance.CreateDictExpr(Lbrace,elements ?? Elements, Rbrace);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Passes every child through the context before creating the replacement node, so each
        /// child, including either brace, can be swapped independently.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateDictExpr(
           lbrace: ctx.Apply(Lbrace)
           ,
           elements: ctx.Apply(Elements)
           ,
           rbrace: ctx.Apply(Rbrace)
        );

        [ExcludeFromCodeCoverage]
        public static Factory<PyDictExpr, PyDictExpr.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<PyDictExpr,PyDictExpr.Builder>
        {
            protected override PyDictExpr CreateErrorNode(ref LocationInfo location) { return new PyDictExpr(ref location); }
            protected override PyDictExpr CreateErrorNode(Sequence<PlainAtom> text) { return new PyDictExpr(text); }
            public override Builder CreateBuilder(PyDictExpr node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDictExpr> {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyDictExpr node, SerializerContext ctx) 
            {
                ctx.Write(node.Lbrace);
                ctx.Write(node.Elements);
                ctx.Write(node.Rbrace);
            }

            protected override PyDictExpr CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them; if the two orders
                // differed, the wrong node would be cast into each position.
                var result = new PyDictExpr(
                    (PyPunctuator)ctx.Read(),
                    (PyExprSequence)ctx.Read(),
                    (PyPunctuator)ctx.Read(), 
                    0
                );
                return result;
            }
        }
    }
}
