/*
 * Defines the 'ExpandInterval' syntax-tree node, which holds a required By keyword and interval
 * expression plus an optional For keyword and period expression. Validating constructors reject
 * null required members, and error constructors leave all four members unset. Generic tree code
 * sees the members as four ordered slots, which the serializer also writes and reads in that
 * order. Copy and Replace emit new nodes through TdEmit.Instance, and Copy lets callers override
 * every member except By. The nested Builder seeds its fields from an origin node and lets callers
 * set values or child builders. At build time it either copies the origin with those overrides or
 * emits a new node.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// Represents a node of type 'ExpandInterval' in the AST
    /// </summary>
    public class TdExpandInterval : TdCompound
    {
        /// <summary>
        /// MemberValidation throws before delegation when By or ExpandIntervalExpression is null.
        /// The optional members pass through unchecked, and the 0 picks the non-validating
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdExpandInterval(SqlKeyword by, TdExpandIntervalExpression expandIntervalExpression, Option<SqlKeyword> @for, Option<SqlExpr> periodExpr) : 
                this(MemberValidation(by, expandIntervalExpression) ? by : default, expandIntervalExpression, @for, periodExpr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword by, TdExpandIntervalExpression expandIntervalExpression)
        {
            // By is checked first, so when both required members are null the exception names By.
            // With only the expression null, it names ExpandIntervalExpression.
            string badMember = by is null ? nameof (By) : expandIntervalExpression is null ? nameof (ExpandIntervalExpression) : null;
            if (badMember is not null)
            {
                throw new System.ArgumentNullException(
                    badMember, $"{nameof (TdExpandInterval)} must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// Assigns all four members without checks; deserialization also comes through here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdExpandInterval(SqlKeyword by, TdExpandIntervalExpression expandIntervalExpression, Option<SqlKeyword> @for, Option<SqlExpr> periodExpr, int __filler) : base(0)
        {
            this.By = by;
            this.ExpandIntervalExpression = expandIntervalExpression;
            this.For = @for;
            this.PeriodExpr = periodExpr;
        }

        [ExcludeFromCodeCoverage]
        internal TdExpandInterval(SqlKeyword by, TdExpandIntervalExpression expandIntervalExpression, Option<SqlKeyword> @for, Option<SqlExpr> periodExpr, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(by, expandIntervalExpression) ? by : default, expandIntervalExpression, @for, periodExpr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdExpandInterval(ref LocationInfo locationInfo, SqlKeyword by, TdExpandIntervalExpression expandIntervalExpression, Option<SqlKeyword> @for, Option<SqlExpr> periodExpr) : base(ref locationInfo, false)
        {
            this.By = by;
            this.ExpandIntervalExpression = expandIntervalExpression;
            this.For = @for;
            this.PeriodExpr = periodExpr;
        }

        /// <summary>
        /// This and the later constructors assign none of the four members. By and
        /// ExpandIntervalExpression therefore stay null, and the readonly Option fields keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdExpandInterval(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdExpandInterval(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdExpandInterval(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdExpandInterval(PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>Gets the node name: "ExpandInterval".</summary>
        public const string NodeName = "ExpandInterval";

        public readonly SqlKeyword By;

        public readonly TdExpandIntervalExpression ExpandIntervalExpression;

        /// <summary>
        /// The two Option fields may be empty. The builder treats For as a yes-or-no choice rather
        /// than as a keyword value it can set.
        /// </summary>
        public readonly Option<SqlKeyword> For;

        public readonly Option<SqlExpr> PeriodExpr;
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.ExpandInterval;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(By);
                case 1: return slot.Fill(ExpandIntervalExpression);
                // Optional members fill their slot through Option.Fill rather than slot.Fill, so
                // the Option type decides how an empty member appears in the slot.
                case 2: return For.Fill(ref slot);
                case 3: return PeriodExpr.Fill(ref slot);

                default:
                {
                    throw new System.ArgumentException("Index out of bounds");
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // There are four slots, in the order By, ExpandIntervalExpression, For,
                // PeriodExpr.
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdExpandInterval, Builder>
        {
            protected override TdExpandInterval CreateErrorNode(ref LocationInfo location)
            {
                return new TdExpandInterval(ref location);
            }

            protected override TdExpandInterval CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdExpandInterval(text);
            }

            public override Builder CreateBuilder(TdExpandInterval node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        
        /// <summary>Create a new node of type 'TdExpandInterval'.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdExpandInterval, Builder> Factory
        {
            get {
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// Perform a deep copy of the subtree rooted at this node.
        /// The resulting subtree will be detached and can be attached to any other tree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdExpandInterval Copy(TdExpandIntervalExpression expandIntervalExpression = default, bool? @for = default, Option<SqlExpr>? periodExpr = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument overrides its member only when it is non-null. A null expression keeps
            // the current one. For @for, true inserts the standard FOR keyword, false empties the
            // option, and null keeps the current For. A supplied periodExpr, even an empty option,
            // replaces PeriodExpr. By is always carried over. For example, Copy(@for: false)
            // yields the same node without its For keyword.
            TdExpandInterval ret = TdEmit.Instance.CreateExpandInterval(
                    this.By, 
                    expandIntervalExpression ?? this.ExpandIntervalExpression, 
                    @for is not null 
                        ? @for.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.For : Option.Empty 
                        : this.For, 
                    periodExpr is not null ? periodExpr.Value : this.PeriodExpr);
            // Records the copy relation only after the new node exists, using the optional token
            // source.
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, the optional ones included, passes through the replacer before a new
            // node is emitted.
            TdExpandInterval ret = TdEmit.Instance.CreateExpandInterval(ctx.Apply(this.By), ctx.Apply(this.ExpandIntervalExpression), ctx.Apply(this.For), ctx.Apply(this.PeriodExpr));
            return ret;
        }

        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdExpandInterval>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdExpandInterval node, SerializerContext ctx)
            {
                ctx.Write(node.By);
                ctx.Write(node.ExpandIntervalExpression);
                // Required members are written as plain objects and optional ones through
                // Option.Serialize. CreateObject reads the four back in exactly this order, so
                // both methods must change together.
                node.For.Serialize(ctx);
                node.PeriodExpr.Serialize(ctx);
            }

            protected override TdExpandInterval CreateObject(SerializerContext ctx)
            {
                return new TdExpandInterval((SqlKeyword)ctx.Read(), (TdExpandIntervalExpression)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723624034856L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdExpandInterval>
        {
            /// <summary>
            /// Builder state for the required expression. The class offers both SetValue and
            /// SetBuilder on it, so it can hold a value or a child builder.
            /// </summary>
            private Member<TdExpandIntervalExpression> expandIntervalExpression;

            /// <summary>
            /// Null means no choice was made, so a copy keeps the origin's For. True adds the
            /// keyword and false removes it.
            /// </summary>
            private bool? @for;

            private Member<SqlExpr> periodExpr;

            public Builder(TdExpandInterval origin = default) : 
                    base(origin)
            {
                if (origin is not null)
                {
                    this.expandIntervalExpression.Value = origin.ExpandIntervalExpression;
                    if (origin.For.HasValue)
                    {
                        // HasValue is always true inside this branch, so @for becomes true. An
                        // origin without For leaves @for null rather than false.
                        this.@for = origin.For.HasValue;
                    }
                    if (origin.PeriodExpr.HasValue)
                    {
                        this.periodExpr.Value = origin.PeriodExpr.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.ExpandInterval;
                }
            }

            public TdExpandIntervalExpression ExpandIntervalExpression
            {
                get
                {
                    return this.expandIntervalExpression.Value;
                }
                set
                {
                    // Null is rejected at once because the expression is required; the PeriodExpr
                    // setter, by contrast, accepts null.
                    this.expandIntervalExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof (ExpandIntervalExpression)} value can't be null."), this);
                }
            }

            public TBuilder GetExpandIntervalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TdExpandIntervalExpression
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands GetBuilder a reference to the expression field, so the returned child
                // builder is tied to that member.
                return this.GetBuilder(factory, ref this.expandIntervalExpression);
            }

            public void SetExpandIntervalExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : TdExpandIntervalExpression
            {
                this.expandIntervalExpression.SetBuilder(builder, this);
            }

            public MemberProxy<TdExpandIntervalExpression> GetExpandIntervalExpressionSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's field in
                // place through a reference.
                return CreateMemberProxy<TdExpandInterval.Builder, TdExpandIntervalExpression>(this, b => ref b.expandIntervalExpression);
            }

            public bool? For
            {
                get
                {
                    return this.@for;
                }
                set
                {
                    this.@for = value;
                    // The plain bool? field has no Member wrapper, so the change is reported to
                    // the builder by calling SetModified.
                    this.SetModified();
                }
            }

            public SqlExpr PeriodExpr
            {
                get
                {
                    return this.periodExpr.Value;
                }
                set
                {
                    // Null is accepted here, since PeriodExpr is optional.
                    this.periodExpr.SetValue(value, this);
                }
            }

            public TBuilder GetPeriodExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlExpr
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.periodExpr);
            }

            public void SetPeriodExprBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlExpr
            {
                this.periodExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetPeriodExprSlot()
            {
                return CreateMemberProxy<TdExpandInterval.Builder, SqlExpr>(this, b => ref b.periodExpr);
            }

            protected override TdExpandInterval BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // With an origin, a child builder for the period expression takes precedence
                    // over a stored value. The result is wrapped with Option.New and passed as an
                    // override, while the expression and @for follow Copy's override rules.
                    return this.Origin.Copy(this.expandIntervalExpression.GetValue() , @for, Option.New(this.periodExpr.Builder?.Build() ?? this.periodExpr.Value) , this.CopyTrackerToken);
                }
                
                try
                {
                    // Without an origin, only the expression, the @for choice, the period
                    // expression and the comments go to TdEmit, and By is not among them. Any
                    // ArgumentNullException raised there becomes the builder's missing-member
                    // exception.
                    return TdEmit.Instance.ExpandInterval(this.expandIntervalExpression.GetValue() , @for, this.periodExpr.Builder?.Build() ?? this.periodExpr.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
