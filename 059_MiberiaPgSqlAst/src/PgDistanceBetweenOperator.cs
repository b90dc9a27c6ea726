/*
 * Represents a binary SQL expression node with a left SqlExpr, a PgOperator and a right SqlExpr on
 * top of PgBinaryOperatorBase, and has the same shape as PgDeleteFieldOperator. The internal
 * constructors reject null children through MemberValidation, while the filler, location and error
 * overloads hand their arguments directly to the base. GetSlot and SlotCount expose the children
 * by position, and the nested Serializer keeps that Left, Operator, Right order when writing and
 * reading. Copy, Replace and the nested Builder all produce new nodes through PgEmit.Instance, and
 * the lazily created static Factory joins the builder to the error-node constructors.
 */
#pragma warning disable 1591

namespace Miberia.Pg.Sql.Ast {
    using System;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using static Zenletia.Common.AST.Compound;
    
    /// <summary>
    ///  Generated from: PgDistanceBetweenOperator
    /// </summary>
    public partial class PgDistanceBetweenOperator : PgBinaryOperatorBase {
        
        /// <summary>
        /// Public name constant for this node kind; the code in this class does not use it.
        /// </summary>
        public const string NodeName = "DistanceBetweenOperator";
        
        /// <summary>
        /// Backing field for Factory, filled on the first read of that property.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned by the nested Serializer as its Key; its value differs from the one in
        /// PgDeleteFieldOperator.
        /// </summary>
        private const long uniqueKey = 639276723731924724L;
        
        /// <summary>
        /// Typed alias for the inherited Operator child, the value held in slot 1.
        /// </summary>
        public PgOperator DistanceBetween => this.Operator;
        
        /// <summary>
        /// Casts the integer 8 to the precedence enum, the same value PgDeleteFieldOperator
        /// returns.
        /// </summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence => (Miberia.AnsiSql.AST.Precedence)8;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDistanceBetweenOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal      PgDistanceBetweenOperator(Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) : 
                this((MemberValidation(left, @operator, right) ? left : default(Miberia.AnsiSql.AST.SqlExpr)), @operator, right, 0) {
        }
        
