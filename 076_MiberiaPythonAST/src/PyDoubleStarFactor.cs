/*
 * Represents a Python node that pairs a double-star operator token with a factor operand, stored
 * as two readonly children. Ordinary construction goes through internal constructors that
 * null-check both children and then chain to protected constructors that assign the fields, with
 * or without location info. Other protected constructors build error or raw-text nodes for the
 * nested NodeFactory. GetSlot and SlotCount expose the children in a fixed order, operator then
 * factor, for generic tree walks. Copy and Replace never change this node; they build a new one
 * through PyEmit.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
    public partial class PyDoubleStarFactor: PyCompound {
        /// <summary>
        /// Operator token exposed as slot 0; Copy reuses it unchanged.
        /// </summary>
        public readonly PyOperator DoubleStar;
        public readonly PyFactor Factor;
        
        #region Constructors

        #region Without location
        /// <summary>
        /// Validation runs inside the constructor initializer through the conditional:
        /// MemberValidation either throws or returns true, so the default branch is never taken and
        /// the given doubleStar is passed on.
        /// </summary>
        internal PyDoubleStarFactor(PyOperator doubleStar , PyFactor factor)
            : this(MemberValidation(doubleStar, factor) ? doubleStar : default(PyOperator), factor, 0) {
        }
        
        /// <summary>
        /// DoubleStar is checked before Factor, so when both are null the exception names
        /// DoubleStar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator doubleStar, PyFactor factor) {
            var emptyMemberName =
                doubleStar == null ? "DoubleStar"
                : factor == null ? "Factor"
                : null;
            
            if (emptyMemberName != null)
                throw new System.ArgumentNullException(emptyMemberName, "PyDoubleStarFactor must not contain null members.");
            
            return true;
        }
        
        /// <summary>
        /// The trailing int only tells this unchecked overload apart from the internal one with the
        /// same child types; the serializer calls it with 0 when reading a node back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarFactor(PyOperator doubleStar, PyFactor factor, int __filler) : base(0) {
            DoubleStar = doubleStar;
            Factor = factor;
        }
        #endregion

        #region With LocationInfo
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarFactor(PyOperator doubleStar , PyFactor factor
            , ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(doubleStar, factor) ? doubleStar : default(PyOperator), factor) {
        }
        
        /// <summary>
        /// Assigns the children without checks; the internal location-aware constructor validates
        /// them before chaining here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarFactor(ref LocationInfo locationInfo, PyOperator doubleStar, PyFactor factor) :
            base(ref locationInfo, false) {
            DoubleStar = doubleStar;
            Factor = factor;
        }
        
        /// <summary>
        /// Leaves both children null and passes isError straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarFactor(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
        }
        #endregion
        #endregion
        
        #region Constructors
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarFactor(Sequence<PlainAtom> text) : base(text) {
        }
        
        /// <summary>
        /// Builds an error node: isError is always true and both children stay null; NodeFactory
        /// uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarFactor(ref LocationInfo locationInfo) :  base(ref locationInfo, true) {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarFactor(PlainAtom node) :  base(node) {
            
        }
        #endregion
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return PyConstants.DoubleStarFactor;
            }
        }
        
        /// <summary>
        /// Index 0 yields DoubleStar and index 1 yields Factor, matching SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) return slot.Fill(DoubleStar);
            if (index == 1) return slot.Fill(Factor);
            else
                throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and cached here for later reads.
        /// </summary>
        private static Factory<PyDoubleStarFactor, PyDoubleStarFactor.Builder> factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<PyDoubleStarFactor, PyDoubleStarFactor.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        #region Copy methods
        
        /// <summary>
        /// Copies the current node, the parent node or tree root node asociated with the current node, will be discarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarFactor Copy(PyFactor factor =  default(PyFactor), ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null factor keeps the current Factor, so Copy() with no arguments duplicates the
            // node; the operator always comes from this node.
            PyDoubleStarFactor newNode = PyEmit.Instance.CreateDoubleStarFactor(this.DoubleStar, factor ?? this.Factor);
            
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        
        /// <summary>
        /// Each child goes through ctx.Apply, so the context can substitute either one; the result
        /// is a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateDoubleStarFactor(ctx.Apply<PyOperator>(DoubleStar), ctx.Apply<PyFactor>(Factor));

        
        #endregion Copy methods

        #region Node Factory
        /// <summary>
        /// Gives the shared factory machinery the error-node constructors and the Builder for this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyDoubleStarFactor, PyDoubleStarFactor.Builder> {
            protected override PyDoubleStarFactor CreateErrorNode(ref LocationInfo location) {
                return new PyDoubleStarFactor(ref location);
            }

            protected override PyDoubleStarFactor CreateErrorNode(Sequence<PlainAtom> text) {
                return new PyDoubleStarFactor(text);
            }

            public override PyDoubleStarFactor.Builder CreateBuilder(PyDoubleStarFactor node) {
                return new PyDoubleStarFactor.Builder(node);
            }
        }
        #endregion NodeFactory
    }
}
