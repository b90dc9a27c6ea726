/*
 * Defines an immutable syntax-tree node for the else part of a CASE expression: an else keyword
 * followed by a choice between a value expression and a keyword. It follows the same pattern as
 * TdsTptCaseValueExpr, with validating constructors for new nodes and unvalidated __filler and
 * error-node constructors. GetSlot walks the members in the order the Serializer writes and reads
 * them. The Builder either copies an origin node or emits a fresh one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.Text;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast {
    //////////////////////////////////////////////////////////////////
    /// TdsTptCaseWhenElse
    ///   Else: TdsKeyword [0]
    ///   NullOrValueExpr: Choice<TdsTptValueExpression,TdsKeyword> [1]
    //////////////////////////////////////////////////////////////////
    public class TdsTptCaseWhenElse : TdsCompound, ITptAst {
        /// <summary>
        /// Both members are null-checked by the validating constructors; for the choice, the check
        /// applies to the alternative it holds, through its Value.
        /// </summary>
        public readonly TdsKeyword Else;
        public readonly Choice<TdsTptValueExpression, TdsKeyword> NullOrValueExpr;
        public const string NodeName = "TptCaseWhenElse";

        [ExcludeFromCodeCoverage]
        internal TdsTptCaseWhenElse(
            TdsKeyword @else,
            Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr)
        : this(
            MemberValidation(@else, nullOrValueExpr)?
            @else:null,
            nullOrValueExpr, 0)
        {}

        /// <summary>
        /// Checks Else first and then the value held by the choice, so when both are missing only
        /// Else is named.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword @else,
            Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr)
        {
            var memberName =
                @else==null?"Else":
                nullOrValueExpr.Value==null?"NullOrValueExpr":
                null;
            if(memberName!=null)
                throw new ArgumentNullException(memberName, "TdsTptCaseWhenElse must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unvalidated overload differs only by __filler, and the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseWhenElse(
            TdsKeyword @else,
            Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr, int __filler) : base(0)
        {
            this.Else = @else;
            this.NullOrValueExpr = nullOrValueExpr;
        }

        /// <summary>
        /// Validated overload that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptCaseWhenElse(
            TdsKeyword @else,
            Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr,
            ref LocationInfo locationInfo)
        : this(ref locationInfo,
            MemberValidation(@else, nullOrValueExpr)?
            @else:null,
            nullOrValueExpr)
        {}

        /// <summary>
        /// Stores the members without validation and passes false for the error flag of the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseWhenElse(
            ref LocationInfo locationInfo,
            TdsKeyword @else,
            Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr)
        : base(ref locationInfo, false)
        {
            this.Else = @else;
            this.NullOrValueExpr = nullOrValueExpr;
        }

        /// <summary>
        /// Leaves both members at their defaults and passes the caller's error flag through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseWhenElse(
            ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by the factory to make an error node from raw text; members keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptCaseWhenElse(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Used by the factory to make an error node at a location; members keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptCaseWhenElse(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError:true) { }

        [ExcludeFromCodeCoverage]
        protected TdsTptCaseWhenElse(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptCaseWhenElse;

        /// <summary>
        /// Index 0 is the keyword, and index 1 is whichever alternative the choice holds, filled
        /// through the choice itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Else);
                case 1: return this.NullOrValueExpr.Fill(ref slot);
                // Only 0 and 1 are valid, matching the SlotCount of 2.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        //////////////////////////////////////////////////////////////////
        /// Factory and Serializer
        //////////////////////////////////////////////////////////////////

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptCaseWhenElse, TdsTptCaseWhenElse.Builder>
        {
            protected override TdsTptCaseWhenElse CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptCaseWhenElse(ref location);
            }

            protected override TdsTptCaseWhenElse CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptCaseWhenElse(text);
            }

			public override TdsTptCaseWhenElse.Builder CreateBuilder(TdsTptCaseWhenElse node)
			{
				return new TdsTptCaseWhenElse.Builder(node);
			}
        }

        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723739141175L;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptCaseWhenElse, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A choice with Kind 0 keeps the current NullOrValueExpr, and any other Kind replaces it.
        /// The Else keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptCaseWhenElse Copy(Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr = default(Choice<TdsTptValueExpression, TdsKeyword>),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdsEmit.Instance.CreateTptCaseWhenElse(
                this.Else,
                nullOrValueExpr.Kind==0?this.NullOrValueExpr:nullOrValueExpr);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }


        /// <summary>
        /// Applies the context to both children and emits a new node, leaving this one unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
			return TdsEmit.Instance.CreateTptCaseWhenElse(
					ctx.Apply(this.Else), 
					ctx.Apply(this.NullOrValueExpr));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptCaseWhenElse>
		{
            public override long Key => uniqueKey;
			/// <summary>
			/// The write order must match the read order in CreateObject: keyword first, then the
			/// choice.
			/// </summary>
			protected override void WriteChildren(TdsTptCaseWhenElse node, SerializerContext ctx)
            {
				ctx.Write(node.Else);
				node.NullOrValueExpr.Serialize(ctx);
            }
            /// <summary>
            /// Goes through the unvalidated __filler constructor, so the choice is taken as read.
            /// </summary>
            protected override TdsTptCaseWhenElse CreateObject(SerializerContext ctx)
                => new TdsTptCaseWhenElse(
                    (TdsKeyword)ctx.Read(),
                    Choice<TdsTptValueExpression, TdsKeyword>.Read(ctx), 0);
        }

		//////////////////////////////////////////////////////////////////
		/// TdsTptCaseWhenElse.Builder
		//////////////////////////////////////////////////////////////////

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptCaseWhenElse>
        {
			/// <summary>
			/// nullOrValueExpr holds an assigned choice and nullOrValueExprBuilder an in-progress
			/// edit of it; when the builder exists, BuildImpl prefers its result.
			/// </summary>
			private Choice<TdsTptValueExpression, TdsKeyword> nullOrValueExpr;
			private ChoiceBuilder<TdsTptValueExpression, TdsKeyword> nullOrValueExprBuilder;

            /// <summary>
            /// For an existing node, only the choice is copied, since the Else keyword is reused
            /// through Origin.Copy.
            /// </summary>
            public Builder(TdsTptCaseWhenElse origin = null) : base(origin)
            {
                if(origin != null) {
					this.nullOrValueExpr = origin.NullOrValueExpr;
                }
            }

            public override int TypeId => TdsConstants.TptCaseWhenElse;

            /// <summary>
            /// Created on first access from the current choice.
            /// </summary>
            public ChoiceBuilder<TdsTptValueExpression, TdsKeyword> NullOrValueExprBuilder
                    => nullOrValueExprBuilder ?? (nullOrValueExprBuilder = CreateChoiceBuilder(this.nullOrValueExpr));

            public Choice<TdsTptValueExpression, TdsKeyword> NullOrValueExpr
            {
                get { return this.nullOrValueExpr; }
                set 
                {
				    // A null value is rejected only for a builder without an origin; with an
				    // origin it is accepted here and handed to Copy at build time.
				    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "NullOrValueExpr value can't be null.");
					this.nullOrValueExpr = value;
					SetModified();
                    // Dropping the child builder makes the assigned choice the one used at build
                    // time.
                    this.nullOrValueExprBuilder = null;
                }
            }

            /// <summary>
            /// When a child builder exists, its result is also written back into nullOrValueExpr
            /// before use, so the getter returns the built choice afterwards; the child builder
            /// itself is kept, so a later build rebuilds from it.
            /// </summary>
            protected override TdsTptCaseWhenElse BuildImpl()
            {
                if(Origin != null) {
                    var node = Origin;
                    return node.Copy(nullOrValueExprBuilder != null ?
                        this.nullOrValueExpr = nullOrValueExprBuilder.Build() : this.nullOrValueExpr
					, CopyTrackerToken);
                }
                try {
                    return TdsEmit.Instance.TptCaseWhenElse(nullOrValueExprBuilder != null ?
                        this.nullOrValueExpr = nullOrValueExprBuilder.Build() : this.nullOrValueExpr
					, Comments);
                } catch(ArgumentNullException e) {
                    // An ArgumentNullException from a missing member is turned into the builder's
                    // own missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
