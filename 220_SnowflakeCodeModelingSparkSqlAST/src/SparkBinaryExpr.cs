/*
 * Represents a Spark SQL binary expression made of a left operand, an operator node and a right
 * operand, and provides its construction, traversal, rewrite, copy, serialization and builder
 * paths. Internal constructors reject any null child and chain to protected constructors that only
 * assign fields; error and deserialization constructors leave all three children unset. The
 * operator is a SparkBinaryOperator node on the node itself, but a plain BinaryOperator value in
 * Copy and in the Builder, which convert between the two forms. GetSlot, the Serializer and
 * Replace all use the order left, operator, right.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    using Miberia.Assessment.AssessmentMode.Attributes;

    [CategoryAttribute("Operator", true, false)]
    [GrammarElementAttribute("BINARY", true, false)]
    public class SparkBinaryExpr : SparkExpr
    {
        
        /// <summary>Field corresponding to LeftExpr.</summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr LeftExpr;
        
        /// <summary>Field corresponding to Operator.</summary>
        public readonly SparkBinaryOperator Operator;
        
        /// <summary>Field corresponding to RightExpr.</summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr RightExpr;
        
        /// <summary>Name of the node.</summary>
        public const string NodeName = "BinaryExpr";
        
        /// <summary>Unique key of the node (used for serialization).</summary>
        private const long uniqueKey = 638374626095540850L;
        
        /// <summary>Precedence of the node.</summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence
        {
            get
            {
                // Fixed at RelationalAndTypeTesting for every instance, whatever the operator is.
                return Miberia.AnsiSql.AST.Precedence.RelationalAndTypeTesting;
            }
        }
        
        /// <summary>Constructor. Accepts only non-null children.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SparkBinaryExpr(Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, Miberia.AnsiSql.AST.SqlExpr rightExpr) : 
                this(MemberValidation(leftExpr, @operator, rightExpr) ? leftExpr : null, @operator, rightExpr, 0)
        {
        }
        
        /// <summary>Member null-ness validation.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, Miberia.AnsiSql.AST.SqlExpr rightExpr)
        {
            // Checks in the order LeftExpr, Operator, RightExpr and names the first null it finds.
            // For example, a non-null left with a null operator and a null right throws with
            // ParamName "Operator".
            string nullMember = leftExpr == null ? "LeftExpr" : @operator == null ? "Operator" : rightExpr == null ? "RightExpr" : null;
            if ((nullMember != null))
            {
                // This runs from inside the constructor initializer, so the validating
                // constructors never produce a node with a null child.
                throw new System.ArgumentNullException(nullMember, "SparkBinaryExpr must not contain null members.");
            }
            // Only ever returns true; the ": null" branch in the calling constructors exists only
            // to run this check in an initializer and is never taken.
            return true;
        }
        
        /// <summary>Constructor. If you wish to define your own constructor, it <i>must</i> have the same signature.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkBinaryExpr(Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, Miberia.AnsiSql.AST.SqlExpr rightExpr, int __filler) : 
                base(0)
        {
            // Assigns the fields without checking. The Serializer relies on this constructor, and
            // __filler only separates its signature from the validating three-argument one.
            this.LeftExpr = leftExpr;
            this.Operator = @operator;
            this.RightExpr = rightExpr;
        }
        
        /// <summary>Constructor. Accepts only non-null children.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SparkBinaryExpr(Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, Miberia.AnsiSql.AST.SqlExpr rightExpr, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(leftExpr, @operator, rightExpr) ? leftExpr : null, @operator, rightExpr)
        {
        }
        
        /// <summary>Constructor. If you wish to define your own constructor, it <i>must</i> have the same signature.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkBinaryExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, Miberia.AnsiSql.AST.SqlExpr rightExpr) : 
                base(ref locationInfo, false)
        {
            // Location-carrying variant; the base receives the location with isError false, and
            // any null check is the internal caller's job.
            this.LeftExpr = leftExpr;
            this.Operator = @operator;
            this.RightExpr = rightExpr;
        }
        
        /// <summary>Constructor for error node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkBinaryExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>Constructor for error node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SparkBinaryExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>Constructor for error node (called by the factory).</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SparkBinaryExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        /// <summary>Constructor for deserialization.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkBinaryExpr(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>ID of the node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                // Same id as Builder.TypeId, so a builder and its nodes report one type.
                return SparkConstants.BinaryExpr;
            }
        }
        
        /// <summary>Child-getter.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot 1 holds the operator node, so traversal visits the operator as a child, just
            // like the operands.
            switch (index) {
                case 0:
                    return slot.Fill(this.LeftExpr);
                case 1:
                    return slot.Fill(this.Operator);
                case 2:
                    return slot.Fill(this.RightExpr);
            }
            // Indexes outside 0 to 2, including negatives, are rejected.
            throw new System.ArgumentException("Index out of bounds");
        }
        
        /// <summary>Slot count.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                // Must match the indexes GetSlot accepts; adding a child means changing both, plus
                // the Serializer and Replace.
                return 3;
            }
        }
        
        /// <summary>
        /// Both error overloads go to constructors that leave all three children null;
        /// CreateBuilder starts a builder from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class Factory1129 : Zenletia.Common.AST.Factory<SparkBinaryExpr, SparkBinaryExpr.Builder>
        {
            protected override SparkBinaryExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SparkBinaryExpr(ref location);
            }
            
            protected override SparkBinaryExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SparkBinaryExpr(text);
            }
            
            public override SparkBinaryExpr.Builder CreateBuilder(SparkBinaryExpr node)
            {
                return new SparkBinaryExpr.Builder(node);
            }
        }
        
        /// <summary>Serializer class.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkBinaryExpr>
        {
            public override long Key
            {
                get
                {
                    // Type key in serialized data; it must stay unique among node types and
                    // unchanged for data already stored.
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SparkBinaryExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order left, operator, right must match the read order in CreateObject.
                ctx.Write(node.LeftExpr);
                ctx.Write(node.Operator);
                ctx.Write(node.RightExpr);
            }
            
            protected override SparkBinaryExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the three Reads come back as left,
                // operator, right. A stored child of another type fails the cast with
                // InvalidCastException, and the filler constructor does no null check.
                return new SparkBinaryExpr(((Miberia.AnsiSql.AST.SqlExpr)(ctx.Read())), ((SparkBinaryOperator)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlExpr)(ctx.Read())), 0);
            }
        }
        
        /// <summary>Replacer.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The operator node also goes through the replacer context, so a rewrite can swap the
            // operator as well as the operands. A new node is returned and this one is left
            // unchanged.
            return SparkEmit.Instance.CreateBinaryExpr(ctx.Apply(this.LeftExpr), ctx.Apply(this.Operator), ctx.Apply(this.RightExpr));
        }
        
        /// <summary>Factory singleton.</summary>
        private static Factory1129 factory;
        
        /// <summary><see cref="Factory"/> singleton.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<SparkBinaryExpr, SparkBinaryExpr.Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return (factory ?? (factory = new Factory1129()));
            }
        }
        
        /// <summary>Copy method.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public SparkBinaryExpr Copy(Miberia.AnsiSql.AST.SqlExpr leftExpr = null, System.Nullable<BinaryOperator> @operator = null, Miberia.AnsiSql.AST.SqlExpr rightExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null operands and an operator with no value keep this node's children. A given
            // operator value becomes a new SparkBinaryOperator with default comments. For example,
            // Copy(rightExpr: r) keeps LeftExpr and the same Operator node and swaps only the
            // right side; TrackCopy then records the new node.
            SparkBinaryExpr node = SparkEmit.Instance.CreateBinaryExpr((leftExpr ?? this.LeftExpr), (!@operator.HasValue ? this.Operator : SparkEmit.Instance.BinaryOperator(@operator.Value, default(Zenletia.Common.AST.Comments))), (rightExpr ?? this.RightExpr)); TrackCopy(node, trackerTokenSource); return node;
        }
        
        /// <summary>Builder class.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkBinaryExpr>
        {
            /// <summary>Member holding <see cref="LeftExpr"/>.</summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> leftExpr;
            
            /// <summary>Value of <see cref="Operator"/>.</summary>
            private BinaryOperator @operator;
            
            /// <summary>Member holding <see cref="RightExpr"/>.</summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> rightExpr;
            
            /// <summary>Constructor. If <paramref name="origin"/>=null, initializes the builder with default values, otherwise clones given node.</summary>
            public Builder(SparkBinaryExpr origin = null) : 
                    base(origin)
            {
                // Without an origin the operands stay unset, and the operator keeps the default
                // value of the BinaryOperator enum until it is set.
                if ((origin != null))
                {
                    this.leftExpr.Value = origin.LeftExpr;
                    // The operator node is reduced to its Kind cast to BinaryOperator, so only the
                    // kind carries into the builder, not the node or anything else it holds.
                    this.@operator = ((BinaryOperator)(origin.Operator.Kind));
                    this.rightExpr.Value = origin.RightExpr;
                }
            }
            
            /// <summary><see cref="TypeId"/>.</summary>
            public override int TypeId
            {
                get
                {
                    // Matches AstType on the node.
                    return SparkConstants.BinaryExpr;
                }
            }
            
            /// <summary>Property corresponding to <see cref="LeftExpr"/>.</summary>
            public Miberia.AnsiSql.AST.SqlExpr LeftExpr
            {
                get
                {
                    return this.leftExpr.Value;
                }
                set
                {
                    // Null is refused at assignment time, not at build time.
                    this.leftExpr.SetValue((value ?? throw new System.ArgumentNullException("value", "LeftExpr value can't be null.")), this);
                }
            }
            
            /// <summary>Gets <see cref="LeftExpr"/> node builder.</summary>
            public TBuilder GetLeftExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The member is passed by reference, so GetBuilder updates this builder's own
                // leftExpr field.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.leftExpr);
            }
            
            /// <summary>Sets <see cref="LeftExpr"/> node builder.</summary>
            public void SetLeftExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                // Hands the child builder, together with this builder, to the leftExpr member.
                this.leftExpr.SetBuilder(builder, this);
            }
            
            /// <summary>Slot getter for <see cref="LeftExpr"/> property.</summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLeftExprSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) =>
                          {
                              // Returns the field by reference, so the proxy works on the
                              // builder's own leftExpr.
                              return ref builder.leftExpr;
                          });
            }
            
            /// <summary>Property corresponding to <see cref="Operator"/>.</summary>
            public BinaryOperator Operator
            {
                get
                {
                    return this.@operator;
                }
                set
                {
                    // The operator is a plain value rather than a Member, so the builder has to be
                    // marked modified explicitly here.
                    this.@operator = value;
                    this.SetModified();
                }
            }
            
            /// <summary>Property corresponding to <see cref="RightExpr"/>.</summary>
            public Miberia.AnsiSql.AST.SqlExpr RightExpr
            {
                get
                {
                    return this.rightExpr.Value;
                }
                set
                {
                    // Same null rule as LeftExpr.
                    this.rightExpr.SetValue((value ?? throw new System.ArgumentNullException("value", "RightExpr value can't be null.")), this);
                }
            }
            
            /// <summary>Gets <see cref="RightExpr"/> node builder.</summary>
            public TBuilder GetRightExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passed by reference, as for LeftExpr.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.rightExpr);
            }
            
            /// <summary>Sets <see cref="RightExpr"/> node builder.</summary>
            public void SetRightExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                // Hands the child builder, together with this builder, to the rightExpr member.
                this.rightExpr.SetBuilder(builder, this);
            }
            
            /// <summary>Slot getter for <see cref="RightExpr"/> property.</summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetRightExprSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) =>
                          {
                              // By-reference return, as in GetLeftExprSlot.
                              return ref builder.rightExpr;
                          });
            }
            
            /// <summary>Private builder implementation.</summary>
            protected override SparkBinaryExpr BuildImpl()
            {
                // With an origin, the operator always reaches Copy as a value, so Copy builds a
                // fresh operator node even when the kind is unchanged. Null operand values keep
                // the origin's operands.
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.leftExpr.GetValue(), new System.Nullable<BinaryOperator>(this.@operator), this.rightExpr.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin a new node is emitted from the two operands, the operator
                    // kind and this builder's Comments.
                    return SparkEmit.Instance.BinaryExpr(this.leftExpr.GetValue(), this.@operator, this.rightExpr.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException nullEx)
                {
                    // An ArgumentNullException for a missing operand becomes this builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(nullEx);
                }
            }
        }
    }
}
