/*
 * An immutable syntax-tree node for a routine body: a sequence of SQL statements between an
 * opening and a closing double-dollar punctuator. The internal constructors check all three
 * members for null and then hand off to protected constructors that only store them. GetSlot
 * exposes the children in the order opening, statements, closing. The serializer writes them in
 * that order and reads them back the same way. Builder edits only the statement list; BuildImpl
 * either copies its origin with the new statements or emits a fresh node.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

public class SfDoubleDollarSignBody : SqlRoutineBody, ISfCompound
{
	public const String NodeName = "DoubleDollarSignBody";
	public readonly SfPunctuator OpeningDoubleDollarSign;
	public readonly Sequence<ISqlStatement> Stats;
	public readonly SfPunctuator ClosingDoubleDollarSign;

	/// <summary>
	/// The static constructor copies SfLanguageServices.InitToken, so that type's static
	/// initialization runs before any instance of this node exists.
	/// </summary>
	static readonly Nil InitToken;

	static SfDoubleDollarSignBody()
	{
		InitToken = SfLanguageServices.InitToken;
	}

	/// <summary>
	/// MemberValidation runs inside the constructor initializer, so a null member throws before any
	/// base constructor runs. When it returns true, the opening punctuator passes through
	/// unchanged, and the trailing 0 selects the storing overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDoubleDollarSignBody(SfPunctuator openingDoubleDollarSign, Sequence<ISqlStatement> stats, SfPunctuator closingDoubleDollarSign)
		: this(MemberValidation(openingDoubleDollarSign, stats, closingDoubleDollarSign) ? openingDoubleDollarSign : default, stats, closingDoubleDollarSign, 0) // ?: is a placeholder for Validation
	{
	}

	/// <summary>
	/// Members are checked in declaration order, so only the first null is reported. For example, a
	/// null stats and a null closing punctuator give "Stats". The method never returns false.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static Boolean MemberValidation(SfPunctuator openingDoubleDollarSign, Sequence<ISqlStatement> stats, SfPunctuator closingDoubleDollarSign)
	{
		String nullMember = null;
		nullMember =
			(openingDoubleDollarSign is null) ? "OpeningDoubleDollarSign" :
			(stats is null) ? "Stats" :
			(closingDoubleDollarSign is null) ? "ClosingDoubleDollarSign" :
			null;
		if (nullMember != null)
		{
			throw new ArgumentNullException(nullMember, "SfDoubleDollarSignBody must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Stores the members without any null check. The serializer's CreateObject reaches this
	/// overload directly.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfDoubleDollarSignBody(SfPunctuator openingDoubleDollarSign, Sequence<ISqlStatement> stats, SfPunctuator closingDoubleDollarSign, Int32 __filler) : base(0)
	{
		_ = InitToken;
		OpeningDoubleDollarSign = openingDoubleDollarSign;
		Stats = stats;
		ClosingDoubleDollarSign = closingDoubleDollarSign;
	}

	/// <summary>
	/// Runs the same validation as the first constructor but keeps the caller's location info by
	/// calling the location-first overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDoubleDollarSignBody(SfPunctuator openingDoubleDollarSign, Sequence<ISqlStatement> stats, SfPunctuator closingDoubleDollarSign, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(openingDoubleDollarSign, stats, closingDoubleDollarSign) ? openingDoubleDollarSign : default, stats, closingDoubleDollarSign) // ?: is a placeholder for validation
	{
	}

	[ExcludeFromCodeCoverage]
	protected SfDoubleDollarSignBody(ref LocationInfo locationInfo, SfPunctuator openingDoubleDollarSign, Sequence<ISqlStatement> stats, SfPunctuator closingDoubleDollarSign) :
		base(ref locationInfo, isError: false)
	{
		_ = InitToken;
		OpeningDoubleDollarSign = openingDoubleDollarSign;
		Stats = stats;
		ClosingDoubleDollarSign = closingDoubleDollarSign;
	}

	/// <summary>
	/// This constructor and the text, error and PlainAtom constructors below leave all three
	/// members null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfDoubleDollarSignBody(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal SfDoubleDollarSignBody(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}

	// This constructor is intended for the creation of error nodes
	[ExcludeFromCodeCoverage]
	protected internal SfDoubleDollarSignBody(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected SfDoubleDollarSignBody(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected override Int32 AstType
	{
		get { return SfConstants.DoubleDollarSignBody; }
	}

	/// <summary>
	/// Valid indexes are 0 to 2, matching SlotCount. The statement sequence fills the slot itself
	/// rather than going through slot.Fill.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Int32 GetSlot(Int32 index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(OpeningDoubleDollarSign);
			case 1: return Stats.Fill(ref slot);
			case 2: return slot.Fill(ClosingDoubleDollarSign);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override Int32 SlotCount => 3;

	/// <summary>
	/// Created on first access to Factory and reused afterward.
	/// </summary>
	static NodeFactory factory;
	const Int64 uniqueKey = 639276724022996455L;

	[ExcludeFromCodeCoverage]
	class NodeFactory : Factory<SfDoubleDollarSignBody, Builder>
	{
		protected override SfDoubleDollarSignBody CreateErrorNode(ref LocationInfo location) => new SfDoubleDollarSignBody(ref location);
		protected override SfDoubleDollarSignBody CreateErrorNode(Sequence<PlainAtom> text) => new SfDoubleDollarSignBody(text);
		public override Builder CreateBuilder(SfDoubleDollarSignBody node) => new Builder(node);
	}


	[ExcludeFromCodeCoverage]
	public static Factory<SfDoubleDollarSignBody, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Both punctuators are kept. A null stats argument keeps the current statements, so a copy
	/// cannot clear them through this parameter.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDoubleDollarSignBody Copy(Sequence<ISqlStatement> stats = default, ICopyTrackerTokenSource trackerTokenSource = default)
	{
		var copy = SfEmit.Instance.CreateDoubleDollarSignBody( OpeningDoubleDollarSign, stats ?? Stats, ClosingDoubleDollarSign);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Rebuilds the node from the context's result for each of the three children, in slot order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return SfEmit.Instance.CreateDoubleDollarSignBody( ctx.Apply(OpeningDoubleDollarSign), ctx.Apply(Stats), ctx.Apply(ClosingDoubleDollarSign));
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services
	{
		get { return SfLanguageServices.Instance; }
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SfDoubleDollarSignBody>
	{
		/// <summary>
		/// Ties serialized data for this node type to this serializer.
		/// </summary>
		public override Int64 Key => uniqueKey;

		/// <summary>
		/// The write order must match the read order in CreateObject, or the children are cast to
		/// the wrong types on reading.
		/// </summary>
		protected override void WriteChildren(SfDoubleDollarSignBody node, SerializerContext ctx)
		{
			ctx.Write(node.OpeningDoubleDollarSign);
			node.Stats.Serialize(ctx);
			ctx.Write(node.ClosingDoubleDollarSign);
		}

		protected override SfDoubleDollarSignBody CreateObject(SerializerContext ctx)
		{
			// Uses the storing constructor, so null children read from the stream are not rejected
			// here.
			return new SfDoubleDollarSignBody((SfPunctuator)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), (SfPunctuator)ctx.Read(), 0); // 0 is a placeholder to differentiate constructors
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SfDoubleDollarSignBody>
	{
		Sequence<ISqlStatement> stats = default;
		/// <summary>
		/// Created lazily from stats. Assigning Stats discards it, so the next build uses the
		/// assigned list instead of stale edits.
		/// </summary>
		SequenceBuilder<ISqlStatement> statsBuilder = null;

		public Builder(SfDoubleDollarSignBody origin = null) : base(origin)
		{
			if (origin != null)
			{
				stats = origin.Stats;
			}
		}

		public override Int32 TypeId => SfConstants.DoubleDollarSignBody;

		public SequenceBuilder<ISqlStatement> StatsBuilder => statsBuilder ?? (statsBuilder = CreateSequenceBuilder(stats));
		public Sequence<ISqlStatement> Stats { get { return stats; } set { stats = value; SetModified(); statsBuilder = null; } }

		/// <summary>
		/// The builder's statements come from statsBuilder when it exists, otherwise from stats.
		/// With an origin, the node is copied with its punctuators kept. Without one, SfEmit builds
		/// a node from the statements and Comments, and a null member is turned into a
		/// missing-member error.
		/// </summary>
		protected override SfDoubleDollarSignBody BuildImpl()
		{
			if (Origin is object)
			{
				return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
			}
			try
			{
				return SfEmit.Instance.DoubleDollarSignBody(statsBuilder?.Build() ?? stats, Comments);
			}
			catch (ArgumentNullException x)
			{
				throw GetMissingMemberException(x);
			}
		}
	}
}
