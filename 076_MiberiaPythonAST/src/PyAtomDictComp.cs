/*
 * Wraps one PyDictComp as an atom element of the Python syntax tree, with a node type, one child
 * slot, copying, replacement, serialization and a builder. Values reach the node through
 * validating internal constructors, which throw ArgumentNullException for a null comprehension, or
 * through unchecked protected overloads used by the serializer and by error nodes. The nested
 * Serializer writes the lone child and reads it back in the same order. The nested Builder stores
 * the comprehension as a Member and resolves it with GetValue in BuildImpl before passing it to
 * PyEmit.Instance.AtomDictComp. The node factory is built on first access and shared afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{    
    /// <summary>
    /// An atom node holding exactly one dict comprehension child, which is readonly once the node
    /// is constructed.
    /// </summary>
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    
    public class PyAtomDictComp : PyAtomElem
    {
        public const string NodeName = "AtomDictComp";
        
        /// <summary>
        /// The null check runs first, so a null dictComp throws ArgumentNullException with
        /// parameter name "DictComp" and no node is produced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAtomDictComp(PyDictComp dictComp)
            : this(MemberValidation(dictComp) ? dictComp : null, 0)
        {
        }

        /// <summary>
        /// Exists only to be evaluated inside a constructor initializer; it returns true, or throws
        /// when the value is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyDictComp dictComp) {
            var memberName = dictComp == null ? "DictComp" : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "PyAtomDictComp must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the validating one that
        /// has the same leading parameter; the child is assigned as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomDictComp(PyDictComp dictComp, int __filler) : base(0)
        {
                        this.DictComp = dictComp;
        }

        public readonly PyDictComp DictComp;

        #region Constructor
        
        /// <summary>
        /// Applies the same validation as the location-less constructor and then forwards to the
        /// location-carrying overload, which marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAtomDictComp(PyDictComp dictComp, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dictComp) ? dictComp : null) {}
        
        [ExcludeFromCodeCoverage]
        protected PyAtomDictComp(ref LocationInfo locationInfo, PyDictComp dictComp) : base(ref locationInfo, false)
        {
            this.DictComp = dictComp;
        }

        /// <summary>
        /// DictComp is left unassigned here, so it is null on error nodes created through this
        /// path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomDictComp(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            
        }

        /// LL error node constructor.
        /// <param name="text">The text of the source node.</param>
        [ExcludeFromCodeCoverage]
        protected internal PyAtomDictComp(Sequence<PlainAtom> text) : base(text)
        {
        }
                
        /// Missing node constructor.
        [ExcludeFromCodeCoverage]
        protected internal PyAtomDictComp(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
                        
        [ExcludeFromCodeCoverage]
        protected PyAtomDictComp(PlainAtom node) : base(node) {}
        #endregion
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.AtomDictComp; } }

        /// <summary>
        /// Only index 0 is valid, and it returns the comprehension child; any other index throws
        /// ArgumentException, in line with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) return slot.Fill(DictComp); else throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #region NodeFactory
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAtomDictComp, Builder>
        {
            protected override PyAtomDictComp CreateErrorNode(ref LocationInfo location)
            {
                return new PyAtomDictComp(ref location);
            }

            protected override PyAtomDictComp CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAtomDictComp(text);
            }

            public override Builder CreateBuilder(PyAtomDictComp node)
            {
                return new Builder(node);
            }
            
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<PyAtomDictComp, Builder> Factory
        {
            // The null-coalescing assignment builds the factory once, on the first read, and later
            // reads return that same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        /// <summary>
        /// Delegates to DictComp.Copy with the optional replacement key/value pair and for/if
        /// clauses, wraps the result in a new atom, and then registers the copy with the tracker
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAtomDictComp Copy(PyKvpair kvpair = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateAtomDictComp(DictComp.Copy(kvpair, forIfClauses, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to the child and emits a new atom around the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateAtomDictComp(
            ctx.Apply(DictComp)
        );
        
        
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAtomDictComp>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// There is a single write, and it must stay in step with the single read in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(PyAtomDictComp node, SerializerContext ctx)
            {
                ctx.Write(node.DictComp);
            }

            protected override PyAtomDictComp CreateObject(SerializerContext ctx)
            {
                // The comprehension is cast back from the stream, and the filler 0 routes it to
                // the constructor that skips the null check.
                var result = new PyAtomDictComp(
                    (PyDictComp)ctx.Read(),
                    0
                );
                return result;
            }
        }
        
        private const long uniqueKey = 637822436608511235L;
    
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAtomDictComp>
        {
            private Member<PyDictComp> dictComp;

            public Builder(PyAtomDictComp origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Copies the origin's child into the member so that a builder made from an
                    // existing node starts populated.
                    dictComp.Value = origin.DictComp;
                }
            }
            
            public override int TypeId
            {
                get { return PyConstants.AtomDictComp; }
            }
            
            public PyDictComp DictComp
            {
                get {
                    return dictComp.Value;
                }
                // Setting null throws immediately, so the member can only take non-null values
                // through this setter.
                set { dictComp.SetValue(value ?? throw new ArgumentNullException("value", "DictComp value can't be null."), this); }
            }

            public TBuilder GetDictCompBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : PyDictComp 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dictComp);
            }

            /// <summary>
            /// Convenience overload that uses PyDictComp's own factory, so callers get a
            /// PyDictComp.Builder without naming the factory type.
            /// </summary>
            public PyDictComp.Builder GetDictCompBuilder()
            {
               return GetDictCompBuilder(PyDictComp.Factory);
            }

            public void SetDictCompBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : PyDictComp
            {
                dictComp.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Creates a proxy over this builder's member, reached by reference through the lambda.
            /// </summary>
            public MemberProxy<PyDictComp> GetDictCompSlot()
            {
                return CreateMemberProxy(this, b => ref b.dictComp);
            }
            
            protected override PyAtomDictComp BuildImpl()
            {
                try
                {
                    // Resolution of the member, whether from a stored value or a child builder, is
                    // left to GetValue; an ArgumentNullException raised on this path becomes a
                    // missing-member exception.
                    return PyEmit.Instance.AtomDictComp(dictComp.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
