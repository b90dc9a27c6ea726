/*
 * Represents one parsed TimeSeriesPrimaryTimeIndex grammar node: a required
 * TdCurrentSequencedKeyword, optionally followed by a parenthesised signed numeric SeqMaximum.
 * Only Keyword is checked for null; the three Option members may be empty. Slots, replacement,
 * copying and serialization all walk the members in the order Keyword, Lpar, SeqMaximum, Rpar. The
 * nested Builder keeps the keyword as a CurrentSequencedKeyword value and each parenthesis as a
 * nullable flag. On build it either hands these to Copy on an origin node or creates a new node
 * through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Grammar rule: TimeSeriesPrimaryTimeIndex
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class TdTimeSeriesPrimaryTimeIndex : TdCompound, ITdOptionPrimaryTimeIndex
	{
		/// <summary>
		/// The only member that must be non-null. The other three are Option values whose presence
		/// can vary independently.
		/// </summary>
		public readonly TdCurrentSequencedKeyword Keyword;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Option<SqlSignedNumericLiteral> SeqMaximum;
		public readonly Option<SqlPunctuator> Rpar;
		
		public const string NodeName = "TimeSeriesPrimaryTimeIndex";
		/// <summary>
		/// MemberValidation runs inside the constructor chain, so a null keyword throws before base
		/// construction. Option arguments are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTimeSeriesPrimaryTimeIndex(TdCurrentSequencedKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlSignedNumericLiteral> seqMaximum, Option<SqlPunctuator> rpar)
			: this(MemberValidation(keyword) ? keyword : default, lpar, seqMaximum, rpar, default)
		{
		}
		/// <summary>
		/// Returns true only so it can be used in a constructor initializer. A null keyword throws
		/// ArgumentNullException named Keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdCurrentSequencedKeyword keyword)
		{
			string parameter =
				keyword == null ? "Keyword" : null;
			if(parameter != null)
				throw new ArgumentNullException(parameter, "TdTimeSeriesPrimaryTimeIndex must not contain null members.");
			return true;
		}
		/// <summary>
		/// Assigns every member without validation. The int only selects this overload and goes to
		/// the base constructor; the serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeSeriesPrimaryTimeIndex(TdCurrentSequencedKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlSignedNumericLiteral> seqMaximum, Option<SqlPunctuator> rpar, int __filler)
			: base(__filler)
		{
			this.Keyword = keyword;
			Lpar = lpar;
			SeqMaximum = seqMaximum;
			Rpar = rpar;
		}
		/// <summary>
		/// Validates like the four-argument constructor and also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTimeSeriesPrimaryTimeIndex(TdCurrentSequencedKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlSignedNumericLiteral> seqMaximum, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword) ? keyword : default, lpar, seqMaximum, rpar)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdTimeSeriesPrimaryTimeIndex(ref LocationInfo locationInfo, TdCurrentSequencedKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlSignedNumericLiteral> seqMaximum, Option<SqlPunctuator> rpar)
			: base(ref locationInfo)
		{
			this.Keyword = keyword;
			Lpar = lpar;
			SeqMaximum = seqMaximum;
			Rpar = rpar;
		}

		/// <summary>
		/// The error-recovery constructors below set none of the four members, so Keyword is null
		/// and the Option fields hold their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeSeriesPrimaryTimeIndex(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdTimeSeriesPrimaryTimeIndex(Sequence<PlainAtom> text)
			:base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdTimeSeriesPrimaryTimeIndex(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdTimeSeriesPrimaryTimeIndex(PlainAtom node)
			: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.TimeSeriesPrimaryTimeIndex;
			}
		}
		/// <summary>
		/// Slot 0 fills directly from Keyword. Slots 1 to 3 let each Option fill the slot itself,
		/// which lets an empty option be represented. Indices outside 0 to 3 throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Keyword);
				case 1: return Lpar.Fill(ref slot);
				case 2: return SeqMaximum.Fill(ref slot);
				case 3: return Rpar.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must match the four cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}
		/// <summary>
		/// Built on the first read of Factory and cached in this static field.
		/// </summary>
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<TdTimeSeriesPrimaryTimeIndex, TdTimeSeriesPrimaryTimeIndex.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <summary>
		/// Each argument left null keeps the current member. For the parentheses, true inserts the
		/// standard punctuator and false empties the option; for example, lpar false with rpar null
		/// drops only the opening parenthesis. A supplied seqMaximum option, even an empty one,
		/// replaces SeqMaximum. A keyword value is turned into a node through TdEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdTimeSeriesPrimaryTimeIndex Copy(
				CurrentSequencedKeyword? keyword = default,
				bool? lpar = default,
				Option<SqlSignedNumericLiteral>? seqMaximum = default,
				bool? rpar = default,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var other = TdEmit.Instance.CreateTimeSeriesPrimaryTimeIndex(
					keyword is CurrentSequencedKeyword keyword_ ? TdEmit.Instance.CurrentSequencedKeyword(keyword_) : Keyword,
					lpar is bool lpar_ ? lpar_ ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty : Lpar,
					seqMaximum is Option<SqlSignedNumericLiteral> seqMaximum_ ? seqMaximum_ : SeqMaximum,
					rpar is bool rpar_ ? rpar_ ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty : Rpar);
			TrackCopy(other, trackerTokenSource);
			return other;
		}
		/// <summary>
		/// Passes each member, including each Option, through the replacer context before building
		/// the replacement node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateTimeSeriesPrimaryTimeIndex(
				ctx.Apply(Keyword),
				ctx.Apply(Lpar),
				ctx.Apply(SeqMaximum),
				ctx.Apply(Rpar));
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdTimeSeriesPrimaryTimeIndex, TdTimeSeriesPrimaryTimeIndex.Builder>
		{
			protected override TdTimeSeriesPrimaryTimeIndex CreateErrorNode(ref LocationInfo location)
			{
				return new TdTimeSeriesPrimaryTimeIndex(ref location);
			}
			protected override TdTimeSeriesPrimaryTimeIndex CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdTimeSeriesPrimaryTimeIndex(text);
			}
			public override TdTimeSeriesPrimaryTimeIndex.Builder CreateBuilder(TdTimeSeriesPrimaryTimeIndex node)
			{
				return new TdTimeSeriesPrimaryTimeIndex.Builder(node);
			}
		}
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so composition can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdTimeSeriesPrimaryTimeIndex>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			/// <summary>
			/// Options write themselves, so an empty option still occupies its place in the stream.
			/// This order must match CreateObject.
			/// </summary>
			protected override void WriteChildren(TdTimeSeriesPrimaryTimeIndex node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
				node.Lpar.Serialize(ctx);
				node.SeqMaximum.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}
			/// <summary>
			/// Reads in write order and uses the filler constructor, so stored data skips the null
			/// check on Keyword.
			/// </summary>
			protected override TdTimeSeriesPrimaryTimeIndex CreateObject(SerializerContext ctx)
			{
				return new TdTimeSeriesPrimaryTimeIndex(
					(TdCurrentSequencedKeyword)ctx.Read(),
					Option<SqlPunctuator>.Read(ctx),
					Option<SqlSignedNumericLiteral>.Read(ctx),
					Option<SqlPunctuator>.Read(ctx),
					0);
 			}
		}
		const long uniqueKey =
			639_2767_2362_4085_750L;
		/// <summary>
		/// Holds the keyword as a plain value and the parentheses as flags, not as nodes. Only
		/// SeqMaximum can carry a child builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdTimeSeriesPrimaryTimeIndex>
		{
			CurrentSequencedKeyword keyword;
			/// <summary>
			/// Null means no change when copying an origin. True or false forces the parenthesis in
			/// or out.
			/// </summary>
			bool? lpar;
			Member<SqlSignedNumericLiteral> seqMaximum;
			bool? rpar;
			public Builder(TdTimeSeriesPrimaryTimeIndex origin = null)
			: base(origin)
			{
			if(origin != null)
			{
				// The keyword node's Kind is cast to the enum the builder works with.
				this.keyword = (CurrentSequencedKeyword)origin.Keyword.Kind;
				// A present parenthesis becomes true. An absent one stays null rather than false,
				// so Copy keeps the origin's empty option unless the flag is set later.
				if(origin.Lpar.HasValue) {
					this.lpar = origin.Lpar.HasValue;
				}
				// Only a present SeqMaximum is loaded. Otherwise the member stays unset.
				if(origin.SeqMaximum.HasValue) {
					this.seqMaximum.Value = origin.SeqMaximum.Value;
				}
				if(origin.Rpar.HasValue) {
					this.rpar = origin.Rpar.HasValue;
				}
			}
			}
			public override int TypeId
			{
				get{return TdConstants.TimeSeriesPrimaryTimeIndex;}
			}
			public CurrentSequencedKeyword Keyword
			{
				get
				{
					return keyword;
				}
				set
				{
					this.keyword = value;
					SetModified();
				}
			}
			/// <summary>
			/// Setting the flag marks the builder as modified. See the Copy overview above for what
			/// null, true and false mean.
			/// </summary>
			public bool? Lpar
			{
				get
				{
					return lpar;
				}
				set
				{
					this.lpar = value;
					SetModified();
				}
			}
			public SqlSignedNumericLiteral SeqMaximum
			{
				get
				{
					return seqMaximum.Value;
				}
				// Unlike some other builder setters, null is not rejected here.
				set
				{
					seqMaximum.SetValue(value, this);
				}
			}
			public TBuilder GetSeqMaximumBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
				where TNode : SqlSignedNumericLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref seqMaximum);
			}
			public void SetSeqMaximumBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSignedNumericLiteral
			{
				seqMaximum.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gives a proxy that reaches seqMaximum by reference, so edits through it change this
			/// builder's member.
			/// </summary>
			public MemberProxy<SqlSignedNumericLiteral> GetSeqMaximumSlot()
			{
				return CreateMemberProxy<Builder, SqlSignedNumericLiteral>(this, builder => ref builder.seqMaximum);
			}
			public bool? Rpar
			{
				get
				{
					return rpar;
				}
				set
				{
					this.rpar = value;
					SetModified();
				}
			}
			/// <summary>
			/// With an origin, SeqMaximum is always passed as Option.New of the built or stored
			/// value, so the copy takes whatever the builder holds instead of keeping the origin's
			/// member. The keyword and the parenthesis flags pass through unchanged. Without an
			/// origin, TdEmit receives the raw values and the comments. An ArgumentNullException is
			/// rethrown as the builder's missing-member exception.
			/// </summary>
			protected override TdTimeSeriesPrimaryTimeIndex BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						keyword,
						lpar,
						Option.New(
							seqMaximum.Builder?.Build() ?? seqMaximum.Value),
						rpar,
						CopyTrackerToken);
				}
	            try {
				return TdEmit.Instance.TimeSeriesPrimaryTimeIndex(
					keyword,
					lpar,
					seqMaximum.Builder?.Build() ?? seqMaximum.Value,
					rpar,
					Comments);
	            } catch(ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
