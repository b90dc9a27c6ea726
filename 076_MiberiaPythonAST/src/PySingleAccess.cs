/*
 * Represents a Python expression atom that wraps a single name node. As in its sibling nodes,
 * internal constructors null-check Name before chaining to protected constructors that store it,
 * and protected error and raw-text constructors serve the NodeFactory. An implicit conversion lets
 * a plain string stand where a PySingleAccess is expected. The one child is exposed as slot 0, and
 * Copy and Replace produce new nodes through PyEmit.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
    public partial class PySingleAccess: PyExprAtom {
        public readonly PyName Name;
        
        /// <summary>
        /// For example, "x" is first turned into a PyName by PyEmit.Instance.Name and then wrapped
        /// by PyEmit.Instance.SingleAccess.
        /// </summary>
        public static implicit operator PySingleAccess(string name) {
            return PyEmit.Instance.SingleAccess(PyEmit.Instance.Name(name));
        }
        
        #region Constructors

        #region Without location
        /// <summary>
        /// MemberValidation throws on a null name or returns true, so the conditional always passes
        /// the given name on.
        /// </summary>
        internal PySingleAccess(PyName name)
            : this(MemberValidation(name) ? name : default(PyName), 0) {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name) {
            var emptyMemberName =
                name == null ? "Name"
                : null;
            
            if (emptyMemberName != null)
                throw new System.ArgumentNullException(emptyMemberName, "PySingleAccess must not contain null members.");
            
            return true;
        }
        
        /// <summary>
        /// The int only separates this unchecked overload from the internal one; the serializer
        /// calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySingleAccess(PyName name, int __filler) : base(0) {
            Name = name;
        }
        #endregion

        #region With LocationInfo
        [ExcludeFromCodeCoverage]
        internal PySingleAccess(PyName name
            , ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(name) ? name : default(PyName)) {
        }
        
        [ExcludeFromCodeCoverage]
        protected PySingleAccess(ref LocationInfo locationInfo, PyName name) :
            base(ref locationInfo, false) {
            Name = name;
        }
        
        [ExcludeFromCodeCoverage]
        protected PySingleAccess(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
        }
        #endregion
        #endregion
        
        #region Constructors
        [ExcludeFromCodeCoverage]
        protected internal PySingleAccess(Sequence<PlainAtom> text) : base(text) {
        }
        
        /// <summary>
        /// Error node: Name stays null and isError is always true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySingleAccess(ref LocationInfo locationInfo) :  base(ref locationInfo, true) {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected PySingleAccess(PlainAtom node) :  base(node) {
            
        }
        #endregion
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return PyConstants.SingleAccess;
            }
        }
        
        /// <summary>
        /// Only index 0 is valid and it fills the slot with Name, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) return slot.Fill(Name);
            else
                throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 1;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and cached here.
        /// </summary>
        private static Factory<PySingleAccess, PySingleAccess.Builder> factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<PySingleAccess, PySingleAccess.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        #region Copy methods
        
        /// <summary>
        /// Copies the current node, the parent node or tree root node asociated with the current node, will be discarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySingleAccess Copy(PyName name =  default(PyName), ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null name argument keeps this node's Name, so Copy() with no arguments duplicates
            // the node.
            PySingleAccess newNode = PyEmit.Instance.CreateSingleAccess(name == null ? this.Name : name);
            
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        
        /// <summary>
        /// Name goes through ctx.Apply so the context can substitute it in the rebuilt node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateSingleAccess(ctx.Apply<PyName>(Name));

        
        #endregion Copy methods

        #region Node Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySingleAccess, PySingleAccess.Builder> {
            protected override PySingleAccess CreateErrorNode(ref LocationInfo location) {
                return new PySingleAccess(ref location);
            }

            protected override PySingleAccess CreateErrorNode(Sequence<PlainAtom> text) {
                return new PySingleAccess(text);
            }

            public override PySingleAccess.Builder CreateBuilder(PySingleAccess node) {
                return new PySingleAccess.Builder(node);
            }
        }
        #endregion NodeFactory
    }
}
