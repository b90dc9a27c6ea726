/*
 * Represents a parsed RECORDMODE statement as a syntax-tree node. The node combines the inherited
 * optional point operator, SET keyword and ON/OFF keyword with a required RECORDMODE keyword
 * placed between SET and the ON/OFF part. Copy hooks at three levels of the base hierarchy all
 * funnel into one Copy method. Copy, Replace, the serializer and the builder all create nodes
 * through TdsEmit.Instance, using the same child order as GetSlot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
	[Category("BTEQ", true, false)]
	[GrammarElement("RECORDMODE", true, false)]
	public class TdsRecordMode : TdsStatWithOnOrOFF
	{
		/// <summary>
		/// Marked to follow Set, which matches slot 2 in GetSlot, between Set and OnOrOff.
		/// </summary>
		[Compound.After(nameof(Set))]	
		public readonly TdsKeyword RecordMode;

		public const string NodeName = "RecordMode";

		/// <summary>
		/// This is the serializer Key for this node type. It is distinct from TdsRecordLength's
		/// key.
		/// </summary>
		private const long uniqueKey = 639276723738698503L;

		#region Parent members

		/// <summary>
		/// Returns true or throws ArgumentNullException, naming NodeName as the parameter, so that
		/// it can guard a constructor chain from inside a ternary.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword recordMode)
		{
			var nullMemberName = recordMode == null ?									NodeName : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "TdsRecordMode must not contain null members.");
			return true;
		}

		/// <summary>
		/// Runs the null check first. Because the check never returns false, point reaches the
		/// chained constructor unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsRecordMode(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword recordMode, Option<TdsKeyword> onOrOff) : this(MemberValidation(recordMode) ? point : default, @set, recordMode, onOrOff, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsRecordMode(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword recordMode, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(recordMode) ? point : default, @set, recordMode, onOrOff) { }

		/// <summary>
		/// The trailing int only selects this overload. This path does no null check, and the
		/// serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsRecordMode(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword recordMode, Option<TdsKeyword> onOrOff, int __filler)						: base(point, @set, onOrOff, 0)		{
			RecordMode = recordMode;
		}

		[ExcludeFromCodeCoverage]
		protected TdsRecordMode(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword recordMode, Option<TdsKeyword> onOrOff)						: base(ref locationInfo, point, @set, onOrOff)		{
			RecordMode = recordMode;
		}

		/// <summary>
		/// Error and raw-text constructors. These go straight to the base class and leave
		/// RecordMode unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsRecordMode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal TdsRecordMode(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal TdsRecordMode(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected TdsRecordMode(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.RecordMode;

		/// <summary>
		/// Slots are Point, Set, RecordMode and OnOrOff, in that order. SlotCount, Replace and the
		/// serializer depend on the same sequence, and any index above 3 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)    
		{
			switch(index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return Set.Fill(ref slot);
				case 2: return slot.Fill((Atom)RecordMode);
				case 3: return OnOrOff.Fill(ref slot);
				
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// Created lazily on the first read of Factory.
		/// </summary>
		static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsRecordMode, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// All three inherited copy hooks forward to Copy. The narrower hooks pass null for the
		/// members they do not know, so those members keep their current values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? @set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource) 
		{
			return Copy(point, @set, onOrOff, trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? @set, ICopyTrackerTokenSource trackerTokenSource) 
		{
			return Copy(point, @set, default(bool?), trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) 
		{
			return Copy(point, default(bool?), default(bool?), trackerTokenSource);
		}
		/// <summary>
		/// A null flag leaves a child as it is, true puts in a new token and false removes the
		/// child. For example, Copy(onOrOff: false) drops the ON/OFF keyword and keeps Point and
		/// Set. RecordMode is never altered.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsRecordMode Copy(bool? point = default(bool?), bool? @set = default(bool?), bool? onOrOff = default(bool?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) 
		{
			var instance = TdsEmit.Instance.CreateRecordMode(point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point, @set.HasValue ? (@set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty) : Set, RecordMode, onOrOff.HasValue ? (onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : Option.Empty) : OnOrOff
			);
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}

		/// <summary>
		/// Rebuilds the node from the replacer's result for each child, taken in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateRecordMode(
				ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply(RecordMode), ctx.Apply<TdsKeyword>(OnOrOff)
			);
		}

		/// <summary>
		/// Supplies error nodes from a location or a text sequence, and builders for an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsRecordMode, Builder>
		{
			protected override TdsRecordMode CreateErrorNode(ref LocationInfo location)
			{
				return new TdsRecordMode(ref location);
			}

			protected override TdsRecordMode CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsRecordMode(text);
			}

			public override Builder CreateBuilder(TdsRecordMode node)
			{
				return new Builder(node);
			}
		}
		#endregion Parent members
		#region Serializer
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsRecordMode>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The children are positional in the stream, so this order must stay aligned with
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(TdsRecordMode node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.RecordMode);
				node.OnOrOff.Serialize(ctx);
			}

			/// <summary>
			/// Reads back Point, Set, RecordMode and OnOrOff and calls the constructor that skips
			/// validation.
			/// </summary>
			protected override TdsRecordMode CreateObject(SerializerContext ctx)
				{ return new TdsRecordMode(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx),
					0);
			}
		}
		#endregion Serializer
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsRecordMode>
		{
			/// <summary>
			/// Only presence is recorded from origin. A child origin lacks leaves its flag null,
			/// and a null flag keeps origin's value during BuildImpl.
			/// </summary>
			public Builder(TdsRecordMode origin = null) : base (origin)
			{
				if(origin != null)
				{
					if (origin.Point.HasValue) point = origin.Point.HasValue;
					if (origin.Set.HasValue) set = origin.Set.HasValue;
					if (origin.OnOrOff.HasValue) onOrOff = origin.OnOrOff.HasValue;
				}
			}

			private bool? point;
			public override int TypeId => TdsConstants.RecordMode;
			public bool? Point { get { return point; } set { point = value; SetModified(); } }
			private bool? set;
			public bool? Set { get { return set; } set { set = value; SetModified(); } }
			private bool? onOrOff;
			public bool? OnOrOff { get { return onOrOff; } set { onOrOff = value; SetModified(); } }

			/// <summary>
			/// With an origin, the build copies it and applies the flags. Otherwise a fresh node is
			/// emitted with Comments, and a null-argument failure is reported as a missing-member
			/// exception.
			/// </summary>
			protected override TdsRecordMode BuildImpl()
			{
				if (Origin != null)
				{return Origin.Copy(point, set, onOrOff, CopyTrackerToken);}

				try
				{
					return TdsEmit.Instance.RecordMode(point, set, onOrOff, Comments);
				}
				catch (ArgumentNullException e)
					{throw GetMissingMemberException(e);}
			}
		}
		#endregion Builder
	}
}
