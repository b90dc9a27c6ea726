using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.SsisExpr.AST
{
    [ExcludeFromCodeCoverage]
    public partial class SsisExprConditionalExpr : SsisExprExpression
    {
        /// <summary>
        /// The compile time name of the node.
        /// </summary>
        public const string NodeName = "ConditionalExpr";

        /// <summary>
        /// The factory that creates this node.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The unique key that identifies this type.
        /// </summary>
        private const long uniqueKey = 639276723397350896L;
        /// <summary>
        /// The visitor receives only the three expressions. The Question and Colon punctuators take
        /// no part in evaluation.
        /// </summary>
        public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor) => visitor.Conditional(Condition,ThenExpr,ElseExpr);
    }

    public partial class SsisExprConditionalExpr : SsisExprExpression
    {
        /// <summary>
        /// The section of the token part that contains this child.
        /// </summary>
        public readonly SsisExprExpression Condition;

        /// <summary>
        /// The section of the token part that contains this child.
        /// </summary>
        public readonly SsisExprPunctuator Question;

        /// <summary>
        /// The section of the token part that contains this child.
        /// </summary>
        public readonly SsisExprExpression ThenExpr;

        /// <summary>
        /// The section of the token part that contains this child.
        /// </summary>
        public readonly SsisExprPunctuator Colon;

        /// <summary>
        /// The section of the token part that contains this child.
        /// </summary>
        public readonly SsisExprExpression ElseExpr;

        /// <summary>
        /// The construct that builds (but doesn't Parse) a tree node of this class.
        /// </summary>
        /// <param name="condition">The section of the token part that contains this child.</param>
        /// <param name="question">The section of the token part that contains this child.</param>
        /// <param name="thenExpr">The section of the token part that contains this child.</param>
        /// <param name="colon">The section of the token part that contains this child.</param>
        /// <param name="elseExpr">The section of the token part that contains this child.</param>
        internal SsisExprConditionalExpr(SsisExprExpression condition, SsisExprPunctuator question, SsisExprExpression thenExpr, SsisExprPunctuator colon, SsisExprExpression elseExpr)
            : this(
            MemberValidation(condition,question,thenExpr,colon,elseExpr)? condition:null,
            question,
            thenExpr,
            colon,
            elseExpr,
            0)
        {
        }

        /// <summary>
        /// Validates that the members are not null.
        /// </summary>
        /// <param name="condition">The section of the token part that contains this child.</param>
        /// <param name="question">The section of the token part that contains this child.</param>
        /// <param name="thenExpr">The section of the token part that contains this child.</param>
        /// <param name="colon">The section of the token part that contains this child.</param>
        /// <param name="elseExpr">The section of the token part that contains this child.</param>
		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SsisExprExpression condition , SsisExprPunctuator question , SsisExprExpression thenExpr , SsisExprPunctuator colon , SsisExprExpression elseExpr){
			// Members are checked in source order: Condition, Question, ThenExpr, Colon, then
			// ElseExpr. The first null one found names the exception, and no later member is
			// reported.
			string nullMemberName =
            	condition
            	== null? nameof(Condition)
            	: question
            	== null? nameof(Question)
            	: thenExpr
            	== null? nameof(ThenExpr)
            	: colon
            	== null? nameof(Colon)
            	: elseExpr
            	== null? nameof(ElseExpr)
            	: null;
            // Validation either throws or returns true. The ternary that uses the result therefore
            // always passes the condition through unchanged.
            if (nullMemberName != null) {
                throw new ArgumentNullException(nullMemberName, "SsisExprConditionalExpr must not contain null members.");
            }
			// The check returns bool so it can run inside the constructor initializer, before any
			// field is assigned.
			return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsisExprConditionalExpr"/> class.
        /// </summary>
        /// <param name="condition">The section of the token part that contains this child.</param>
        /// <param name="question">The section of the token part that contains this child.</param>
        /// <param name="thenExpr">The section of the token part that contains this child.</param>
        /// <param name="colon">The section of the token part that contains this child.</param>
        /// <param name="elseExpr">The section of the token part that contains this child.</param>
        /// <param name="__filler">A filler to avoid collision with the internal constructor.</param>
        protected SsisExprConditionalExpr(SsisExprExpression condition , SsisExprPunctuator question , SsisExprExpression thenExpr , SsisExprPunctuator colon , SsisExprExpression elseExpr ,  int __filler) 
            : base(0)
        {
            // The filler constructor performs no validation. The serializer uses it to restore
            // nodes exactly as they were stored.
            Condition = condition;
            Question = question;
            ThenExpr = thenExpr;
            Colon = colon;
            ElseExpr = elseExpr;
        }

        /// <summary>
        /// The construct that builds a tree node of this class.
        /// </summary>
        /// <param name="condition">The section of the token part that contains this child.</param>
        /// <param name="question">The section of the token part that contains this child.</param>
        /// <param name="thenExpr">The section of the token part that contains this child.</param>
        /// <param name="colon">The section of the token part that contains this child.</param>
        /// <param name="elseExpr">The section of the token part that contains this child.</param> 
        /// <param name="locationInfo">Information about the location of the node.</param>
        internal SsisExprConditionalExpr(SsisExprExpression condition, SsisExprPunctuator question, SsisExprExpression thenExpr, SsisExprPunctuator colon, SsisExprExpression elseExpr, ref LocationInfo locationInfo)
            : this(
			ref locationInfo,
            MemberValidation(condition,question,thenExpr,colon,elseExpr)? condition:null,
            question,
            thenExpr,
            colon,
            elseExpr)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsisExprConditionalExpr"/> class.
        /// </summary>
        /// <param name="locationInfo">Information about the location of the node.</param>
        /// <param name="condition">The section of the token part that contains this child.</param>
        /// <param name="question">The section of the token part that contains this child.</param>
        /// <param name="thenExpr">The section of the token part that contains this child.</param>
        /// <param name="colon">The section of the token part that contains this child.</param>
        /// <param name="elseExpr">The section of the token part that contains this child.</param>
        protected SsisExprConditionalExpr(ref LocationInfo locationInfo, SsisExprExpression condition , SsisExprPunctuator question , SsisExprExpression thenExpr , SsisExprPunctuator colon , SsisExprExpression elseExpr) 
            : base(ref locationInfo, false)
        {
            // This constructor does not validate its arguments. Only the internal caller that runs
            // MemberValidation rules out null children.
            Condition = condition;
            Question = question;
            ThenExpr = thenExpr;
            Colon = colon;
            ElseExpr = elseExpr;
        }

        /// <summary>
        /// The constructor for that handles the error tokens.
        /// </summary>
        /// <param name="locationInfo">Information about the location of the node.</param>
        /// <param name="isError">Flag that represents if the node is error or not.</param>
        protected SsisExprConditionalExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsisExprConditionalExpr"/> class.
        /// </summary>
        /// <param name="text">A list tokens that represents the node source text.</param>
        protected internal SsisExprConditionalExpr(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// The constructor for the error nodes.
        /// </summary>
        /// <param name="locationInfo">Information about the location of the node.</param>
        protected internal SsisExprConditionalExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsisExprConditionalExpr"/> class.
        /// </summary>
        /// <param name="node">The main token of the node.</param>
        protected SsisExprConditionalExpr(PlainAtom node) : base(node) { }

        /// <summary>
        /// Gets the type identification number for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SsisExprConstants.ConditionalExpr; } }

        /// <summary>
        /// Gets the array of variables that contain all the children.
        /// </summary>
        /// <param name="index">The index of the node.</param>
        /// <param name="slot">The reference to the variable to be filled.</param>
        /// <returns>The position of the current index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order, with the punctuators at 1 and 3. This order must
            // match WriteChildren, CreateObject and the constructor parameter order.
            switch (index) {
            case 0:
                return slot.Fill(Condition);
            case 1:
                return slot.Fill(Question);
            case 2:
                return slot.Fill(ThenExpr);
            case 3:
                return slot.Fill(Colon);
            case 4:
                return slot.Fill(ElseExpr);
            default:
                // Any index outside the range 0 to 4 is rejected. SlotCount reports 5 to match.
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the slot count.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Gets the factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SsisExprConditionalExpr, SsisExprConditionalExpr.Builder> Factory
        {
            // The factory is initialized lazily without synchronization. Racing first calls may
            // build more than one instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Copies only the members that are not null.
        /// </summary>
        /// <param name="condition">The section of the token part that contains this child.</param>
        /// <param name="thenExpr">The section of the token part that contains this child.</param>
        /// <param name="elseExpr">The section of the token part that contains this child.</param>
        [ExcludeFromCodeCoverage]
        public SsisExprConditionalExpr Copy(SsisExprExpression condition = null, SsisExprExpression thenExpr = null, SsisExprExpression elseExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The punctuators are always carried over from this node, because Copy has no
            // parameters for them. A null expression argument keeps the existing child, so Copy
            // cannot clear one.
            var copiedNode =  SsisExprEmit.Instance.CreateConditionalExpr(
                condition ?? Condition,
                Question,
                thenExpr ?? ThenExpr,
                Colon,
                elseExpr ?? ElseExpr
                );
            // The copy is tracked only after it has been created.
            TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }

        /// <summary>
        /// Applies a context to a replacer.
        /// </summary>
        /// <param name="ctx">The context used to replace the nodes.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace runs the punctuators through the replacer context as well, so a
            // replacer can substitute the "?" and ":" tokens.
            return SsisExprEmit.Instance.CreateConditionalExpr(
                ctx.Apply(Condition),
                ctx.Apply(Question),
                ctx.Apply(ThenExpr),
                ctx.Apply(Colon),
                ctx.Apply(ElseExpr)
                );
        }

        /// <summary>
        /// The construct that creates nodes and errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SsisExprConditionalExpr, SsisExprConditionalExpr.Builder>
        {
            /// <summary>
            /// Creates an error node.
            /// </summary>
            protected override SsisExprConditionalExpr CreateErrorNode(ref LocationInfo location)
            {
                // The location-only constructor marks the node as an error, and all five children
                // stay null.
                return new SsisExprConditionalExpr(ref location);
            }

            /// <summary>
            /// Creates an error node.
            /// </summary>
            protected override SsisExprConditionalExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                // An error node built from tokens keeps its source text and has no typed children.
                return new SsisExprConditionalExpr(text);
            }

            public override SsisExprConditionalExpr.Builder CreateBuilder(SsisExprConditionalExpr node)
            {
                return new SsisExprConditionalExpr.Builder(node);
            }
        }

        /// <summary>
        /// Serializes the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SsisExprConditionalExpr>
        {
            ///<inheritdoc/>
            public override long Key { get { return SsisExprConditionalExpr.uniqueKey; } }

            /// <inheritdoc/>
            protected override void WriteChildren(SsisExprConditionalExpr node, SerializerContext ctx)
            {
                // This write order, Condition, Question, ThenExpr, Colon, ElseExpr, is the stored
                // format. Reordering it breaks reading of data that was already serialized.
                ctx.Write(node.Condition);
                ctx.Write(node.Question);
                ctx.Write(node.ThenExpr);
                ctx.Write(node.Colon);
                ctx.Write(node.ElseExpr);
            }

            /// <inheritdoc/>
            protected override SsisExprConditionalExpr CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the five Reads consume children in the
                // same order WriteChildren wrote them.
                return new SsisExprConditionalExpr((SsisExprExpression)ctx.Read(), (SsisExprPunctuator)ctx.Read(), (SsisExprExpression)ctx.Read(), (SsisExprPunctuator)ctx.Read(), (SsisExprExpression)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A builder class that creates equal nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SsisExprConditionalExpr>
        {
            // **** Member Fields ****
            private global::Zenletia.Common.AST.BaseBuilder.Member<SsisExprExpression> condition;
            /// <summary>
            /// The builder holds only the three expressions, with no members for the punctuators.
            /// </summary>
            private global::Zenletia.Common.AST.BaseBuilder.Member<SsisExprExpression> thenExpr;
            private global::Zenletia.Common.AST.BaseBuilder.Member<SsisExprExpression> elseExpr;
            /// <summary>
            /// Creates a new builder object that generates a equal node.
            /// </summary>
            /// <param name="origin">Origin node of the builder.</param>
            public Builder(SsisExprConditionalExpr origin = null) : base(origin) {
                // Seeding from the origin lets BuildImpl keep the origin's children, which also
                // supplies the origin's Question and Colon tokens through Copy.
                if (origin != null) {
                    condition.Value = origin.Condition;
                    thenExpr.Value = origin.ThenExpr;
                    elseExpr.Value = origin.ElseExpr;
                }
            }

            public override int TypeId { get { return SsisExprConstants.ConditionalExpr; } }

            /// <summary>
            /// The section of the token part that contains this child.
            /// </summary>
            public SsisExprExpression Condition
            {
                get
                {
                    return condition.Value;
                }

                set
                {
                    // A null value is rejected on assignment. An unset member surfaces later, at
                    // build time, as a missing-member error.
                    condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this);
                }
            }

            /// <summary>
            /// Uses the <see cref="IBuilderFactory{TNode, TBuilder}"/> to select the correct 
            /// or the correct builder for the field.
            /// </summary>
            /// <typeparam name="TNode">The type of the object parsed by the builder.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <param name="factory">Provides a new correct builder.</param>
            /// <returns>A builder for the field Condition.</returns>
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SsisExprExpression
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SsisExprExpression, TNode, TBuilder>(factory, ref condition);
            }

            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprExpression
            {
                condition.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy for the slot which returns a member of type SsisExprExpression and 
            /// can be used to create a builder with a known factory.
            /// </summary>
            public MemberProxy<SsisExprExpression> GetConditionSlot()
            {
                // The ref-returning static lambda binds the proxy directly to this builder's
                // condition field.
                return CreateMemberProxy<Builder, SsisExprExpression>(this, static (builder) => ref builder.condition);
            }

            /// <summary>
            /// The section of the token part that contains this child.
            /// </summary>
            public SsisExprExpression ThenExpr
            {
                get
                {
                    return thenExpr.Value;
                }

                set
                {
                    thenExpr.SetValue(value ?? throw new ArgumentNullException("value", "ThenExpr value can't be null."), this);
                }
            }

            /// <summary>
            /// Uses the <see cref="IBuilderFactory{TNode, TBuilder}"/> to select the correct 
            /// or the correct builder for the field.
            /// </summary>
            /// <typeparam name="TNode">The type of the object parsed by the builder.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <param name="factory">Provides a new correct builder.</param>
            /// <returns>A builder for the field ThenExpr.</returns>
            public TBuilder GetThenExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SsisExprExpression
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SsisExprExpression, TNode, TBuilder>(factory, ref thenExpr);
            }

            public void SetThenExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprExpression
            {
                thenExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy for the slot which returns a member of type SsisExprExpression and 
            /// can be used to create a builder with a known factory.
            /// </summary>
            public MemberProxy<SsisExprExpression> GetThenExprSlot()
            {
                return CreateMemberProxy<Builder, SsisExprExpression>(this, static (builder) => ref builder.thenExpr);
            }

            /// <summary>
            /// The section of the token part that contains this child.
            /// </summary>
            public SsisExprExpression ElseExpr
            {
                get
                {
                    return elseExpr.Value;
                }

                set
                {
                    elseExpr.SetValue(value ?? throw new ArgumentNullException("value", "ElseExpr value can't be null."), this);
                }
            }

            /// <summary>
            /// Uses the <see cref="IBuilderFactory{TNode, TBuilder}"/> to select the correct 
            /// or the correct builder for the field.
            /// </summary>
            /// <typeparam name="TNode">The type of the object parsed by the builder.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <param name="factory">Provides a new correct builder.</param>
            /// <returns>A builder for the field ElseExpr.</returns>
            public TBuilder GetElseExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SsisExprExpression
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SsisExprExpression, TNode, TBuilder>(factory, ref elseExpr);
            }

            public void SetElseExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprExpression
            {
                elseExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy for the slot which returns a member of type SsisExprExpression and 
            /// can be used to create a builder with a known factory.
            /// </summary>
            public MemberProxy<SsisExprExpression> GetElseExprSlot()
            {
                return CreateMemberProxy<Builder, SsisExprExpression>(this, static (builder) => ref builder.elseExpr);
            }

            /// <summary>
            /// Builds the member nodes depending on the origin property.
            /// </summary>
            protected override SsisExprConditionalExpr BuildImpl()
            {
                // With an origin, the build copies it, so the original punctuators and copy
                // tracking are preserved.
                if (Origin != null)
                    return Origin.Copy(condition.GetValue(),thenExpr.GetValue(),elseExpr.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, the factory receives no punctuators and is handed the
                    // builder's comments. A null expression makes it throw ArgumentNullException.
                    return SsisExprEmit.Instance.ConditionalExpr(condition.GetValue(), thenExpr.GetValue(), elseExpr.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // The null-argument exception is converted into the builder's missing-member
                    // exception, so the unset member is identified.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
