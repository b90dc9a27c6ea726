/*
 * Represents one starred-or-named expression variant that wraps a single PyNamedExpr child.
 * Internal constructors reject a null child before protected constructors store it, and error
 * constructors make placeholder nodes from a location or raw text. The child is the node's only
 * slot, is serialized as one value, and is rebuilt through PyEmit by Copy, Replace and the nested
 * Builder. The Builder keeps the child in a Member that accepts either a value or a nested
 * builder.
 */
namespace Miberia.Python.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    public class PyStarNameExprNamed : PyStarNamedExpr
    {
        /// <summary>
        /// Sole child; the validating constructors reject null here.
        /// </summary>
        public readonly PyNamedExpr NamedExpr;
        
        public const string NodeName = "StarNameExprNamed";
        
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 637813907758018271L;
        
        /// <summary>
        /// Validation runs as the chained-constructor argument, so a null child throws before
        /// anything is stored.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyStarNameExprNamed(PyNamedExpr namedExpr)
            : this(MemberValidation(namedExpr) ? namedExpr : null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(PyNamedExpr namedExpr)
        {
            // Only one member exists, so the exception always names NamedExpr when it fires.
            string name = namedExpr is null ? "NamedExpr" : null;
            if ((name != null))
            {
                throw new System.ArgumentNullException(name, "PyStarNameExprNamed must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The int parameter exists only to separate this unchecked overload from the internal one
        /// with the same first parameter; deserialization uses it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyStarNameExprNamed(PyNamedExpr namedExpr, int __filler) : 
                base(0)
        {
            this.NamedExpr = namedExpr;
        }
        
        /// <summary>
        /// Validates the child, then stores it together with the supplied location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyStarNameExprNamed(
                PyNamedExpr namedExpr, 
                ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(namedExpr) ? namedExpr : null)
        {
        }
        
        /// <summary>
        /// Passes false as isError, marking a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyStarNameExprNamed(
                ref LocationInfo locationInfo, 
                PyNamedExpr namedExpr) : 
                base(ref locationInfo, false)
        {
            this.NamedExpr = namedExpr;
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyStarNameExprNamed(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node from raw text; NamedExpr is never assigned here and stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyStarNameExprNamed(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error-node constructor passing true as isError; NodeFactory uses it for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyStarNameExprNamed(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyStarNameExprNamed(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return PyConstants.StarNameExprNamed;
            }
        }
        
        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount 1.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.NamedExpr);
            }
            else
            {
                // Any other index is rejected.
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
        public static Factory<PyStarNameExprNamed, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }
        
        /// <summary>
        /// A null namedExpr keeps the current child, so a copy always has one; the tracker source
        /// is passed on to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public PyStarNameExprNamed Copy(PyNamedExpr namedExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyStarNameExprNamed newNode = PyEmit.Instance.CreateStarNameExprNamed((namedExpr ?? this.NamedExpr));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Builds a new node from the child as mapped by the context.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateStarNameExprNamed(ctx.Apply<PyNamedExpr>(this.NamedExpr));
        }
        
        /// <summary>
        /// Provides error nodes and builders for the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<PyStarNameExprNamed, Builder>
        {
            protected override PyStarNameExprNamed CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarNameExprNamed(ref location);
            }
            
            protected override PyStarNameExprNamed CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarNameExprNamed(text);
            }
            
            public override Builder CreateBuilder(PyStarNameExprNamed node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarNameExprNamed>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(PyStarNameExprNamed node, SerializerContext ctx)
            {
                ctx.Write(node.NamedExpr);
            }
            
            protected override PyStarNameExprNamed CreateObject(SerializerContext ctx)
            {
                // Reads the one child written by WriteChildren; the filler overload skips
                // MemberValidation.
                PyStarNameExprNamed n0 = new PyStarNameExprNamed(((PyNamedExpr)(ctx.Read())), 0);
                return n0;
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyStarNameExprNamed>
        {
            /// <summary>
            /// Holds either a concrete child or a nested builder; GetValue is used at build time.
            /// </summary>
            private Member<PyNamedExpr> namedExpr;
            
            public Builder(PyStarNameExprNamed origin = null) : 
                    base(origin)
            {
                if ((origin is not null))
                {
                    // Seeds the member from the origin so an unchanged builder rebuilds the same
                    // child.
                    this.namedExpr.Value = origin.NamedExpr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.StarNameExprNamed;
                }
            }
            
            public PyNamedExpr NamedExpr
            {
                get
                {
                    return this.namedExpr.Value;
                }
                set
                {
                    // Null is rejected here; the builder itself is passed to SetValue along with
                    // the value.
                    this.namedExpr.SetValue((value
                                ?? throw new System.ArgumentNullException("value", "NamedExpr value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Obtains a nested builder for the child from the given factory, working on the member
            /// by reference so changes land in this builder.
            /// </summary>
            public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                        where TNode : PyNamedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref this.namedExpr);
            }

            /// <summary>
            /// Installs an existing builder as the child's source instead of a fixed value.
            /// </summary>
            public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr
            {
                this.namedExpr.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyNamedExpr> GetNamedExprSlot()
            {
                // The lambda returns the field by reference, so writes made through the proxy
                // change this builder's member directly.
                return CreateMemberProxy(this, (subject => {
                            return ref subject.namedExpr;
                        }
                        ));
            }
            
            /// <summary>
            /// With an origin, copies it; if GetValue yields null, Copy falls back to the origin's
            /// NamedExpr. Without an origin, PyEmit creates the node, and a missing child becomes a
            /// missing-member exception.
            /// </summary>
            protected override PyStarNameExprNamed BuildImpl()
            {
                if ((this.Origin is not null))
                {
                    return this.Origin.Copy(this.namedExpr.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.StarNameExprNamed(this.namedExpr.GetValue());
                    }
                    catch (System.ArgumentNullException e)
                    {
                        // Converts PyEmit's null-argument failure into the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
