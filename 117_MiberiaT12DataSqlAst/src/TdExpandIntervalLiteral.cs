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
    /// Interval form that wraps a single interval literal.
    /// </summary>
    public class TdExpandIntervalLiteral : TdExpandIntervalExpression
    {
        #region Fields

        public readonly SqlIntervalLiteral IntervalLiteral;

        private static NodeFactory factory;

        #endregion

        #region Constants

        
        /// <summary>
        /// Name of the node
        /// </summary>
        public new const string NodeName = "ExpandIntervalLiteral";
        
        /// <summary>
        /// Unique key of the node
        /// </summary>
        private const long uniqueKey = 639276723624037544;

        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal TdExpandIntervalLiteral(
            SqlIntervalLiteral intervalLiteral
            ) : this( 
            MemberValidation(intervalLiteral)?intervalLiteral:null, 
             0)
        {
        }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
            SqlIntervalLiteral intervalLiteral
            )
		{
            string message = 
                intervalLiteral == null ? "IntervalLiteral" :
                null;
                
			if (message != null)
			    throw new ArgumentNullException(message, "TdExpandIntervalLiteral must not contain null members.");

			return true;
		}

        
        [ExcludeFromCodeCoverage]
        
        protected TdExpandIntervalLiteral(
            SqlIntervalLiteral intervalLiteral,
            
            int __filler)
            : base(0)
        {
			IntervalLiteral = intervalLiteral;
        }

        [ExcludeFromCodeCoverage]
        internal TdExpandIntervalLiteral(
            SqlIntervalLiteral intervalLiteral,
            ref LocationInfo locationInfo
            ) : this(
                ref locationInfo, 
                MemberValidation(intervalLiteral)?intervalLiteral:null
                )
        {
        }

		[ExcludeFromCodeCoverage]
        protected TdExpandIntervalLiteral(
            ref LocationInfo locationInfo,
            SqlIntervalLiteral intervalLiteral)
			: base(ref locationInfo, false)
		{
			IntervalLiteral = intervalLiteral;
		}

		[ExcludeFromCodeCoverage]
        protected TdExpandIntervalLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }


		[ExcludeFromCodeCoverage]
        protected internal TdExpandIntervalLiteral(Sequence<PlainAtom> text) : base(text) {
        }
        
		/// <summary>
		/// Error nodes leave IntervalLiteral null.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TdExpandIntervalLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        
		[ExcludeFromCodeCoverage]
        protected TdExpandIntervalLiteral(PlainAtom node)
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
                return TdConstants.ExpandIntervalLiteral;
            }
        }
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
			switch (index)
            {
                // The single slot is the literal; SlotCount must stay 1.
                case 0: return slot.Fill(IntervalLiteral);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        #endregion Properties

        #region Factory

        /// <summary>
        /// Gets the singleton node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdExpandIntervalLiteral, Builder> Factory
        {
            get
            {
				// Lazy creation without locking; a race may build more than one factory, and the
				// last one stored wins.
				return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a copy for this instance eventually replacing children nodes with those in the arguments
        /// </summary>
        /// <param name="sign">
        /// (Optional) New value for child Sign, if null this value is used as replacement
        /// </param>
        /// <param name="literal">
        /// (Optional) New value for child Literal, if null this value is used as replacement
        /// </param>
        /// <param name="intervalQualifier">
        /// (Optional) New value for child IntervalQualifier, if null this value is used as replacement
        /// </param>
        /// <param name="trackerTokenSource">
        ///  (Optional) Tracker token source for the new copy action <see cref="CopyTrackerToken"/>
        /// </param>
        /// <returns>A copy of the original node</returns>
		[ExcludeFromCodeCoverage]
        public TdExpandIntervalLiteral Copy(
            Option<SqlSign>? sign = null,
            SqlLiteral literal = null,
            Option<SqlIntervalQualifier>? intervalQualifier = null,

            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // The copy rebuilds the inner literal from sign, literal and qualifier, each kept when
            // its argument is null, and then wraps it again.
            var result = TdEmit.Instance.CreateExpandIntervalLiteral(
                IntervalLiteral.Copy(
                    sign,
                    literal,
                    intervalQualifier,
                    trackerTokenSource
                )
                );
            TrackCopy(result, trackerTokenSource);
            return result;
        }


		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            
            // Only the wrapped literal passes through the replacer.
            return TdEmit.Instance.CreateExpandIntervalLiteral(
                ctx.Apply<SqlIntervalLiteral>(IntervalLiteral)
                );
        }

        #endregion

        #region Inner classes

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdExpandIntervalLiteral, Builder>
        {
            protected override TdExpandIntervalLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new TdExpandIntervalLiteral(ref location);
            }

            protected override TdExpandIntervalLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdExpandIntervalLiteral(text);
            }

            public override Builder CreateBuilder(TdExpandIntervalLiteral node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serialization class for TdExpandIntervalLiteral
        /// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdExpandIntervalLiteral>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdExpandIntervalLiteral node, SerializerContext ctx)
            {
                // Single child; this write must stay matched with the read in CreateObject.
                ctx.Write<SqlIntervalLiteral>(node.IntervalLiteral);
            }

            protected override TdExpandIntervalLiteral CreateObject(SerializerContext ctx)
            {
                return new TdExpandIntervalLiteral(
                    (SqlIntervalLiteral)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Fluent builder to instantiate <see cref="TdExpandIntervalLiteral"/> nodes
        /// </summary>
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdExpandIntervalLiteral>
        {
            
			private Member<SqlIntervalLiteral> intervalLiteral;
            
            public Builder(TdExpandIntervalLiteral origin = null)
                : base(origin)
            {
                if (origin != null)
                {
					this.intervalLiteral.Value = origin.IntervalLiteral;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.ExpandIntervalLiteral; }
            }
                    
			/// <summary>
            /// Gets or sets the value of this attribute
            /// </summary>
			public SqlIntervalLiteral IntervalLiteral
            {
                get
                {
                    return intervalLiteral.Value;
                }

                set
                {
                    // Null is rejected at once, so GetValue in BuildImpl throws only when the
                    // literal was never set.
                    intervalLiteral.SetValue(value ?? throw new ArgumentNullException("value", "IntervalLiteral value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder or eventually a new builder with the flag indicating if a new one was created
            /// </summary>
            /// <typeparam name="TNode">SqlIntervalLiteral node type</typeparam>
            /// <typeparam name="TBuilder">SqlIntervalLiteral builder type</typeparam>
            /// <param name="factory">
            /// Factory of SqlIntervalLiteral nodes
            /// </param>
            /// <returns>
            /// The builder instantiated from <see cref="IntervalLiteral"/> if <see cref="IntervalLiteral"/> is a <see cref="IAstBuilder"/> or 
            /// a new builder instantiated with the node or null if the factory is null. 
            /// </returns>
            public TBuilder GetIntervalLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIntervalLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlIntervalLiteral, TNode, TBuilder>(factory, ref intervalLiteral);
            }

            ///<summary>
            ///Sets a builder to confgigure the initial value of <see cref="IntervalLiteral"/>
            ///</summary>
            public void SetIntervalLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIntervalLiteral
            {
                intervalLiteral.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for a node with the value of that child from
            /// the original node, the builder or eventually the replaced node.
            /// </summary>
            /// <returns></returns>
            public MemberProxy<SqlIntervalLiteral> GetIntervalLiteralSlot()
            {
                return CreateMemberProxy<Builder, SqlIntervalLiteral>(this, (Builder builder) => ref builder.intervalLiteral);
            }

            /// <summary>
            /// Unlike the anchor builder, there is no path through Origin.Copy: the node is always
            /// rebuilt through the emitter from the current literal.
            /// </summary>
            protected override TdExpandIntervalLiteral BuildImpl()
            {
                try
                {
                    return TdEmit.Instance.ExpandIntervalLiteral(
                        intervalLiteral.GetValue()
                    );
                }
                catch (ArgumentNullException e)
                {
                    // Turns a missing literal into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion Inner classes
    }
}
