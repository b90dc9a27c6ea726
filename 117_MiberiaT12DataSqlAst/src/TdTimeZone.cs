/*
 * Models an option node built from the keywords TIME and ZONE, an equals operator and a time zone
 * value, as an immutable AST compound. Nodes come from four sources: the validating constructors,
 * the nested Builder, Copy and Replace (which go through TdEmit), and the Serializer. The
 * Serializer writes the four children and reads them back in the same order. GetSlot and SlotCount
 * expose the same four children by index to the generic tree code. The nested NodeFactory supplies
 * error nodes and builders through the shared Factory property.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
public class TdTimeZone : TdOption {
	/// <summary>
	/// The KEYWORD {TIME}
	/// </summary>
	public readonly SqlKeyword Time;
	/// <summary>
	/// The KEYWORD {ZONE}
	/// </summary>
	public readonly SqlKeyword Zone;
	/// <summary>
	/// The OPERATOR {EQUAL}
	/// </summary>
	public readonly SqlOperator Equal;
	/// <summary>
	/// The value after the equals sign; any TdTimeZoneValues subclass, such as TdTimeZoneString,
	/// may stand here.
	/// </summary>
	public readonly TdTimeZoneValues TimeZoneValues;
	
	public const string NodeName = "TimeZone";
	
	private static NodeFactory factory;
	
	/// <summary>
	/// Validation sits inside the initializer because no statement can run before the chained call.
	/// MemberValidation either throws or returns true, so time always passes through, and the
	/// trailing 0 picks the protected overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdTimeZone(SqlKeyword time, SqlKeyword zone, SqlOperator equal, TdTimeZoneValues timeZoneValues)
			: this(MemberValidation(time, zone, equal, timeZoneValues)? time: null, zone, equal, timeZoneValues, 0) {
	}
	
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword time, SqlKeyword zone, SqlOperator equal, TdTimeZoneValues timeZoneValues) {
		// Members are checked in declaration order, and the exception names the first null one;
		// with zone and equal both null, for example, it names Zone.
		string nodeName =
			time == null ? "Time" :
			zone == null ? "Zone" :
			equal == null ? "Equal" :
			timeZoneValues == null ? "TimeZoneValues" :
			null;
		if (nodeName != null)
			throw new ArgumentNullException(nodeName, "TdTimeZone must not contain null members.");
		return true;
	}
	
	/// <summary>
	/// The int parameter only separates this signature from the internal four-argument one. Members
	/// are stored without null checks, and the Serializer's CreateObject calls this overload
	/// directly.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdTimeZone(SqlKeyword time, SqlKeyword zone, SqlOperator equal, TdTimeZoneValues timeZoneValues, int __filler)
			: base(0) {
		this.Time = time;
		this.Zone = zone;
		this.Equal = equal;
		this.TimeZoneValues = timeZoneValues;
	}
	
	[ExcludeFromCodeCoverage]
	internal TdTimeZone(SqlKeyword time, SqlKeyword zone, SqlOperator equal, TdTimeZoneValues timeZoneValues, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(time, zone, equal, timeZoneValues)? time: null, zone, equal, timeZoneValues) {
	}

	[ExcludeFromCodeCoverage]
	protected TdTimeZone(ref LocationInfo locationInfo, SqlKeyword time, SqlKeyword zone, SqlOperator equal, TdTimeZoneValues timeZoneValues)
			: base(ref locationInfo, false) {
		this.Time = time;
		this.Zone = zone;
		this.Equal = equal;
		this.TimeZoneValues = timeZoneValues;
	}
	
	[ExcludeFromCodeCoverage]
	protected TdTimeZone(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
	}
	
	[ExcludeFromCodeCoverage]
	protected internal TdTimeZone(Sequence<PlainAtom> text)
			: base(text) {
	}
	
	/// <summary>
	/// Builds an error node at a location: the base gets isError as true, and all four members stay
	/// null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdTimeZone(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {
	}
	
	[ExcludeFromCodeCoverage]
	protected TdTimeZone(PlainAtom node)
			: base(node) {
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType {
		get { return TdConstants.TimeZone; }
	}
	
	/// <summary>
	/// Indexes 0 to 3 are Time, Zone, Equal and TimeZoneValues, matching SlotCount and the
	/// Serializer's order; any other index throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		switch (index) {
			case 0: return slot.Fill(Time);
			case 1: return slot.Fill(Zone);
			case 2: return slot.Fill(Equal);
			case 3: return slot.Fill(TimeZoneValues);
			default: throw new ArgumentException("Index out of bounds");
		}
	}
	
	[ExcludeFromCodeCoverage]
	protected override int SlotCount {
		get { return 4; }
	}

	[ExcludeFromCodeCoverage]
	public static Factory<TdTimeZone, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdTimeZone, Builder> {
		protected override TdTimeZone CreateErrorNode(ref LocationInfo location) {
			return new TdTimeZone(ref location);
		}

		protected override TdTimeZone CreateErrorNode(Sequence<PlainAtom> text) {
			return new TdTimeZone(text);
		}

		public override Builder CreateBuilder(TdTimeZone node) {
			return new Builder(node);
		}
	}

	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<TdTimeZone> {
		public override long Key {
			get { return uniqueKey; }
		}

		protected override void WriteChildren(TdTimeZone node, SerializerContext ctx) {
			ctx.Write(node.Time);
			ctx.Write(node.Zone);
			ctx.Write(node.Equal);
			ctx.Write(node.TimeZoneValues);
		}

		protected override TdTimeZone CreateObject(SerializerContext ctx) {
			// C# evaluates arguments left to right, so the four reads consume children in the
			// order WriteChildren wrote them; reordering either side would break the casts.
			return new TdTimeZone((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TdTimeZoneValues)ctx.Read(), 0);
		}
	}

	/// <summary>
	/// Builder For {TimeZone}
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdTimeZone> {
		/// <summary>
		/// Only TimeZoneValues can be edited here; Time, Zone and Equal come from the origin when
		/// copying, or from TdEmit when building fresh.
		/// </summary>
		Member<TdTimeZoneValues> timeZoneValues;

		public Builder(TdTimeZone origin = null)
				: base(origin) {
			if (origin != null) {
				this.timeZoneValues.Value = origin.TimeZoneValues;
			}
		}

		public override int TypeId {
			get { return TdConstants.TimeZone; }
		}

		public TdTimeZoneValues TimeZoneValues {
			get { return this.timeZoneValues.Value; }
			// Null is rejected at once, so the member can only be empty if it was never assigned.
			set { this.timeZoneValues.SetValue(value ?? throw new ArgumentNullException("value", "TimeZoneValues value can't be null."), this); }
		}

		public TBuilder GetTimeZoneValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdTimeZoneValues
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return GetBuilder(factory, ref this.timeZoneValues);
		}

		public void SetTimeZoneValuesBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdTimeZoneValues {
			this.timeZoneValues.SetBuilder(builder, this);
		}

		public MemberProxy<TdTimeZoneValues> GetTimeZoneValuesSlot() {
			return CreateMemberProxy(this, builder => ref builder.timeZoneValues);
		}

		/// <summary>
		/// With an origin, Copy keeps its TIME, ZONE and = tokens and swaps in the built value.
		/// Otherwise TdEmit builds a new node carrying the builder's comments, and an
		/// ArgumentNullException from a missing value becomes the builder's missing-member
		/// exception.
		/// </summary>
		protected override TdTimeZone BuildImpl() {
			if (this.Origin != null)
				return this.Origin.Copy(
					timeZoneValues: this.timeZoneValues.GetValue(),
					trackerTokenSource:	this.CopyTrackerToken);
			try {
				return TdEmit.Instance.TimeZone(
					timeZoneValues: this.timeZoneValues.GetValue(),
					comments: Comments);
			}
			catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}
	
	/// <summary>
	/// Copies the current instance with optionally provided new set of members
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdTimeZone Copy(TdTimeZoneValues timeZoneValues = default(TdTimeZoneValues), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
		// A null argument keeps the current TimeZoneValues, so calling Copy() with no arguments
		// yields a new node with the same four members.
		TdTimeZone newNode = TdEmit.Instance.CreateTimeZone(Time, Zone, Equal, timeZoneValues ?? this.TimeZoneValues);
		TrackCopy(newNode, trackerTokenSource);
		return newNode;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		// Each child passes through ctx.Apply, and TdEmit builds a fresh node from the results.
		return TdEmit.Instance.CreateTimeZone(ctx.Apply(Time), ctx.Apply(Zone), ctx.Apply(Equal), ctx.Apply(TimeZoneValues));
	}

	private const long uniqueKey = 639276723624443337;
	}
}
