/*
 * Defines the root node of a DSX syntax tree, which holds the sequence of top-level elements as
 * its single child slot. Normal construction goes through constructors that reject a null
 * sequence, or through Builder, whose BuildImpl either copies an origin node or asks DsxEmit for a
 * new one. Copy and Replace also rebuild the node through DsxEmit, and the nested Serializer
 * writes and reads the element sequence. Separate constructors create error nodes from a location
 * or raw text without any elements.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Dsx.AST
{
	[ExcludeFromCodeCoverage]
	public class DsxUnit: DsxCompound {
		public readonly Sequence<DsxTopLevelElement> TopLevelElements;
		public const string NodeName = "Unit";
		
		/// <summary>
		/// MemberValidation runs inside the argument so that a null sequence throws before the base
		/// constructor is reached; the 0 only selects the non-validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsxUnit(Sequence<DsxTopLevelElement> topLevelElements) : this(MemberValidation(topLevelElements) ? topLevelElements : null, 0) {
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<DsxTopLevelElement> topLevelElements) {
			// Returns true for a non-null sequence and otherwise throws ArgumentNullException
			// naming TopLevelElements; returning a bool lets it sit inside a constructor
			// initializer.
			var _param = topLevelElements == null ? "TopLevelElements" : null;
			return _param == null ? true : throw new System.ArgumentNullException(_param, "DsxUnit must not contain null members.");
		}
		
		[ExcludeFromCodeCoverage]
		protected DsxUnit(Sequence<DsxTopLevelElement> topLevelElements, int __filler) : base(0) {
			TopLevelElements = topLevelElements;
		}
		
		[ExcludeFromCodeCoverage]
		internal DsxUnit(Sequence<DsxTopLevelElement> topLevelElements, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(topLevelElements) ? topLevelElements : null) {
		}
		
		[ExcludeFromCodeCoverage]
		protected DsxUnit(ref LocationInfo locationInfo, Sequence<DsxTopLevelElement> topLevelElements) : base(ref locationInfo, false) {
			TopLevelElements = topLevelElements;
		}
		
		[ExcludeFromCodeCoverage]
		protected DsxUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		
		/// <summary>
		/// These error-node constructors, used by NodeFactory, work from raw text or from a
		/// location with the error flag set, and they leave TopLevelElements null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DsxUnit(Sequence<PlainAtom> text) : base(text) {
		}
		
		[ExcludeFromCodeCoverage]
		protected internal DsxUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		
		[ExcludeFromCodeCoverage]
		protected DsxUnit(PlainAtom node) : base(node) {
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return DsxConstants.Unit; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Index 0 is the only slot, matching SlotCount of 1, and any other index throws.
			switch(index)
			{
				case 0: return TopLevelElements.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<DsxUnit, Builder> {
			protected override DsxUnit CreateErrorNode(ref LocationInfo location) {
				return new DsxUnit(ref location);
			}
			protected override DsxUnit CreateErrorNode(Sequence<PlainAtom> text) {
				return new DsxUnit(text);
			}
			public override Builder CreateBuilder(DsxUnit node) {
				return new Builder(node);
			}
		}
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<DsxUnit, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		public DsxUnit Copy(Sequence<DsxTopLevelElement> topLevelElements = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var node = DsxEmit.Instance.CreateUnit(topLevelElements ?? TopLevelElements);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Rebuilds the unit with the replacer applied to its element sequence.
			return DsxEmit.Instance.CreateUnit(ctx.Apply(TopLevelElements));
		}
		
		private const long uniqueKey = 639276723401705004;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<DsxUnit> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(DsxUnit node, SerializerContext ctx) {
				SequenceExt.Serialize(node.TopLevelElements, ctx);
			}
			protected override DsxUnit CreateObject(SerializerContext ctx) {
				return new DsxUnit(Sequence<DsxTopLevelElement>.Read(ctx), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DsxUnit> {
			[ExcludeFromCodeCoverage]
			public Builder(DsxUnit origin = null) : base(origin) {
				if (origin != null) {
					topLevelElements = origin.TopLevelElements;
				}
			}
			
			private Sequence<DsxTopLevelElement> topLevelElements;
			private SequenceBuilder<DsxTopLevelElement> topLevelElementsBuilder;
			
			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return DsxConstants.Unit; } }
			
			/// <summary>
			/// Created lazily from the current sequence; assigning TopLevelElements discards it, so
			/// the next build uses the assigned value.
			/// </summary>
			public SequenceBuilder<DsxTopLevelElement> TopLevelElementsBuilder { get { return topLevelElementsBuilder ?? (topLevelElementsBuilder = CreateSequenceBuilder(topLevelElements)); } }
			
			public Sequence<DsxTopLevelElement> TopLevelElements { get { return topLevelElements; } set { topLevelElements = value; SetModified(); topLevelElementsBuilder = null; } }
			
			[ExcludeFromCodeCoverage]
			protected override DsxUnit BuildImpl() {
				if (Origin != null) {
					// Pending builder edits take precedence over the stored sequence, and an
					// origin node is copied together with CopyTrackerToken.
					return Origin.Copy(topLevelElementsBuilder?.Build() ?? topLevelElements, CopyTrackerToken);
				}
				try {
					return DsxEmit.Instance.Unit(topLevelElementsBuilder?.Build() ?? topLevelElements);
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}


	}
}
