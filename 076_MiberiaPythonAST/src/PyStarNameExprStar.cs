/*
 * Represents the starred variant of a starred-or-named expression, a node wrapping a single
 * PyStarBitwiseOr child. Internal constructors reject a null child before protected constructors
 * store it, and error constructors make placeholder nodes from a location or raw text. The child
 * is the only slot, serialized as one value, and rebuilt through PyEmit by Copy, Replace and the
 * nested Builder. Copy works one level deeper than a plain child swap, delegating to the child's
 * own Copy.
 */
namespace Miberia.Python.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    public class PyStarNameExprStar : PyStarNamedExpr
    {
        /// <summary>
        /// Sole child; the validating constructors reject null here.
        /// </summary>
        public readonly PyStarBitwiseOr StarBitwiseOr;
        
        public const string NodeName = "StarNameExprStar";
        
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 637813907758028270L;
        
        /// <summary>
        /// The null check runs as the chained-constructor argument, before the child is stored.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyStarNameExprStar(PyStarBitwiseOr starBitwiseOr)
            : this(MemberValidation(starBitwiseOr) ? starBitwiseOr : null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(PyStarBitwiseOr starBitwiseOr)
        {
            // With a single member, the exception always names StarBitwiseOr when it fires.
            string name = starBitwiseOr is null ? "StarBitwiseOr" : null;
            if ((name != null))
            {
                throw new System.ArgumentNullException(name, "PyStarNameExprStar must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The int parameter only distinguishes this unchecked overload; the serializer calls it,
        /// so no validation runs there.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyStarNameExprStar(PyStarBitwiseOr starBitwiseOr, int __filler) : 
                base(0)
        {
            this.StarBitwiseOr = starBitwiseOr;
        }
        
        /// <summary>
        /// Validates the child, then stores it with the supplied location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyStarNameExprStar(
                PyStarBitwiseOr starBitwiseOr, 
                ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(starBitwiseOr) ? starBitwiseOr : null)
        {
        }
        
        /// <summary>
        /// Passes false as isError, marking a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyStarNameExprStar(
                ref LocationInfo locationInfo, 
                PyStarBitwiseOr starBitwiseOr) : 
                base(ref locationInfo, false)
        {
            this.StarBitwiseOr = starBitwiseOr;
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyStarNameExprStar(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node from raw text; StarBitwiseOr is never assigned and stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyStarNameExprStar(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error-node constructor passing true as isError; used by NodeFactory for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyStarNameExprStar(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyStarNameExprStar(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return PyConstants.StarNameExprStar;
            }
        }
        
        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.StarBitwiseOr);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<PyStarNameExprStar, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }
        
        /// <summary>
        /// Takes a PyBitwiseOr, not a PyStarBitwiseOr. The child's Copy is called even when
        /// bitwiseOr is null, so the result always holds a freshly copied child, never this node's
        /// child instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public PyStarNameExprStar Copy(PyBitwiseOr bitwiseOr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyStarNameExprStar newNode = 
                    PyEmit.Instance.CreateStarNameExprStar(this.StarBitwiseOr.Copy(bitwiseOr, trackerTokenSource));
            // The same tracker source is handed to both the child copy and this node's TrackCopy.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Builds a new node from the child as mapped by the context.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateStarNameExprStar(ctx.Apply<PyStarBitwiseOr>(this.StarBitwiseOr));
        }
        
        /// <summary>
        /// Provides error nodes and builders for the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<PyStarNameExprStar, Builder>
        {
            protected override PyStarNameExprStar CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarNameExprStar(ref location);
            }
            
            protected override PyStarNameExprStar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarNameExprStar(text);
            }
            
            public override Builder CreateBuilder(PyStarNameExprStar node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarNameExprStar>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(PyStarNameExprStar node, SerializerContext ctx)
            {
                ctx.Write(node.StarBitwiseOr);
            }
            
            protected override PyStarNameExprStar CreateObject(SerializerContext ctx)
            {
                // Reads back the single child written by WriteChildren; the filler overload skips
                // MemberValidation.
                PyStarNameExprStar n0 = new PyStarNameExprStar(((PyStarBitwiseOr)(ctx.Read())), 0);
                return n0;
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyStarNameExprStar>
        {
            /// <summary>
            /// Holds either a concrete child or a nested builder; resolved with GetValue at build
            /// time.
            /// </summary>
            private Member<PyStarBitwiseOr> starBitwiseOr;
            
            public Builder(PyStarNameExprStar origin = null) : 
                    base(origin)
            {
                if ((origin is not null))
                {
                    // Seeds the member from the origin so an untouched builder rebuilds the same
                    // child.
                    this.starBitwiseOr.Value = origin.StarBitwiseOr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.StarNameExprStar;
                }
            }
            
            public PyStarBitwiseOr StarBitwiseOr
            {
                get
                {
                    return this.starBitwiseOr.Value;
                }
                set
                {
                    // Null is rejected here; the builder is passed to SetValue with the value.
                    this.starBitwiseOr.SetValue((value
                                ?? throw new System.ArgumentNullException("value", "StarBitwiseOr value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Obtains a nested builder for the child from the given factory, working on the member
            /// by reference so edits land here.
            /// </summary>
            public TBuilder GetStarBitwiseOrBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                        where TNode : PyStarBitwiseOr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyStarBitwiseOr, TNode, TBuilder>(factory, ref this.starBitwiseOr);
            }

            /// <summary>
            /// Installs an existing builder as the child's source in place of a fixed value.
            /// </summary>
            public void SetStarBitwiseOrBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarBitwiseOr
            {
                this.starBitwiseOr.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyStarBitwiseOr> GetStarBitwiseOrSlot()
            {
                // The lambda returns the field by reference, so proxy writes update this builder's
                // member directly.
                return CreateMemberProxy(this, (subject => {
                            return ref subject.starBitwiseOr;
                        }
                        ));
            }
            
            /// <summary>
            /// Always builds through PyEmit from the current member value, even when the builder
            /// was made from an origin node. A missing child arrives as ArgumentNullException and
            /// is converted to the builder's missing-member exception.
            /// </summary>
            protected override PyStarNameExprStar BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.StarNameExprStar(this.starBitwiseOr.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
