namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Syntax node for a parenthesized while loop: keyword, open paren, condition, close paren,
    /// body. Children are readonly, so edits go through Copy, Replace or the Builder, which all
    /// produce a new node.
    /// </summary>
    public class SclWhileExpr1 : SclExpr1
    {
        public readonly Snowflake.SnowConvert.Scala.AST.SclKeyword While;
        public readonly Snowflake.SnowConvert.Scala.AST.SclPunctuator Lpar;
        public readonly Snowflake.SnowConvert.Scala.AST.SclExpr ConditionExpr;
        public readonly Snowflake.SnowConvert.Scala.AST.SclPunctuator Rpar;
        public readonly Snowflake.SnowConvert.Scala.AST.SclExpr Expr;
        public const string NodeName = "WhileExpr1";
        private static Factory117 factory;
        /// <summary>
        /// Serializer key for this node type. Changing it breaks reading of data written with the
        /// old key.
        /// </summary>
        private const long uniqueKey = 637679770074328700L;
        /// <summary>
        /// Creates a new node instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclWhileExpr1(Snowflake.SnowConvert.Scala.AST.SclKeyword @while, Snowflake.SnowConvert.Scala.AST.SclPunctuator lpar, Snowflake.SnowConvert.Scala.AST.SclExpr conditionExpr, Snowflake.SnowConvert.Scala.AST.SclPunctuator rpar, Snowflake.SnowConvert.Scala.AST.SclExpr expr) : this(
            MemberValidation(@while, lpar, conditionExpr, rpar, expr) ? @while : null, lpar, conditionExpr, rpar, expr, 0)
        {
        }
        /// <summary>
        /// Checks the constraints defined for the node phylum.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Snowflake.SnowConvert.Scala.AST.SclKeyword @while, Snowflake.SnowConvert.Scala.AST.SclPunctuator lpar, Snowflake.SnowConvert.Scala.AST.SclExpr conditionExpr, Snowflake.SnowConvert.Scala.AST.SclPunctuator rpar, Snowflake.SnowConvert.Scala.AST.SclExpr expr)
        {
            // Checks members in declaration order and reports only the first null one. If While
            // and Expr are both null, the exception names "While".
            var emptyMember = (@while == null
                ? "While"
                : lpar == null
                    ? "Lpar"
                    : conditionExpr == null
                        ? "ConditionExpr"
                        : rpar == null
                            ? "Rpar"
                            : expr == null
                                ? "Expr"
                                : null);
            if (emptyMember != null)
            {
                // The parameter name of the exception is the member name, not the constructor
                // parameter name. BuildImpl relies on this exception type to report which member
                // is missing.
                throw new System.ArgumentNullException(emptyMember, "SclWhileExpr1 must not contain null members.");
            }
            // Only ever returns true. The bool return lets the check run inside a constructor
            // initializer, before the chained constructor runs.
            return true;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclWhileExpr1" /> class.
        /// </summary>
        /// <param name="__filler">Dummy parameter to create new ctor signature</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclWhileExpr1(Snowflake.SnowConvert.Scala.AST.SclKeyword @while, Snowflake.SnowConvert.Scala.AST.SclPunctuator lpar, Snowflake.SnowConvert.Scala.AST.SclExpr conditionExpr, Snowflake.SnowConvert.Scala.AST.SclPunctuator rpar, Snowflake.SnowConvert.Scala.AST.SclExpr expr, int __filler) :
            base(0)
        {
            // No null check here. Only the internal constructors validate, so the deserializer and
            // derived classes can build nodes with null members.
            this.While = @while;
            this.Lpar = lpar;
            this.ConditionExpr = conditionExpr;
            this.Rpar = rpar;
            this.Expr = expr;
        }
        /// <summary>
        /// Creates a new node instance with source location information.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclWhileExpr1(Snowflake.SnowConvert.Scala.AST.SclKeyword @while, Snowflake.SnowConvert.Scala.AST.SclPunctuator lpar, Snowflake.SnowConvert.Scala.AST.SclExpr conditionExpr, Snowflake.SnowConvert.Scala.AST.SclPunctuator rpar, Snowflake.SnowConvert.Scala.AST.SclExpr expr, ref Zenletia.Common.AST.LocationInfo locationInfo) :
            this(
                ref locationInfo, MemberValidation(@while, lpar, conditionExpr, rpar, expr) ? @while : null, lpar, conditionExpr, rpar, expr)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclWhileExpr1" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclWhileExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo, Snowflake.SnowConvert.Scala.AST.SclKeyword @while, Snowflake.SnowConvert.Scala.AST.SclPunctuator lpar, Snowflake.SnowConvert.Scala.AST.SclExpr conditionExpr, Snowflake.SnowConvert.Scala.AST.SclPunctuator rpar, Snowflake.SnowConvert.Scala.AST.SclExpr expr) :
            base(ref locationInfo, false)
        {
            this.While = @while;
            this.Lpar = lpar;
            this.ConditionExpr = conditionExpr;
            this.Rpar = rpar;
            this.Expr = expr;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclWhileExpr1" /> class.
        /// </summary>
        /// <param name="isError">Indicates if this node contains errors.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclWhileExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclWhileExpr1" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclWhileExpr1(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) :
            base(text)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclWhileExpr1" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclWhileExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclWhileExpr1" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclWhileExpr1(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        /// <summary>
        /// Gets the numeric type of the node. Every node type has an unique associated number.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must match the TypeId the Builder reports, or code that dispatches on the type
                // number would treat a built node differently from a parsed one.
                return Snowflake.SnowConvert.Scala.AST.SclConstants.WhileExpr1;
            }
        }
        /// <summary>
        /// Returns the child node at given slot position.
        /// </summary>
        /// <param name="index">The child node position (zero-based).</param>
        /// <param name="slot">Node or a list of nodes or null in case of error.</param>
        /// <returns>The number of slots filled by this call.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot order follows source order and matches the serializer write order and the
            // Replace argument order. Reordering one without the others breaks traversal or round
            // trips.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.While);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.ConditionExpr);
                case 3:
                    return slot.Fill(this.Rpar);
                case 4:
                    return slot.Fill(this.Expr);
                default:
                    // Valid indexes are 0 to SlotCount - 1, so 0 to 4 here.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// The number of available slots.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot.
                return 5;
            }
        }
        /// <summary>
        /// The factory of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclWhileExpr1, SclWhileExpr1.Builder> Factory
        {
            get
            {
                // Lazy creation without a lock. Concurrent first calls can each build a factory,
                // and the last one assigned wins.
                return factory ?? (factory = new Factory117());
            }
        }
        /// <summary>
        /// Replaces children nodes with new nodes.
        /// </summary>
        /// <param name="conditionExpr">The new ConditionExpr member value or null for nothing.</param>
        /// <param name="expr">The new Expr member value or null for nothing.</param>
        /// <param name="trackerTokenSource">The copy tracker token sourceCopy of the node tracker, that is, the respective copy tracker of the original node. For nodes that when copied need to get a new copy tracker pass copyTrackerTokenSource value to the constructor of the TrackerSource of the node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclWhileExpr1 Copy(Snowflake.SnowConvert.Scala.AST.SclExpr conditionExpr = null, Snowflake.SnowConvert.Scala.AST.SclExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only ConditionExpr and Expr can be replaced. The keyword and parentheses are always
            // reused from this node. A null argument means "keep the current child", so Copy can
            // never clear a member.
            var copy = Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateWhileExpr1(@While, Lpar, conditionExpr ?? this.ConditionExpr, Rpar, expr ?? this.Expr);
            // Links the copy to this node so later passes can trace it back to its source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Applies replacements to children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, including the keyword and parentheses, goes through the replacer.
            // Argument order must follow the constructor parameter order.
            return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateWhileExpr1(ctx.Apply<Snowflake.SnowConvert.Scala.AST.SclKeyword>(this.While), ctx.Apply<Snowflake.SnowConvert.Scala.AST.SclPunctuator>(this.Lpar), ctx.Apply<Snowflake.SnowConvert.Scala.AST.SclExpr>(this.ConditionExpr), ctx.Apply<Snowflake.SnowConvert.Scala.AST.SclPunctuator>(this.Rpar), ctx.Apply<Snowflake.SnowConvert.Scala.AST.SclExpr>(this.Expr));
        }
        /// <summary>
        /// Factory of this instance node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory117 : Zenletia.Common.AST.Factory<SclWhileExpr1, SclWhileExpr1.Builder>
        {
            protected override SclWhileExpr1 CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                // Error nodes skip member validation, so their members may all be null.
                return new SclWhileExpr1(ref location);
            }
            protected override SclWhileExpr1 CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclWhileExpr1(text);
            }
            public override SclWhileExpr1.Builder CreateBuilder(SclWhileExpr1 node)
            {
                return new SclWhileExpr1.Builder(node);
            }
        }
        /// <summary>
        /// Represents the node's serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclWhileExpr1>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(SclWhileExpr1 node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject. A mismatch mis-casts the
                // children on load.
                ctx.Write<Snowflake.SnowConvert.Scala.AST.SclKeyword>(node.While);
                ctx.Write<Snowflake.SnowConvert.Scala.AST.SclPunctuator>(node.Lpar);
                ctx.Write<Snowflake.SnowConvert.Scala.AST.SclExpr>(node.ConditionExpr);
                ctx.Write<Snowflake.SnowConvert.Scala.AST.SclPunctuator>(node.Rpar);
                ctx.Write<Snowflake.SnowConvert.Scala.AST.SclExpr>(node.Expr);
            }
            protected override SclWhileExpr1 CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, which skips MemberValidation, so stored null
                // members are not rejected on load.
                return new SclWhileExpr1(
                    (Snowflake.SnowConvert.Scala.AST.SclKeyword)ctx.Read(), (Snowflake.SnowConvert.Scala.AST.SclPunctuator)ctx.Read(), (Snowflake.SnowConvert.Scala.AST.SclExpr)ctx.Read(), (Snowflake.SnowConvert.Scala.AST.SclPunctuator)ctx.Read(), (Snowflake.SnowConvert.Scala.AST.SclExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents the builder of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclWhileExpr1>
        {
            /// <summary>
            /// Only the two expression children are editable through the builder. The keyword and
            /// punctuators come from Origin or from SclEmit.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclExpr> conditionExpr;
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclExpr> expr;
            public Builder(SclWhileExpr1 origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.conditionExpr.Value = origin.ConditionExpr;
                    this.expr.Value = origin.Expr;
                }
            }
            public override int TypeId
            {
                get { return Snowflake.SnowConvert.Scala.AST.SclConstants.WhileExpr1; }
            }
            /// <summary>
            /// Gets or sets the member value.
            /// </summary>
            public Snowflake.SnowConvert.Scala.AST.SclExpr ConditionExpr
            {
                get { return this.conditionExpr.Value; }
                // Null is rejected here. Calling GetValue on a never-set member is what BuildImpl
                // handles as a missing member.
                set { this.conditionExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "ConditionExpr value can't be null."), this); }
            }

            /// <summary>
            /// Sets the member value with a builder value.
            /// </summary>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <returns>The value of the ConditionExpr node builder.</returns>
            public TBuilder GetConditionExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.conditionExpr);
            }
            /// <summary>
            /// Sets the member value with a builder value.
            /// </summary>
            /// <param name="builder">The builder to use.</param>
            public void SetConditionExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclExpr
            {
                this.conditionExpr.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the slot that contains the member value within its unbuilt builder (if any).
            /// If the member currently holds a built value (instead of a builder), attempts to
            /// modify the returned slot will invalidate it.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Scala.AST.SclExpr> GetConditionExprSlot()
            {
                // The proxy reaches the field by ref, so edits affect this builder's member and
                // are not made on a copy.
                return CreateMemberProxy(this, (builder) => ref builder.conditionExpr);
            }
            /// <summary>
            /// Gets or sets the member value.
            /// </summary>
            public Snowflake.SnowConvert.Scala.AST.SclExpr Expr
            {
                get { return this.expr.Value; }
                set { this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Sets the member value with a builder value.
            /// </summary>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <returns>The value of the Expr node builder.</returns>
            public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr);
            }
            /// <summary>
            /// Sets the member value with a builder value.
            /// </summary>
            /// <param name="builder">The builder to use.</param>
            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the slot that contains the member value within its unbuilt builder (if any).
            /// If the member currently holds a built value (instead of a builder), attempts to
            /// modify the returned slot will invalidate it.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Scala.AST.SclExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.expr);
            }
            protected override SclWhileExpr1 BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an Origin, the new node is a tracked copy of the original. Members
                    // still unset resolve to null, and Copy then keeps the original children.
                    return this.Origin.Copy(this.conditionExpr.GetValue(), this.expr.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // With no Origin, SclEmit builds the keyword and parentheses itself. A missing
                    // member throws ArgumentNullException, which is turned into the builder's
                    // missing-member error.
                    return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.WhileExpr1(this.conditionExpr.GetValue(), this.expr.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
