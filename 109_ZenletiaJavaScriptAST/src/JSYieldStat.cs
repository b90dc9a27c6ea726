/*
 * Defines the syntax-tree node for a JavaScript yield statement: the keyword, the yielded
 * expression and an optional trailing semicolon. The semicolon is held as an Option, so it is
 * exposed through GetSlot and the serializer with the Option's own fill and serialize calls. Only
 * the keyword and value are checked for null. Copy and the nested Builder represent the semicolon
 * as a nullable bool: null keeps the existing state, true adds a semicolon and false removes it.
 * The Builder copies its origin node, or emits a new node through JSEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
	/// <summary>
    /// Represents the 'JSYieldStat' language construct.
	/// </summary>
    public class JSYieldStat : JSStat
    {
        public readonly JSKeyword Yield;
        public readonly JSExpr YieldValue;
        /// <summary>
        /// Optional: it may be empty when the statement has no trailing semicolon.
        /// </summary>
        public readonly Option<JSPunctuator> Semicolon;

		public const string NodeName = @"YieldStat";
        private static NodeFactory factory;
        
        /// <summary>
        /// Validation runs inside the initializer and only throws; the semicolon is not checked
        /// because it is an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSYieldStat(JSKeyword @yield, JSExpr yieldValue, Option<JSPunctuator> semicolon) :
            this(MemberValidation(@yield, yieldValue) ? @yield : null, yieldValue, semicolon, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @yield, JSExpr yieldValue)
        {
            // Reports the first null in order, so "Yield" wins when both members are null.
            string nullArg = @yield == null ? "Yield" : yieldValue == null ? "YieldValue" : null;
            if (nullArg != null) throw new ArgumentNullException(nullArg, "JSYieldStat must not contain null members.");
            return true;
        }

        // we need this extra parameter, to disambiguate the comparing with the null arg;  
        // an alternative to this would be to define a different factory method, something 
        // like JSYieldStat(ref LocationInfo locationInfo,bool isError)
        [ExcludeFromCodeCoverage]
        protected JSYieldStat(JSKeyword @yield, JSExpr yieldValue, Option<JSPunctuator> semicolon, int __filler) : base(0)
        {
            Yield = @yield;
            YieldValue = yieldValue;
            Semicolon = semicolon;
        }
        
        /// <summary>
        /// Same check as above, but the node also keeps its location and is marked as not being an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSYieldStat(JSKeyword @yield, JSExpr yieldValue, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@yield, yieldValue) ? @yield : null, yieldValue, semicolon)
        {}

        [ExcludeFromCodeCoverage]
        protected JSYieldStat(ref LocationInfo locationInfo, JSKeyword @yield, JSExpr yieldValue, Option<JSPunctuator> semicolon) : base(ref locationInfo, false)
        {
            Yield = @yield;
            YieldValue = yieldValue;
            Semicolon = semicolon;
        }

        /// <summary>
        /// Leaves every member unset; the flag decides whether the node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSYieldStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSYieldStat(Sequence<PlainAtom> text) : base (text)
        {}

        /// <summary>
        /// Located error node: the error flag is true and no members are stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSYieldStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
                
        [ExcludeFromCodeCoverage]
        protected JSYieldStat(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return JSConstants.YieldStat; }
        }

       
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 2 is filled by the Option itself, so an absent semicolon is handled there
            // rather than by slot.Fill.
            switch (index)
            {
                case 0: return slot.Fill(Yield);
                case 1: return slot.Fill(YieldValue);
                case 2: return Semicolon.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Three slots, matching the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<JSYieldStat, Builder> Factory
        {
            // Created lazily on the first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }



        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSYieldStat, Builder>
        {
            protected override JSYieldStat CreateErrorNode(ref LocationInfo location)
            {
                // The factory's error nodes come from the location-only or text-only constructors.
                return new JSYieldStat(ref location);
            }

            protected override JSYieldStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSYieldStat(text);
            }

            public override Builder CreateBuilder(JSYieldStat node)
            {
                return new Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSYieldStat>
        {
            /// <summary>
            /// Constant returned as this serializer's Key.
            /// </summary>
            const long uniqueKey = 637680065694938140;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JSYieldStat node, SerializerContext ctx)
            {
                ctx.Write(node.Yield);
                ctx.Write(node.YieldValue);
                // The Option writes its own presence and value; Option.Read in CreateObject must
                // read them back in the same position.
                node.Semicolon.Serialize(ctx);
            }

            protected override JSYieldStat CreateObject(SerializerContext ctx)
            {
                // The filler constructor stores the children read back without running
                // MemberValidation.
                JSYieldStat result = new JSYieldStat(
                    (JSKeyword)ctx.Read(),
                    (JSExpr)ctx.Read(),
                    Option<JSPunctuator>.Read(ctx),
                    0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public JSYieldStat Copy(JSExpr yieldValue = null, bool? semicolon = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: semicolon null keeps the current Option, true makes it
            // Punctuator.Semicolon, and false makes it empty; yieldValue null keeps the current
            // value.
            var copy = JSEmit.Instance.CreateYieldStat(Yield , yieldValue ?? YieldValue , 
             semicolon == null ? Semicolon : semicolon.Value ? (Option<JSPunctuator>)Punctuator.Semicolon : Option.Empty );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is mapped through the context, including the Option, and the node is emitted
        /// again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateYieldStat(ctx.Apply(Yield), ctx.Apply(YieldValue) , ctx.Apply(Semicolon));
        
          [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSYieldStat>
        {
            /// <summary>
            /// Semicolon is set to true only when the origin has one; otherwise it stays null,
            /// which Copy reads as keeping the origin's empty Option.
            /// </summary>
            public Builder(JSYieldStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.yieldValue.Value = origin.YieldValue;
                    if (origin.Semicolon.HasValue)
                        this.semicolon = origin.Semicolon.HasValue;
                }
            }
        
            public override int TypeId
            {
                get { return JSConstants.YieldStat; }
            }
            
            // node member for: IJSExpr
                
            // yieldValue
            private BaseBuilder.Member<JSExpr> yieldValue;

            public JSExpr YieldValue
            {
                get { return this.yieldValue.Value; }
                set
                {
                    // Null is rejected right away; a value that was never set surfaces as a
                    // missing-member error at build time.
                    this.yieldValue.SetValue(value ?? throw new ArgumentNullException("value", "YieldValue value can't be null."), this);
                }
            }

            public TBuilder GetYieldValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.yieldValue);
            }

            public void SetYieldValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSExpr
            {
                this.yieldValue.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the field through the ref-returning lambda, so changes go to this
            /// builder's member.
            /// </summary>
            public MemberProxy<JSExpr> GetYieldValueSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.yieldValue);
            }
            // punctuator member
            private bool? semicolon = default;

            public bool? Semicolon
            {
                get { return semicolon; }
                set
                {
                    semicolon = value;
                    // Marks the builder as modified, because this field is a plain bool and not a
                    // tracked Member.
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, Copy applies the nullable semicolon with its three-state rule;
            /// without one, JSEmit builds the node from the value, the semicolon flag and the
            /// comments.
            /// </summary>
            protected override JSYieldStat BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy( yieldValue.GetValue(),
                                        semicolon,
                                        CopyTrackerToken);
                try
                {
                    // An unset yield value causes ArgumentNullException, which is rethrown as a
                    // missing-member exception.
                    return JSEmit.Instance.YieldStat(
                       yieldValue.GetValue(),
                       semicolon,
                      Comments);
                }
                catch (ArgumentNullException e)
                { throw GetMissingMemberException(e); }
            }
        }
    }
}
