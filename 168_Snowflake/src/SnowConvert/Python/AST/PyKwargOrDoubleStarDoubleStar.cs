/*
 * Defines a Python syntax tree node that wraps exactly one PyDoubleStarExpr child, as one concrete
 * variant of PyKwargOrDoubleStar. Well-formed nodes enter through the internal constructors, which
 * reject a null child before chaining to protected constructors that store it. Error nodes come
 * from the nested factory and leave the child null. The child is exposed to generic traversal as
 * slot 0, written and read back by the exported serializer, and rebuilt through PyEmit by Copy and
 * Replace, while the nested Builder holds it in a mutable Member until BuildImpl produces the
 * node.
 */
using System;


using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// The single child is a readonly field, so a node never changes after construction; edits go
    /// through Builder, Copy or Replace, each of which yields a new node.
    /// </summary>
    public class PyKwargOrDoubleStarDoubleStar: PyKwargOrDoubleStar 
    {
        #region common code
        

        /// <summary>
        /// Assigned only by the constructors that take a child; it stays null on error nodes built
        /// from a location or from source text.
        /// </summary>
        public readonly PyDoubleStarExpr DoubleStarExpr;

        public const string NodeName = "KwargOrDoubleStarDoubleStar";

        /// <summary>
        /// Reports the name of the wrapped double-star expression instead of a name of its own.
        /// </summary>
        public override string GetName()
        {
            return DoubleStarExpr.GetName();
        }

        /// <summary>
        /// The ternary always yields doubleStarExpr, because MemberValidation either throws or
        /// returns true; routing the check through an expression lets the null test run inside the
        /// constructor initializer, before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr)
            : this(MemberValidation(doubleStarExpr) ? doubleStarExpr : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyDoubleStarExpr doubleStarExpr)
        {
            // The exception names the DoubleStarExpr field rather than the parameter, so the
            // message points at the missing member.
            _ = doubleStarExpr ?? throw new ArgumentNullException(nameof(DoubleStarExpr), $"{nameof(PyKwargOrDoubleStarDoubleStar)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is ignored and only makes this signature differ from the internal
        /// one-argument constructor; callers pass 0. No null check happens here, and the serializer
        /// calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr,int __filler) : base(0)
        {
            DoubleStarExpr = doubleStarExpr;

        }

        /// <summary>
        /// Same null check as the one-argument constructor, plus a source location; the argument
        /// order is swapped so the chain resolves to the protected (ref location, child) overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr, [NotNull] ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(doubleStarExpr) ? doubleStarExpr : null)
        {
        }


        /// <summary>
        /// Passes false as the error flag, marking the node as well-formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrDoubleStarDoubleStar(ref LocationInfo locationInfo, PyDoubleStarExpr doubleStarExpr) : base(ref locationInfo, false)
        {
            DoubleStarExpr = doubleStarExpr;
            
        }

        /// <summary>
        /// Lets a subclass pick the error flag itself without supplying a child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrDoubleStarDoubleStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw source text; DoubleStarExpr is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyKwargOrDoubleStarDoubleStar(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with true passed as the error flag; DoubleStarExpr is left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyKwargOrDoubleStarDoubleStar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected PyKwargOrDoubleStarDoubleStar(PlainAtom node) : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.KwargOrDoubleStarDoubleStar;
        
        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index, negatives
        /// included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(DoubleStarExpr);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// Backing cache for the Factory property, created on first read and reused after that.
        /// </summary>
        private static KwargOrDoubleStarDoubleStarFactory factory;
        //@@ <summary>
        /// Factory for creating KwargOrDoubleStarDoubleStar nodes.
        /// </summary>
        //@@ </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyKwargOrDoubleStarDoubleStar, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new KwargOrDoubleStarDoubleStarFactory());
                
            }
        }
        
        /// <summary>
        /// Copies the child by forwarding expr and the tracker source to its own Copy, wraps that
        /// copy in a new node through PyEmit, then hands the new node and the same tracker source
        /// to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargOrDoubleStarDoubleStar Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyKwargOrDoubleStarDoubleStar result = PyEmit.Instance.CreateKwargOrDoubleStarDoubleStar(DoubleStarExpr.Copy(expr, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Rebuilds the parent from whatever the replacer context returns for the child, so a
        /// replacement inside the child yields a new parent node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateKwargOrDoubleStarDoubleStar(ctx.Apply(DoubleStarExpr));
        }

        

        // KwargOrDoubleStarDoubleStar factory
        [ExcludeFromCodeCoverage]
        private class KwargOrDoubleStarDoubleStarFactory : Factory<PyKwargOrDoubleStarDoubleStar, Builder>
        {
            /// <summary>
            /// Both overloads produce error nodes, and neither sets the child.
            /// </summary>
            protected override PyKwargOrDoubleStarDoubleStar CreateErrorNode([NotNull] ref LocationInfo location)
            {
                return new PyKwargOrDoubleStarDoubleStar(ref location);
            }

            protected override PyKwargOrDoubleStarDoubleStar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyKwargOrDoubleStarDoubleStar(text);
            }

            public override Builder CreateBuilder(PyKwargOrDoubleStarDoubleStar node)
            {
                return new Builder(node);
            }
        }

        // KwargOrDoubleStarDoubleStar serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyKwargOrDoubleStarDoubleStar>
        {
            /// <summary>
            /// Returns the uniqueKey constant, which tags this node type in serialized output.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single child; CreateObject reads exactly one value back, so the two must
            /// stay in step.
            /// </summary>
            protected override void WriteChildren(PyKwargOrDoubleStarDoubleStar node, SerializerContext ctx)
            {
                ctx.Write(node.DoubleStarExpr);
            }

            protected override PyKwargOrDoubleStarDoubleStar CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so the child read back is stored without a
                // null check; the cast throws InvalidCastException if the value read is not a
                // PyDoubleStarExpr.
                return new PyKwargOrDoubleStarDoubleStar((PyDoubleStarExpr)ctx.Read(), 0);
            }

        }
        private const long uniqueKey = 638309936253111010L;
        #endregion
    
        #region builder        
        // KwargOrDoubleStarDoubleStar builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyKwargOrDoubleStarDoubleStar>
        {
        
            /// <summary>
            /// Mutable holder for the child while building; it stays unset when the builder starts
            /// without an origin.
            /// </summary>
            Member<PyDoubleStarExpr> doubleStarExpr;

            /// <summary>
            /// With an origin, the builder starts from that node's child, so only changed members
            /// need setting; with null, it starts empty.
            /// </summary>
            public Builder(PyKwargOrDoubleStarDoubleStar origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.doubleStarExpr.Value = origin.DoubleStarExpr;
                }
            }

            public override int TypeId => PyConstants.KwargOrDoubleStarDoubleStar;

            public PyDoubleStarExpr DoubleStarExpr
            {
                get
                {
                    return this.doubleStarExpr.Value;
                }
                set
                {
                    // Null is rejected here, before SetValue, and the builder passes itself as the
                    // owner of the member.
                    this.doubleStarExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DoubleStarExpr value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a child builder created through the given factory and bound to this builder's
            /// member slot.
            /// </summary>
            public TBuilder GetDoubleStarExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyDoubleStarExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyDoubleStarExpr, TNode, TBuilder>(factory, ref this.doubleStarExpr);
            }
            /// <summary>
            /// Stores a child builder instead of a finished node in the same member slot.
            /// </summary>
            public void SetDoubleStarExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyDoubleStarExpr
            {
                this.doubleStarExpr.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the member by reference, so writes through it change this
            /// builder's slot.
            /// </summary>
            public MemberProxy<PyDoubleStarExpr> GetDoubleStarExprSlot()
            {
                return CreateMemberProxy(this, p => ref p.doubleStarExpr);
            }

            /// <summary>
            /// Creates the node from the member's value; an ArgumentNullException raised while
            /// reading the member or creating the node is rethrown as the exception
            /// GetMissingMemberException returns, so an unset child surfaces as a missing-member
            /// error.
            /// </summary>
            protected override PyKwargOrDoubleStarDoubleStar BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.KwargOrDoubleStarDoubleStar(this.doubleStarExpr.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
                
    }
}
