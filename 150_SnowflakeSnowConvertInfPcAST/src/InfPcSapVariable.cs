/*
 * Models one SAPVARIABLE element of an XML document as an immutable syntax-tree node with nine
 * literal attributes: three required (Name, SubType, DsqInstName) and six optional ones wrapped in
 * Option. ReadFrom turns the element's attributes into literals and passes them to the InfPcEmit
 * factory, and WriteTo writes them back as attributes of the same element. Generic tree code
 * reaches the children through nine numbered slots. Replace, the binary Serializer and the Builder
 * use the same index order, so a new member has to be added at the matching position in each of
 * them. Builder starts from an existing node or from nothing and produces a new node through Copy
 * or InfPcEmit.
 */
using System;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

using S = Snowflake.SnowConvert.InfPc.Tools.Extensions;
using static Snowflake.SnowConvert.InfPc.AST.InfPcEmit;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcSapVariable : InfPcCompound
    {
		/// <summary>
		/// Required members: the checked constructors reject null for Name, SubType and
		/// DsqInstName, and the Builder setters refuse null for them.
		/// </summary>
		public readonly InfPcLiteral /*!*/ Name;
		public readonly InfPcLiteral /*!*/ SubType;
		/// <summary>
		/// Optional members are Option values rather than null references; an absent XML attribute
		/// becomes Option.Empty, and WriteTo leaves out the attribute for an empty one.
		/// </summary>
		public readonly Option<InfPcLiteral> /*!*/ VarDef;
		public readonly Option<InfPcLiteral> /*!*/ DataType;
		public readonly Option<InfPcLiteral> /*!*/ Scale;
		public readonly Option<InfPcLiteral> /*!*/ Precision;
		public readonly Option<InfPcLiteral> /*!*/ DefaultValue;
		public readonly Option<InfPcLiteral> /*!*/ IsOutputPort;
		public readonly InfPcLiteral /*!*/ DsqInstName;

        public const string NodeName = "SapVariable";

        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type in serialized data; it
        /// has to stay distinct from the keys of other serializers.
        /// </summary>
        private const long uniqueKey = 639276723730976981;

        /// <summary>
        /// Parses the element the reader is positioned on; the order of attributes in the XML does
        /// not matter, because each one is matched by name. On success the reader is left past the
        /// element.
        /// </summary>
        public static InfPcSapVariable ReadFrom(XmlReader reader)
        {
			InfPcLiteral _name = null;
			InfPcLiteral _subType = null;
			InfPcLiteral _varDef = null;
			InfPcLiteral _dataType = null;
			InfPcLiteral _scale = null;
			InfPcLiteral _precision = null;
			InfPcLiteral _defaultValue = null;
			InfPcLiteral _isOutputPort = null;
			InfPcLiteral _dsqInstName = null;

            // Every attribute is visited by index; well-formed XML cannot repeat an attribute
            // name, so each local is set at most once.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // The literal is built before the name is checked, so even an attribute that is
                // then rejected goes through LiteralFromString.
                var _value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch(reader.Name)
                {
						case "NAME":
							_name = _value;
						break;
						case "SUBTYPE":
							_subType = _value;
						break;
						case "VARDEF":
							_varDef = _value;
						break;
						case "DATATYPE":
							_dataType = _value;
						break;
						case "SCALE":
							_scale = _value;
						break;
						case "PRECISION":
							_precision = _value;
						break;
						case "DEFAULTVALUE":
							_defaultValue = _value;
						break;
						case "ISOUTPUTPORT":
							_isOutputPort = _value;
						break;
						case "DSQINSTNAME":
							_dsqInstName = _value;
						break;
                    // Names are matched case-sensitively in upper case; any other name, such as
                    // "name" or "Comment", aborts the parse with InvalidOperationException.
                    default:
                        throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves back from the last attribute to the element itself, so that IsEmptyElement and
            // Read apply to the element.
            reader.MoveToElement();
			// Only a self-closing element, e.g. <SAPVARIABLE NAME="a" SUBTYPE="b"
			// DSQINSTNAME="c"/>, is accepted; an element with content or a separate end tag
			// reaches the throw below.
			if (reader.IsEmptyElement)
			{
				// Consumes the empty element so that the caller's reader is on the next node.
				reader.Read();
				// Absent optional attributes become Option.Empty here, while an absent required
				// attribute is passed on as null.
				return InfPcEmit.Instance.CreateSapVariable(
					/* Name */ _name,
					/* SubType */ _subType,
					/* VarDef */ _varDef ?? Option<InfPcLiteral>.Empty,
					/* DataType */ _dataType ?? Option<InfPcLiteral>.Empty,
					/* Scale */ _scale ?? Option<InfPcLiteral>.Empty,
					/* Precision */ _precision ?? Option<InfPcLiteral>.Empty,
					/* DefaultValue */ _defaultValue ?? Option<InfPcLiteral>.Empty,
					/* IsOutputPort */ _isOutputPort ?? Option<InfPcLiteral>.Empty
					,
					/* DsqInstName */ _dsqInstName);
			}
			// Reached for any non-empty element, even one with nothing between its start and end
			// tags.
			throw new System.InvalidOperationException("Expected empty element for SAPVARIABLE");
        }

        /// <summary>
        /// Required attributes are written first, then each optional one only when it holds a
        /// value. This differs from the declaration order, which ReadFrom tolerates because it
        /// matches attributes by name.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("SAPVARIABLE");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("SUBTYPE", SubType.Value.AsString());
            writer.WriteAttributeString("DSQINSTNAME", DsqInstName.Value.AsString());
            // IfSome runs the callback only for a present Option, so an empty VarDef produces no
            // VARDEF attribute at all rather than an empty one.
            S.IfSome(VarDef, value => writer.WriteAttributeString("VARDEF", value.Value.AsString()));
            S.IfSome(DataType, value => writer.WriteAttributeString("DATATYPE", value.Value.AsString()));
            S.IfSome(Scale, value => writer.WriteAttributeString("SCALE", value.Value.AsString()));
            S.IfSome(Precision, value => writer.WriteAttributeString("PRECISION", value.Value.AsString()));
            S.IfSome(DefaultValue, value => writer.WriteAttributeString("DEFAULTVALUE", value.Value.AsString()));
            S.IfSome(IsOutputPort, value => writer.WriteAttributeString("ISOUTPUTPORT", value.Value.AsString()));
            writer.WriteEndElement();
        }

        #region Constructors

        /// <summary>
        /// Checked constructor: MemberValidation runs while the arguments for the chained
        /// constructor are evaluated, so a null required member throws before any field or base
        /// state is set up. The trailing 0 selects the unchecked overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal InfPcSapVariable(
			InfPcLiteral /*!*/ name,
			InfPcLiteral /*!*/ subType,
			Option<InfPcLiteral> /*!*/ varDef,
			Option<InfPcLiteral> /*!*/ dataType,
			Option<InfPcLiteral> /*!*/ scale,
			Option<InfPcLiteral> /*!*/ precision,
			Option<InfPcLiteral> /*!*/ defaultValue,
			Option<InfPcLiteral> /*!*/ isOutputPort,
			InfPcLiteral /*!*/ dsqInstName
			) : this(MemberValidation(name, subType, dsqInstName) ? name : null, 
			            subType,
				varDef,
				dataType,
				scale,
				precision,
				defaultValue,
				isOutputPort,
				dsqInstName,
				0)
		{ }

        /// <summary>
        /// Returns true or throws; it is written as a condition so that it can run inside
        /// constructor initializers, where a statement cannot.
        /// </summary>
        [ExcludeFromCodeCoverage]
		static bool MemberValidation(InfPcLiteral name, InfPcLiteral subType, InfPcLiteral dsqInstName)
		{
			// Checks in a fixed order and reports only the first null: with SubType and
			// DsqInstName both null, the exception names "SubType".
			var invalidMemberName = name == null ? "Name" : subType == null ? "SubType" : dsqInstName == null ? "DsqInstName" : null;
			if (invalidMemberName != null)
			{
				throw new ArgumentNullException(invalidMemberName, "InfPcSapVariable must not contain null members.");
			}
			return true;
		}

        /// <summary>
        /// Unchecked constructor that stores the arguments as given; the unused __filler parameter
        /// only keeps its signature apart from the checked one. Serializer.CreateObject calls it
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected InfPcSapVariable
			(InfPcLiteral /*!*/ name,
			InfPcLiteral /*!*/ subType,
			Option<InfPcLiteral> /*!*/ varDef,
			Option<InfPcLiteral> /*!*/ dataType,
			Option<InfPcLiteral> /*!*/ scale,
			Option<InfPcLiteral> /*!*/ precision,
			Option<InfPcLiteral> /*!*/ defaultValue,
			Option<InfPcLiteral> /*!*/ isOutputPort,
			InfPcLiteral /*!*/ dsqInstName,
			int __filler)
			: base(0)
		{
			this.Name = name;
			this.SubType = subType;
			this.VarDef = varDef;
			this.DataType = dataType;
			this.Scale = scale;
			this.Precision = precision;
			this.DefaultValue = defaultValue;
			this.IsOutputPort = isOutputPort;
			this.DsqInstName = dsqInstName;
		}

        /// <summary>
        /// Checked constructor for nodes that carry source location information; it validates like
        /// the one above, then chains to the location-aware unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal InfPcSapVariable
			(InfPcLiteral /*!*/ name,
			InfPcLiteral /*!*/ subType,
			Option<InfPcLiteral> /*!*/ varDef,
			Option<InfPcLiteral> /*!*/ dataType,
			Option<InfPcLiteral> /*!*/ scale,
			Option<InfPcLiteral> /*!*/ precision,
			Option<InfPcLiteral> /*!*/ defaultValue,
			Option<InfPcLiteral> /*!*/ isOutputPort,
			InfPcLiteral /*!*/ dsqInstName,
			ref LocationInfo locationInfo) : this(ref locationInfo, 
				MemberValidation(name, subType, dsqInstName) ? name : null, 
				subType,
				varDef,
				dataType,
				scale,
				precision,
				defaultValue,
				isOutputPort,
				dsqInstName)
		{
		}

        /// <summary>
        /// Unchecked location-aware constructor that passes false as the base error flag; its field
        /// assignments mirror the other unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected InfPcSapVariable
			(ref LocationInfo locationInfo,
			InfPcLiteral /*!*/ name,
			InfPcLiteral /*!*/ subType,
			Option<InfPcLiteral> /*!*/ varDef,
			Option<InfPcLiteral> /*!*/ dataType,
			Option<InfPcLiteral> /*!*/ scale,
			Option<InfPcLiteral> /*!*/ precision,
			Option<InfPcLiteral> /*!*/ defaultValue,
			Option<InfPcLiteral> /*!*/ isOutputPort,
			InfPcLiteral /*!*/ dsqInstName) : base(ref locationInfo, false)
		{
			this.Name = name;
			this.SubType = subType;
			this.VarDef = varDef;
			this.DataType = dataType;
			this.Scale = scale;
			this.Precision = precision;
			this.DefaultValue = defaultValue;
			this.IsOutputPort = isOutputPort;
			this.DsqInstName = dsqInstName;
		}

        /// <summary>
        /// Builds a bare node with no members set, whose error state is chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected InfPcSapVariable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node made from raw text; NodeFactory uses it, and its members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal InfPcSapVariable(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a source location; every member remains unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal InfPcSapVariable(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
		protected InfPcSapVariable(PlainAtom node) : base(node) { }

        #endregion Constructors

        #region Children

        [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return InfPcConstants.SapVariable; }
		}

        /// <summary>
        /// Maps child index to member: 0 is Name, 1 SubType, 2 to 7 the optional members from
        /// VarDef to IsOutputPort, and 8 DsqInstName. Optional members fill the slot through their
        /// own Fill method; indexes outside 0 to 8 throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Name);
				case 1: return slot.Fill(SubType);
				case 2: return VarDef.Fill(ref slot);
				case 3: return DataType.Fill(ref slot);
				case 4: return Scale.Fill(ref slot);
				case 5: return Precision.Fill(ref slot);
				case 6: return DefaultValue.Fill(ref slot);
				case 7: return IsOutputPort.Fill(ref slot);
				case 8: return slot.Fill(DsqInstName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

        /// <summary>
        /// Has to equal the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 9; } }

        #endregion Children

        #region Factory

        /// <summary>
        /// Supplies error nodes and builders to shared code that only knows the
        /// Factory&lt;InfPcSapVariable, Builder&gt; base.
        /// </summary>
        [ExcludeFromCodeCoverage]
		class NodeFactory : Factory<InfPcSapVariable, Builder>
		{
			protected override InfPcSapVariable CreateErrorNode(ref LocationInfo location)
			{
				return new InfPcSapVariable(ref location);
			}
			protected override InfPcSapVariable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new InfPcSapVariable(text);
			}
			public override Builder CreateBuilder(InfPcSapVariable node)
			{
				return new Builder(node);
			}
		}

        /// <summary>
        /// The ?? assignment creates the NodeFactory on the first read and returns the stored
        /// instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public static Factory<InfPcSapVariable, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

        #endregion Factory

        #region Copy methods

        /// <summary>
        /// Returns a new node in which each argument left null keeps this node's value. The
        /// optional members take Option&lt;InfPcLiteral&gt;? so that null means keep and
        /// Option.Empty means clear. The required members cannot be cleared here, since null for
        /// them also means keep.
        /// </summary>
        [ExcludeFromCodeCoverage]
			public InfPcSapVariable Copy(
				InfPcLiteral name = null, 
				InfPcLiteral subType = null, 
				Option<InfPcLiteral>? varDef = null, 
				Option<InfPcLiteral>? dataType = null, 
				Option<InfPcLiteral>? scale = null, 
				Option<InfPcLiteral>? precision = null, 
				Option<InfPcLiteral>? defaultValue = null, 
				Option<InfPcLiteral>? isOutputPort = null, 
				InfPcLiteral dsqInstName = null, 
				ICopyTrackerTokenSource trackerTokenSource = null
				)
			{
				// Goes through CreateSapVariable with the same argument order as ReadFrom, so the
				// result is built by the same factory path as a parsed node.
				var copy = InfPcEmit.Instance.CreateSapVariable(
					name ?? this.Name,
					subType ?? this.SubType,
					varDef != null ? varDef.Value : this.VarDef, 
					dataType != null ? dataType.Value : this.DataType, 
					scale != null ? scale.Value : this.Scale, 
					precision != null ? precision.Value : this.Precision, 
					defaultValue != null ? defaultValue.Value : this.DefaultValue, 
					isOutputPort != null ? isOutputPort.Value : this.IsOutputPort, 
					dsqInstName ?? this.DsqInstName
					);
				// Records the new node as a copy of this one, passing along the token source given
				// by the caller.
				this.TrackCopy(copy, trackerTokenSource);
				return copy;
			}

        /// <summary>
        /// Rebuilds the node with each child passed through the context in slot order; an optional
        /// member goes through ctx.Apply in its Option form.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return InfPcEmit.Instance.CreateSapVariable(
				ctx.Apply(Name),
				ctx.Apply(SubType),
				ctx.Apply(VarDef),
				ctx.Apply(DataType),
				ctx.Apply(Scale),
				ctx.Apply(Precision),
				ctx.Apply(DefaultValue),
				ctx.Apply(IsOutputPort),
				ctx.Apply(DsqInstName)
				);
		}

        #endregion Copy methods

        #region Serializer

        /// <summary>
        /// The Export attribute makes this class discoverable as an ISerializerDelegate through MEF
        /// composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfPcSapVariable>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject: Name, SubType, the six
			/// optional members, then DsqInstName.
			/// </summary>
			protected override void WriteChildren(InfPcSapVariable node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				ctx.Write(node.SubType);
				node.VarDef.Serialize(ctx);
				node.DataType.Serialize(ctx);
				node.Scale.Serialize(ctx);
				node.Precision.Serialize(ctx);
				node.DefaultValue.Serialize(ctx);
				node.IsOutputPort.Serialize(ctx);
				ctx.Write(node.DsqInstName);
			}

			/// <summary>
			/// Reads children back in the order WriteChildren wrote them and uses the unchecked
			/// constructor, so stored nodes are rebuilt without null checks and without going
			/// through CreateSapVariable.
			/// </summary>
			protected override InfPcSapVariable CreateObject(SerializerContext ctx)
			{
				return new InfPcSapVariable
				(
					/* Name */ (InfPcLiteral)ctx.Read(),
					/* SubType */ (InfPcLiteral)ctx.Read(),
					/* VarDef */ Option<InfPcLiteral>.Read(ctx),
					/* DataType */ Option<InfPcLiteral>.Read(ctx),
					/* Scale */ Option<InfPcLiteral>.Read(ctx),
					/* Precision */ Option<InfPcLiteral>.Read(ctx),
					/* DefaultValue */ Option<InfPcLiteral>.Read(ctx),
					/* IsOutputPort */ Option<InfPcLiteral>.Read(ctx),
					/* DsqInstName */ (InfPcLiteral)ctx.Read(),
				0);
			}
		}

        #endregion Serializer

        #region Builder

        /// <summary>
        /// Mutable counterpart used to assemble or edit a node. Each member can hold a plain value
        /// or a nested builder, and BuildImpl turns them into a new immutable node.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcSapVariable>
		{
			/// <summary>
			/// With an origin, the required members are copied unconditionally and each optional
			/// member only when its Option has a value, so an empty one leaves the builder member
			/// unset.
			/// </summary>
			public Builder(InfPcSapVariable origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
					this.subType.Value = origin.SubType;
					if (origin.VarDef.HasValue)
					{
						this.varDef.Value = origin.VarDef.Value;
					}
					if (origin.DataType.HasValue)
					{
						this.dataType.Value = origin.DataType.Value;
					}
					if (origin.Scale.HasValue)
					{
						this.scale.Value = origin.Scale.Value;
					}
					if (origin.Precision.HasValue)
					{
						this.precision.Value = origin.Precision.Value;
					}
					if (origin.DefaultValue.HasValue)
					{
						this.defaultValue.Value = origin.DefaultValue.Value;
					}
					if (origin.IsOutputPort.HasValue)
					{
						this.isOutputPort.Value = origin.IsOutputPort.Value;
					}
					this.dsqInstName.Value = origin.DsqInstName;
				}
			}

			/// <summary>
			/// Reports the same type id as the node's AstType, which ties the builder to this node
			/// kind.
			/// </summary>
			public override int TypeId { get { return InfPcConstants.SapVariable; } }

			// Name - 0
			Member<InfPcLiteral> name;
			public InfPcLiteral Name
			{
				get
				{
					return name.Value;
				}
				set
				{
					// Rejects null at once with ArgumentNullException, whereas the setters of the
					// optional members, such as VarDef, accept null.
					name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
				}
			}
			/// <summary>
			/// Returns a nested builder for Name, created through the given factory by the base
			/// GetBuilder; every other member has the same set of builder and slot methods.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}
			/// <summary>
			/// Attaches an external builder to Name; it is generic over TNode, so a builder for any
			/// InfPcLiteral subtype fits.
			/// </summary>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				name.SetBuilder(builder, this);
			}
			/// <summary>
			/// The proxy reaches the field through a ref-returning lambda, so edits made through it
			/// land in this builder's own member rather than in a copy.
			/// </summary>
			public MemberProxy<InfPcLiteral> GetNameSlot()
			{
				return CreateMemberProxy(this, b => ref b.name);
			}
			// SubType - 1
			Member<InfPcLiteral> subType;
			public InfPcLiteral SubType
			{
				get
				{
					return subType.Value;
				}
				set
				{
					subType.SetValue(value ?? throw new ArgumentNullException("value", "SubType value can't be null."), this);
				}
			}
			public TBuilder GetSubTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref subType);
			}
			public void SetSubTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				subType.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetSubTypeSlot()
			{
				return CreateMemberProxy(this, b => ref b.subType);
			}
			// VarDef - 2
			Member<InfPcLiteral> varDef;
			public InfPcLiteral VarDef
			{
				get
				{
					return varDef.Value;
				}
				set
				{
					// Null is allowed here and leaves the optional member without a value.
					varDef.SetValue(value, this);
				}
			}
			public TBuilder GetVarDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref varDef);
			}
			public void SetVarDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				varDef.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetVarDefSlot()
			{
				return CreateMemberProxy(this, b => ref b.varDef);
			}
			// DataType - 3
			Member<InfPcLiteral> dataType;
			public InfPcLiteral DataType
			{
				get
				{
					return dataType.Value;
				}
				set
				{
					dataType.SetValue(value, this);
				}
			}
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dataType);
			}
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				dataType.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, b => ref b.dataType);
			}
			// Scale - 4
			Member<InfPcLiteral> scale;
			public InfPcLiteral Scale
			{
				get
				{
					return scale.Value;
				}
				set
				{
					scale.SetValue(value, this);
				}
			}
			public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref scale);
			}
			public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				scale.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetScaleSlot()
			{
				return CreateMemberProxy(this, b => ref b.scale);
			}
			// Precision - 5
			Member<InfPcLiteral> precision;
			public InfPcLiteral Precision
			{
				get
				{
					return precision.Value;
				}
				set
				{
					precision.SetValue(value, this);
				}
			}
			public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref precision);
			}
			public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				precision.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetPrecisionSlot()
			{
				return CreateMemberProxy(this, b => ref b.precision);
			}
			// DefaultValue - 6
			Member<InfPcLiteral> defaultValue;
			public InfPcLiteral DefaultValue
			{
				get
				{
					return defaultValue.Value;
				}
				set
				{
					defaultValue.SetValue(value, this);
				}
			}
			public TBuilder GetDefaultValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref defaultValue);
			}
			public void SetDefaultValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				defaultValue.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetDefaultValueSlot()
			{
				return CreateMemberProxy(this, b => ref b.defaultValue);
			}
			// IsOutputPort - 7
			Member<InfPcLiteral> isOutputPort;
			public InfPcLiteral IsOutputPort
			{
				get
				{
					return isOutputPort.Value;
				}
				set
				{
					isOutputPort.SetValue(value, this);
				}
			}
			public TBuilder GetIsOutputPortBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref isOutputPort);
			}
			public void SetIsOutputPortBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				isOutputPort.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetIsOutputPortSlot()
			{
				return CreateMemberProxy(this, b => ref b.isOutputPort);
			}
			// DsqInstName - 8
			Member<InfPcLiteral> dsqInstName;
			public InfPcLiteral DsqInstName
			{
				get
				{
					return dsqInstName.Value;
				}
				set
				{
					dsqInstName.SetValue(value ?? throw new ArgumentNullException("value", "DsqInstName value can't be null."), this);
				}
			}
			public TBuilder GetDsqInstNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dsqInstName);
			}
			public void SetDsqInstNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				dsqInstName.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetDsqInstNameSlot()
			{
				return CreateMemberProxy(this, b => ref b.dsqInstName);
			}

			/// <summary>
			/// For each optional member the result of a nested builder's Build takes precedence;
			/// the directly assigned value is used only when no builder is set.
			/// </summary>
			protected override InfPcSapVariable BuildImpl()
			{
				if(Origin != null)
				{
					// Each optional member is handed to Copy as a wrapped Option instead of null,
					// so Copy takes all six from the builder rather than from Origin;
					// CopyTrackerToken is passed as the tracker source.
					return Origin.Copy(
						name.GetValue(), 
						subType.GetValue(), 
						Option.New(varDef.Builder?.Build() ?? varDef.Value), 
						Option.New(dataType.Builder?.Build() ?? dataType.Value), 
						Option.New(scale.Builder?.Build() ?? scale.Value), 
						Option.New(precision.Builder?.Build() ?? precision.Value), 
						Option.New(defaultValue.Builder?.Build() ?? defaultValue.Value), 
						Option.New(isOutputPort.Builder?.Build() ?? isOutputPort.Value), 
						dsqInstName.GetValue(),  
						CopyTrackerToken);
				}
				// Without an origin, a new node is made through InfPcEmit.SapVariable, which takes
				// the required members first and the optional ones after them, unlike
				// CreateSapVariable's order.
				try
				{
					return InfPcEmit.Instance.SapVariable(
						name.GetValue(),
						subType.GetValue(),
						dsqInstName.GetValue(),
						varDef.Builder?.Build() ?? varDef.Value,
						dataType.Builder?.Build() ?? dataType.Value,
						scale.Builder?.Build() ?? scale.Value,
						precision.Builder?.Build() ?? precision.Value,
						defaultValue.Builder?.Build() ?? defaultValue.Value,
						isOutputPort.Builder?.Build() ?? isOutputPort.Value
						);
				}
				catch(ArgumentNullException e)
				{
					// A null required member surfaces as ArgumentNullException from the factory
					// and is rethrown as the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
#endregion Builder

	}
}
