using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node for an anchor keyword with an optional period and an expression. Anchor and Expression
    /// are required; Period may be empty.
    /// </summary>
    public class TdExpandIntervalAnchor : TdExpandIntervalExpression, INonTopLevelUnit
    {
        #region Fields

        public readonly TdKeyword Anchor;

        public readonly Option<SqlKeyword> Period;

        public readonly SqlExpr Expression;

        private static NodeFactory factory;

        #endregion

        #region Constants

        
        /// <summary>
        /// Name of the node
        /// </summary>
        public new const string NodeName = "ExpandIntervalAnchor";
        
        /// <summary>
        /// Unique key of the node
        /// </summary>
        private const long uniqueKey = 639276723624036106;

        public string GetName()
                {
				    return null;
                }
                
        public SqlExpr GetExpression()
        {
            return Expression;
        }

        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal TdExpandIntervalAnchor(
            TdKeyword anchor,
            Option<SqlKeyword> period,
            SqlExpr expression
            ) : this( 
            MemberValidation(anchor, expression)?anchor:null, 
            period, 
            expression, 
             0)
        {
        }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
            TdKeyword anchor,
            SqlExpr expression
            )
		{
            // Anchor is checked first, so when both are null the message names Anchor.
            string message = 
                anchor == null ? "Anchor" :
                expression == null ? "Expression" :
                null;
                
			if (message != null)
			    throw new ArgumentNullException(message, "TdExpandIntervalAnchor must not contain null members.");

			return true;
		}

        
        [ExcludeFromCodeCoverage]
        
        protected TdExpandIntervalAnchor(
            TdKeyword anchor,
            Option<SqlKeyword> period,
            SqlExpr expression,
            
            int __filler)
            : base(0)
        {
			Anchor = anchor;
            Period = period;
			Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        internal TdExpandIntervalAnchor(
            TdKeyword anchor,
            Option<SqlKeyword> period,
            SqlExpr expression,
            ref LocationInfo locationInfo
            ) : this(
                ref locationInfo, 
                MemberValidation(anchor, expression)?anchor:null, 
                period, 
                expression
                )
        {
        }

		[ExcludeFromCodeCoverage]
        protected TdExpandIntervalAnchor(
            ref LocationInfo locationInfo,
            TdKeyword anchor,
            Option<SqlKeyword> period,
            SqlExpr expression)
			: base(ref locationInfo, false)
		{
			Anchor = anchor;
            Period = period;
			Expression = expression;
		}

		/// <summary>
		/// The error constructors leave Anchor and Expression null, so code reading them on error
		/// nodes must allow for null.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TdExpandIntervalAnchor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }


		[ExcludeFromCodeCoverage]
        protected internal TdExpandIntervalAnchor(Sequence<PlainAtom> text) : base(text) {
        }
        
		[ExcludeFromCodeCoverage]
        protected internal TdExpandIntervalAnchor(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        
		[ExcludeFromCodeCoverage]
        protected TdExpandIntervalAnchor(PlainAtom node)
            : base(node)
        {
        }
        
        
        #endregion Constructors

        #region Properties


		[ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.ExpandIntervalAnchor;
            }
        }
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
			switch (index)
            {
                case 0: return slot.Fill(Anchor);
                // Period delegates to the option, so the slot stays filled in a consistent way
                // whether or not a period keyword is present.
                case 1: return this.Period.Fill(ref slot);
                case 2: return slot.Fill(Expression);
                default:
                    // Only indices 0 to 2 are valid, matching SlotCount of 3; any other index
                    // throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of cases handled in GetSlot.
            get { return 3; }
        }

        #endregion Properties

        #region Factory

        /// <summary>
        /// Gets the singleton node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdExpandIntervalAnchor, Builder> Factory
        {
            get
            {
				// Lazy creation without locking: concurrent first calls may each build a
				// NodeFactory, and the last one stored wins.
				return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a copy for this instance eventually replacing children nodes with those in the arguments
        /// </summary>
        /// <param name="period">
        /// (Optional) New value for child Period, if null this value is used as replacement
        /// </param>
        /// <param name="expression">
        /// (Optional) New value for child Expression, if null this value is used as replacement
        /// </param>
        /// <param name="trackerTokenSource">
        ///  (Optional) Tracker token source for the new copy action <see cref="CopyTrackerToken"/>
        /// </param>
        /// <returns>A copy of the original node</returns>
		[ExcludeFromCodeCoverage]
        public TdExpandIntervalAnchor Copy(
            bool? period = null,
            SqlExpr expression = null,

            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Period is a tri-state flag. Null keeps the current Period, true sets the Period
            // keyword, and false clears it. Anchor is always carried over unchanged.
            var result = TdEmit.Instance.CreateExpandIntervalAnchor(
                Anchor,
                period != null ? (bool)period ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Period : (Option<SqlKeyword>)Option.Empty : Period,
                expression ?? Expression
                );
            TrackCopy(result, trackerTokenSource);
            return result;
        }


		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            
            // Each child is passed through the replacer context in slot order: Anchor, Period,
            // Expression.
            return TdEmit.Instance.CreateExpandIntervalAnchor(
                ctx.Apply<TdKeyword>(Anchor),
                ctx.Apply<SqlKeyword>(Period),
                ctx.Apply<SqlExpr>(Expression)
                );
        }

        #endregion

        #region Inner classes

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdExpandIntervalAnchor, Builder>
        {
            protected override TdExpandIntervalAnchor CreateErrorNode(ref LocationInfo location)
            {
                return new TdExpandIntervalAnchor(ref location);
            }

            protected override TdExpandIntervalAnchor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdExpandIntervalAnchor(text);
            }

            public override Builder CreateBuilder(TdExpandIntervalAnchor node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serialization class for TdExpandIntervalAnchor
        /// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdExpandIntervalAnchor>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdExpandIntervalAnchor node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or deserialization
                // will misread the children.
                ctx.Write<TdKeyword>(node.Anchor);
                node.Period.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Expression);
            }

            protected override TdExpandIntervalAnchor CreateObject(SerializerContext ctx)
            {
                // The filler overload skips null validation, so a stream with a null child yields
                // a node with that child null.
                return new TdExpandIntervalAnchor(
                    (TdKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Fluent builder to instantiate <see cref="TdExpandIntervalAnchor"/> nodes
        /// </summary>
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdExpandIntervalAnchor>
        {
            
			/// <summary>
			/// Null means the builder leaves Period unset. An origin with a period sets this to
			/// true, and an origin without one leaves it null, not false.
			/// </summary>
			private bool? period;
            private Member<SqlExpr> expression;
            
            public Builder(TdExpandIntervalAnchor origin = null)
                : base(origin)
            {
                if (origin != null)
                {
					if (origin.Period.HasValue)
                        this.period = origin.Period.HasValue;

                    this.expression.Value = origin.Expression;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.ExpandIntervalAnchor; }
            }
                    
			/// <summary>
            /// Gets or sets the value of this attribute
            /// </summary>
			public bool? Period
            {
                get
                {
                    return period;
                }

                set
                {
                     period = value;
                     SetModified();
                }
            }
			/// <summary>
            /// Gets or sets the value of this attribute
            /// </summary>
			public SqlExpr Expression
            {
                get
                {
                    return expression.Value;
                }

                set
                {
                    // Null is rejected at once, so a builder can never hold an explicit null
                    // Expression.
                    expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder or eventually a new builder with the flag indicating if a new one was created
            /// </summary>
            /// <typeparam name="TNode">SqlExpr node type</typeparam>
            /// <typeparam name="TBuilder">SqlExpr builder type</typeparam>
            /// <param name="factory">
            /// Factory of SqlExpr nodes
            /// </param>
            /// <returns>
            /// The builder instantiated from <see cref="Expression"/> if <see cref="Expression"/> is a <see cref="IAstBuilder"/> or 
            /// a new builder instantiated with the node or null if the factory is null. 
            /// </returns>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);
            }

            ///<summary>
            ///Sets a builder to confgigure the initial value of <see cref="Expression"/>
            ///</summary>
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for a node with the value of that child from
            /// the original node, the builder or eventually the replaced node.
            /// </summary>
            /// <returns></returns>
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.expression);
            }

            protected override TdExpandIntervalAnchor BuildImpl()
            {
                // With an origin, the build copies it, which keeps its Anchor; the null-or-false
                // handling of period follows Copy.
                if (Origin != null)
                {
                    return Origin.Copy(
                        period,
                        expression.GetValue(),
                        CopyTrackerToken
                    );
                }
                
                try
                {
                    // Without an origin, no anchor is supplied from the builder; the emitter
                    // receives only the expression, the period flag and comments.
                    return TdEmit.Instance.ExpandIntervalAnchor(
                        expression.GetValue(),
                        period,
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // A null required member is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion Inner classes
    }
}
