/*
 * An immutable syntax node for a schedule-options XML element: a required schedule-type literal
 * plus optional recurring and custom children. ReadFrom parses the element's attributes and child
 * elements and passes them to InfPcEmit.Instance.CreateScheduleOptions, and WriteTo writes the
 * same shape back out. The internal constructors check ScheduleType for null and then hand off to
 * protected constructors that set the readonly fields. Because the fields are readonly, changes
 * produce new nodes through Copy, Replace or the nested Builder; the nested Serializer and
 * NodeFactory handle keyed serialization and error nodes.
 */
using System;
using System.Xml;
using Zenletia.Common.AST;
using JetBrains.Annotations;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Snowflake.SnowConvert.InfPc.AST
{
	/// <summary>
	/// Node InfPcScheduleOptions
	/// </summary>
	[ExcludeFromCodeCoverage]
	public partial class InfPcScheduleOptions: InfPcCompound
	{

		/// <summary>
		/// Slot 0. The internal constructors throw if this is null, but the protected constructors
		/// store whatever they are given.
		/// </summary>
		[MemberCanBeNull("InfPcScheduleOptions", 0)]
		public readonly InfPcLiteral ScheduleType;
		[MemberCanBeNull("InfPcScheduleOptions", 1)]
		public readonly Option<InfPcRecurring> Recurring;
		[MemberCanBeNull("InfPcScheduleOptions", 2)]
		public readonly Option<InfPcCustom> Custom;



		public const string NodeName = "ScheduleOptions";

		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723730835627L;

		public static InfPcScheduleOptions ReadFrom(XmlReader reader)
		{
			InfPcLiteral scheduleType = null;
			Option<InfPcRecurring> recurring = Option<InfPcRecurring>.Empty;
			Option<InfPcCustom> custom = Option<InfPcCustom>.Empty;

			// Each attribute is turned into a literal before its name is checked. Only
			// SCHEDULETYPE is accepted, and any other attribute throws. If SCHEDULETYPE is absent,
			// scheduleType is still null when it reaches CreateScheduleOptions.
			for (var index = 0; index < reader.AttributeCount; index++)
			{
				reader.MoveToAttribute(index);
				var childValue = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
					case "SCHEDULETYPE":
						scheduleType = childValue;
						break;

					default:
						throw new InvalidOperationException("Unexpected attribute "+ reader.Name); 

				}
			}
			
			// Moves the reader from the last attribute back to the element node so that
			// IsEmptyElement and ReadStartElement act on the element.
			reader.MoveToElement();

			// A self-closing element has no children and is consumed with one Read. Otherwise the
			// start tag, the children and the end tag are read in turn, leaving the reader after
			// the element.
			if (!reader.IsEmptyElement)
			{
				reader.ReadStartElement();
				// Non-element nodes such as whitespace or comments are skipped with Read. A second
				// RECURRING or CUSTOM child replaces the one read before it.
				while (reader.NodeType != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							case "RECURRING":
								recurring = InfPcRecurring.ReadFrom(reader);
								break;

							case "CUSTOM":
								custom = InfPcCustom.ReadFrom(reader);
								break;

							default:
								throw new InvalidOperationException("Unexpected element "+ reader.Name); 

						}
						// No Read follows a child element; this relies on the child's ReadFrom
						// having moved the reader past that child.
						continue;
					}
					reader.Read();
				}
				reader.ReadEndElement();
			}
			else
				reader.Read();


			return InfPcEmit.Instance.CreateScheduleOptions(
				scheduleType,
				recurring,
				custom
			);
		}

		public override void WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement("SCHEDULEOPTIONS");
			// ScheduleType is dereferenced without a check. Optional children are written only
			// when present, recurring before custom.
			writer.WriteAttributeString("SCHEDULETYPE", ScheduleType.Value.AsString());
			
			Recurring.IfSome((rec => rec.WriteTo(writer)));
			Custom.IfSome((cust => cust.WriteTo(writer)));
			writer.WriteEndElement();
		}
		/// <summary>
		/// The validation call sits inside the constructor initializer, so a null ScheduleType
		/// throws ArgumentNullException before any field is set. The trailing 0 selects the
		/// protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcScheduleOptions(
			[MemberCanBeNull("InfPcScheduleOptions", 0)] InfPcLiteral scheduleType,
			Option<InfPcRecurring> recurring,
			Option<InfPcCustom> custom
		):this((MemberValidation(scheduleType) ? scheduleType : default),recurring,custom, 0)
		{}
		/// <summary>
		/// Returns true or throws; it never returns false, so the conditional in the callers always
		/// passes scheduleType through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(InfPcLiteral scheduleType)
		{
			string nullnessError = null;
			if (scheduleType == null) { nullnessError = "ScheduleType"; }
			if (nullnessError != null) 
			{ 
				throw new ArgumentNullException(nullnessError, "InfPcScheduleOptions must not contain null members."); 
			}
			return true;

		}
		/// <summary>
		/// The unused int only gives this overload a distinct signature; the Serializer also calls
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcScheduleOptions(
			[MemberCanBeNull("InfPcScheduleOptions", 0)] InfPcLiteral scheduleType,
			Option<InfPcRecurring> recurring,
			Option<InfPcCustom> custom
,int __filler):base()
		{
			this.ScheduleType = scheduleType;
			this.Recurring = recurring;
			this.Custom = custom;
		}

		/// <summary>
		/// Same check as the other internal constructor, but the source location is passed on to
		/// the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcScheduleOptions(
			[MemberCanBeNull("InfPcScheduleOptions", 0)] InfPcLiteral scheduleType,
			Option<InfPcRecurring> recurring,
			Option<InfPcCustom> custom, 
			ref LocationInfo locationInfo
		):this(ref locationInfo,(MemberValidation(scheduleType) ? scheduleType : default),recurring,custom) {  }

		[ExcludeFromCodeCoverage]
		protected InfPcScheduleOptions(
			ref LocationInfo locationInfo,
			[MemberCanBeNull("InfPcScheduleOptions", 0)] InfPcLiteral scheduleType,
			Option<InfPcRecurring> recurring,
			Option<InfPcCustom> custom

		): base(ref locationInfo, false)
		{
			this.ScheduleType = scheduleType;
			this.Recurring = recurring;
			this.Custom = custom;
		}

		/// <summary>
		/// The isError flag goes straight to the base; no members are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcScheduleOptions(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds a node from raw text atoms; NodeFactory uses this for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcScheduleOptions(Sequence<PlainAtom> text):
			base(text)
		{
		}

		/// <summary>
		/// Always marks the node as an error, with no members set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcScheduleOptions(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected InfPcScheduleOptions(PlainAtom node) :
			base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => InfPcConstants.ScheduleOptions;

		/// <summary>
		/// Indices follow declaration order and match SlotCount of 3. Optional members fill the
		/// slot through their Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
    	{
    		switch (index) {
    			case 0: return slot.Fill(this.ScheduleType);
    			case 1: return this.Recurring.Fill(ref slot);
    			case 2: return this.Custom.Fill(ref slot);
    			default: throw new ArgumentException("Index out of bounds");
    		}
    	}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<InfPcScheduleOptions, InfPcScheduleOptions.Builder> Factory => factory ??= new();
		
		/// <summary>
		/// A null argument keeps the current value. Because the options are nullable wrappers,
		/// passing Option&lt;InfPcRecurring&gt;.Empty explicitly clears Recurring, while leaving it
		/// null keeps it. ScheduleType cannot be cleared this way because of the ?? fallback.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfPcScheduleOptions Copy(
			[MemberCanBeNull("InfPcScheduleOptions", 0)] InfPcLiteral scheduleType = null,
			Option<InfPcRecurring>? recurring = null,
			Option<InfPcCustom>? custom = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		){
			var result = InfPcEmit.Instance.CreateScheduleOptions(
				scheduleType ?? this.ScheduleType,
				recurring != null ? recurring.Value : this.Recurring,
				custom != null ? custom.Value : this.Custom
			);
			// Records the link from this node to the new copy, optionally through the given token
			// source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Rebuilds the node with each member passed through the context; unlike Copy, it does no
		/// copy tracking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			var result = InfPcEmit.Instance.CreateScheduleOptions(
				ctx.Apply(this.ScheduleType),
				ctx.Apply(this.Recurring),
				ctx.Apply(this.Custom)
			);
			return result;
		}



		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcScheduleOptions, InfPcScheduleOptions.Builder>
		{
			 protected override InfPcScheduleOptions CreateErrorNode(ref LocationInfo location) => new(ref location);
			 protected override InfPcScheduleOptions CreateErrorNode(Sequence<PlainAtom> text) => new(text);
			 public override InfPcScheduleOptions.Builder CreateBuilder(InfPcScheduleOptions node) => new(node);
		}

		/// <summary>
		/// Exported as an ISerializerDelegate. WriteChildren and CreateObject must use the same
		/// order: ScheduleType, Recurring, Custom.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<InfPcScheduleOptions> {

			public override long Key => uniqueKey;
			protected override void WriteChildren(InfPcScheduleOptions node, SerializerContext ctx) {
				ctx.Write(node.ScheduleType);
				node.Recurring.Serialize(ctx);
				node.Custom.Serialize(ctx);
			}
			/// <summary>
			/// Uses the filler constructor, so the null check on ScheduleType is not applied.
			/// </summary>
			protected override InfPcScheduleOptions CreateObject(SerializerContext ctx) => new (
					(InfPcLiteral) ctx.Read(),
					Option<InfPcRecurring>.Read(ctx),
					Option<InfPcCustom>.Read(ctx),
				0);
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<InfPcScheduleOptions>
		{
			/// <summary>
			/// Copies the origin's members. Optional members are set only when present, so absent
			/// ones stay unset in the builder.
			/// </summary>
			public Builder(InfPcScheduleOptions origin = null) : base(origin)
			{
				if (origin != null)
				{
					 this.scheduleType.Value = origin.ScheduleType;
					if (origin.Recurring.HasValue)
						 this.recurring.Value = origin.Recurring.Value;
					if (origin.Custom.HasValue)
						 this.custom.Value = origin.Custom.Value;
				}
			}

			public override int TypeId => InfPcConstants.ScheduleOptions;

			[CanBeNull]
			public InfPcLiteral ScheduleType {
				get => this.scheduleType.Value;
				// Null is rejected here, while the Recurring and Custom setters accept null.
				set => this.scheduleType.SetValue(value 
					?? throw new ArgumentNullException("value","ScheduleType value can't be null."),this);
			}
			[CanBeNull]
			public TBuilder GetScheduleTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : InfPcLiteral 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.scheduleType);
			}
			[CanBeNull]
			public void SetScheduleTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				this.scheduleType.SetBuilder(builder,this);
			}
			public MemberProxy<InfPcLiteral> GetScheduleTypeSlot()
			{
				// The proxy reaches the field through a by-ref lambda, so edits act on this
				// builder's storage.
				return CreateMemberProxy(this, ((Builder builder) => ref builder.scheduleType));
			}
			public InfPcRecurring Recurring {
				get => this.recurring.Value;
				set => this.recurring.SetValue(value,this);
			}
			[CanBeNull]
			public TBuilder GetRecurringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : InfPcRecurring 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.recurring);
			}
			[CanBeNull]
			public void SetRecurringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcRecurring
			{
				this.recurring.SetBuilder(builder,this);
			}
			public MemberProxy<InfPcRecurring> GetRecurringSlot()
			{
				return CreateMemberProxy(this, ((Builder builder) => ref builder.recurring));
			}
			public InfPcCustom Custom {
				get => this.custom.Value;
				set => this.custom.SetValue(value,this);
			}
			[CanBeNull]
			public TBuilder GetCustomBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : InfPcCustom 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.custom);
			}
			[CanBeNull]
			public void SetCustomBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcCustom
			{
				this.custom.SetBuilder(builder,this);
			}
			public MemberProxy<InfPcCustom> GetCustomSlot()
			{
				return CreateMemberProxy(this, ((Builder builder) => ref builder.custom));
			}

			/// <summary>
			/// A child builder's result is preferred over a stored value. With an origin, Copy
			/// keeps the origin's unchanged members and tracks the copy. For example, an unset
			/// scheduleType yields null, and Copy then falls back to the origin's ScheduleType.
			/// </summary>
			protected override InfPcScheduleOptions BuildImpl() 
			{
				if (this.Origin != null) return this.Origin.Copy(
					this.scheduleType.GetValue(),
					Option.New(this.recurring.Builder?.Build()?? this.recurring.Value),
					Option.New(this.custom.Builder?.Build()?? this.custom.Value),
					this.CopyTrackerToken);
				
				try {
					return InfPcEmit.Instance.ScheduleOptions(
						this.scheduleType.GetValue(),
						this.recurring.Builder?.Build()?? this.recurring.Value,
						this.custom.Builder?.Build()?? this.custom.Value
					);
				}
				catch(ArgumentNullException exc) {
					// Turns a null-argument failure from the factory into the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(exc);
				}
			}
			/// <summary>
			/// Each member holds either a plain value or a child builder that BuildImpl builds on
			/// demand.
			/// </summary>
			private Member<InfPcLiteral> scheduleType;
			private Member<InfPcRecurring> recurring;
			private Member<InfPcCustom> custom;
		}
	}
}
