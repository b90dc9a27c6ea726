/*
 * Defines three immutable syntax-tree node types for temporal options, each a TdTemporalOption
 * that holds only keyword children in a fixed order. The internal constructors call a static
 * MemberValidation inside their chained-constructor arguments, so a null child throws
 * ArgumentNullException before any field is set. The constructors that take an int filler skip
 * that check; the serializer uses them. GetSlot and SlotCount expose children by index in
 * declaration order, and the serializer writes and reads them in that same order. Copy, Replace
 * and each Builder produce nodes through TdEmit.Instance, while a lazily created NodeFactory
 * supplies error nodes and builders.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;
using Action=System.Action;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Node with two keyword children, Nonsequenced then ValidTime; GetSlot, Serializer, Copy and
	/// Replace all rely on this order.
	/// </summary>
	public class TdNonSequencedValidTimeOption : TdTemporalOption, IAst
	{
		/// <summary>
		/// The Td Ast Type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.NonSequencedValidTimeOption; } }


		/// <summary>
		/// In order of definition in TdNonSequencedValidTimeOption:
		///		Nonsequenced
		///		ValidTime
		/// </summary>
		public readonly TdKeyword Nonsequenced;
		/// <summary>
		/// Second child, exposed as slot 1.
		/// </summary>
		public readonly TdKeyword ValidTime;

		/// <summary>
		/// Initializes a new immutable TdNonSequencedValidTimeOption node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdNonSequencedValidTimeOption(TdKeyword nonsequenced,TdKeyword validTime): this(MemberValidation(nonsequenced,validTime) ? nonsequenced : default, validTime, default(int))
		{}

		/// <summary>
		/// Returns true only so it can sit inside the ternary of a chained constructor call, where
		/// it runs before the base constructor; it never returns false and instead throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdKeyword nonsequenced,TdKeyword validTime)
		{
			// Nonsequenced is checked first, so when both are null only "Nonsequenced" is
			// reported; with nonsequenced set and validTime null the name is "ValidTime".
			var missingMember = nonsequenced == null ? ("Nonsequenced") : validTime == null ? ("ValidTime") : default;
			// default for a string is null, so this is true only when some member was missing.
			if(missingMember != default)
				throw new ArgumentNullException(missingMember, "TdNonSequencedValidTimeOption must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new immutable TdNonSequencedValidTimeOption node internally.
		/// </summary>
		/// <remarks>This constructor is used by the Emit methods, which always construct valid nodes and as such do not need to undergo member validation</remarks>
		[ExcludeFromCodeCoverage]
		protected TdNonSequencedValidTimeOption(TdKeyword nonsequenced,TdKeyword validTime, int __filler): base(default(int))
		{
			// Values are stored as given with no null check; this is the path for callers that
			// pass the filler argument.
			this.Nonsequenced = nonsequenced;
			this.ValidTime = validTime;
		}

		/// <summary>
		/// Validates, then forwards with the location so the node records where it came from and is
		/// marked as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdNonSequencedValidTimeOption(TdKeyword nonsequenced,TdKeyword validTime,ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(nonsequenced,validTime) ? nonsequenced : default, validTime)
		{}

		/// <summary>
		/// Passes false for isError, so nodes built here count as well formed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdNonSequencedValidTimeOption(ref LocationInfo locationInfo,TdKeyword nonsequenced,TdKeyword validTime): base(ref locationInfo,false)
		{
			this.Nonsequenced = nonsequenced;
			this.ValidTime = validTime;
		}

		/// <summary>
		/// Lets derived types choose the error flag while leaving both children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdNonSequencedValidTimeOption(ref LocationInfo locationInfo,bool isError): base(ref locationInfo,isError)
		{}

		/// <summary>
		/// Builds an error node from raw text; both readonly fields keep their default null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdNonSequencedValidTimeOption(Sequence<PlainAtom> text): base(text)
		{}

		/// <summary>
		/// Builds an error node at a location (isError true) with both children left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdNonSequencedValidTimeOption(ref LocationInfo locationInfo): base(ref locationInfo,true)
		{}

		/// <summary>
		/// Wraps an existing PlainAtom in the base class; the keyword fields stay unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdNonSequencedValidTimeOption(PlainAtom node):base(node)
		{}

		/// <summary>
		/// Lets generic tree code visit children by index without knowing the concrete type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 gives Nonsequenced and 1 gives ValidTime; any other index, including a
			// negative one, throws ArgumentException.
			switch(index)
			{
				case (0): return slot.Fill((Atom) this.Nonsequenced);
				case (1): return slot.Fill((Atom) this.ValidTime);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot accepts, here 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
		/// Null until Factory is first read, then reused.
		/// </summary>
		static NodeFactory factory = null;

		/// <summary>
		/// Creates the NodeFactory on the first access and returns the cached instance afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdNonSequencedValidTimeOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Rebuilds the node through TdEmit from the same child references, then records the
		/// original-to-clone link through TrackCopy; trackerTokenSource may be left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdNonSequencedValidTimeOption Copy(ICopyTrackerTokenSource trackerTokenSource=default)
		{
			var clone = TdEmit.Instance.CreateNonSequencedValidTimeOption(this.Nonsequenced, this.ValidTime);
			this.TrackCopy(clone,trackerTokenSource);
			return clone;
		}


		/// <summary>
		/// Applies the context to each child in slot order and emits a new node from the results,
		/// leaving this node unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateNonSequencedValidTimeOption(ctx.Apply(this.Nonsequenced), ctx.Apply(this.ValidTime));
		}

		/// <summary>
		/// Supplies error nodes for the parse failure forms (location or raw text) and builders
		/// that start from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdNonSequencedValidTimeOption, Builder>
		{
			protected override TdNonSequencedValidTimeOption CreateErrorNode(ref LocationInfo location)
			{
				return new TdNonSequencedValidTimeOption(ref location);
			}

			protected override TdNonSequencedValidTimeOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdNonSequencedValidTimeOption(text);
			}

			public override Builder CreateBuilder(TdNonSequencedValidTimeOption node)
			{
				return new Builder(node);
			}
		}

		public const string NodeName = "NonSequencedValidTimeOption";

		/// <summary>
		/// Key returned by this type's serializer; each of the three node types here uses a
		/// different value.
		/// </summary>
		private const long uniqueKey = 639276723624373051L;

		/// <summary>
		/// Export makes this serializer discoverable through MEF as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdNonSequencedValidTimeOption>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order must match the Read order in CreateObject, or the children would come
			/// back swapped.
			/// </summary>
			protected override void WriteChildren(TdNonSequencedValidTimeOption node, SerializerContext ctx)
			{
				ctx.Write(node.Nonsequenced);
				ctx.Write(node.ValidTime);
			}

			protected override TdNonSequencedValidTimeOption CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read fills Nonsequenced; the
				// filler overload skips validation.
				return new TdNonSequencedValidTimeOption((TdKeyword)ctx.Read(), (TdKeyword)ctx.Read(), default(int));
			}
		}

		/// <summary>
		/// Builder whose TypeId matches AstType, so both identify the same node kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdNonSequencedValidTimeOption>
		{
			public override int TypeId { get { return TdConstants.NonSequencedValidTimeOption; } }

			public Builder(TdNonSequencedValidTimeOption origin = default): base(origin) {}

			/// <summary>
			/// With an Origin the build is a tracked copy of it; otherwise a fresh node is emitted
			/// from the builder's Comments.
			/// </summary>
			protected override TdNonSequencedValidTimeOption BuildImpl()
			{
				if(this.Origin!=default)
					return this.Origin.Copy(CopyTrackerToken);

				try
				{
					return TdEmit.Instance.NonSequencedValidTimeOption(Comments);
				}
				catch (ArgumentNullException e)
				{
					// Turns the emitter's null-argument failure into the builder's missing-member
					// exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
	/// <summary>
	/// Node with a single keyword child, Nontemporal; it follows the same construction and
	/// serialization pattern with one slot.
	/// </summary>
	public class TdNonTemporalOption : TdTemporalOption, IAst
	{
		/// <summary>
		/// The Td Ast Type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.NonTemporalOption; } }


		/// <summary>
		/// In order of definition in TdNonTemporalOption:
		///		Nontemporal
		/// </summary>
		public readonly TdKeyword Nontemporal;

		/// <summary>
		/// Initializes a new immutable TdNonTemporalOption node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdNonTemporalOption(TdKeyword nontemporal): this(MemberValidation(nontemporal) ? nontemporal : default, default(int))
		{}

		/// <summary>
		/// With only one member, the exception, when thrown, always names "Nontemporal".
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdKeyword nontemporal)
		{
			var missingMember = nontemporal == null ? ("Nontemporal") : default;
			if(missingMember != default)
				throw new ArgumentNullException(missingMember, "TdNonTemporalOption must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new immutable TdNonTemporalOption node internally.
		/// </summary>
		/// <remarks>This constructor is used by the Emit methods, which always construct valid nodes and as such do not need to undergo member validation</remarks>
		[ExcludeFromCodeCoverage]
		protected TdNonTemporalOption(TdKeyword nontemporal, int __filler): base(default(int))
		{
			// Stored without a null check, as used by the serializer and the emitter path.
			this.Nontemporal = nontemporal;
		}

		[ExcludeFromCodeCoverage]
		internal TdNonTemporalOption(TdKeyword nontemporal,ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(nontemporal) ? nontemporal : default)
		{}

		[ExcludeFromCodeCoverage]
		protected TdNonTemporalOption(ref LocationInfo locationInfo,TdKeyword nontemporal): base(ref locationInfo,false)
		{
			this.Nontemporal = nontemporal;
		}

		[ExcludeFromCodeCoverage]
		protected TdNonTemporalOption(ref LocationInfo locationInfo,bool isError): base(ref locationInfo,isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TdNonTemporalOption(Sequence<PlainAtom> text): base(text)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TdNonTemporalOption(ref LocationInfo locationInfo): base(ref locationInfo,true)
		{}

		[ExcludeFromCodeCoverage]
		protected TdNonTemporalOption(PlainAtom node):base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 is valid; SlotCount is 1.
			switch(index)
			{
				case (0): return slot.Fill((Atom) this.Nontemporal);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<TdNonTemporalOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public TdNonTemporalOption Copy(ICopyTrackerTokenSource trackerTokenSource=default)
		{
			var clone = TdEmit.Instance.CreateNonTemporalOption(this.Nontemporal);
			this.TrackCopy(clone,trackerTokenSource);
			return clone;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateNonTemporalOption(ctx.Apply(this.Nontemporal));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdNonTemporalOption, Builder>
		{
			protected override TdNonTemporalOption CreateErrorNode(ref LocationInfo location)
			{
				return new TdNonTemporalOption(ref location);
			}

			protected override TdNonTemporalOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdNonTemporalOption(text);
			}

			public override Builder CreateBuilder(TdNonTemporalOption node)
			{
				return new Builder(node);
			}
		}

		public const string NodeName = "NonTemporalOption";

		/// <summary>
		/// Distinct from the other two keys in this file so the serializers stay separate.
		/// </summary>
		private const long uniqueKey = 639276723624374546L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdNonTemporalOption>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdNonTemporalOption node, SerializerContext ctx)
			{
				ctx.Write(node.Nontemporal);
			}

			protected override TdNonTemporalOption CreateObject(SerializerContext ctx)
			{
				// Reads exactly one child, matching the single Write in WriteChildren.
				return new TdNonTemporalOption((TdKeyword)ctx.Read(), default(int));
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdNonTemporalOption>
		{
			public override int TypeId { get { return TdConstants.NonTemporalOption; } }

			public Builder(TdNonTemporalOption origin = default): base(origin) {}

			/// <summary>
			/// Copies Origin when set, otherwise emits from Comments and reports a missing member
			/// as the builder's exception.
			/// </summary>
			protected override TdNonTemporalOption BuildImpl()
			{
				if(this.Origin!=default)
					return this.Origin.Copy(CopyTrackerToken);

				try
				{
					return TdEmit.Instance.NonTemporalOption(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
	/// <summary>
	/// Node with two keyword children, Sequenced then ValidTime, built the same way as the
	/// non-sequenced form but with its own type id and key.
	/// </summary>
	public class TdSequencedValidTimeOption : TdTemporalOption, IAst
	{
		/// <summary>
		/// The Td Ast Type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.SequencedValidTimeOption; } }


		/// <summary>
		/// In order of definition in TdSequencedValidTimeOption:
		///		Sequenced
		///		ValidTime
		/// </summary>
		public readonly TdKeyword Sequenced;
		public readonly TdKeyword ValidTime;

		/// <summary>
		/// Initializes a new immutable TdSequencedValidTimeOption node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSequencedValidTimeOption(TdKeyword sequenced,TdKeyword validTime): this(MemberValidation(sequenced,validTime) ? sequenced : default, validTime, default(int))
		{}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdKeyword sequenced,TdKeyword validTime)
		{
			// With both null, only "Sequenced" is reported because it is tested first.
			var missingMember = sequenced == null ? ("Sequenced") : validTime == null ? ("ValidTime") : default;
			if(missingMember != default)
				throw new ArgumentNullException(missingMember, "TdSequencedValidTimeOption must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new immutable TdSequencedValidTimeOption node internally.
		/// </summary>
		/// <remarks>This constructor is used by the Emit methods, which always construct valid nodes and as such do not need to undergo member validation</remarks>
		[ExcludeFromCodeCoverage]
		protected TdSequencedValidTimeOption(TdKeyword sequenced,TdKeyword validTime, int __filler): base(default(int))
		{
			// No validation here; the filler overload is used by the serializer.
			this.Sequenced = sequenced;
			this.ValidTime = validTime;
		}

		[ExcludeFromCodeCoverage]
		internal TdSequencedValidTimeOption(TdKeyword sequenced,TdKeyword validTime,ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(sequenced,validTime) ? sequenced : default, validTime)
		{}

		[ExcludeFromCodeCoverage]
		protected TdSequencedValidTimeOption(ref LocationInfo locationInfo,TdKeyword sequenced,TdKeyword validTime): base(ref locationInfo,false)
		{
			this.Sequenced = sequenced;
			this.ValidTime = validTime;
		}

		[ExcludeFromCodeCoverage]
		protected TdSequencedValidTimeOption(ref LocationInfo locationInfo,bool isError): base(ref locationInfo,isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TdSequencedValidTimeOption(Sequence<PlainAtom> text): base(text)
		{}

		[ExcludeFromCodeCoverage]
		protected internal TdSequencedValidTimeOption(ref LocationInfo locationInfo): base(ref locationInfo,true)
		{}

		[ExcludeFromCodeCoverage]
		protected TdSequencedValidTimeOption(PlainAtom node):base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 gives Sequenced, 1 gives ValidTime; any other value throws.
			switch(index)
			{
				case (0): return slot.Fill((Atom) this.Sequenced);
				case (1): return slot.Fill((Atom) this.ValidTime);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<TdSequencedValidTimeOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public TdSequencedValidTimeOption Copy(ICopyTrackerTokenSource trackerTokenSource=default)
		{
			var clone = TdEmit.Instance.CreateSequencedValidTimeOption(this.Sequenced, this.ValidTime);
			this.TrackCopy(clone,trackerTokenSource);
			return clone;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateSequencedValidTimeOption(ctx.Apply(this.Sequenced), ctx.Apply(this.ValidTime));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdSequencedValidTimeOption, Builder>
		{
			protected override TdSequencedValidTimeOption CreateErrorNode(ref LocationInfo location)
			{
				return new TdSequencedValidTimeOption(ref location);
			}

			protected override TdSequencedValidTimeOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSequencedValidTimeOption(text);
			}

			public override Builder CreateBuilder(TdSequencedValidTimeOption node)
			{
				return new Builder(node);
			}
		}

		public const string NodeName = "SequencedValidTimeOption";

		private const long uniqueKey = 639276723624375697L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdSequencedValidTimeOption>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Order Sequenced then ValidTime must match CreateObject's two Reads.
			/// </summary>
			protected override void WriteChildren(TdSequencedValidTimeOption node, SerializerContext ctx)
			{
				ctx.Write(node.Sequenced);
				ctx.Write(node.ValidTime);
			}

			protected override TdSequencedValidTimeOption CreateObject(SerializerContext ctx)
			{
				// Left-to-right argument evaluation maps the first Read to Sequenced.
				return new TdSequencedValidTimeOption((TdKeyword)ctx.Read(), (TdKeyword)ctx.Read(), default(int));
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdSequencedValidTimeOption>
		{
			public override int TypeId { get { return TdConstants.SequencedValidTimeOption; } }

			public Builder(TdSequencedValidTimeOption origin = default): base(origin) {}

			/// <summary>
			/// Same flow as the other builders: copy Origin if present, otherwise emit and convert
			/// a null-argument failure.
			/// </summary>
			protected override TdSequencedValidTimeOption BuildImpl()
			{
				if(this.Origin!=default)
					return this.Origin.Copy(CopyTrackerToken);

				try
				{
					return TdEmit.Instance.SequencedValidTimeOption(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
