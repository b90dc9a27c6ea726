/*
 * Represents a parenthesized tuple expression: left and right punctuator tokens around an optional
 * expression sequence. Only the parentheses are required; internal constructors null-check Lpar
 * and Rpar, while Elements is an Option that may hold no sequence, as for "()". The three children
 * are exposed as slots 0 to 2 in source order, and the middle slot is filled by the Option itself.
 * Copy and Replace build new nodes through PyEmit, and the NodeFactory supplies error nodes and
 * builders.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
    public partial class PyTupleExpr: PyExprAtom {
        public readonly PyPunctuator Lpar;
        /// <summary>
        /// May hold no sequence; it is never null-checked because Option is passed by value.
        /// </summary>
        public readonly Option<PyExprSequence> Elements;
        public readonly PyPunctuator Rpar;
        
        #region Constructors

        #region Without location
        /// <summary>
        /// Only lpar and rpar go to MemberValidation; elements is passed through unchecked.
        /// </summary>
        internal PyTupleExpr(PyPunctuator lpar , Option<PyExprSequence> elements , PyPunctuator rpar)
            : this(MemberValidation(lpar, rpar) ? lpar : default(PyPunctuator), elements, rpar, 0) {
        }
        
        /// <summary>
        /// Lpar is checked before Rpar, so when both are null the exception names Lpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar) {
            var emptyMemberName =
                lpar == null ? "Lpar"
                : rpar == null ? "Rpar"
                : null;
            
            if (emptyMemberName != null)
                throw new System.ArgumentNullException(emptyMemberName, "PyTupleExpr must not contain null members.");
            
            return true;
        }
        
        /// <summary>
        /// The int only separates this unchecked overload from the internal one; the serializer
        /// calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTupleExpr(PyPunctuator lpar, Option<PyExprSequence> elements, PyPunctuator rpar, int __filler) : base(0) {
            Lpar = lpar;
            Elements = elements;
            Rpar = rpar;
        }
        #endregion

        #region With LocationInfo
        [ExcludeFromCodeCoverage]
        internal PyTupleExpr(PyPunctuator lpar , Option<PyExprSequence> elements , PyPunctuator rpar
            , ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : default(PyPunctuator), elements, rpar) {
        }
        
        [ExcludeFromCodeCoverage]
        protected PyTupleExpr(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyExprSequence> elements, PyPunctuator rpar) :
            base(ref locationInfo, false) {
            Lpar = lpar;
            Elements = elements;
            Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage]
        protected PyTupleExpr(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
        }
        #endregion
        #endregion
        
        #region Constructors
        [ExcludeFromCodeCoverage]
        protected internal PyTupleExpr(Sequence<PlainAtom> text) : base(text) {
        }
        
        /// <summary>
        /// Error node: all three children keep their defaults and isError is always true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTupleExpr(ref LocationInfo locationInfo) :  base(ref locationInfo, true) {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected PyTupleExpr(PlainAtom node) :  base(node) {
            
        }
        #endregion
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return PyConstants.TupleExpr;
            }
        }
        
        /// <summary>
        /// Slots follow source order: 0 is Lpar, 1 is Elements and 2 is Rpar; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) return slot.Fill(Lpar);
            // The Option fills the slot itself, so an absent sequence is handled there rather than
            // by slot.Fill.
            if (index == 1) return Elements.Fill(ref slot);
            if (index == 2) return slot.Fill(Rpar);
            else
                throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 3;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and cached here.
        /// </summary>
        private static Factory<PyTupleExpr, PyTupleExpr.Builder> factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<PyTupleExpr, PyTupleExpr.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        #region Copy methods
        
        /// <summary>
        /// Copies the current node, the parent node or tree root node asociated with the current node, will be discarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTupleExpr Copy(Option<PyExprSequence>? elements = default(Option<PyExprSequence>?), ICopyTrackerTokenSource trackerTokenSource = null) {
            // The parameter is a nullable Option, so only a null argument keeps the current
            // Elements; a supplied Option replaces it even when it holds no sequence.
            PyTupleExpr newNode = PyEmit.Instance.CreateTupleExpr(this.Lpar, elements ?? this.Elements, this.Rpar);
            
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        
        /// <summary>
        /// Elements goes to ctx.Apply as an Option, alongside both punctuators, so the context can
        /// substitute any of the three.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateTupleExpr(ctx.Apply<PyPunctuator>(Lpar), ctx.Apply<PyExprSequence>(Elements), ctx.Apply<PyPunctuator>(Rpar));

        
        #endregion Copy methods

        #region Node Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTupleExpr, PyTupleExpr.Builder> {
            protected override PyTupleExpr CreateErrorNode(ref LocationInfo location) {
                return new PyTupleExpr(ref location);
            }

            protected override PyTupleExpr CreateErrorNode(Sequence<PlainAtom> text) {
                return new PyTupleExpr(text);
            }

            public override PyTupleExpr.Builder CreateBuilder(PyTupleExpr node) {
                return new PyTupleExpr.Builder(node);
            }
        }
        #endregion NodeFactory
    }
}
