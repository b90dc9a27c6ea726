/*
 * Defines immutable syntax-tree nodes for three TPump script statements: BEGIN LOADING with a
 * session count, an optional threshold and options; CHECKPOINT with a frequency; and a
 * data-encryption clause that wraps a shared encryption node. Each node class follows the same
 * pattern. Validating constructors reject null children. Positional slots expose the children in
 * grammar order, and Copy and Replace rebuild through TdsEmit. A lazily created factory makes
 * error nodes and builders. A MEF-exported serializer writes and reads the children in matching
 * order. A nested Builder collects edits and either copies an origin node or emits a fresh one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast;

/* GRAMMAR	
	TPumpBeginLoad
	:	point? 'Begin' 'Loading' Number 'Sessions' Number IntegerHighThreshold? TPumpBeginLoadOption* @tpump begin loading
	;
 */
[Category("TPUMP")]
[GrammarElement("BEGIN LOADING")]
public class TdsTPumpBeginLoad : TdsStatWithPoint, ITPump
{
	/// <summary>
	/// Either throws or returns true, so a constructor can run it inside a ternary in its
	/// initializer before chaining. It reports the first null among the required members. Point and
	/// Threshold are Options and are not checked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdsKeyword begin, TdsKeyword load, TdsKeyword sessions, TdsLiteral number, Sequence<TdsCompound> beginLoadOption)
	{
		var error =
			begin == null ? "Begin" :
			load == null ? "Load" :
			sessions == null ? "Sessions" :
			number == null ? "Number" :
			beginLoadOption == null ? "BeginLoadOption" :
			null;

		if (error != null)
			throw new System.ArgumentNullException(error, $"{nameof(TdsTPumpBeginLoad)} must not contain null members.");
		return true;
	}
	/// <summary>
	/// Validates, then chains to the protected constructor; the trailing 0 only selects that
	/// overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsTPumpBeginLoad(Option<TdsOperator> point, TdsKeyword begin, TdsKeyword load, TdsKeyword sessions, TdsLiteral number, Option<TdsLiteral> threshold, Sequence<TdsCompound> beginLoadOption) : this(MemberValidation(begin, load, sessions, number, beginLoadOption) ? point : default, begin, load, sessions, number, threshold, beginLoadOption, 0) { }

	/// <summary>
	/// Same validation as the overload above, but the source location is passed through to the base
	/// node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsTPumpBeginLoad(Option<TdsOperator> point, TdsKeyword begin, TdsKeyword load, TdsKeyword sessions, TdsLiteral number, Option<TdsLiteral> threshold, Sequence<TdsCompound> beginLoadOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(begin, load, sessions, number, beginLoadOption) ? point : default, begin, load, sessions, number, threshold, beginLoadOption) { }

