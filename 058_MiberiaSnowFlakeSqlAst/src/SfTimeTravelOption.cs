/*
 * Models the Snowflake time-travel option as an immutable node of three children in fixed order: a
 * timestamp-offset keyword, an arrow punctuator and an expression. The validating constructors
 * reject any null child, and the first missing one in that order names the exception. The
 * protected overloads skip the check. GetSlot, Replace and the Serializer all visit the children
 * in keyword, arrow, expression order. Copy and the Builder can change only the keyword and the
 * expression, and Copy always carries the arrow over from the node being copied.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using ArtAst = Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{

    /// <sumary>
    /// Represents the AST node for TimeTravelOption
    /// </sumary>
    public class SfTimeTravelOption
        : SfCompound
    {
        #region AST Members
        /// <summary>
        /// The three children, set once in a constructor and read back as slots 0, 1 and 2.
        /// </summary>
        public readonly SfTimestampOffsetStatementKeyword Keyword;
        public readonly SfPunctuator Arrow;
        public readonly SqlExpr Expression;
        #endregion AST Members

        #region Constructors
        /// <sumary>
        /// Initializes a new instance of the <see cref="SfTimeTravelOption"/> class.
        /// </sumary>
        [ExcludeFromCodeCoverage]
        internal SfTimeTravelOption(SfTimestampOffsetStatementKeyword keyword,SfPunctuator arrow,SqlExpr expression)
            : this(MemberValidation(keyword, arrow, expression) ? keyword : null,arrow,expression, 0) { }

        /// <summary>
        /// Checks that none of the members are null.
        /// </sumary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SfTimestampOffsetStatementKeyword keyword,SfPunctuator arrow,SqlExpr expression)
        {
            // The null-coalescing chain reports only the first null in declaration order. For
            // example, with the keyword present and both the arrow and the expression null, the
            // exception names Arrow.
            string missingMember = (keyword is null ? nameof(Keyword):null) ?? (arrow is null ? nameof(Arrow):null) ?? (expression is null ? nameof(Expression):null);
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, $"{nameof(SfTimeTravelOption)} must not contain null members.");
            return true;
        }

        /// <sumary>
        /// Initializes a new instance of the <see cref="SfTimeTravelOption"/> class.
        /// </sumary>
        [ExcludeFromCodeCoverage]
        protected SfTimeTravelOption(SfTimestampOffsetStatementKeyword keyword,SfPunctuator arrow,SqlExpr expression, int __filler)
            :base(0)
        {
            // The int parameter is unused and only distinguishes this unvalidated overload.
            // Serializer.CreateObject calls it, so children read from a stream skip the null
            // check.
            this.Keyword = keyword;
            this.Arrow = arrow;
            this.Expression = expression;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="SfTimeTravelOption"/> class with location information.;
        /// </sumary>
        [ExcludeFromCodeCoverage]
        internal SfTimeTravelOption(SfTimestampOffsetStatementKeyword keyword,SfPunctuator arrow,SqlExpr expression , ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, arrow, expression) ? keyword : null,arrow,expression) {

        }

        /// <summary>
        /// Location-aware counterpart of the constructor above; the base receives isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTimeTravelOption(ref LocationInfo locationInfo, SfTimestampOffsetStatementKeyword keyword,SfPunctuator arrow,SqlExpr expression)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Arrow = arrow;
            this.Expression = expression;
        }
        /// <summary>
        /// Keeps the given location and error flag, and leaves all three children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTimeTravelOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // No self assignments needed
        }
        /// <summary>
        /// Error node from raw source text, used by NodeFactory; every child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfTimeTravelOption(Sequence<PlainAtom> text)
            :base(text)
        {
            // No self assignments needed
        }
        /// <summary>
        /// Error node at a location with isError true; every child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfTimeTravelOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            // No self assignments needed
        }
        /// <summary>
        /// Wraps one PlainAtom through the base constructor; no child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTimeTravelOption(PlainAtom node)
            : base(node)
        {
            // No self assignments needed
        }
        #endregion // Constructors

        #region Protected Methods
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.TimeTravelOption;

        /// <summary>
        /// Index 0 is Keyword, 1 is Arrow and 2 is Expression. Any other index throws
        /// ArgumentException, matching SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return slot.Fill(this.Arrow);
                case 2: return slot.Fill(this.Expression);
                default: throw new ArgumentException("Index out of bounds");
            }
       }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion // Protected Methods

        #region Factory
        /// <summary>
        /// Backing cache for Factory, filled with a NodeFactory on the first read and reused
        /// afterwards.
        /// </summary>
        static Factory<SfTimeTravelOption, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SfTimeTravelOption, Builder> Factory
            => factory ?? (factory = new NodeFactory());


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfTimeTravelOption, Builder> {
            protected override SfTimeTravelOption CreateErrorNode(ref LocationInfo location)
              => new SfTimeTravelOption(ref location);
            protected override SfTimeTravelOption CreateErrorNode(Sequence<PlainAtom> text)
              => new SfTimeTravelOption(text);
            public override Builder CreateBuilder(SfTimeTravelOption node) => new Builder(node);
        }
        #endregion // Factory

        #region Copy
        [ExcludeFromCodeCoverage]
        public SfTimeTravelOption Copy(
            SfTimestampOffsetStatementKeyword keyword = null,SqlExpr expression = null,
            ICopyTrackerTokenSource trackerTokenSource = null

            ) {
            // Null means keep the current value, and Arrow has no parameter, so every copy reuses
            // this node's arrow. For example, Copy(expression: e) emits a node with this.Keyword,
            // this.Arrow and e.
            var result = SfEmit.Instance.CreateTimeTravelOption(
                keyword == null ? this.Keyword : keyword,Arrow,expression ??  this.Expression);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, Replace runs all three children through the context, the arrow
            // included.
            return SfEmit.Instance.CreateTimeTravelOption(
                ctx.Apply(this.Keyword		),ctx.Apply(Arrow		),ctx.Apply(this.Expression		));
        }
        #endregion Copy

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfTimeTravelOption>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SfTimeTravelOption node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject and the slot order in
                // GetSlot.
                ctx.Write(node.Keyword);
                ctx.Write(node.Arrow);
                ctx.Write(node.Expression);
            }
            protected override SfTimeTravelOption CreateObject(SerializerContext ctx)
            {
                // Reads three values in order and casts each one to its member type; a mismatched
                // stream throws InvalidCastException, and nulls pass through unvalidated.
                return new SfTimeTravelOption(((SfTimestampOffsetStatementKeyword)ctx.Read()), ((SfPunctuator)ctx.Read()), ((SqlExpr)ctx.Read()), 0);
            }
        }

        const long uniqueKey = 639276724022835333;
        #endregion // Serializer

        #region Const
        public const string NodeName = "TimeTravelOption";
        #endregion // Const

        #region Builder
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfTimeTravelOption>
        {
            /// <summary>
            /// Kept as a plain field rather than a Member, so the keyword has no child builder or
            /// slot proxy, and its setter calls SetModified itself.
            /// </summary>
            private SfTimestampOffsetStatementKeyword keyword;
            private BaseBuilder.Member<SqlExpr> expression;

            public Builder(SfTimeTravelOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.expression.Value = origin.Expression;
                }
            }
            public override int TypeId => SfConstants.TimeTravelOption;
            public SfTimestampOffsetStatementKeyword Keyword {
                get { return this.keyword; }
                // Null is accepted only when editing an existing node: BuildImpl then passes null
                // to Copy, which keeps the origin's keyword. Without an origin, null throws
                // ArgumentNullException.
                set { this.keyword =  (Origin is null && value is null) ? throw new ArgumentNullException(nameof(value), $"{nameof(Keyword)} value can't be null.") : value; SetModified();}
            }
            public SqlExpr Expression {
                get { return this.expression.Value; }
                // Null is always rejected, whether or not there is an origin.
                set { this.expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expression)} value can't be null."), this); }
            }

            /// <summary>
            /// Obtains a child builder for the expression from the factory, so it can be edited in
            /// place; BuildImpl reads the result with GetValue.
            /// </summary>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
                 => this.GetBuilder(factory, ref this.expression);
			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
                => this.expression.SetBuilder(builder, this);
			/// <summary>
			/// The ref-returning lambda lets the proxy reach this builder's own expression field.
			/// </summary>
			public MemberProxy<SqlExpr> GetExpressionSlot()
				=> CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expression);

            
            [ExcludeFromCodeCoverage]
            protected override SfTimeTravelOption BuildImpl()
            {
                // With an origin, Copy keeps the origin's arrow and falls back to its keyword or
                // expression wherever the builder holds null.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.keyword,this.expression.GetValue(), CopyTrackerToken);
                }
                else
                {
                    // Without an origin, the builder passes its keyword, expression and collected
                    // Comments, and supplies no arrow. An ArgumentNullException is translated by
                    // GetMissingMemberException into the builder's missing-member error.
                    try { return SfEmit.Instance.TimeTravelOption(this.keyword,this.expression.GetValue(), this.Comments); }
                    catch (ArgumentNullException exception) { throw GetMissingMemberException(exception); }
                }
            }
        }
        #endregion // Builder
    }
}
