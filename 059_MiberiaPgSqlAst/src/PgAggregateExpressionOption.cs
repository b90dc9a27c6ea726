/*
 * Models an aggregate option made of a keyword, an optional equals operator and a value that is
 * either an SQL expression or an operator. The keyword and the equals operator live in the
 * PgAggregateOption base, and this type adds the expression. The validating constructors check the
 * keyword and the expression before storing anything, while the protected overloads used by
 * deserialization and error recovery store values as given. Copy, Replace, GetSlot and the
 * serializer all handle the children in the order Keyword, Equal, Expression. The Builder tracks
 * the equals sign as a nullable flag rather than as an operator node.
 */
namespace Miberia.Pg.Sql.Ast 
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using SF = System.Linq.Enumerable;
    ///<grammar>
    ///	PgAggregateExpressionOption : PgAggregateOption = &lt;PgAggregateOptionKeyword:PgAggregateOptionKeyword&gt; equal:PgOperator? expression:(PgOperator / SqlExpr)
    ///</grammar>
    public class PgAggregateExpressionOption : PgAggregateOption
    {
		public readonly Choice<SqlExpr, PgOperator> Expression;

        public const string NodeName = "AggregateExpressionOption";

        private const long uniqueKey = 639276723731655750L;

        [ExcludeFromCodeCoverage]
        internal PgAggregateExpressionOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, Choice<SqlExpr, PgOperator> expression) : this(
            MemberValidation(keyword, expression) ? keyword : null, equal, expression, 0)
        {
        }

        /// <summary>
        /// Checks the value held inside the choice rather than the choice itself, so a choice with
        /// no value counts as a missing Expression. Equal is optional and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgAggregateOptionKeyword keyword, Choice<SqlExpr, PgOperator> expression)
        {
            string _tmp0;
            if ((_tmp0 = (keyword == null ? "Keyword" : expression.Value == null ? "Expression" : null)) != null) throw new System.ArgumentNullException(_tmp0, "PgAggregateExpressionOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Passes the keyword and the equals option to the base unchecked, so the serializer can
        /// rebuild a node from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAggregateExpressionOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, Choice<SqlExpr, PgOperator> expression, int __filler) : base(keyword, equal, 0)
        {
            this.Expression = expression;

        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateExpressionOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, Choice<SqlExpr, PgOperator> expression, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(keyword, expression) ? keyword : null, equal, expression)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateExpressionOption(ref LocationInfo locationInfo, PgAggregateOptionKeyword keyword, Option<PgOperator> equal, Choice<SqlExpr, PgOperator> expression) : base(ref locationInfo, keyword, equal)
        {
            this.Expression = expression;

        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateExpressionOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
			
        }

        [ExcludeFromCodeCoverage]
        internal protected PgAggregateExpressionOption(Sequence<PlainAtom> text) : base(text)
        {
            
        }

        [ExcludeFromCodeCoverage]
        internal protected PgAggregateExpressionOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected PgAggregateExpressionOption(PlainAtom node) : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => PgConstants.AggregateExpressionOption;

        /// <summary>
        /// Slots 0 and 1 read the Keyword and Equal members inherited from the base, and slot 2
        /// reads this type's Expression. Indexes outside 0 to 2 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
				0 => slot.Fill(this.Keyword),
				1 => this.Equal.Fill(ref slot),
				2 => this.Expression.Fill(ref slot),
                _ => throw new System.ArgumentException("Index out of bounds")
            };
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 3;

        [field: AllowNull, MaybeNull]
        [ExcludeFromCodeCoverage]
        public static Factory<PgAggregateExpressionOption, PgAggregateExpressionOption.Builder> Factory => field ??= new NodeFactory();
        /// <summary>
        /// Lets callers copying through the PgAggregateOption base change the keyword or the equals
        /// flag, while this node's Expression is always kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override PgAggregateOption CopyAggregateOption(PgAggregateOptionKeyword keyword, bool? equal, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(keyword, equal, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// For equal, null keeps the current Equal, true inserts Operator.Equal and false leaves it
        /// empty. For example, copying an option written with an equals sign using equal false
        /// drops the sign but keeps the keyword and the value. A choice with Kind 0, such as the
        /// default argument, keeps the current Expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateExpressionOption Copy(PgAggregateOptionKeyword keyword = null, bool? equal = null, Choice<SqlExpr, PgOperator> expression = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PgEmit.Instance.CreateAggregateExpressionOption(keyword ?? this.Keyword, equal.HasValue ? (equal.Value ? (Option<PgOperator>)(PgOperator)Operator.Equal : (Option<PgOperator>)Option.Empty) : this.Equal, expression.Kind == 0 ? this.Expression : expression);
            base.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs the replacer over the keyword, the optional equals operator and the expression
        /// choice, then emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAggregateExpressionOption(ctx.Apply<PgAggregateOptionKeyword>(this.Keyword), ctx.Apply<PgOperator>(this.Equal), ctx.Apply<SqlExpr, PgOperator>(this.Expression));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAggregateExpressionOption, PgAggregateExpressionOption.Builder>
        {
            protected sealed override PgAggregateExpressionOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgAggregateExpressionOption(ref location);
            }

            protected override PgAggregateExpressionOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAggregateExpressionOption(text);
            }

            public override PgAggregateExpressionOption.Builder CreateBuilder(PgAggregateExpressionOption node)
            {
                return new PgAggregateExpressionOption.Builder(node);
            }
        }

        /// <summary>
        /// The read order in CreateObject must match WriteChildren: the keyword, then the Equal
        /// option, then the Expression choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <exclude/>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAggregateExpressionOption>
        {
            public sealed override long Key => PgAggregateExpressionOption.uniqueKey;

            protected sealed override void WriteChildren(PgAggregateExpressionOption node, SerializerContext ctx)
            {
                ctx.Write<PgAggregateOptionKeyword>(node.Keyword);
                node.Equal.Serialize(ctx);
                node.Expression.Serialize(ctx);
            }

            protected sealed override PgAggregateExpressionOption CreateObject(SerializerContext ctx)
            {
                return new PgAggregateExpressionOption((PgAggregateOptionKeyword)ctx.Read(), Option<PgOperator>.Read(ctx), Choice<SqlExpr, PgOperator>.Read(ctx), 0);
            }
        }
            
        /// <summary>
        /// The new modifier hides the PgAggregateOption builder, so this one can hold the
        /// expression alongside the keyword and the equals flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAggregateExpressionOption>
        {
            private PgAggregateOptionKeyword keyword;
            private bool? equal;
            private Choice<SqlExpr, PgOperator> expression;
            private ChoiceBuilder<SqlExpr, PgOperator> expressionBuilder;
            /// <summary>
            /// Equal is set only when the origin has an equals sign, and then it is set to true.
            /// For an origin without one it stays null, which Copy treats as keeping the current
            /// state.
            /// </summary>
            public Builder(PgAggregateExpressionOption origin = null) : base(origin)
            {
              if (origin != null)
              {
					this.keyword = origin.Keyword;
					if (origin.Equal.HasValue)
					{
						this.equal = origin.Equal.HasValue;
					}
					this.expression = origin.Expression;
              }
            }
    
			public override int TypeId => PgConstants.AggregateExpressionOption;
            public new PgAggregateOptionKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
        
                // A null keyword is rejected only when there is no origin. With an origin, a null
                // keyword makes Copy keep the origin's keyword.
                set
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    this.SetModified();
                }
            }

            public new bool? Equal
            {
                get
                {
                    return this.equal;
                }
                // Accepts null. With an origin, null keeps the existing equals sign, true adds one
                // and false removes it.
                set
                {
                    this.equal = value;
                    this.SetModified();
                }
            }
            public ChoiceBuilder<SqlExpr, PgOperator> ExpressionBuilder => this.expressionBuilder ??= base.CreateChoiceBuilder(this.expression);
            public Choice<SqlExpr, PgOperator> Expression
            {
                get
                {
                    return this.expression;
                }
        
                // Mirrors the Keyword rule: an empty choice is rejected only without an origin. A
                // new value also discards any expression builder, so the builder cannot override
                // it at build time.
                set
                {
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new System.ArgumentNullException("value", "Expression value can't be null.");
                    }
                    this.expression = value;
                    this.SetModified();
                    this.expressionBuilder = null;
                }
            }
            /// <summary>
            /// When an expression builder exists, its result is written back into the expression
            /// field, so Expression reads the built value afterwards. With an origin, the nullable
            /// members go to Copy, where null or default means keep. Without an origin, PgEmit
            /// takes the keyword, the expression, the equals flag and the comments, in that order.
            /// Any missing-member ArgumentNullException is rethrown as the builder's own exception.
            /// </summary>
            protected override PgAggregateExpressionOption BuildImpl()
            {
              if (this.Origin != null)
              {
                  var origin = this.Origin;
                  var keyword = this.keyword;
                  var equal = this.equal;
                  var expression = this.expressionBuilder != null ? (this.expression = this.expressionBuilder.Build()) : this.expression;
                  return origin.Copy(keyword, equal, expression, this.CopyTrackerToken);
              }
              else
              {
                  try
                  {
                      return PgEmit.Instance.AggregateExpressionOption(this.keyword, this.expressionBuilder != null ? (this.expression = this.expressionBuilder.Build()) : this.expression, this.equal, this.Comments);
                  }
                  catch (System.ArgumentNullException __ex__)
                  {
                      throw this.GetMissingMemberException(__ex__);
                  }
              }
            }
        }
    }
}