	/// <summary>
	/// Stores the children without validation. The serializer reaches this overload directly, so
	/// deserialized nodes skip the null checks.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdsTPumpBeginLoad(Option<TdsOperator> point, TdsKeyword begin, TdsKeyword load,
		TdsKeyword sessions, TdsLiteral number, Option<TdsLiteral> threshold, Sequence<TdsCompound> beginLoadOption, int __filler): base(point, 0)
	{
		this.Begin = begin;
		this.Load = load;
		this.Sessions = sessions;
		this.Number = number;
		this.Threshold = threshold;
		this.BeginLoadOption = beginLoadOption;
	}
	[ExcludeFromCodeCoverage]
	protected TdsTPumpBeginLoad(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword begin, TdsKeyword load, TdsKeyword sessions, TdsLiteral number, Option<TdsLiteral> threshold, Sequence<TdsCompound> beginLoadOption): base(ref locationInfo, point)
	{
		this.Begin = begin;
		this.Load = load;
		this.Sessions = sessions;
		this.Number = number;
		this.Threshold = threshold;
		this.BeginLoadOption = beginLoadOption;
	}
	/// <summary>
	/// Builds an error-state node at a location, with every child field left null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdsTPumpBeginLoad(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
	{}
	/// <summary>
	/// Error node built from raw atoms that could not be parsed into this statement.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal protected TdsTPumpBeginLoad(Sequence<PlainAtom> text): base(text)
	{}
	/// <summary>
	/// Shortcut for an error node at a location: isError is fixed to true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal protected TdsTPumpBeginLoad(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{}
	[ExcludeFromCodeCoverage]
	protected TdsTPumpBeginLoad(PlainAtom node): base(node)
	{}
	[ExcludeFromCodeCoverage]
	protected override int AstType => TdsConstants.TPumpBeginLoad;
	/// <summary>
	/// Slot indices follow the grammar order: point, the three keywords, the number, the threshold,
	/// then the options. Optional and sequence members fill through their own Fill so an empty
	/// value is handled by the wrapper.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) => index switch
	{
		0 => Point.Fill(ref slot),
		1 => slot.Fill(Begin),
		2 => slot.Fill(Load),
		3 => slot.Fill(Sessions),
		4 => slot.Fill(Number),
		5 => Threshold.Fill(ref slot),
		6 => BeginLoadOption.Fill(ref slot),
		_ => throw new ArgumentException("Index out of bounds")
	};
	/// <summary>
	/// Must equal the number of GetSlot cases, indices 0 to 6; the switch throws for anything
	/// beyond.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 7;
	/// <summary>
	/// Created on first access and cached in the static field below.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<TdsTPumpBeginLoad, Builder> Factory => factory ??= new NodeFactory();
	/// <summary>
	/// Lets the base type toggle the point prefix. Passing default for threshold means null, so the
	/// node keeps its own threshold.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) =>
		Copy(point: point, threshold: default, trackerTokenSource: trackerTokenSource);
	/// <summary>
	/// Null or default arguments keep this node's values, and the keywords are always reused. Point
	/// is three-state: null keeps the current Point, true sets Operator.Point, and false clears it
	/// to Option.Empty. For example, Copy(point: false) on a node written with a leading point
	/// yields the same statement without it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsTPumpBeginLoad Copy(bool? point = default, TdsLiteral number = null, Option<TdsLiteral>? threshold = default,
		Sequence<TdsCompound> beginLoadOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copy = TdsEmit.Instance.CreateTPumpBeginLoad(
			point.HasValue
				? point.Value
					? (Option<TdsOperator>)Operator.Point
					: Option.Empty
				: this.Point,
			this.Begin,
			this.Load,
			this.Sessions,
			number ?? this.Number,
			threshold ?? this.Threshold,
			beginLoadOption ?? this.BeginLoadOption);

		// Records the new node against the tracker source so the copy can be related back to this
		// node.
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	/// <summary>
	/// Each child, including the Options and the sequence, is passed through the replacer context
	/// and a new node is emitted. Unlike Copy, no copy tracking is done here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>
		TdsEmit.Instance.CreateTPumpBeginLoad(
			ctx.Apply(this.Point),
			ctx.Apply(this.Begin),
			ctx.Apply(this.Load),
			ctx.Apply(this.Sessions),
			ctx.Apply(this.Number),
			ctx.Apply(this.Threshold),
			ctx.Apply(this.BeginLoadOption));
	
	
	/// <summary>
	/// Keyword children are fixed once constructed; Copy and the Builder carry them over unchanged.
	/// </summary>
	public readonly TdsKeyword Begin;
	public readonly TdsKeyword Load;
	public readonly TdsKeyword Sessions;
	public readonly TdsLiteral Number;
	/// <summary>
	/// Empty when the statement has no high-threshold value.
	/// </summary>
	public readonly Option<TdsLiteral> Threshold;
	public readonly Sequence<TdsCompound> BeginLoadOption;

	public const string NodeName = "TPumpBeginLoad";
	private static NodeFactory factory;

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdsTPumpBeginLoad, Builder>
	{
		protected override TdsTPumpBeginLoad CreateErrorNode(ref LocationInfo location) =>
			new TdsTPumpBeginLoad(ref location);
		protected override TdsTPumpBeginLoad CreateErrorNode(Sequence<PlainAtom> text) =>
			new TdsTPumpBeginLoad(text);
		public override Builder CreateBuilder(TdsTPumpBeginLoad node) =>
			new Builder(node);
	}

	/// <summary>
	/// Exported for MEF composition so the serialization system can discover it as a serializer
	/// delegate.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<TdsTPumpBeginLoad>
	{
		/// <summary>
		/// Identifies this node type in serialized data, so it must stay unique among serializers.
		/// </summary>
		public override long Key => uniqueKey;
		/// <summary>
		/// The write order here must match the read order in CreateObject exactly; swapping two
		/// writes would cast the wrong child on read.
		/// </summary>
		protected override void WriteChildren(TdsTPumpBeginLoad node, SerializerContext ctx)
		{
			node.Point.Serialize(ctx);
			ctx.Write(node.Begin);
			ctx.Write(node.Load);
			ctx.Write(node.Sessions);
			ctx.Write(node.Number);
			node.Threshold.Serialize(ctx);
			node.BeginLoadOption.Serialize(ctx);
		}
		/// <summary>
		/// The trailing 0 picks the non-validating constructor, so the stream is trusted to hold
		/// all required children.
		/// </summary>
		protected override TdsTPumpBeginLoad CreateObject(SerializerContext ctx) =>
			new TdsTPumpBeginLoad(
				Option<TdsOperator>.Read(ctx),
				(TdsKeyword)ctx.Read(),
				(TdsKeyword)ctx.Read(),
				(TdsKeyword)ctx.Read(),
				(TdsLiteral)ctx.Read(),
				Option<TdsLiteral>.Read(ctx),
				Sequence<TdsCompound>.Read(ctx),
				0
			);
	}
	private const long uniqueKey = 639276723739333766;
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<TdsTPumpBeginLoad>
	{
		/// <summary>
		/// With an origin, the editable fields start from its values. Point is only set to true
		/// when the origin has a point; otherwise it stays null, which Copy reads as keep the
		/// origin's point.
		/// </summary>
		public Builder(TdsTPumpBeginLoad origin = null): base(origin)
		{
			if (origin != null)
			{
				if (origin.Point.HasValue)
					point = origin.Point.HasValue;
				number = origin.Number;
				if (origin.Threshold.HasValue)
					threshold = origin.Threshold.Value;
				beginLoadOption = origin.BeginLoadOption;
			}
		}
		public override int TypeId => TdsConstants.TPumpBeginLoad;
		/// <summary>
		/// Null means unchanged, true means add the point, and false means remove it, matching
		/// Copy's point argument.
		/// </summary>
		private bool? point;
		public bool? Point
		{
			get => point;
			set
			{
				point = value;
				SetModified();
			}
		}
		private TdsLiteral number;
		public TdsLiteral Number
		{
			get => number;
			set
			{
				// Null is rejected only for a fresh builder. With an origin, null falls back to
				// the origin's Number through Copy's null-coalescing.
				if (Origin == null && value == null)
					throw new ArgumentNullException(nameof(value), $"{nameof(Number)} value can't be null.");
				number = value;
				SetModified();
			}
		}
		private TdsLiteral threshold;
		public TdsLiteral Threshold
		{
			get => threshold;
			set
			{
				threshold = value;
				SetModified();
			}
		}
		private Sequence<TdsCompound> beginLoadOption;
		private SequenceBuilder<TdsCompound> beginLoadOptionBuilder;
		/// <summary>
		/// Created lazily from the current sequence. Once it exists, BuildImpl uses its built
		/// result in preference to the plain field.
		/// </summary>
		public SequenceBuilder<TdsCompound> BeginLoadOptionBuilder =>
			beginLoadOptionBuilder ??= base.CreateSequenceBuilder(beginLoadOption);
		public Sequence<TdsCompound> BeginLoadOption
		{
			get => beginLoadOption;
			set
			{
				beginLoadOption = value;
				SetModified();
				// Dropping the cached sequence builder makes the assigned sequence win at build
				// time instead of stale builder edits.
				beginLoadOptionBuilder = null;
			}
		}
		/// <summary>
		/// With an origin, builds by copying it, so the keywords and the tracker token carry over.
		/// Without one, it emits a new statement from the collected values and Comments. A null
		/// required value then surfaces as a missing-member exception instead of a raw
		/// ArgumentNullException.
		/// </summary>
		protected override TdsTPumpBeginLoad BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(point, number, threshold, beginLoadOptionBuilder?.Build() ?? beginLoadOption, CopyTrackerToken);
			}
			try
			{
				return TdsEmit.Instance.TPumpBeginLoad(number, point, threshold, beginLoadOptionBuilder?.Build() ?? beginLoadOption, Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
}
/* GRAMMAR
	TPumpCheckpoint
	:	'Checkpoint' Number @tpump checkpoint
	;
 */
public class TdsTPumpCheckpoint: TdsCompound, ITPump
{
	/// <summary>
	/// Keyword child; Copy and Replace carry it over, but the Builder cannot change it.
	/// </summary>
	public readonly TdsKeyword Checkpoint;
	/// <summary>
	/// Holds the grammar's Number after the keyword.
	/// </summary>
	public readonly TdsLiteral Frequency;
	public const string NodeName = "TPumpCheckpoint";
	/// <summary>
	/// Validates both children before chaining; the ternary only exists to force validation, as
	/// both branches pass the same value when it succeeds.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsTPumpCheckpoint(TdsKeyword checkpoint, TdsLiteral frequency) :
		this(MemberValidation(checkpoint, frequency) ? checkpoint : null, frequency, 0)
	{ }
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdsKeyword checkpoint, TdsLiteral frequency)
	{
		var error =
			checkpoint == null ? "Checkpoint" :
			frequency == null ? "Frequency" :
			null;

		if (error != null)
			throw new System.ArgumentNullException(error, $"{nameof(TdsTPumpCheckpoint)} must not contain null members.");
		return true;
	}
	/// <summary>
	/// Non-validating store, used by the serializer.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdsTPumpCheckpoint(TdsKeyword checkpoint, TdsLiteral frequency, int __filler) : base(0)
	{
		this.Checkpoint = checkpoint;
		this.Frequency = frequency;
	}
	[ExcludeFromCodeCoverage]
	internal TdsTPumpCheckpoint(TdsKeyword checkpoint, TdsLiteral frequency, ref LocationInfo locationInfo) :
		this(ref locationInfo, MemberValidation(checkpoint, frequency) ? checkpoint : null, frequency) { }
	[ExcludeFromCodeCoverage]
	protected TdsTPumpCheckpoint(ref LocationInfo locationInfo, TdsKeyword checkpoint, TdsLiteral frequency) : base(ref locationInfo, isError: false)
	{
		this.Checkpoint = checkpoint;
		this.Frequency = frequency;
	}
	[ExcludeFromCodeCoverage]
	protected TdsTPumpCheckpoint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{}
	[ExcludeFromCodeCoverage]
	internal protected TdsTPumpCheckpoint(Sequence<PlainAtom> text): base(text)
	{}
	[ExcludeFromCodeCoverage]
	internal protected TdsTPumpCheckpoint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{}
	[ExcludeFromCodeCoverage]
	protected TdsTPumpCheckpoint(PlainAtom node): base(node)
	{}
	[ExcludeFromCodeCoverage]
	protected override int AstType => TdsConstants.TPumpCheckpoint;
	/// <summary>
	/// Slot 0 is the keyword and slot 1 the frequency, matching the serializer order; SlotCount
	/// below must stay 2.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) => index switch
	{
		0 => slot.Fill(Checkpoint),
		1 => slot.Fill(Frequency),
		_ => throw new ArgumentException("Index out of bounds")
	};
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;
	[ExcludeFromCodeCoverage]
	public static Factory<TdsTPumpCheckpoint, Builder> Factory => factory ??= new NodeFactory();
	/// <summary>
	/// Only the frequency can be replaced; passing null keeps the current one.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsTPumpCheckpoint Copy(TdsLiteral frequency = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copy = TdsEmit.Instance.CreateTPumpCheckpoint(this.Checkpoint, frequency ?? this.Frequency);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>
		TdsEmit.Instance.CreateTPumpCheckpoint(
			ctx.Apply(this.Checkpoint),
			ctx.Apply(this.Frequency));

	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdsTPumpCheckpoint, Builder>
	{
		protected override TdsTPumpCheckpoint CreateErrorNode(ref LocationInfo location) =>
			new TdsTPumpCheckpoint(ref location);
		protected override TdsTPumpCheckpoint CreateErrorNode(Sequence<PlainAtom> text) =>
			new TdsTPumpCheckpoint(text);
		public override Builder CreateBuilder(TdsTPumpCheckpoint node) =>
			new Builder(node);
	}

	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<TdsTPumpCheckpoint>
	{
		public override long Key => uniqueKey;
		/// <summary>
		/// Keyword first, then frequency; CreateObject reads in the same order.
		/// </summary>
		protected override void WriteChildren(TdsTPumpCheckpoint node, SerializerContext ctx)
		{
			ctx.Write(node.Checkpoint);
			ctx.Write(node.Frequency);
		}
		protected override TdsTPumpCheckpoint CreateObject(SerializerContext ctx) =>
			new TdsTPumpCheckpoint(
				(TdsKeyword)ctx.Read(),
				(TdsLiteral)ctx.Read(),
				0
			);
	}
	private const long uniqueKey = 639276723739335767;
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<TdsTPumpCheckpoint>
	{
		/// <summary>
		/// Only the frequency is editable; the origin's keyword is reused when building through
		/// Copy.
		/// </summary>
		public Builder(TdsTPumpCheckpoint origin = null): base(origin)
		{
			if (origin != null)
			{
				frequency = origin.Frequency;
			}
		}
		public override int TypeId => TdsConstants.TPumpCheckpoint;
		private TdsLiteral frequency;
		public TdsLiteral Frequency
		{
			get => frequency;
			set
			{
				// A fresh builder refuses null, while a builder with an origin accepts null to
				// mean keep the origin's frequency.
				if (Origin == null && value == null)
					throw new ArgumentNullException(nameof(value), $"{nameof(Frequency)} value can't be null.");
				frequency = value;
				SetModified();
			}
		}
		/// <summary>
		/// With an origin, copies it with the new frequency and tracker token. Otherwise it emits a
		/// new statement from the frequency and Comments, turning a null-argument failure into a
		/// missing-member exception.
		/// </summary>
		protected override TdsTPumpCheckpoint BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(frequency, CopyTrackerToken);
			}
			try
			{
				return TdsEmit.Instance.TPumpCheckpoint(frequency, Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
}
/* GRAMMAR
	TPumpDataEncryption returns [CommonDataEncryption common]
 	{	CommonDataEncryption ctemp = null;}
	:	ctemp=CommonDataEncryption {$common=ctemp;}
	;
 */
public class TdsTPumpDataEncryption: TdsCompound, ITPump
{
	/// <summary>
	/// The single child; this node only tags a shared encryption clause as belonging to a TPump
	/// script.
	/// </summary>
	public readonly TdsCommonDataEncryption DataEncryption;
	public const string NodeName = "TPumpDataEncryption";
	/// <summary>
	/// Rejects a null child before chaining to the non-validating constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsTPumpDataEncryption(TdsCommonDataEncryption dataEncryption) :
		this(MemberValidation(dataEncryption) ? dataEncryption : null, 0)
	{ }
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdsCommonDataEncryption dataEncryption)
	{
		var error =
			dataEncryption == null ? "DataEncryption" :
			null;

		if (error != null)
			throw new System.ArgumentNullException(error, $"{nameof(TdsTPumpDataEncryption)} must not contain null members.");
		return true;
	}
	[ExcludeFromCodeCoverage]
	protected TdsTPumpDataEncryption(TdsCommonDataEncryption dataEncryption, int __filler) : base(0)
	{
		this.DataEncryption = dataEncryption;
	}
	[ExcludeFromCodeCoverage]
	internal TdsTPumpDataEncryption(TdsCommonDataEncryption dataEncryption, ref LocationInfo locationInfo) :
		this(ref locationInfo, MemberValidation(dataEncryption) ? dataEncryption : null) { }
	[ExcludeFromCodeCoverage]
	protected TdsTPumpDataEncryption(ref LocationInfo locationInfo, TdsCommonDataEncryption dataEncryption) : base(ref locationInfo, isError: false)
	{
		this.DataEncryption = dataEncryption;
	}
	[ExcludeFromCodeCoverage]
	protected TdsTPumpDataEncryption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{}
	[ExcludeFromCodeCoverage]
	internal protected TdsTPumpDataEncryption(Sequence<PlainAtom> text): base(text)
	{}
	[ExcludeFromCodeCoverage]
	internal protected TdsTPumpDataEncryption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{}
	[ExcludeFromCodeCoverage]
	protected TdsTPumpDataEncryption(PlainAtom node): base(node)
	{}
	[ExcludeFromCodeCoverage]
	protected override int AstType => TdsConstants.TPumpDataEncryption;
	/// <summary>
	/// One slot only; every other index throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) => index switch
	{
		0 => slot.Fill(DataEncryption),
		_ => throw new ArgumentException("Index out of bounds")
	};
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;
	[ExcludeFromCodeCoverage]
	public static Factory<TdsTPumpDataEncryption, Builder> Factory => factory ??= new NodeFactory();
	/// <summary>
	/// Copies the wrapped encryption node with the given on/off keyword, or keeps it when default.
	/// The same tracker source is passed to the inner copy, so both the inner and outer copies are
	/// tracked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsTPumpDataEncryption Copy(OnOffKeywords? onOffKeyword = default, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copy = TdsEmit.Instance.CreateTPumpDataEncryption(
			this.DataEncryption.Copy(onOffKeyword: onOffKeyword, trackerTokenSource: trackerTokenSource));
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	/// <summary>
	/// Only the wrapped child goes through the replacer before a new wrapper is emitted.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>
		TdsEmit.Instance.CreateTPumpDataEncryption(
			ctx.Apply(this.DataEncryption));

	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdsTPumpDataEncryption, Builder>
	{
		protected override TdsTPumpDataEncryption CreateErrorNode(ref LocationInfo location) =>
			new TdsTPumpDataEncryption(ref location);
		protected override TdsTPumpDataEncryption CreateErrorNode(Sequence<PlainAtom> text) =>
			new TdsTPumpDataEncryption(text);
		public override Builder CreateBuilder(TdsTPumpDataEncryption node) =>
			new Builder(node);
	}

	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<TdsTPumpDataEncryption>
	{
		public override long Key => uniqueKey;
		protected override void WriteChildren(TdsTPumpDataEncryption node, SerializerContext ctx)
		{
			// A single child, so write and read order stay trivially aligned.
			ctx.Write(node.DataEncryption);
		}
		protected override TdsTPumpDataEncryption CreateObject(SerializerContext ctx) =>
			new TdsTPumpDataEncryption(
				(TdsCommonDataEncryption)ctx.Read(),
				0
			);
	}
	private const long uniqueKey = 639276723739337697;
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<TdsTPumpDataEncryption>
	{
		/// <summary>
		/// Holds either a plain value or a nested builder for the child; GetValue resolves it when
		/// building.
		/// </summary>
		private Member<TdsCommonDataEncryption> dataEncryption;
		public Builder(TdsTPumpDataEncryption origin = null): base(origin)
		{
			if (origin != null)
			{
				// Seeds the value directly rather than through SetValue.
				dataEncryption.Value = origin.DataEncryption;
			}
		}
		public override int TypeId => TdsConstants.TPumpDataEncryption;
		public TdsCommonDataEncryption DataEncryption
		{
			get => this.dataEncryption.Value;
			// Null is rejected whether or not the builder has an origin, unlike the
			// optional-fallback setters of the other builders.
			set => this.dataEncryption.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(DataEncryption)} value can't be null."), this);
		}
		/// <summary>
		/// Returns a nested builder for the child from the given factory, kept in the member so
		/// later edits flow into the build.
		/// </summary>
		public TBuilder GetDataEncryptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdsCommonDataEncryption where TBuilder: BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<TdsCommonDataEncryption, TNode, TBuilder>(factory, ref this.dataEncryption);
		/// <summary>
		/// Attaches an externally created builder for the child; the cast widens it to the common
		/// encryption node type.
		/// </summary>
		public void SetDataEncryptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdsCommonDataEncryption => this.dataEncryption.SetBuilder((IAstBuilder<TdsCommonDataEncryption>)builder, this);
		/// <summary>
		/// Exposes the member by reference through a proxy, so callers can read or replace the slot
		/// in this builder.
		/// </summary>
		public MemberProxy<TdsCommonDataEncryption> GetDataEncryptionSlot() => CreateMemberProxy<Builder, TdsCommonDataEncryption>(this, (Builder builder) => ref builder.dataEncryption);
		/// <summary>
		/// No origin branch: the node is always emitted fresh from the resolved child, so no copy
		/// tracking happens. A missing child becomes a missing-member exception.
		/// </summary>
		protected override TdsTPumpDataEncryption BuildImpl()
		{
			try
			{
				return TdsEmit.Instance.TPumpDataEncryption(dataEncryption.GetValue());
			}
			catch (System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
}
