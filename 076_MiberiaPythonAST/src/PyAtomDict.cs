/*
 * Wraps one PyDict as an atom element of the Python syntax tree, and gives it a node type, one
 * child slot, copying, replacement, serialization and a mutable builder. The internal constructors
 * reject a null dict before chaining to the storing constructors, while the error and missing-node
 * constructors leave Dict null. The nested Serializer writes the single child and reads it back in
 * the same position. The nested Builder holds either a finished PyDict or a child builder, and
 * BuildImpl resolves whichever is present and hands it to PyEmit.Instance.AtomDict. The shared
 * node factory is created on first access and reused after that.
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
    /// An atom node whose only child is a dictionary display; because the child field is readonly,
    /// any change has to go through Copy, Replace or the Builder.
    /// </summary>
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    
    public class PyAtomDict : PyAtomElem
    {
        public const string NodeName = "AtomDict";
        
        /// <summary>
        /// Validating entry point: MemberValidation runs inside the chaining expression, so a null
        /// dict throws ArgumentNullException with parameter name "Dict" before any field is set;
        /// otherwise the same dict is forwarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAtomDict(PyDict dict)
            : this(MemberValidation(dict) ? dict : null, 0)
        {
        }

        /// <summary>
        /// Returns true only so it can sit inside a constructor-chaining expression; it never
        /// returns false, because a null argument throws instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyDict dict) {
            var memberName = dict == null ? "Dict" : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "PyAtomDict must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores dict without a null check; the unused int only gives this overload a signature
        /// distinct from the validating one, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomDict(PyDict dict, int __filler) : base(0)
        {
                        this.Dict = dict;
        }

        public readonly PyDict Dict;

        #region Constructor
        
        /// <summary>
        /// Runs the same null check as the location-less constructor, then chains to the
        /// location-carrying constructor with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAtomDict(PyDict dict, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dict) ? dict : null) {}
        
        [ExcludeFromCodeCoverage]
        protected PyAtomDict(ref LocationInfo locationInfo, PyDict dict) : base(ref locationInfo, false)
        {
            this.Dict = dict;
        }

        /// <summary>
        /// Sets the error flag as given and assigns no child, so Dict stays null on nodes built
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomDict(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            
        }

        /// LL error node constructor.
        /// <param name="text">The text of the source node.</param>
        [ExcludeFromCodeCoverage]
        protected internal PyAtomDict(Sequence<PlainAtom> text) : base(text)
        {
        }
                
        /// Missing node constructor.
        [ExcludeFromCodeCoverage]
        protected internal PyAtomDict(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
                        
        [ExcludeFromCodeCoverage]
        protected PyAtomDict(PlainAtom node) : base(node) {}
        #endregion
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.AtomDict; } }

        /// <summary>
        /// Slot 0 is the Dict child and any other index throws ArgumentException, which matches the
        /// SlotCount of 1 below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) return slot.Fill(Dict); else throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #region NodeFactory
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAtomDict, Builder>
        {
            protected override PyAtomDict CreateErrorNode(ref LocationInfo location)
            {
                return new PyAtomDict(ref location);
            }

            protected override PyAtomDict CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAtomDict(text);
            }

            public override Builder CreateBuilder(PyAtomDict node)
            {
                return new Builder(node);
            }
            
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<PyAtomDict, Builder> Factory
        {
            // Creates the factory on the first read and returns the same instance on every later
            // read.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        /// <summary>
        /// Copies the child through its own Copy, passing along the optional key/value-pair
        /// replacement and tracker, wraps the copied dict in a new node, and then records the copy
        /// against the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAtomDict Copy(Option<PyDoubleStarKvpairs>? doubleStarKvpairs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateAtomDict(Dict.Copy(doubleStarKvpairs, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer context over the single child and emits a fresh atom around whatever
        /// it returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateAtomDict(
            ctx.Apply(Dict)
        );
        
        
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAtomDict>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject; with one child, the
            /// stream holds just the dict.
            /// </summary>
            protected override void WriteChildren(PyAtomDict node, SerializerContext ctx)
            {
                ctx.Write(node.Dict);
            }

            protected override PyAtomDict CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the non-validating constructor, so the value read is
                // stored as it comes back.
                var result = new PyAtomDict(
                    (PyDict)ctx.Read(),
                    0
                );
                return result;
            }
        }
        
        private const long uniqueKey = 637822429459290408L;
    
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAtomDict>
        {
            private Member<PyDict> dict;

            public Builder(PyAtomDict origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from origin, so an edit starts from the existing dict
                    // rather than from an empty slot.
                    dict.Value = origin.Dict;
                }
            }
            
            public override int TypeId
            {
                get { return PyConstants.AtomDict; }
            }
            
            public PyDict Dict
            {
                get {
                    return dict.Value;
                }
                // Null is rejected before SetValue, which also receives this builder as its owner.
                set { dict.SetValue(value ?? throw new ArgumentNullException("value", "Dict value can't be null."), this); }
            }

            public TBuilder GetDictBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : PyDict 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands the dict member by reference to the base GetBuilder together with the
                // caller's factory.
                return GetBuilder(factory, ref dict);
            }

            public void SetDictBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : PyDict
            {
                dict.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyDict> GetDictSlot()
            {
                return CreateMemberProxy(this, b => ref b.dict);
            }
            
            protected override PyAtomDict BuildImpl()
            {
                try
                {
                    // A child builder in the member takes priority: if one is present, its Build
                    // result is used, and only without one does dict.Value apply.
                    return PyEmit.Instance.AtomDict((((IBuilder<PyDict>)dict.Builder)?.Build() ?? dict.Value));
                }
                catch (ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while emitting is rethrown as the base
                    // class's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
