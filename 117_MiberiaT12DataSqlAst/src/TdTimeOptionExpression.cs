/*
 * A syntax-tree node for a time option, holding up to four optional children in a fixed order: a
 * first qualifier, an AND keyword, a second qualifier and an AS OF part. The children are exposed
 * as slots 0 to 3, and the serializer writes and reads them in that same order. Copy, Replace and
 * the Builder do not change this node's readonly fields; they get a new node from TdEmit. A
 * Builder can start from an existing node, take new values or nested builders for each child, and
 * then either copy its origin or create a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast {
	/// <summary>
	/// Represents Teradata's SQL dialect time options.
	/// </summary>
	public class TdTimeOptionExpression : TdCompound, ISqlTableFactorOption {
		public const string NodeName = "TimeOptionExpression";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Gets a type-safe factory for building TdTimeOptionExpression objects.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdTimeOptionExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each child is an Option, so any of the four may be absent. Copy and the Builder treat
		/// And only as present or absent, never as a particular keyword instance.
		/// </summary>
		public readonly Option<TdTimeOptionQualifier> TdTimeOption1;
		public readonly Option<SqlKeyword> And;
		public readonly Option<TdTimeOptionQualifier> TdTimeOption2;
		public readonly Option<TdTimeOptionAsOf> AsOf;

		#region Internals
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionExpression"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTimeOptionExpression(Option<TdTimeOptionQualifier> tdTimeOption1, Option<SqlKeyword> and, Option<TdTimeOptionQualifier> tdTimeOption2, Option<TdTimeOptionAsOf> asOf) : this(tdTimeOption1, and, tdTimeOption2, asOf, 0) { }

		/// <summary>
		/// Swaps the argument order so that the call reaches the protected constructor that takes
		/// the location first and passes isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTimeOptionExpression(Option<TdTimeOptionQualifier> tdTimeOption1, Option<SqlKeyword> and, Option<TdTimeOptionQualifier> tdTimeOption2, Option<TdTimeOptionAsOf> asOf, ref LocationInfo locationInfo) : this(ref locationInfo, tdTimeOption1, and, tdTimeOption2, asOf) { }

		/// <summary>
		/// The int parameter only tells this overload apart from the others and is never read. The
		/// node gets no location, and the serializer's CreateObject relies on this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionExpression(Option<TdTimeOptionQualifier> tdTimeOption1, Option<SqlKeyword> and, Option<TdTimeOptionQualifier> tdTimeOption2, Option<TdTimeOptionAsOf> asOf, int __filler) : base(0) {
			this.TdTimeOption1 = tdTimeOption1;
			this.And = and;
			this.TdTimeOption2 = tdTimeOption2;
			this.AsOf = asOf;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionExpression"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionExpression(ref LocationInfo locationInfo, Option<TdTimeOptionQualifier> tdTimeOption1, Option<SqlKeyword> and, Option<TdTimeOptionQualifier> tdTimeOption2, Option<TdTimeOptionAsOf> asOf) : base(ref locationInfo, false) {
			this.TdTimeOption1 = tdTimeOption1;
			this.And = and;
			this.TdTimeOption2 = tdTimeOption2;
			this.AsOf = asOf;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionExpression"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionExpression"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdTimeOptionExpression(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionExpression"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdTimeOptionExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TdTimeOptionExpression"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionExpression(PlainAtom node) : base(node) { }
		#endregion
		#region Low-Level
		
		/// <summary>
		/// Gets the type identifier of the current <see cref="TdTimeOptionExpression"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.TimeOptionExpression;

		/// <summary>
		/// Gets a <see cref="IAst"/> child by its index at the <see cref="ISqlCompound.SlotCount"/>.
		/// </summary>
		/// <param name="index">A value between 0 and <see cref="ISqlCompound.SlotCount"/>.</param>
		/// <param name="slot">A slot reference to hold the result.</param>
		/// <returns>A <see cref="Slot.Type"/> value pointing to the type of AST.</returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Maps indexes 0 to 3 to the children in the same order the serializer writes them,
			// matching SlotCount 4. Fill writes the child into slot and returns its type. Any
			// other index, negative ones included, throws ArgumentException.
			switch(index) {
				case 0: return this.TdTimeOption1.Fill(ref slot);
				case 1: return this.And.Fill(ref slot);
				case 2: return this.TdTimeOption2.Fill(ref slot);
				case 3: return this.AsOf.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Gets the amount of internal AST children <see cref="IAst"/> stored in this instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		#endregion
		#region Copying / Replacing

		/// <summary>
		/// Returns a copy of this <see cref="TdTimeOptionExpression"/> with the new specified values.
		/// </summary>
		/// <param name="tdTimeOption1"></param>
		/// <param name="and"></param>
		/// <param name="tdTimeOption2"></param>
		/// <param name="asOf"></param>
		[ExcludeFromCodeCoverage]
		public TdTimeOptionExpression Copy(Option<TdTimeOptionQualifier>? tdTimeOption1 = default, bool? and = default, Option<TdTimeOptionQualifier>? tdTimeOption2 = default, Option<TdTimeOptionAsOf>? asOf = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps this node's child. For and, true puts a new And keyword in
            // place, false removes it, and null keeps this.And. For example, Copy(and: false)
            // keeps both qualifiers and AS OF but drops AND. Comments are not passed on here.
            var copy = TdEmit.Instance.CreateTimeOptionExpression((tdTimeOption1.HasValue ? tdTimeOption1.Value : this.TdTimeOption1), (and.HasValue ? and.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.And : (Option<SqlKeyword>)Option.Empty : this.And), (tdTimeOption2.HasValue ? tdTimeOption2.Value : this.TdTimeOption2), (asOf.HasValue ? asOf.Value : this.AsOf));
            // Records the new node against this one in the base class, using the caller's token
            // source, which may be null.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

		/// <summary>
		/// Returns a copy of this <see cref="TdTimeOptionExpression"/> with all the current children subjected to the replacer context instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateTimeOptionExpression(
			ctx.Apply(this.TdTimeOption1),
			ctx.Apply(this.And),
			ctx.Apply(this.TdTimeOption2),
			ctx.Apply(this.AsOf)
		);
		#endregion
		#region Node Factory
        /// <summary>
        /// Supplies error nodes for the shared Factory. The location overload uses the constructor
        /// that passes isError true, and the text overload keeps the raw atoms. CreateBuilder seeds
        /// a Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<TdTimeOptionExpression, Builder> {
			protected override TdTimeOptionExpression CreateErrorNode(ref LocationInfo location) => new TdTimeOptionExpression(ref location);

			protected override TdTimeOptionExpression CreateErrorNode(Sequence<PlainAtom> text) => new TdTimeOptionExpression(text);

            public override Builder CreateBuilder(TdTimeOptionExpression node) => new Builder(node);
        }
		#endregion
		#region Serializer
        /// <summary>
        /// The Export attribute publishes this type as an ISerializerDelegate for composition, and
        /// Key ties it to the constant uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<TdTimeOptionExpression> {
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject. Reordering only one of
			/// them would make the reader assign each stored Option to the wrong child.
			/// </summary>
			protected override void WriteChildren(TdTimeOptionExpression node, SerializerContext ctx) {
				node.TdTimeOption1.Serialize(ctx);
				node.And.Serialize(ctx);
				node.TdTimeOption2.Serialize(ctx);
				node.AsOf.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so a node that is read back has no location info.
			/// </summary>
			protected override TdTimeOptionExpression CreateObject(SerializerContext ctx) => new TdTimeOptionExpression(
				Option<TdTimeOptionQualifier>.Read(ctx),
				Option<SqlKeyword>.Read(ctx),
				Option<TdTimeOptionQualifier>.Read(ctx),
				Option<TdTimeOptionAsOf>.Read(ctx),
				0
			);
		}
		#endregion
		#region Implementation Details
		private const long uniqueKey = 639276723624311825L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation() {
			string paramName = null;
			if(paramName != null) {
				throw new ArgumentNullException(paramName, "TdTimeOptionExpression must not contain null members.");
			}

			return true;
		}
		#endregion
		#endregion
		#region Builder
		/// <summary>
		/// Provides a builder for creating and/or updating TdTimeOptionExpression nodes.
		/// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTimeOptionExpression> {
			/// <summary>
			/// Copies only the children the origin has. An absent child leaves its member at the
			/// default. A present And becomes true, and an absent one leaves the field null rather
			/// than false, so BuildImpl keeps the origin's value.
			/// </summary>
			public Builder(TdTimeOptionExpression origin = null) : base(origin) {
				if(origin != null) {
					if(origin.TdTimeOption1.HasValue) {
						this.tdTimeOption1.Value = origin.TdTimeOption1.Value;
					}

					if(origin.And.HasValue) {
						this.and = origin.And.HasValue;
					}

					if(origin.TdTimeOption2.HasValue) {
						this.tdTimeOption2.Value = origin.TdTimeOption2.Value;
					}

					if(origin.AsOf.HasValue) {
						this.asOf.Value = origin.AsOf.Value;
					}
				}
			}

			public override int TypeId => TdConstants.TimeOptionExpression;
			
			/// <summary>
			/// The setter goes through Member.SetValue with this builder. BuildImpl prefers a
			/// nested builder's Build result over this stored value.
			/// </summary>
			public TdTimeOptionQualifier TdTimeOption1 { get => tdTimeOption1.Value; set => this.tdTimeOption1.SetValue(value, this); }
			/// <summary>
			/// Returns a nested builder for the first qualifier, kept in the member so that
			/// BuildImpl builds it later.
			/// </summary>
			public TBuilder GetTdTimeOption1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTimeOptionQualifier where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.tdTimeOption1);
			}

			public void SetTdTimeOption1Builder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTimeOptionQualifier {
				tdTimeOption1.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda lets the proxy read and write this builder's own field and
			/// not a copy of it.
			/// </summary>
			public MemberProxy<TdTimeOptionQualifier> GetTdTimeOption1Slot() => CreateMemberProxy<Builder, TdTimeOptionQualifier>(this, (Builder builder) => ref builder.tdTimeOption1);
			/// <summary>
			/// Has no Member wrapper, so the setter calls SetModified itself. The value has three
			/// states: null keeps the origin's And, true adds one and false removes it.
			/// </summary>
			public bool? And { get => this.and; set { this.and = value; SetModified(); } }
			/// <summary>
			/// Works like TdTimeOption1 but for the second qualifier.
			/// </summary>
			public TdTimeOptionQualifier TdTimeOption2 { get => tdTimeOption2.Value; set => this.tdTimeOption2.SetValue(value, this); }
			public TBuilder GetTdTimeOption2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTimeOptionQualifier where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.tdTimeOption2);
			}

			public void SetTdTimeOption2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTimeOptionQualifier {
				tdTimeOption2.SetBuilder(builder, this);
			}

			public MemberProxy<TdTimeOptionQualifier> GetTdTimeOption2Slot() => CreateMemberProxy<Builder, TdTimeOptionQualifier>(this, (Builder builder) => ref builder.tdTimeOption2);
			/// <summary>
			/// Works like the qualifier members but holds the AS OF child.
			/// </summary>
			public TdTimeOptionAsOf AsOf { get => asOf.Value; set => this.asOf.SetValue(value, this); }
			public TBuilder GetAsOfBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTimeOptionAsOf where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.asOf);
			}

			public void SetAsOfBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTimeOptionAsOf {
				asOf.SetBuilder(builder, this);
			}

			public MemberProxy<TdTimeOptionAsOf> GetAsOfSlot() => CreateMemberProxy<Builder, TdTimeOptionAsOf>(this, (Builder builder) => ref builder.asOf);
			/// <summary>
			/// For each child, the nested builder's result is used if there is one, otherwise the
			/// stored value. With an origin, the values are wrapped in Option.New and passed to
			/// Copy along with the tracker token. The origin's Comments are not added here, while
			/// the path without an origin passes this builder's Comments. For example, a builder
			/// made from a node that has AND, then given And = false, builds a copy without AND.
			/// </summary>
			protected override TdTimeOptionExpression BuildImpl() {
				if(this.Origin != null) {
					return this.Origin.Copy(
						Option.New(this.tdTimeOption1.Builder?.Build() ?? this.tdTimeOption1.Value),
						this.@and,
						Option.New(this.tdTimeOption2.Builder?.Build() ?? this.tdTimeOption2.Value),
						Option.New(this.asOf.Builder?.Build() ?? this.asOf.Value),
						base.CopyTrackerToken
					);
				} else {
					// Without an origin there is nothing to fall back on, so an
					// ArgumentNullException from TdEmit is turned into the base builder's
					// missing-member exception.
					try {
						return TdEmit.Instance.TimeOptionExpression(this.tdTimeOption1.Builder?.Build() ?? this.tdTimeOption1.Value, this.@and, this.tdTimeOption2.Builder?.Build() ?? this.tdTimeOption2.Value, this.asOf.Builder?.Build() ?? this.asOf.Value, this.Comments);
					} catch(ArgumentNullException e) {
						throw base.GetMissingMemberException(e);
					}
				}
			}

			#region Implementation Details
            private BaseBuilder.Member<TdTimeOptionQualifier> tdTimeOption1;
            /// <summary>
            /// A nullable bool is enough here, since only presence matters for AND. Null also marks
            /// that no value has been chosen.
            /// </summary>
            private bool? and;
            private BaseBuilder.Member<TdTimeOptionQualifier> tdTimeOption2;
            private BaseBuilder.Member<TdTimeOptionAsOf> asOf;
			#endregion
		}
		#endregion
	}
}
