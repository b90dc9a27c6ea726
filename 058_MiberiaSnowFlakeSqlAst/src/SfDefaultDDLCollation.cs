/*
 * Represents a Snowflake create-schema option as an immutable syntax tree node with three child
 * nodes: a keyword, an assignment operator and a literal. The internal constructors reject null
 * children before storing them, while the error constructors build placeholder nodes from a
 * location or from raw text. Tree walkers reach the children by slot index. Replace and Copy
 * rebuild the node through SfEmit. The nested Serializer writes and reads the three children in a
 * fixed order, and the Builder lets callers set only the literal, passing it with its comments to
 * SfEmit when no origin node exists.
 */
namespace Miberia.SnowFlake.Sql.Ast {
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using sysSer = System.Runtime.Serialization;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using AST = Miberia.AnsiSql.AST;
    
    /// <summary>
    /// Fields are readonly and set only in the constructors, so any change goes through Copy,
    /// Replace or the Builder, each of which yields a new node.
    /// </summary>
    public class SfDefaultDDLCollation: SfCompound, ISqlCreateSchemaOption
    {
        public readonly SfKeyword DefaultDdlCollation;
        public readonly SqlOperator Assign;
        public readonly SqlLiteralExpr Literal;

        public const string NodeName = "DefaultDDLCollation";

        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// defaultDdlCollation unchanged. The call sits in the argument list so that the null check
        /// runs before the chained constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefaultDDLCollation(SfKeyword defaultDdlCollation, SqlOperator assign, SqlLiteralExpr literal) : this(
            MemberValidation(defaultDdlCollation, assign, literal) ? defaultDdlCollation : default(SfKeyword), assign, literal, 0)
        {
            
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SfKeyword defaultDdlCollation, SqlOperator assign, SqlLiteralExpr literal)
        {
            // Checks run in the order DefaultDdlCollation, Assign, Literal, so the exception names
            // only the first null member. For example, with assign and literal both null, the
            // parameter name is Assign.
            string paramName = defaultDdlCollation == null ? "DefaultDdlCollation" : assign == null ? "Assign" : literal == null ? "Literal" : null;
            if(paramName is not null) {
                throw new System.ArgumentNullException(paramName, "SfDefaultDDLCollation must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The trailing __filler argument only makes this signature distinct from the validating
        /// one. It stores the children without null checks, and the Serializer rebuilds nodes
        /// through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultDDLCollation(
            SfKeyword defaultDdlCollation, 
            SqlOperator assign, 
            SqlLiteralExpr literal, int __filler):base(0) {
            this.DefaultDdlCollation = defaultDdlCollation;
            this.Assign = assign;
            this.Literal = literal;
        }

        /// <summary>
        /// Applies the same validation as the other internal constructor, but also records the
        /// source location and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefaultDDLCollation(
            SfKeyword defaultDdlCollation, 
            SqlOperator assign, 
            SqlLiteralExpr literal, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(defaultDdlCollation, assign, literal)? defaultDdlCollation : default(SfKeyword), assign, literal)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected SfDefaultDDLCollation(
            ref LocationInfo locationInfo, 
            SfKeyword defaultDdlCollation, 
            SqlOperator assign, 
            SqlLiteralExpr literal):base(ref locationInfo, false)
        {
            this.DefaultDdlCollation = defaultDdlCollation;
            this.Assign = assign;
            this.Literal = literal;
        }

        /// <summary>
        /// Error-node constructor that leaves all three children null, so code reading an error
        /// node must not assume the members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefaultDDLCollation(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Builds an error node from raw text, and the three child fields are never assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefaultDDLCollation(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Shortcut for an error node at a location, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefaultDDLCollation(ref LocationInfo locationInfo) : this(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected SfDefaultDDLCollation(PlainAtom node)
            :base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.DefaultDDLCollation; } }
        

        /// <summary>
        /// Maps slot indexes to children in declaration order: 0 is the keyword, 1 the operator and
        /// 2 the literal. Any index outside 0–2 throws, which matches SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.DefaultDdlCollation);
                case 1:
                    return slot.Fill(this.Assign);
                case 2:
                    return slot.Fill(this.Literal);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<SfDefaultDDLCollation, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        /// <summary>
        /// Only the literal can be swapped, and the keyword and operator are reused as they are.
        /// Passing null or omitting the argument keeps the current literal, because of the ??
        /// fallback.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefaultDDLCollation Copy(
            SqlLiteralExpr literal = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfDefaultDDLCollation clone = SfEmit.Instance.CreateDefaultDDLCollation(this.DefaultDdlCollation, this.Assign, literal ?? this.Literal);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through ctx.Apply separately, and a new node is created from the
            // results, so this node's readonly fields stay as they were.
            return SfEmit.Instance.CreateDefaultDDLCollation(ctx.Apply<SfKeyword>(this.DefaultDdlCollation), ctx.Apply<SqlOperator>(this.Assign), ctx.Apply<SqlLiteralExpr>(this.Literal));
        }

        
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276724022990520L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfDefaultDDLCollation>
        {
            public override long Key { get { return SfDefaultDDLCollation.uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword, then operator,
            /// then literal.
            /// </summary>
            protected override void WriteChildren(SfDefaultDDLCollation node, SerializerContext ctx)
            {
                ctx.Write(node.DefaultDdlCollation);
                ctx.Write(node.Assign);
                ctx.Write(node.Literal);
            }

            protected override SfDefaultDDLCollation CreateObject(SerializerContext ctx)
            {
                // Goes through the __filler constructor, so no null check is applied to the values
                // read back.
                return new SfDefaultDDLCollation(
                    (SfKeyword)ctx.Read(), 
                    (SqlOperator)ctx.Read(), 
                    (SqlLiteralExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfDefaultDDLCollation, SfDefaultDDLCollation.Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads return nodes whose children are unset, built through
            /// the error constructors.
            /// </summary>
            protected override SfDefaultDDLCollation CreateErrorNode(ref LocationInfo location)
            {
                return new SfDefaultDDLCollation(ref location);
            }

            protected override SfDefaultDDLCollation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDefaultDDLCollation(text);
            }

            public override SfDefaultDDLCollation.Builder CreateBuilder(SfDefaultDDLCollation node)
            {
                return new SfDefaultDDLCollation.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfDefaultDDLCollation>
        {
            /// <summary>
            /// Seeds the literal from the origin, so a Build with no changes carries the origin's
            /// literal into the copy.
            /// </summary>
            public Builder(SfDefaultDDLCollation origin = null) : base(origin)
            {
                if(origin is not null) {
                    this.literal.Value = origin.Literal;
                }
            }

            public override int TypeId { get { return SfConstants.DefaultDDLCollation; } }

            Member<SqlLiteralExpr> literal;

            public SqlLiteralExpr Literal { get { return this.literal.Value; } set { this.literal.SetValue(value ?? throw new System.ArgumentNullException("value", "Literal value can't be null."), this); } }
            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.literal); }
            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr { this.literal.SetBuilder(builder, this); }
            public MemberProxy<SqlLiteralExpr> GetLiteralSlot() { return CreateMemberProxy(this, static builder => ref builder.literal); }

            /// <summary>
            /// With an origin, the node is built by copying it and replacing only the literal, so
            /// the origin's keyword and operator are kept. Without an origin, SfEmit builds the
            /// node from the literal and the comments. A null-argument failure there is rethrown as
            /// the exception from GetMissingMemberException.
            /// </summary>
            protected override SfDefaultDDLCollation BuildImpl()
            {
                if(Origin is not null) {
                    return Origin.Copy(this.literal.GetValue(), CopyTrackerToken);
                }
                try {
                    return SfEmit.Instance.DefaultDDLCollation(this.literal.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
