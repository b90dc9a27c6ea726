/*
 * Represents a binary SQL expression node with a left SqlExpr operand, a PgOperator and a right
 * SqlExpr operand, built on PgBinaryOperatorBase. The internal constructors run MemberValidation
 * inside their constructor chain so that no child may be null. The filler and location overloads
 * pass the children straight to the base. GetSlot and SlotCount expose the three children to
 * generic tree walkers, and the nested Serializer writes and reads them in the same Left,
 * Operator, Right order. Copy and Replace rebuild the node through PgEmit.Instance, and the nested
 * Builder either copies an origin node or asks PgEmit for a new one.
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
    ///  Generated from: PgDeleteFieldOperator
    /// </summary>
    public partial class PgDeleteFieldOperator : PgBinaryOperatorBase {
        
        /// <summary>
        /// Public name constant for this node kind; the code in this class does not read it itself.
        /// </summary>
        public const string NodeName = "DeleteFieldOperator";
        
        /// <summary>
        /// Backing field for Factory; it stays null until the first read of that property creates
        /// the NodeFactory.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// The nested Serializer reports this value as its Key; it differs from the key declared by
        /// PgDistanceBetweenOperator.
        /// </summary>
        private const long uniqueKey = 639276723731922567L;
        
        /// <summary>
        /// Typed alias for the inherited Operator child, the same instance that GetSlot puts in
        /// slot 1.
        /// </summary>
        public PgOperator DeleteField => this.Operator;
        
        /// <summary>
        /// Casts the integer 8 to the precedence enum; PgDistanceBetweenOperator returns the same
        /// value.
        /// </summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence => (Miberia.AnsiSql.AST.Precedence)8;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDeleteFieldOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal      PgDeleteFieldOperator(Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) : 
                this((MemberValidation(left, @operator, right) ? left : default(Miberia.AnsiSql.AST.SqlExpr)), @operator, right, 0) {
        }
        
        /// <summary>
        /// Returns true or throws, never false, so the internal constructors can call it inside a
        /// this(...) initializer, where only an expression is allowed; once it returns, the ternary
        /// there always yields left. The four-argument overload with the int filler needs that
        /// extra parameter to differ from the three-argument signature, and it does not run this
        /// check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) {
            // Checks Left, then Operator, then Right, so when several are null only the first is
            // named; for example, left and right both null give the parameter name "Left".
            var nullMember = 
                (left == null) ? "Left" : 
                (@operator == null) ? "Operator" : 
                (right == null) ? "Right" : 
                default(string);
            if ((nullMember != null)) {
                throw new System.ArgumentNullException(nullMember, "PgDeleteFieldOperator must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PgDeleteFieldOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected      PgDeleteFieldOperator(Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, int __filler) : 
                base(left, @operator, right, 0) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDeleteFieldOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal      PgDeleteFieldOperator(Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(left, @operator, right) ? left : default(Miberia.AnsiSql.AST.SqlExpr)), @operator, right) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDeleteFieldOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected      PgDeleteFieldOperator(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr left, PgOperator @operator, Miberia.AnsiSql.AST.SqlExpr right) : 
                base(ref locationInfo, left, @operator, right) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDeleteFieldOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected      PgDeleteFieldOperator(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDeleteFieldOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal      PgDeleteFieldOperator(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDeleteFieldOperator"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal      PgDeleteFieldOperator(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PgDeleteFieldOperator"/>
        /// </summary>
        /// <param name="node">serialization constructor</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected      PgDeleteFieldOperator(PlainAtom node) : 
                base(node) {
        }
        
        /// <summary>
        /// Same type code that Builder.TypeId returns; both read PgConstants.DeleteFieldOperator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override System.Int32 AstType => PgConstants.DeleteFieldOperator;

        /// <summary>
        /// Maps positional indexes to children for generic traversal: 0 is Left, 1 is Operator, 2
        /// is Right. This order matches the Serializer's write order and the count in SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override System.Int32 GetSlot(System.Int32 index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Right);
                // Any index outside 0..2, negative ones included, throws ArgumentException instead
                // of returning a value.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must stay equal to the number of indexes that GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override System.Int32 SlotCount => 3;
        
        /// <summary>
        /// Created on first read and reused afterwards, so later callers receive the same
        /// NodeFactory instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgDeleteFieldOperator, Builder> Factory {
            get {
                if ((factory == null)) {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        
        /// <summary>
        /// Code that holds only the base type can copy this node with new operands through this
        /// method and still get a PgDeleteFieldOperator back from the typed Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override PgBinaryOperatorBase CopyBinaryOperatorBase(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) {
            return this.Copy(left, right, trackerTokenSource);
        }

        /// <summary>Returns a deep copy of the <see cref="PgDeleteFieldOperator"/>.</summary>
        /// <returns>The copied compound.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgDeleteFieldOperator Copy(
            Miberia.AnsiSql.AST.SqlExpr left = default(Miberia.AnsiSql.AST.SqlExpr), 
            Miberia.AnsiSql.AST.SqlExpr right = default(Miberia.AnsiSql.AST.SqlExpr), 
            ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // A null argument means "keep the current child", so Copy cannot clear an operand; for
            // example, Copy(right: x) returns a node with the original Left, the original Operator
            // and x. Copy never replaces the operator.
            var copied = PgEmit.Instance.CreateDeleteFieldOperator((left ?? this.Left), this.Operator, (right ?? this.Right));
            // Records the link between this node and its copy through the optional token source
            // before the copy is returned.
            this.TrackCopy(copied, trackerTokenSource);
            return copied;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, Replace runs the replacer over all three children, the operator
            // included, and builds the result through PgEmit.
            return PgEmit.Instance.CreateDeleteFieldOperator(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }
        
        /// <summary>
        /// Supplies the generic Factory with two kinds of error node, one from a source location
        /// and one from raw text, and with a Builder seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgDeleteFieldOperator, Builder> {
            /// <summary>
            /// The one-argument location constructor passes isError as true to the base.
            /// </summary>
            protected override PgDeleteFieldOperator CreateErrorNode(ref LocationInfo location) {
                return new PgDeleteFieldOperator(ref location);
            }
            protected override PgDeleteFieldOperator CreateErrorNode(Sequence<PlainAtom> text) {
                return new PgDeleteFieldOperator(text);
            }
            /// <summary>
            /// The new builder holds this node as its origin and starts with the node's Left and
            /// Right.
            /// </summary>
            public override Builder CreateBuilder(PgDeleteFieldOperator node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// A serializer for <see cref="PgDeleteFieldOperator"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgDeleteFieldOperator> {
            
            /// <summary>
            /// The Export attribute lets System.ComponentModel.Composition discover this class as
            /// an ISerializerDelegate; the key it reports comes from uniqueKey.
            /// </summary>
            public override System.Int64 Key => PgDeleteFieldOperator.uniqueKey;
            /// <summary>
            /// Writes Left, Operator, Right in that order; CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PgDeleteFieldOperator node, SerializerContext ctx) {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// Each read value is cast to the expected child type, so a non-null value of the wrong
            /// type fails the cast. The filler overload goes to the base without running
            /// MemberValidation.
            /// </summary>
            protected override PgDeleteFieldOperator CreateObject(SerializerContext ctx) {
                return new PgDeleteFieldOperator(
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 
                    (PgOperator)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 
                    0);
            }
        }
        
        /// <summary>
        /// Mutable builder for this node. Only Left and Right are members, so a build from an
        /// origin reuses the origin's operator, and a build without one leaves the operator to
        /// PgEmit.Instance.DeleteFieldOperator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgDeleteFieldOperator>{
            
            /// <summary>
            /// Each member can hold either a finished value through SetValue or a nested builder
            /// through SetBuilder.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlExpr> left;
            
            private Member<Miberia.AnsiSql.AST.SqlExpr> right;
            
            /// <summary>
            /// With an origin, both operands are preloaded from it; without one, the members keep
            /// their default state until they are set.
            /// </summary>
            public Builder(PgDeleteFieldOperator origin = default(PgDeleteFieldOperator)) : 
                    base(origin) {
                if ((origin != null)) {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            public override System.Int32 TypeId { get { return PgConstants.DeleteFieldOperator; } }

            /// <summary>
            /// The getter returns only the stored value; the setter rejects null with
            /// ArgumentNullException before storing and passes this builder to SetValue.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlExpr Left { 
                get { return this.left.Value; } 
                set { this.left.SetValue(
                    ((value != null) ?  value : throw  new System.ArgumentNullException("value", "Left value can\'t be null.")), this); }
            }
            
            /// <summary>
            /// Returns a nested builder for the left operand, made by the given factory and
            /// attached to the left member through GetBuilder.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                    where TNode : Miberia.AnsiSql.AST.SqlExpr 
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>{
                return this.GetBuilder(factory, ref this.left);
            }
            
            /// <summary>
            /// Attaches an existing builder to the left member in place of a finished value.
            /// </summary>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr {
                this.left.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The static lambda returns a ref to the left field itself, so the proxy reads and
            /// writes this builder's own member and captures no state.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLeftSlot() {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static (builder) => ref builder.left);
            }

            /// <summary>
            /// Same null rule as Left: a null assignment throws before anything is stored.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlExpr Right { 
                get { return this.right.Value; } 
                set { this.right.SetValue(
                    ((value != null) ?  value : throw  new System.ArgumentNullException("value", "Right value can\'t be null.")), this); }
            }
            
            /// <summary>
            /// Counterpart of GetLeftBuilder that attaches the nested builder to the right member.
            /// </summary>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                    where TNode : Miberia.AnsiSql.AST.SqlExpr 
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>{
                return this.GetBuilder(factory, ref this.right);
            }
            
            /// <summary>
            /// Counterpart of SetLeftBuilder for the right operand.
            /// </summary>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr {
                this.right.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gives a proxy bound by reference to the right field, like GetLeftSlot.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetRightSlot() {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static (builder) => ref builder.right);
            }

            /// <summary>
            /// Two paths: with an origin, the member values are merged into a copy of it; without
            /// one, a new node is built from the members and the builder's comments.
            /// </summary>
            protected override PgDeleteFieldOperator BuildImpl() {
                if ((this.Origin != null)) {
                    // Because Copy falls back with ??, a member that yields null keeps the
                    // origin's operand.
                    return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(), this.CopyTrackerToken);
                }
                try {
                    return PgEmit.Instance.DeleteFieldOperator(this.left.GetValue(), this.right.GetValue(), this.Comments);
                }
                catch(System.ArgumentNullException ex) {
                    // An ArgumentNullException from node creation is passed to
                    // GetMissingMemberException, and the exception that method returns is thrown
                    // in its place.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
#pragma warning restore 1591
