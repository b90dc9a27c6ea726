/*
 * Models a REPEAT element as an immutable AST node with an optional TYPE literal, an optional
 * INTERVAL literal and a sequence of FILTER children. ReadFrom parses the XML element and builds
 * the node through InfPcEmit.Instance.CreateRepeat, and WriteTo writes the same element shape back
 * out. The three members are exposed in a fixed order (Type, Interval, Filters), and the slot
 * accessors, the binary serializer and Replace all walk them in that order. The nested Builder
 * holds editable members, and BuildImpl either copies from the node it started with or creates a
 * fresh node.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.InfPc.AST
{        
	public class InfPcRepeat : InfPcCompound
    {
		#region Create Forwarder
		public readonly Option<InfPcLiteral> Type;
		public readonly Option<InfPcLiteral> Interval;
		public readonly Sequence<InfPcFilter> Filters;
		public const string NodeName = "Repeat";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723730827613L;


		public static InfPcRepeat ReadFrom(XmlReader reader) 
		{
			InfPcLiteral type = null;
			InfPcLiteral interval = null;
			var filters = new List<InfPcFilter>();
			// Each attribute value is turned into a literal before its name is checked, and any
			// name other than TYPE or INTERVAL aborts the read with InvalidOperationException.
			for (int i = 0; i < reader.AttributeCount; i++) {
				reader.MoveToAttribute(i);
				var attr = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name) {
				case "TYPE":
					type = attr;
					break;
				case "INTERVAL":
					interval = attr;
					break;
				default:
					throw new InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// Returns the reader from the last attribute to the element itself, so IsEmptyElement
			// and ReadStartElement act on the REPEAT element.
			reader.MoveToElement();
			if (!reader.IsEmptyElement) {
				reader.ReadStartElement();
				// Whitespace, comments and text between children are skipped by Read. On element
				// nodes the loop advances only through InfPcFilter.ReadFrom, so that call must
				// move the reader past the FILTER it reads.
				while (reader.NodeType != XmlNodeType.EndElement) {
					if (reader.NodeType == XmlNodeType.Element) {
						switch (reader.Name) {
						case "FILTER":
							filters.Add(InfPcFilter.ReadFrom(reader));
							break;
						default: 
							throw new InvalidOperationException("Unexpected element " + reader.Name);
						}
					} else {
						reader.Read();
					}
				}
				reader.ReadEndElement();
			} else {
				// A self-closing REPEAT has no end tag, so ReadEndElement would fail here; a
				// single Read steps past the element instead.
				reader.Read(); // advance to next element
			}
			// A missing attribute becomes Option Empty rather than null. For example, <REPEAT
			// TYPE="x"/> gives Type Some and Interval Empty.
			var type_snowflakeinfpcliteral_ = type != null ? (Option<InfPcLiteral>) type : Option<InfPcLiteral>.Empty;
			var interval_snowflakeinfpcliteral_ = interval != null ? (Option<InfPcLiteral>) interval : Option<InfPcLiteral>.Empty;
			var ff = InfPcEmit.Instance;
			// With no FILTER children this is an empty array, not null, so Filters is never null
			// on this path.
			var filters_snowflakeinfpcfilter_s = (Sequence<InfPcFilter>) filters.ToArray();
			
			return ff.CreateRepeat(type_snowflakeinfpcliteral_, interval_snowflakeinfpcliteral_, filters_snowflakeinfpcfilter_s);
		}

		/// <summary>
		/// Attributes are written only when their Option has a value, and before any child, because
		/// XmlWriter accepts attributes only ahead of element content.
		/// </summary>
		public override void WriteTo(XmlWriter writer) 
		{
			writer.WriteStartElement("REPEAT");
			Type.IfSome(type => {
				writer.WriteAttributeString("TYPE", type.Value.AsString());
			});
			Interval.IfSome(interval => {
				writer.WriteAttributeString("INTERVAL", interval.Value.AsString());
			});
			foreach (var child in Filters) {
				child.WriteTo(writer);
			}
			writer.WriteEndElement();
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Only Filters is checked, because Type and Interval are value-type Options and cannot be
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<InfPcFilter> filters)
		{
			string missing = filters == null ? "Filters" : null;
			if (missing != null)
				throw new ArgumentNullException(missing, "InfPcRepeat must not contain null members.");
			return true;
		}

		// Added: the forms InfPcEmit creates this node with (not in the first commit).
		internal InfPcRepeat(Option<InfPcLiteral> type, Option<InfPcLiteral> interval, Sequence<InfPcFilter> filters) : this(type, interval, filters, 0) { }
		internal InfPcRepeat(Option<InfPcLiteral> type, Option<InfPcLiteral> interval, Sequence<InfPcFilter> filters, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, type, interval, filters) { }

		/// <summary>
		/// The three-argument constructor and the serializer reach this overload. It sets no
		/// location and skips MemberValidation, so a null filters argument is stored as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcRepeat(Option<InfPcLiteral> type, Option<InfPcLiteral> interval, Sequence<InfPcFilter> filters, int __filler)
			: base(0)
		{
			Type = type;
			Interval = interval;
			Filters = filters;
		}

		/// <summary>
		/// Validation runs before any field is set, so a null filters argument throws
		/// ArgumentNullException and no node is built.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcRepeat(ref LocationInfo locationInfo, Option<InfPcLiteral> type, Option<InfPcLiteral> interval, Sequence<InfPcFilter> filters)
			: base(ref locationInfo, isError: false)
		{
			MemberValidation(filters);
			Type = type;
			Interval = interval;
			Filters = filters;
		}

		[ExcludeFromCodeCoverage]
		protected InfPcRepeat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal InfPcRepeat(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node created by NodeFactory for a bad location. Its members are never assigned, so
		/// Filters stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcRepeat(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected InfPcRepeat(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return InfPcConstants.Repeat; }
		}
		#endregion

		#region Slots

		/// <summary>
		/// Slot indexes 0, 1 and 2 map to Type, Interval and Filters and must stay in step with
		/// SlotCount; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Type.Fill(ref slot);
				case 1: return Interval.Fill(ref slot);
				case 2: return Filters.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<InfPcRepeat, Builder> Factory
		{
			// The factory is created on the first access and then reused through the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcRepeat, Builder>
		{
			protected override InfPcRepeat CreateErrorNode(ref LocationInfo location)
			{
				return new InfPcRepeat(ref location);
			}

			protected override InfPcRepeat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new InfPcRepeat(text);
			}

			public override Builder CreateBuilder(InfPcRepeat node)
			{
				return new Builder(node);
			}
		}
		#endregion

        #region Copy Helpers
		/// <summary>
		/// A null argument means "keep the current value". Because Option is a nullable struct
		/// here, a caller can still pass Option Empty on purpose: Copy(interval:
		/// Option&lt;InfPcLiteral&gt;.Empty) clears Interval and keeps Type and Filters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfPcRepeat Copy(
			Option<InfPcLiteral>? type = null, 
			Option<InfPcLiteral>? interval = null, 
			Sequence<InfPcFilter> filters = null, 
			ICopyTrackerTokenSource trackerTokenSource = null
		) {
			var result = InfPcEmit.Instance.CreateRepeat(
				type == null ? Type : type.Value, 
				interval == null ? Interval : interval.Value, 
				filters == null ? Filters : filters
			);
			// Records the link between this node and the new copy, using the given token source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) 
		{
			// Each member goes through the replacer context, and a new node is built from the
			// results in slot order.
			return InfPcEmit.Instance.CreateRepeat(
				ctx.Apply<InfPcLiteral>(Type), 
				ctx.Apply<InfPcLiteral>(Interval), 
				ctx.Apply<InfPcFilter>(Filters)
			);
		}
   		#endregion

		#region Serialization
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfPcRepeat>
		{
			#region ISerializerDelegate implementation
			public override Int64 Key { get { return uniqueKey; } }
			#endregion

			/// <summary>
			/// The write order here must match the read order in CreateObject, or the members would
			/// be restored into the wrong fields.
			/// </summary>
			protected override void WriteChildren(InfPcRepeat node, SerializerContext ctx)
			{
				node.Type.Serialize(ctx);
				node.Interval.Serialize(ctx);
				node.Filters.Serialize(ctx);
			}

			
			protected override InfPcRepeat CreateObject(SerializerContext ctx)
			{
				// The trailing 0 picks the no-location constructor, so deserialized nodes bypass
				// MemberValidation.
				return new InfPcRepeat(
					Option<InfPcLiteral>.Read(ctx), 
					Option<InfPcLiteral>.Read(ctx), 
					Sequence<InfPcFilter>.Read(ctx), 
					0
				);
			}
		}
		#endregion

		#region Builder		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcRepeat>
		{
			#region Fields

			private BaseBuilder.Member<InfPcLiteral> type;
			private BaseBuilder.Member<InfPcLiteral> interval;
			private Sequence<InfPcFilter> filters;
			private SequenceBuilder<InfPcFilter> filtersBuilder;
			#endregion

			#region Constructor
			public Builder(InfPcRepeat origin = null)
				: base(origin)
			{
				// Only present Options are copied in, so an empty Type or Interval leaves that
				// member unset. Filters shares the origin's sequence until it is replaced or
				// edited through FiltersBuilder.
				if (origin != null)
				{
					if (origin.Type.HasValue)
						type.Value = origin.Type.Value;
					if (origin.Interval.HasValue)
						interval.Value = origin.Interval.Value;
					filters = origin.Filters;
				}
			}
			#endregion

			#region Builder/IAstNodeBuilder
			public override int TypeId
			{
				get { return InfPcConstants.Repeat; }
			}
			#endregion
			#region Specific Builders
            #region Type
			public InfPcLiteral Type
			{
				get { return type.Value; }
				set { type.SetValue(value, this); }
			}

			public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by ref so that GetBuilder can attach the nested builder to
				// this builder's own field.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref type);
			}

			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				type.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetTypeSlot()
			{
				// The ref-returning lambda lets the proxy read and write the type field in place,
				// not a copy of it.
				return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.type);
			}
            #endregion
            #region Interval
			public InfPcLiteral Interval
			{
				get { return interval.Value; }
				set { interval.SetValue(value, this); }
			}

			public TBuilder GetIntervalBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref interval);
			}

			public void SetIntervalBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				interval.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetIntervalSlot()
			{
				return CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.interval);
			}
            #endregion
			#region Filters
			public SequenceBuilder<InfPcFilter> FiltersBuilder
			{
				// Created on first use from the current filters. After that, BuildImpl takes its
				// output in place of the filters field.
				get { return filtersBuilder ?? (filtersBuilder = CreateSequenceBuilder<InfPcFilter>(filters)); }
			}

			public Sequence<InfPcFilter> Filters
			{
				get { return filters; }
				set
				{
					filters = value;
					SetModified();
					// Clearing the sequence builder makes the newly assigned sequence win in
					// BuildImpl. Without this, stale builder edits would override it.
					filtersBuilder = null;
				}
			}
			#endregion
			#endregion

			#region BuildImpl
			/// <summary>
			/// For each member, a nested builder wins over a stored value. With an Origin, the node
			/// is built through Copy and keeps copy tracking; otherwise it is built through
			/// InfPcEmit.Instance.Repeat.
			/// </summary>
			protected override InfPcRepeat BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
						Option.New(type.Builder != null ? type.Builder.Build() : type.Value), 
						Option.New(interval.Builder != null ? interval.Builder.Build() : interval.Value), 
						filtersBuilder != null ? filtersBuilder.Build() : filters, 
						this.CopyTrackerToken
					);
				try
				{
					return InfPcEmit.Instance.Repeat(
						type.Builder != null ? type.Builder.Build() : type.Value, 
						interval.Builder != null ? interval.Builder.Build() : interval.Value, 
						filtersBuilder != null ? filtersBuilder.Build() : filters
					);
				}
				catch (ArgumentNullException exn)
				{
					// A null member, such as Filters never set on a builder with no Origin,
					// becomes the builder's missing-member exception instead of a bare
					// ArgumentNullException.
					throw GetMissingMemberException(exn);
				}
			}
			#endregion
		}
		#endregion
	}
}
