/*
 * Represents a Scala pattern definition in the syntax tree: one or more comma-separated patterns,
 * an optional type annotation, an assignment operator and the right-hand expression. The internal
 * constructors check that the required children are non-null before storing them. The serializer
 * and error-node paths use protected constructors that skip that check. GetSlot, Replace, Copy and
 * the serializer all handle the four children in the same fixed order. The nested Builder gathers
 * edits to the patterns, type and expression, then makes a new node by copying its origin or by
 * calling SclEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Nodes built through the internal constructors always have non-null Pattern2, Assign and
    /// Expr. ColonType is the only child that may be absent.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001: Should not contain disposable members (by proxy)."), SuppressMessage(
         "Microsoft.Naming", "CA1720:Identifiers should not contain type names")]
    public class SclPatDef: SclCompound
    {
        public readonly Sequence<SclPattern2, SclComma> Pattern2;
        public readonly Option<SclColonType> ColonType;
        public readonly SclOperator Assign;
        public readonly SclExpr Expr;
        public const string NodeName = "PatDef";
        /// <summary>
        /// Created on first access of Factory and reused after that.
        /// </summary>
        private static PatDefFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 637660349572089143L;
        
        /// <summary>
        /// Flattens the names of every pattern in source order. For example, patterns whose names
        /// are [x] and [y, z] give [x, y, z].
        /// </summary>
        public string[] GetNames() => Pattern2.SelectMany(p => p.GetNames()).ToArray();
        
        /// <summary>
        /// Returns null when ColonType.Value is null, so callers must handle a missing annotation.
        /// </summary>
        public string GetTypeName() => ColonType.Value?.GetTypeName();
        
        public SclExpr GetExpression() => Expr;
        
        /// <summary>
        /// A single name cannot represent a definition that may bind several, so callers must use
        /// GetNames.
        /// </summary>
        public override string GetName()
        {
            throw new NotSupportedException("This node have multiple names, should use GetNames instead.");
        }

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so it executes before the
        /// base constructor. It either throws or returns true, which passes pattern2 through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPatDef(Sequence<SclPattern2, SclComma> pattern2, Option<SclColonType> colonType, SclOperator assign, SclExpr expr)
            : this(MemberValidation(pattern2, assign, expr) ? pattern2 : null, colonType, assign, expr, 0)
        {
        }

        /// <summary>
        /// Checks the required children in order Pattern2, Assign, Expr and reports only the first
        /// null one it finds. ColonType is not checked because it is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SclPattern2, SclComma> pattern2, SclOperator assign, SclExpr expr)
        {
            string paramName = null;
            if(pattern2 == null)
            paramName = "Pattern2";
            else if(assign == null)
            paramName = "Assign";
            else if(expr == null)
            paramName = "Expr";
            if( paramName != null )
                throw new System.ArgumentNullException(paramName, "SclPatDef must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument gives this unchecked constructor a signature distinct from
        /// the validating internal one. The serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPatDef(Sequence<SclPattern2, SclComma> pattern2, Option<SclColonType> colonType, SclOperator assign, SclExpr expr, int __filler) : base(0)
        {
            Pattern2 = pattern2;
            ColonType = colonType;
            Assign = assign;
            Expr = expr;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but also records the source location
        /// through the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPatDef(Sequence<SclPattern2, SclComma> pattern2, Option<SclColonType> colonType, SclOperator assign, SclExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pattern2, assign, expr) ? pattern2 : null, colonType, assign, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPatDef(ref LocationInfo locationInfo, Sequence<SclPattern2, SclComma> pattern2, Option<SclColonType> colonType, SclOperator assign, SclExpr expr) : base(ref locationInfo, false)
        {
            Pattern2 = pattern2;
            ColonType = colonType;
            Assign = assign;
            Expr = expr;
        }

        /// <summary>
        /// The protected internal constructors below let PatDefFactory build error nodes with no
        /// children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPatDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPatDef(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPatDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPatDef(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.PatDef;

        /// <summary>
        /// Slot indices follow declaration order: 0 Pattern2, 1 ColonType, 2 Assign, 3 Expr. The
        /// two sequence-like children fill the slot through their own Fill, while the single nodes
        /// use slot.Fill. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Pattern2.Fill(ref slot);
                case 1:
                    return ColonType.Fill(ref slot);
                case 2:
                    return slot.Fill(Assign);
                case 3:
                    return slot.Fill(Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<SclPatDef, Builder> Factory => factory ?? (factory = new PatDefFactory());

        /// <summary>
        /// A null argument keeps the current child, so Copy cannot clear Pattern2 or Expr. Leaving
        /// colonType unset keeps ColonType, while any supplied Option replaces it, even an empty
        /// one. Assign is always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPatDef Copy(Sequence<SclPattern2, SclComma> pattern2 = null, Option<SclColonType>? colonType = null, SclExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreatePatDef(pattern2 ?? Pattern2, colonType.HasValue ? colonType.Value : ColonType, Assign, expr ?? Expr);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to each of the four children in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            SclEmit.Instance.CreatePatDef(ctx.Apply(Pattern2), ctx.Apply(ColonType), ctx.Apply(Assign), ctx.Apply(Expr));

        /// <summary>
        /// Supplies error nodes from a location or raw text, and a Builder seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class PatDefFactory : Factory<SclPatDef, Builder>
        {
            protected override SclPatDef CreateErrorNode(ref LocationInfo location) => new SclPatDef(ref location);

            protected override SclPatDef CreateErrorNode(Sequence<PlainAtom> text) => new SclPatDef(text);

            public override Builder CreateBuilder(SclPatDef node) => new Builder(node);
        }

        /// <summary>
        /// The Export attribute registers this serializer as an ISerializerDelegate so the
        /// serialization framework can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPatDef>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject, or deserialization
            /// will assign children to the wrong fields.
            /// </summary>
            protected override void WriteChildren(SclPatDef node, SerializerContext ctx)
            {
                node.Pattern2.Serialize(ctx);
                node.ColonType.Serialize(ctx);
                ctx.Write(node.Assign);
                ctx.Write(node.Expr);
            }

            /// <summary>
            /// Uses the unchecked constructor, so deserialized nodes are not re-validated for null
            /// children.
            /// </summary>
            protected override SclPatDef CreateObject(SerializerContext ctx) =>
                new SclPatDef(Sequence<SclPattern2, SclComma>.Read(ctx), Option<SclColonType>.Read(ctx), (SclOperator)ctx.Read(), (SclExpr)ctx.Read(), 0);
        }

        /// <summary>
        /// Holds Pattern2 either as a finished sequence or as a lazily made SequenceBuilder, and
        /// holds ColonType and Expr as members that can carry a value or a child builder. Assign is
        /// not tracked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPatDef>
        {
            private Sequence<SclPattern2, SclComma> pattern2;
            private SequenceBuilder<SclPattern2, SclComma> pattern2Builder;
            private BaseBuilder.Member<SclColonType> colonType;
            private BaseBuilder.Member<SclExpr> expr;

            public Builder(SclPatDef origin = null) : base(origin)
            {
                // A ColonType with no value leaves the colonType member unset.
                if (origin != null)
                {
                    pattern2 = origin.Pattern2;
                    if (origin.ColonType.HasValue)
                        colonType.Value = origin.ColonType.Value;
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId => SclConstants.PatDef;

            /// <summary>
            /// Created from the current pattern2 on first access. Its output then takes priority
            /// over pattern2 in BuildImpl.
            /// </summary>
            public SequenceBuilder<SclPattern2, SclComma> Pattern2Builder =>
                pattern2Builder ?? (pattern2Builder = CreateSequenceBuilder(pattern2));

            public Sequence<SclPattern2, SclComma> Pattern2
            {
                get => pattern2;
                set
                {
                    pattern2 = value;
                    SetModified();
                    // Drops any existing sequence builder so that later edits start from the newly
                    // assigned sequence, not the old one.
                    pattern2Builder = null;
                }
            }

            public SclColonType ColonType
            {
                get => colonType.Value;
                set => colonType.SetValue(value, this);
            }

            public TBuilder GetColonTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclColonType
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclColonType, TNode, TBuilder>(factory, ref colonType);

            public void SetColonTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclColonType =>
                colonType.SetBuilder((IAstBuilder<SclColonType>)builder, this);

            public MemberProxy<SclColonType> GetColonTypeSlot() =>
                CreateMemberProxy<Builder, SclColonType>(this, b => ref b.colonType);

            public SclExpr Expr
            {
                get => expr.Value;
                // Null is rejected here because Expr is a required child.
                set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclExpr =>
                expr.SetBuilder((IAstBuilder<SclExpr>)builder, this);

            public MemberProxy<SclExpr> GetExprSlot() =>
                CreateMemberProxy<Builder, SclExpr>(this, b => ref b.expr);

            protected override SclPatDef BuildImpl()
            {
                // With an origin, Copy keeps the origin's Assign operator. Builder output wins
                // over stored values for the patterns and the type.
                if (Origin != null)
                    return Origin.Copy(pattern2Builder?.Build() ?? pattern2, colonType.Builder?.Build() ?? colonType.Value, expr.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, the node comes from SclEmit together with any collected
                    // comments.
                    return SclEmit.Instance.PatDef(expr.GetValue(), pattern2Builder?.Build() ?? pattern2, colonType.Builder?.Build() ?? colonType.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing required member shows up as ArgumentNullException, which is
                    // converted into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
