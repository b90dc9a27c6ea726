/*
 * Represents a parsed RECORDLENGTH statement as a node in the script syntax tree. The node has an
 * optional leading point operator and SET keyword, a required RECORDLENGTH keyword, an optional
 * equals operator and an optional DEFAULTS keyword. Copy, Replace, the serializer and the builder
 * all rebuild nodes through TdsEmit.Instance. Each of them lists the children in the same order
 * used by GetSlot, so that order is shared by slot access, rewriting and the binary format. A null
 * member in a Copy or builder call keeps the existing child.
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
	[GrammarElement("RECORDLENGTH", true, false)]
	public class TdsRecordLength : TdsStatWithSet, IBteqAst
	{
		/// <summary>
		/// This is the only required child and the only one MemberValidation checks, so every node
		/// built through the internal constructors has it.
		/// </summary>
		public readonly TdsKeyword RecordLength;
		/// <summary>
		/// Copy and Builder handle this child by its Operator kind, not by a true/false presence
		/// flag. As a result it can be replaced through them but never removed.
		/// </summary>
		public readonly Option<TdsOperator> EqualsSign;
		public readonly Option<TdsKeyword> Defaults;

		public const string NodeName = "RecordLength";

		/// <summary>
		/// This is the serializer Key, which ties stored data to this node type. TdsRecordMode uses
		/// a different value, so the two types stay apart in one stream.
		/// </summary>
		private const long uniqueKey = 639276723738695509L;

		#region Parent members

		/// <summary>
		/// Throws with NodeName as the parameter name when recordLength is null, and otherwise
		/// returns true. The true result lets it sit inside a ternary in a constructor chain.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword recordLength)
		{
			var nullMemberName = recordLength == null ?									NodeName : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "TdsRecordLength must not contain null members.");
			return true;
		}

		/// <summary>
		/// The ternary runs the null check before delegating. Because MemberValidation either
		/// returns true or throws, point always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsRecordLength(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword recordLength, Option<TdsOperator> equalsSign, Option<TdsKeyword> defaults) : this(MemberValidation(recordLength) ? point : default, @set, recordLength, equalsSign, defaults, 0) { }

		/// <summary>
		/// Works like the constructor above, but chains to the LocationInfo overload so the node
		/// keeps its source position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsRecordLength(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword recordLength, Option<TdsOperator> equalsSign, Option<TdsKeyword> defaults, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(recordLength) ? point : default, @set, recordLength, equalsSign, defaults) { }

		/// <summary>
		/// The trailing int only separates this overload from the validating ones. This constructor
		/// skips MemberValidation, and the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsRecordLength(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword recordLength, Option<TdsOperator> equalsSign, Option<TdsKeyword> defaults, int __filler)						: base(point, @set, 0)		{
			RecordLength = recordLength;
			EqualsSign = equalsSign;
			Defaults = defaults;
		}

		[ExcludeFromCodeCoverage]
		protected TdsRecordLength(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword recordLength, Option<TdsOperator> equalsSign, Option<TdsKeyword> defaults)						: base(ref locationInfo, point, @set)		{
			RecordLength = recordLength;
			EqualsSign = equalsSign;
			Defaults = defaults;
		}

		/// <summary>
		/// These error and raw-text constructors pass straight to the base class and leave
		/// RecordLength, EqualsSign and Defaults unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsRecordLength(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal TdsRecordLength(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal TdsRecordLength(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected TdsRecordLength(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.RecordLength;

		/// <summary>
		/// The slot order is Point, Set, RecordLength, EqualsSign, Defaults. SlotCount, Replace and
		/// the serializer follow the same order, so a child added or moved here must change in all
		/// of them. An index outside 0 to 4 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)    
		{
			switch(index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return Set.Fill(ref slot);
				case 2: return slot.Fill((Atom)RecordLength);
				case 3: return EqualsSign.Fill(ref slot);
				case 4: return Defaults.Fill(ref slot);
				
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// The factory is created on first access to Factory and then reused.
		/// </summary>
		static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsRecordLength, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The base classes' copy hooks pass null for this type's own members, so EqualsSign and
		/// Defaults are kept as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? @set, ICopyTrackerTokenSource trackerTokenSource) 
		{
			return Copy(point, @set, default(Operator?), default(bool?), trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) 
		{
			return Copy(point, default(bool?), default(Operator?), default(bool?), trackerTokenSource);
		}
		/// <summary>
		/// A null argument keeps the current child, true inserts a fresh token and false gives
		/// Option.Empty. For example, Copy(defaults: false) on a node that has DEFAULTS returns a
		/// node without it, with Point, Set and EqualsSign unchanged. RecordLength is always
		/// carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsRecordLength Copy(bool? point = default(bool?), bool? @set = default(bool?), Operator? equalsSign = default(Operator?), bool? defaults = default(bool?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) 
		{
			var instance = TdsEmit.Instance.CreateRecordLength(point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point, @set.HasValue ? (@set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty) : Set, RecordLength, equalsSign.HasValue ? (Option<TdsOperator>)(TdsOperator)equalsSign.Value : EqualsSign, defaults.HasValue ? (defaults.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Defaults : Option.Empty) : Defaults
			);
			// Registers the new instance with the tracker so that it can be linked back to this
			// node.
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}

		/// <summary>
		/// Passes each child through the replacer context in slot order and builds a new node from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateRecordLength(
				ctx.Apply<TdsOperator>(Point), ctx.Apply<TdsKeyword>(Set), ctx.Apply(RecordLength), ctx.Apply<TdsOperator>(EqualsSign), ctx.Apply<TdsKeyword>(Defaults)
			);
		}

		/// <summary>
		/// Builds error nodes from either a location or raw text, and hands out builders seeded
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsRecordLength, Builder>
		{
			protected override TdsRecordLength CreateErrorNode(ref LocationInfo location)
			{
				return new TdsRecordLength(ref location);
			}

			protected override TdsRecordLength CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsRecordLength(text);
			}

			public override Builder CreateBuilder(TdsRecordLength node)
			{
				return new Builder(node);
			}
		}
		#endregion Parent members
		#region Serializer
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsRecordLength>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject, because the children are
			/// read back by position without names.
			/// </summary>
			protected override void WriteChildren(TdsRecordLength node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.RecordLength);
				node.EqualsSign.Serialize(ctx);
				node.Defaults.Serialize(ctx);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them and uses the non-validating
			/// constructor.
			/// </summary>
			protected override TdsRecordLength CreateObject(SerializerContext ctx)
				{ return new TdsRecordLength(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx),
					0);
			}
		}
		#endregion Serializer
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsRecordLength>
		{
			/// <summary>
			/// Copies presence flags from origin, and the Operator kind for EqualsSign. Children
			/// that origin lacks stay null, which means "keep" when BuildImpl calls Copy.
			/// </summary>
			public Builder(TdsRecordLength origin = null) : base (origin)
			{
				if(origin != null)
				{
					if (origin.Point.HasValue) point = origin.Point.HasValue;
					if (origin.Set.HasValue) set = origin.Set.HasValue;
					if (origin.EqualsSign.HasValue) equalsSign = origin.EqualsSign.Value.Kind;
					if (origin.Defaults.HasValue) defaults = origin.Defaults.HasValue;
				}
			}

			private bool? point;
			public override int TypeId => TdsConstants.RecordLength;
			public bool? Point { get { return point; } set { point = value; SetModified(); } }
			private bool? set;
			public bool? Set { get { return set; } set { set = value; SetModified(); } }
			private Operator? equalsSign;
			public Operator? EqualsSign { get { return equalsSign; } set { equalsSign = value; SetModified(); } }
			private bool? defaults;
			public bool? Defaults { get { return defaults; } set { defaults = value; SetModified(); } }

			/// <summary>
			/// With an origin, the build is a Copy in which null fields keep the origin's children.
			/// Without one, a new node is emitted with the collected Comments, and an
			/// ArgumentNullException from that call is turned into a missing-member exception.
			/// </summary>
			protected override TdsRecordLength BuildImpl()
			{
				if (Origin != null)
				{return Origin.Copy(point, set, equalsSign, defaults, CopyTrackerToken);}

				try
				{
					return TdsEmit.Instance.RecordLength(point, set, equalsSign, defaults, Comments);
				}
				catch (ArgumentNullException e)
					{throw GetMissingMemberException(e);}
			}
		}
		#endregion Builder
	}
}