        /// <summary>
        /// Either throws or returns true, which lets the internal constructors validate inside a
        /// this(...) initializer expression; after it returns, the ternary always picks left. The
        /// overload with the extra int parameter exists only to have a distinct signature, and it
        /// skips this check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) {
            // Checks Left first, then Operator, then Right, so only the first null found is
            // reported; a null operator with a null right names "Operator".
            var nullMember = 
                (left == null) ? "Left" : 
                (@operator == null) ? "Operator" : 
                (right == null) ? "Right" : 
                default(string);
            if ((nullMember != null)) {
                throw new System.ArgumentNullException(nullMember, "PgDistanceBetweenOperator must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PgDistanceBetweenOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected      PgDistanceBetweenOperator(Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, int __filler) : 
                base(left, @operator, right, 0) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDistanceBetweenOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal      PgDistanceBetweenOperator(Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(left, @operator, right) ? left : default(Miberia.AnsiSql.AST.SqlExpr)), @operator, right) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDistanceBetweenOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected      PgDistanceBetweenOperator(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) : 
                base(ref locationInfo, left, @operator, right) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDistanceBetweenOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected      PgDistanceBetweenOperator(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDistanceBetweenOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal      PgDistanceBetweenOperator(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDistanceBetweenOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal      PgDistanceBetweenOperator(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDistanceBetweenOperator"/>
        /// </summary>
        /// <param name="node">serialization constructor</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected      PgDistanceBetweenOperator(PlainAtom node) : 
                base(node) {
        }
        
        /// <summary>
        /// Type code read from PgConstants.DistanceBetweenOperator, the same one Builder.TypeId
        /// returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override System.Int32 AstType => PgConstants.DistanceBetweenOperator;

        /// <summary>
        /// Positional access for generic traversal: 0 gives Left, 1 gives Operator, 2 gives Right,
        /// in the same order the Serializer writes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override System.Int32 GetSlot(System.Int32 index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Right);
                // Indexes outside 0..2 throw ArgumentException.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Kept in step with the three indexes that GetSlot accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override System.Int32 SlotCount => 3;
        
        /// <summary>
        /// The NodeFactory is made on first access and that same instance is returned afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgDistanceBetweenOperator, Builder> Factory {
            get {
                if ((factory == null)) {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        
        /// <summary>
        /// Routes a copy request made through the base type to the typed Copy, so the result is
        /// still a PgDistanceBetweenOperator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override PgBinaryOperatorBase CopyBinaryOperatorBase(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) {
            return this.Copy(left, right, trackerTokenSource);
        }

        /// <summary>Returns a deep copy of the <see cref="PgDistanceBetweenOperator"/>.</summary>
        /// <returns>The copied compound.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgDistanceBetweenOperator Copy(
            Miberia.AnsiSql.AST.SqlExpr left = default(Miberia.AnsiSql.AST.SqlExpr), 
            Miberia.AnsiSql.AST.SqlExpr right = default(Miberia.AnsiSql.AST.SqlExpr), 
            ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Null arguments fall back to the current operands through ??, and the operator is
            // always kept; for example, Copy(left: y) yields y, the original Operator and the
            // original Right.
            var copied = PgEmit.Instance.CreateDistanceBetweenOperator((left ?? this.Left), this.Operator, (right ?? this.Right));
            // Links the copy to this node through the optional token source before returning it.
            this.TrackCopy(copied, trackerTokenSource);
            return copied;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer to all three children, the operator as well, which Copy does
            // not do, and builds the result with PgEmit.
            return PgEmit.Instance.CreateDistanceBetweenOperator(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }
        
        /// <summary>
        /// Feeds the generic Factory with error nodes, built either from a location or from raw
        /// text, and with builders seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgDistanceBetweenOperator, Builder> {
            protected override PgDistanceBetweenOperator CreateErrorNode(ref LocationInfo location) {
                return new PgDistanceBetweenOperator(ref location);
            }
            /// <summary>
            /// The text-based error node goes to the base text constructor.
            /// </summary>
            protected override PgDistanceBetweenOperator CreateErrorNode(Sequence<PlainAtom> text) {
                return new PgDistanceBetweenOperator(text);
            }
            /// <summary>
            /// The builder keeps the node as its origin and starts from its Left and Right.
            /// </summary>
            public override Builder CreateBuilder(PgDistanceBetweenOperator node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// A serializer for <see cref="PgDistanceBetweenOperator"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgDistanceBetweenOperator> {
            
            /// <summary>
            /// The Export attribute makes this class discoverable as an ISerializerDelegate; the
            /// key comes from uniqueKey.
            /// </summary>
            public override System.Int64 Key => PgDistanceBetweenOperator.uniqueKey;
            /// <summary>
            /// Writes the children as Left, Operator, Right, the order in which CreateObject reads
            /// them back.
            /// </summary>
            protected override void WriteChildren(PgDistanceBetweenOperator node, SerializerContext ctx) {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// The three reads must follow the write order, because each value is cast to the child
            /// type expected at that position. The node is built through the filler overload, which
            /// does not call MemberValidation.
            /// </summary>
            protected override PgDistanceBetweenOperator CreateObject(SerializerContext ctx) {
                return new PgDistanceBetweenOperator(
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 
                    (PgOperator)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 
                    0);
            }
        }
        
        /// <summary>
        /// Mutable builder holding only the two operands. Built from an origin, it keeps that
        /// node's operator; built without one, it relies on
        /// PgEmit.Instance.DistanceBetweenOperator, which is given no operator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgDistanceBetweenOperator>{
            
            /// <summary>
            /// Member wrapper that can hold a finished operand or a nested builder.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlExpr> left;
            
            private Member<Miberia.AnsiSql.AST.SqlExpr> right;
            
            /// <summary>
            /// With an origin, its Left and Right are preloaded; otherwise the members stay at
            /// their defaults until set.
            /// </summary>
            public Builder(PgDistanceBetweenOperator origin = default(PgDistanceBetweenOperator)) : 
                    base(origin) {
                if ((origin != null)) {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            public override System.Int32 TypeId { get { return PgConstants.DistanceBetweenOperator; } }

            /// <summary>
            /// Assigning null throws ArgumentNullException before SetValue runs; reading returns
            /// only the stored value.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlExpr Left { 
                get { return this.left.Value; } 
                set { this.left.SetValue(
                    ((value != null) ?  value : throw  new System.ArgumentNullException("value", "Left value can\'t be null.")), this); }
            }
            
            /// <summary>
            /// Creates a nested builder for the left operand through the given factory and stores
            /// it in the left member.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                    where TNode : Miberia.AnsiSql.AST.SqlExpr 
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>{
                return this.GetBuilder(factory, ref this.left);
            }
            
            /// <summary>
            /// Stores an existing builder in the left member in place of a value.
            /// </summary>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr {
                this.left.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The static lambda hands back a ref to the left field, so the proxy works on this
            /// builder's own member and captures nothing.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLeftSlot() {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static (builder) => ref builder.left);
            }

            /// <summary>
            /// Same rule as Left: a null assignment is rejected before anything is stored.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlExpr Right { 
                get { return this.right.Value; } 
                set { this.right.SetValue(
                    ((value != null) ?  value : throw  new System.ArgumentNullException("value", "Right value can\'t be null.")), this); }
            }
            
            /// <summary>
            /// Right-operand counterpart of GetLeftBuilder.
            /// </summary>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                    where TNode : Miberia.AnsiSql.AST.SqlExpr 
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>{
                return this.GetBuilder(factory, ref this.right);
            }
            
            /// <summary>
            /// Right-operand counterpart of SetLeftBuilder.
            /// </summary>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr {
                this.right.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Proxy bound by reference to the right field, as in GetRightSlot's left counterpart.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetRightSlot() {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static (builder) => ref builder.right);
            }

            /// <summary>
            /// With an origin, the result is a copy of it carrying the member values; otherwise a
            /// new node is made from the members and the builder's comments.
            /// </summary>
            protected override PgDistanceBetweenOperator BuildImpl() {
                if ((this.Origin != null)) {
                    // Copy's ?? fallback means that an operand yielding null here keeps the
                    // origin's child.
                    return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(), this.CopyTrackerToken);
                }
                try {
                    return PgEmit.Instance.DistanceBetweenOperator(this.left.GetValue(), this.right.GetValue(), this.Comments);
                }
                catch(System.ArgumentNullException ex) {
                    // GetMissingMemberException converts the ArgumentNullException from node
                    // creation, and its result is thrown in its place.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
#pragma warning restore 1591
