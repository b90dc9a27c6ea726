/*
 * Defines an immutable syntax-tree node for a CASE value expression: a leading keyword, a sequence
 * of when-then clauses, an optional else clause and a closing keyword. New nodes come from the
 * validating constructors, from the nested Builder, or from the nested Serializer reading a
 * stream. Child traversal goes through GetSlot, whose four indices use the same member order the
 * Serializer writes and reads. Copy and Replace never modify a node; they emit a new one through
 * TdsEmit. The Builder either rebuilds from an origin node or emits a fresh node.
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
    /// TdsTptCaseValueExpr
    ///   Case: TdsKeyword [0]
    ///   WhenThen: Sequence<TdsTptCaseWhenThen> [1]
    ///   Else: Option<TdsTptCaseWhenElse> [2]
    ///   End_: TdsKeyword [3]
    //////////////////////////////////////////////////////////////////
    public class TdsTptCaseValueExpr : TdsExpr, ITptAst {
        /// <summary>
        /// Case, WhenThen and End_ are null-checked by the validating constructors, while Else is
        /// an Option and may be empty.
        /// </summary>
        public readonly TdsKeyword Case;
        public readonly Sequence<TdsTptCaseWhenThen> WhenThen;
        public readonly Option<TdsTptCaseWhenElse> Else;
        public readonly TdsKeyword End_;
        public const string NodeName = "TptCaseValueExpr";

        [ExcludeFromCodeCoverage]
        internal TdsTptCaseValueExpr(
            TdsKeyword @case,
            Sequence<TdsTptCaseWhenThen> whenThen,
            Option<TdsTptCaseWhenElse> @else,
            TdsKeyword end_)
        : this(
            MemberValidation(@case, whenThen, end_)?
            @case:null,
            whenThen,
            @else,
            end_, 0)
        {}

        /// <summary>
        /// Reports only the first null member, in the order Case, WhenThen, End_; with both Case
        /// and End_ null, the exception names Case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword @case,
            Sequence<TdsTptCaseWhenThen> whenThen,
            TdsKeyword end_)
        {
            var memberName =
                @case==null?"Case":
                whenThen==null?"WhenThen":
                end_==null?"End_":
                null;
            if(memberName!=null)
                throw new ArgumentNullException(memberName, "TdsTptCaseValueExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument only gives this unvalidated overload a signature distinct
        /// from the validating one; the Serializer calls it with 0 and stores what was read without
        /// null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseValueExpr(
            TdsKeyword @case,
            Sequence<TdsTptCaseWhenThen> whenThen,
            Option<TdsTptCaseWhenElse> @else,
            TdsKeyword end_, int __filler) : base(0)
        {
            this.Case = @case;
            this.WhenThen = whenThen;
            this.Else = @else;
            this.End_ = end_;
        }

        /// <summary>
        /// Same validation as the location-free overload, but the node also records the given
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptCaseValueExpr(
            TdsKeyword @case,
            Sequence<TdsTptCaseWhenThen> whenThen,
            Option<TdsTptCaseWhenElse> @else,
            TdsKeyword end_,
            ref LocationInfo locationInfo)
        : this(ref locationInfo,
            MemberValidation(@case, whenThen, end_)?
            @case:null,
            whenThen,
            @else,
            end_)
        {}

        /// <summary>
        /// Unvalidated counterpart that stores the location and passes false for the error flag of
        /// the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseValueExpr(
            ref LocationInfo locationInfo,
            TdsKeyword @case,
            Sequence<TdsTptCaseWhenThen> whenThen,
            Option<TdsTptCaseWhenElse> @else,
            TdsKeyword end_)
        : base(ref locationInfo, false)
        {
            this.Case = @case;
            this.WhenThen = whenThen;
            this.Else = @else;
            this.End_ = end_;
        }

        /// <summary>
        /// No member is assigned here, so all four fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptCaseValueExpr(
            ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by the factory to make an error node from raw text; member fields keep their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptCaseValueExpr(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Used by the factory to make an error node at a location; member fields keep their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptCaseValueExpr(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError:true) { }

        [ExcludeFromCodeCoverage]
        protected TdsTptCaseValueExpr(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptCaseValueExpr;

        /// <summary>
        /// Slot indices follow declaration order; WhenThen and Else fill the slot through their own
        /// Fill methods rather than slot.Fill, since they are a sequence and an option rather than
        /// single nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Case);
                case 1: return this.WhenThen.Fill(ref slot);
                case 2: return this.Else.Fill(ref slot);
                case 3: return slot.Fill(this.End_);
                // Any index outside 0 to 3 throws, matching the SlotCount of 4.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        //////////////////////////////////////////////////////////////////
        /// Factory and Serializer
        //////////////////////////////////////////////////////////////////

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptCaseValueExpr, TdsTptCaseValueExpr.Builder>
        {
            protected override TdsTptCaseValueExpr CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptCaseValueExpr(ref location);
            }

            protected override TdsTptCaseValueExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptCaseValueExpr(text);
            }

			public override TdsTptCaseValueExpr.Builder CreateBuilder(TdsTptCaseValueExpr node)
			{
				return new TdsTptCaseValueExpr.Builder(node);
			}
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723739139071L;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptCaseValueExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TdsTptCaseValueExpr Copy(
            Sequence<TdsTptCaseWhenThen> whenThen = null,
            Option<TdsTptCaseWhenElse>? @else = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdsEmit.Instance.CreateTptCaseValueExpr(
                this.Case,
                whenThen??this.WhenThen,
                (@else.HasValue)? @else.Value: this.Else,
                this.End_);
            // Records the copy relation between this node and the new one, using the optional
            // token source.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }


        /// <summary>
        /// Applies the context to each child in slot order and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
			return TdsEmit.Instance.CreateTptCaseValueExpr(
					ctx.Apply(this.Case), 
					ctx.Apply(this.WhenThen), 
					ctx.Apply(this.Else), 
					ctx.Apply(this.End_));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptCaseValueExpr>
		{
            public override long Key => uniqueKey;
			/// <summary>
			/// Children are written in slot order, and CreateObject must read them back in exactly
			/// this order or the keyword casts would apply to the wrong entries.
			/// </summary>
			protected override void WriteChildren(TdsTptCaseValueExpr node, SerializerContext ctx)
            {
				ctx.Write(node.Case);
				node.WhenThen.Serialize(ctx);
				node.Else.Serialize(ctx);
				ctx.Write(node.End_);
            }
            /// <summary>
            /// Goes through the unvalidated __filler constructor, so members are taken as read.
            /// </summary>
            protected override TdsTptCaseValueExpr CreateObject(SerializerContext ctx)
                => new TdsTptCaseValueExpr(
                    (TdsKeyword)ctx.Read(),
                    Sequence<TdsTptCaseWhenThen>.Read(ctx),
                    Option<TdsTptCaseWhenElse>.Read(ctx),
                    (TdsKeyword)ctx.Read(), 0);
        }

		//////////////////////////////////////////////////////////////////
		/// TdsTptCaseValueExpr.Builder
		//////////////////////////////////////////////////////////////////

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptCaseValueExpr>
        {
			/// <summary>
			/// whenThen holds an assigned sequence and whenThenBuilder an in-progress edit of it;
			/// when the builder exists, BuildImpl uses its result instead of the field.
			/// </summary>
			private Sequence<TdsTptCaseWhenThen> whenThen;
			private SequenceBuilder<TdsTptCaseWhenThen> whenThenBuilder;
			private BaseBuilder.Member<TdsTptCaseWhenElse> @else;

            /// <summary>
            /// Starts from an origin's when-then sequence and, when present, its else value. Case
            /// and End_ are not copied because BuildImpl reuses them through Origin.Copy.
            /// </summary>
            public Builder(TdsTptCaseValueExpr origin = null) : base(origin)
            {
                if(origin != null) {
					this.whenThen = origin.WhenThen;
					if (origin.Else.HasValue) this.@else.Value = origin.Else.Value;
                }
            }

            public override int TypeId => TdsConstants.TptCaseValueExpr;

            /// <summary>
            /// Created on first access from the current sequence, so edits made through it are
            /// picked up at build time.
            /// </summary>
            public SequenceBuilder<TdsTptCaseWhenThen> WhenThenBuilder
                    => whenThenBuilder ?? (whenThenBuilder = CreateSequenceBuilder(this.whenThen));

            public Sequence<TdsTptCaseWhenThen> WhenThen
            {
                get { return this.whenThen; }
                set 
                {
					this.whenThen = value;
					SetModified();
                    // Dropping the child builder makes BuildImpl use the newly assigned sequence
                    // rather than stale builder contents.
                    this.whenThenBuilder = null;
                }
            }

            public TdsTptCaseWhenElse Else
            {
                get { return this.@else.Value; }
                set { this.@else.SetValue(value, this); }
            }

			/// <summary>
			/// Gets the child builder for the member <see cref="Else"/>.
			/// </summary>
			/// <typeparam name="TNode">The type of the node being built.</typeparam>
			/// <typeparam name="TBuilder">The type of the builder.</typeparam>
			/// <param name="factory">A factory to create the builder with.</param>
			/// <returns>A builder for it.</returns>
			public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : TdsTptCaseWhenElse
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @else);

			/// <summary>
			/// Gets the child builder for the member <see cref="Else"/>.
			/// </summary>
			/// <returns>A builder for it.</returns>
			public TdsTptCaseWhenElse.Builder GetElseBuilder()
				=> this.GetElseBuilder(TdsTptCaseWhenElse.Factory);

			/// <summary>
			/// Sets the builder for the member <see cref="Else"/>.
			/// </summary>
			/// <typeparam name="TNode">The type of the node being built.</typeparam>
			/// <param name="builder">A builder to set.</param>
			public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : TdsTptCaseWhenElse
				=> this.@else.SetBuilder(builder, this);

			/// <summary>
			/// Gets a <see cref="MemberProxy{TNode}"/> for this slot.
			/// </summary>
			/// <returns>A <see cref="MemberProxy{TNode}"/> for the slot.</returns>
			public MemberProxy<TdsTptCaseWhenElse> GetElseSlot()
				=> CreateMemberProxy<Builder, TdsTptCaseWhenElse>(this, b => ref b.@else);

            /// <summary>
            /// With an origin, the node is rebuilt through Copy and keeps the origin's keywords.
            /// Without one, a fresh node is emitted with the builder's comments, and only the
            /// when-then sequence and the else clause are passed. In both paths, the result of a
            /// child builder takes precedence over the stored value.
            /// </summary>
            protected override TdsTptCaseValueExpr BuildImpl()
            {
                // Option.New always yields a non-null nullable argument, so Copy takes the
                // builder's else clause and never keeps the origin's by default.
                if(Origin != null) return Origin.Copy(whenThenBuilder?.Build() ?? this.whenThen, Option.New(this.@else.Builder?.Build() ?? this.@else.Value), CopyTrackerToken);
                try {
                    return TdsEmit.Instance.TptCaseValueExpr(whenThenBuilder?.Build() ?? this.whenThen, this.@else.Builder?.Build() ?? this.@else.Value, Comments);
                } catch(ArgumentNullException e) {
                    // An ArgumentNullException from a missing member is turned into the builder's
                    // own missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
