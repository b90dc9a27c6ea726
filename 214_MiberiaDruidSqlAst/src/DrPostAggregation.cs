namespace Miberia.Druid.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;

    public partial class DrPostAggregation : DrCompound
    {
        /// <summary>
        /// Never null on a node built through the validating constructors or the builder; error
        /// nodes leave both fields null.
        /// </summary>
        public readonly SqlExpr OutputName;
        public readonly SqlExpr Expression;
        /// <summary>
        /// Kept in step with DrConstants.PostAggregation, which TypeId and AstType report for this
        /// node.
        /// </summary>
        public const string NodeName = "PostAggregation";
        // Nested classes
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DrPostAggregation>
        {
            /// <summary>
            /// Each member holds either a plain value or a child builder, and setting one locks out
            /// the other.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> outputName;
private BaseBuilder.Member<SqlExpr> expression;
            
            /// <summary>
            /// With an origin, both members start from that node's values, so Build copies it with
            /// only the changed parts replaced.
            /// </summary>
            public Builder(DrPostAggregation origin = null) : base(origin)
            {
                if(origin != null)
                {
                    outputName.Value = origin.OutputName;
expression.Value = origin.Expression;
                }
            }
            
            /// <summary>
            /// Gets the <see cref="TypeId"/> of the node being built.
            /// </summary>
            public override int TypeId => DrConstants.PostAggregation;

			/// <summary>
			/// Refers to a <see cref="DrPostAggregation.OutputName"/>.
			/// <para/>
			/// Contains the default implementation.
			/// <para/>
			/// Not null.
			/// </summary>            
            public SqlExpr OutputName
            {
                get => outputName.Value;
                set
                {
                    // A null value is rejected here instead of at Build, so the builder never
                    // holds a null member set through this property.
                    outputName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "OutputName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for <see cref="OutputName"/> using the given <see cref="IBuilderFactory{TNode,TBuilder}"/>.
            /// <para/>
            /// After the builder has been retrieved, setting <see cref="OutputName"/> will no longer be allowed.
            /// If the containing node changes while the builder is being used, the result will be unpredictable.
            public TBuilder GetOutputNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // From this call on, OutputName comes from the returned builder when Build runs.
                return GetBuilder(factory, ref outputName);
            }

            /// <summary>
            /// Sets the builder for <see cref="OutputName"/>.
            /// <para/>
            /// The builder will be used the next time <see cref="Build"/> is called.
            /// After the builder has been set, setting <see cref="OutputName"/> will no longer be allowed.
            /// </summary>
            public void SetOutputNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                outputName.SetBuilder(builder, this);
            }
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetOutputNameSlot()
            {
                // The proxy reaches the field by reference, so writes through it go to this
                // builder's own member.
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.outputName);
            }

            /// <summary>
            /// Refers to a <see cref="DrPostAggregation.Expression"/>.
            /// <para/>
            /// Contains the default implementation.
            /// <para/>
            /// Not null.
            /// </summary>            
            public SqlExpr Expression
            {
                get => expression.Value;
                set
                {
                    // A null value is rejected here instead of at Build, so the builder never
                    // holds a null member set through this property.
                    expression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expression value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a builder for <see cref="Expression"/> using the given <see cref="IBuilderFactory{TNode,TBuilder}"/>.
            /// <para/>
            /// After the builder has been retrieved, setting <see cref="Expression"/> will no longer be allowed.
            /// If the containing node changes while the builder is being used, the result will be unpredictable.
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // From this call on, Expression comes from the returned builder when Build runs.
                return GetBuilder(factory, ref expression);
            }

            /// <summary>
            /// Sets the builder for <see cref="Expression"/>.
            /// <para/>
            /// The builder will be used the next time <see cref="Build"/> is called.
            /// After the builder has been set, setting <see cref="Expression"/> will no longer be allowed.
            /// </summary>
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }
			
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expression);
            }

            /// <summary>
            /// Builds a new instance of <see cref="DrPostAggregation"/>.
            /// </summary>
            protected override DrPostAggregation BuildImpl()
            {
                // Editing an existing node goes through Copy so the copy tracker links the new
                // node to its origin.
                if(Origin != null)
                {
                    return Origin.Copy(outputName.GetValue(), expression.GetValue(), CopyTrackerToken);
                }
                
                try
                {
                    // Without an origin, any member never set reaches DrEmit as null and makes it
                    // throw.
                    return DrEmit.Instance.PostAggregation(outputName.GetValue(), expression.GetValue());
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
