namespace Miberia.Druid.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;

    public partial class DrRegexFilter : DrFilter
    {
        /// <summary>
        /// Never null on a node built through the validating constructors or the builder; error
        /// nodes leave both fields null.
        /// </summary>
        public readonly SqlExpr Dimension;
        public readonly SqlExpr Pattern;
        /// <summary>
        /// Kept in step with DrConstants.RegexFilter, which TypeId and AstType report for this
        /// node.
        /// </summary>
        public const string NodeName = "RegexFilter";
        // Nested classes
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrRegexFilter>
        {
            /// <summary>
            /// Each member holds either a plain value or a child builder, and setting one locks out
            /// the other.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> dimension;
private BaseBuilder.Member<SqlExpr> pattern;
            
            /// <summary>
            /// With an origin, both members start from that node's values, so Build copies it with
            /// only the changed parts replaced.
            /// </summary>
            public Builder(DrRegexFilter origin = null) : base(origin)
            {
                if(origin != null)
                {
                    dimension.Value = origin.Dimension;
pattern.Value = origin.Pattern;
                }
            }
            
            /// <summary>
            /// Gets the <see cref="TypeId"/> of the node being built.
            /// </summary>
            public override int TypeId => DrConstants.RegexFilter;

			/// <summary>
			/// Refers to a <see cref="DrRegexFilter.Dimension"/>.
			/// <para/>
			/// Contains the default implementation.
			/// <para/>
			/// Not null.
			/// </summary>            
            public SqlExpr Dimension
            {
                get => dimension.Value;
                set
                {
                    // A null value is rejected here instead of at Build, so the builder never
                    // holds a null member set through this property.
                    dimension.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Dimension value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for <see cref="Dimension"/> using the given <see cref="IBuilderFactory{TNode,TBuilder}"/>.
            /// <para/>
            /// After the builder has been retrieved, setting <see cref="Dimension"/> will no longer be allowed.
            /// If the containing node changes while the builder is being used, the result will be unpredictable.
            public TBuilder GetDimensionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // From this call on, Dimension comes from the returned builder when Build runs.
                return GetBuilder(factory, ref dimension);
            }

            /// <summary>
            /// Sets the builder for <see cref="Dimension"/>.
            /// <para/>
            /// The builder will be used the next time <see cref="Build"/> is called.
            /// After the builder has been set, setting <see cref="Dimension"/> will no longer be allowed.
            /// </summary>
            public void SetDimensionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                dimension.SetBuilder(builder, this);
            }
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetDimensionSlot()
            {
                // The proxy reaches the field by reference, so writes through it go to this
                // builder's own member.
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.dimension);
            }

            /// <summary>
            /// Refers to a <see cref="DrRegexFilter.Pattern"/>.
            /// <para/>
            /// Contains the default implementation.
            /// <para/>
            /// Not null.
            /// </summary>            
            public SqlExpr Pattern
            {
                get => pattern.Value;
                set
                {
                    // A null value is rejected here instead of at Build, so the builder never
                    // holds a null member set through this property.
                    pattern.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Pattern value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for <see cref="Pattern"/> using the given <see cref="IBuilderFactory{TNode,TBuilder}"/>.
            /// <para/>
            /// After the builder has been retrieved, setting <see cref="Pattern"/> will no longer be allowed.
            /// If the containing node changes while the builder is being used, the result will be unpredictable.
            public TBuilder GetPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // From this call on, Pattern comes from the returned builder when Build runs.
                return GetBuilder(factory, ref pattern);
            }

            /// <summary>
            /// Sets the builder for <see cref="Pattern"/>.
            /// <para/>
            /// The builder will be used the next time <see cref="Build"/> is called.
            /// After the builder has been set, setting <see cref="Pattern"/> will no longer be allowed.
            /// </summary>
            public void SetPatternBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                pattern.SetBuilder(builder, this);
            }
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetPatternSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.pattern);
            }

            /// <summary>
            /// Builds a new instance of <see cref="DrRegexFilter"/>.
            /// </summary>
            protected override DrRegexFilter BuildImpl()
            {
                // Editing an existing node goes through Copy so the copy tracker links the new
                // node to its origin.
                if(Origin != null)
                {
                    return Origin.Copy(dimension.GetValue(), pattern.GetValue(), CopyTrackerToken);
                }
                
                try
                {
                    // Without an origin, any member never set reaches DrEmit as null and makes it
                    // throw.
                    return DrEmit.Instance.RegexFilter(dimension.GetValue(), pattern.GetValue());
                }
                catch(System.ArgumentNullException ane)
                {
                    // Turns the bare null-argument failure into the builder's missing-member
                    // error.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
