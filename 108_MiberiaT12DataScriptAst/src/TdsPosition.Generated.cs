/*
 * Defines the immutable Position node, one of the two concrete start-position variants; its single
 * child slot holds a TdsLiteralExpr. Internal constructors reject a null child and then chain to
 * protected constructors that store it, while error and text constructors leave it unset. Copy and
 * Replace each produce a new node through TdsEmit.Instance. NodeFactory supplies error nodes and
 * builders, the exported Serializer round-trips the one child, and the Builder gathers the child
 * before emitting.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using Miberia.T12Data.Sql.Ast;
    using SnowFlake.Common.Script.Ast;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public partial class TdsPosition : TdsStartPosition
    {
        /// <summary>
        /// The sole child literal. It is null only in nodes built by the error or text
        /// constructors.
        /// </summary>
        public readonly TdsLiteralExpr Position;
        
        public const string NodeName = "Position";
        
        
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type. It must stay unchanged and distinct from the keys of
        /// other node types, or stored data will not map back to this class.
        /// </summary>
        private const long uniqueKey = 639276723739075536L;

        /// <summary>
        /// MemberValidation throws on null, so the ternary always yields position; it only lets the
        /// check run before the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsPosition(TdsLiteralExpr position) : 
                this( MemberValidation(position) ? position : null, 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException whose parameter name comes from NodeName, "Position", when
        /// the child is null; otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsLiteralExpr position)
        {
            string memberName = 
                    position == null ? NodeName : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "TdsPosition must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the child with no check. The int argument only selects this overload, which
        /// deserialization uses with default(int).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsPosition(TdsLiteralExpr position, int __filler) : base(0)
        {
            this.Position = position;
        }
        
        /// <summary>
        /// Checks the child like the constructor above and keeps the source location; the node is
        /// not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsPosition(TdsLiteralExpr position, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this( ref locationInfo, MemberValidation(position) ? position : null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsPosition(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsLiteralExpr position) : base(ref locationInfo, false)
        {
            this.Position = position;
        }
        
        /// <summary>
        /// Passes isError straight through to the base and leaves Position unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsPosition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsPosition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Location-only error node: the base is told isError is true and Position stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsPosition(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsPosition(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.Position;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Position);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// The factory is created on first use and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsPosition, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// Copies the child literal, passing literal through to its Copy, then wraps the result in
        /// a new node. TrackCopy registers the copy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsPosition Copy(TdsLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdsEmit.Instance.CreatePosition(this.Position.Copy(literal, trackerTokenSource));
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Rebuilds the node around whatever the replacer returns for the child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreatePosition(ctx.Apply(this.Position));
        }

        /// <summary>
        /// Maps both error-node shapes onto the error constructors and creates a Builder seeded
        /// from a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsPosition, Builder>
        {
            protected override TdsPosition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsPosition(ref location);
            }


            protected override TdsPosition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsPosition( text);
            }


            public override Builder CreateBuilder(TdsPosition node)
            {
                return new Builder( node);
            }
        }

        /// <summary>
        /// Discovered through its MEF export. Reading casts the first value back to TdsLiteralExpr,
        /// so the order used by WriteChildren must not change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export (typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsPosition>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdsPosition node, SerializerContext ctx)
            {
                ctx.Write(node.Position);
            }
            
            protected override TdsPosition CreateObject(SerializerContext ctx)
            {
                 return new TdsPosition((TdsLiteralExpr)ctx.Read(), default(int));
            }
            
        }

        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<TdsPosition>
        {
            /// <summary>
            /// Pending child value or nested builder, read only when BuildImpl runs.
            /// </summary>
            private Member<TdsLiteralExpr> position;
            
            #region CONSTRUCTORS
            /// <summary>
            /// Copies the origin's Position into the member so an edit starts from the existing
            /// node.
            /// </summary>
            public Builder(TdsPosition origin = null) :
                    base(origin)
            {
                if (origin != null)
                {
                    position.Value = origin.Position;
                }

            }
            #endregion
            
            public override int TypeId => TdsConstants.Position;
            
            public TdsLiteralExpr Position
            {
                get
                {
                    return position.Value;
                }
                set
                {
                    // Null is refused here with ArgumentNullException, so an unset member can only
                    // come from never assigning it.
                    position.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Position)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands out a child builder through GetBuilder for in-place editing; TNode is limited
            /// to TdsLiteralExpr subtypes.
            /// </summary>
            public TBuilder GetPositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TdsLiteralExpr
                    where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref position);
            }
            
            public void SetPositionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                    where TNode : TdsLiteralExpr
            {
                this.position.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the position field by reference, so updates made through it land
            /// on this builder.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetPositionSlot()
            {
                return CreateMemberProxy(this, p => ref p.position);
            }
            /// <summary>
            /// Emits the node through TdsEmit.Instance.Position. An ArgumentNullException raised
            /// while reading the member or emitting is converted by GetMissingMemberException into
            /// a missing-member error.
            /// </summary>
            protected override TdsPosition BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.Position(position.GetValue());
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
