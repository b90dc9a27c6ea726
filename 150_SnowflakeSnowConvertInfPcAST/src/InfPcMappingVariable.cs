/*
 * Models one mapping-variable XML element as an immutable tree node: three required literals
 * (name, data type, precision) and seven optional literals held as Option values. ReadFrom turns
 * the element's attributes into literals and WriteTo writes them back as attributes. The slot
 * table, Replace, Copy and the binary Serializer all visit the ten members in the same order. The
 * nested Builder holds each member either as a value or as a child builder, and produces a node
 * through Copy when it was seeded from an existing node, or through InfPcEmit otherwise.
 */
namespace Snowflake.SnowConvert.InfPc.AST
{
	using Zenletia.Common;
	using Zenletia.Common.Serialization;
	using System;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Xml;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	
	/// <summary>
	/// Bindings for the Xml Element <c>MappingVariable</c>.
	/// </summary>
	public class InfPcMappingVariable : InfPcCompound
	{
		/// <summary>
		/// Name, DataType and Precision are the required members; the constructors reachable from
		/// outside the class reject null for them through MemberValidation.
		/// </summary>
		public readonly InfPc.AST.InfPcLiteral Name;
		public readonly InfPc.AST.InfPcLiteral DataType;
		public readonly InfPc.AST.InfPcLiteral Precision;
		/// <summary>
		/// The seven optional members are Option values; an attribute missing from the XML becomes
		/// Option.Empty rather than null.
		/// </summary>
		public readonly Option<InfPc.AST.InfPcLiteral> Description;
		public readonly Option<InfPc.AST.InfPcLiteral> Scale;
		public readonly Option<InfPc.AST.InfPcLiteral> DefaultValue;
		public readonly Option<InfPc.AST.InfPcLiteral> AggFunction;
		public readonly Option<InfPc.AST.InfPcLiteral> UserDefined;
		public readonly Option<InfPc.AST.InfPcLiteral> IsParam;
		public readonly Option<InfPc.AST.InfPcLiteral> IsExpressionVariable;
		
		public const string NodeName = "MappingVariable";
		
		
		/// <summary>
		/// Factory for this node.
		/// </summary>
		private static InfPcMappingVariable.NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, so the serialization layer can tie stored data to this
		/// node type; changing it changes that key.
		/// </summary>
		private const System.Int64 uniqueKey = 6392767237_308088_51;
		
		/// <summary>
		/// Read an instance of <see cref="InfPcMappingVariable"/> from the given
		/// <paramref name="reader"/>.
		/// </summary>
		public static InfPcMappingVariable ReadFrom(XmlReader reader)
		{
			// All ten locals start as null so that any attribute absent from the element stays
			// null after the loop below.
			InfPc.AST.InfPcLiteral name = default;
			InfPc.AST.InfPcLiteral dataType = default;
			InfPc.AST.InfPcLiteral precision = default;
			InfPc.AST.InfPcLiteral description = default;
			InfPc.AST.InfPcLiteral scale = default;
			InfPc.AST.InfPcLiteral defaultValue = default;
			InfPc.AST.InfPcLiteral aggFunction = default;
			InfPc.AST.InfPcLiteral userDefined = default;
			InfPc.AST.InfPcLiteral isParam = default;
			InfPc.AST.InfPcLiteral isExpressionVariable = default;
			// Each attribute is visited by index; any attribute name outside the ten known ones
			// throws, so an unrecognised attribute fails the whole read instead of being dropped.
			for (var i = 0; i < reader.AttributeCount; ++i)
			{
				// MoveToAttribute moves the reader onto the attribute, so reader.Name and
				// reader.Value below refer to that attribute.
				reader.MoveToAttribute(i);
				// Every attribute value, required or optional, is turned into a literal in the
				// same way, whatever it is named.
				var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
					case "NAME":
						name = value;
						break;
					case "DATATYPE":
						dataType = value;
						break;
					case "PRECISION":
						precision = value;
						break;
					case "DESCRIPTION":
						description = value;
						break;
					case "SCALE":
						scale = value;
						break;
					case "DEFAULTVALUE":
						defaultValue = value;
						break;
					case "AGGFUNCTION":
						aggFunction = value;
						break;
					case "USERDEFINED":
						userDefined = value;
						break;
					case "ISPARAM":
						isParam = value;
						break;
					case "ISEXPRESSIONVARIABLE":
						isExpressionVariable = value;
						break;
					default:
						throw new InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// Puts the reader back on the element node, which IsEmptyElement and ReadStartElement
			// need after the attribute loop.
			reader.MoveToElement();
			// A self-closing element such as <MAPPINGVARIABLE NAME="x" .../> has no end tag, so a
			// single Read moves past it.
			if (reader.IsEmptyElement)
			{
				reader.Read();
				// Each optional local that is still null becomes Option.Empty and the others are
				// wrapped; the required locals are passed as they are, even when null.
				return InfPcEmit.Instance.CreateMappingVariable(name, dataType, precision, description != null ? description : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, scale != null ? scale : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, defaultValue != null ? defaultValue : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, aggFunction != null ? aggFunction : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, userDefined != null ? userDefined : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, isParam != null ? isParam : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, isExpressionVariable != null ? isExpressionVariable : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty);
			}
			// For an element with a separate end tag, ReadStartElement followed straight away by
			// ReadEndElement accepts only content that MoveToContent skips, such as whitespace; a
			// child element or text makes ReadEndElement throw.
			reader.ReadStartElement();
			reader.ReadEndElement();
			return InfPcEmit.Instance.CreateMappingVariable(name, dataType, precision, description != null ? description : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, scale != null ? scale : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, defaultValue != null ? defaultValue : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, aggFunction != null ? aggFunction : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, userDefined != null ? userDefined : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, isParam != null ? isParam : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty, isExpressionVariable != null ? isExpressionVariable : Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Empty);
		}
		
		public override void WriteTo(XmlWriter writer)
		{
			// The three required attributes are always written; each optional one is written only
			// when its Option holds a value, so an absent member yields no attribute, matching
			// what ReadFrom treats as Empty.
			writer.WriteStartElement("MAPPINGVARIABLE");
			writer.WriteAttributeString("NAME", Name.Value.AsString());
			writer.WriteAttributeString("DATATYPE", DataType.Value.AsString());
			writer.WriteAttributeString("PRECISION", Precision.Value.AsString());
			Description.IfSome(desc =>
			{
				writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString());
			});
			Scale.IfSome(scale =>
			{
				writer.WriteAttributeString("SCALE", scale.Value.AsString());
			});
			DefaultValue.IfSome(defaultVal =>
			{
				writer.WriteAttributeString("DEFAULTVALUE", defaultVal.Value.AsString());
			});
			AggFunction.IfSome(aggFunc =>
			{
				writer.WriteAttributeString("AGGFUNCTION", aggFunc.Value.AsString());
			});
			UserDefined.IfSome(userDef =>
			{
				writer.WriteAttributeString("USERDEFINED", userDef.Value.AsString());
			});
			IsParam.IfSome(isParam =>
			{
				writer.WriteAttributeString("ISPARAM", isParam.Value.AsString());
			});
			IsExpressionVariable.IfSome(isExprVar =>
			{
				writer.WriteAttributeString("ISEXPRESSIONVARIABLE", isExprVar.Value.AsString());
			});
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Public-facing constructor: MemberValidation runs inside the chained call's argument
		/// list, so a null required member throws before any base or field initialisation happens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcMappingVariable(
			InfPc.AST.InfPcLiteral name, 
			InfPc.AST.InfPcLiteral dataType, 
			InfPc.AST.InfPcLiteral precision, 
			Option<InfPc.AST.InfPcLiteral> description, 
			Option<InfPc.AST.InfPcLiteral> scale, 
			Option<InfPc.AST.InfPcLiteral> defaultValue, 
			Option<InfPc.AST.InfPcLiteral> aggFunction, 
			Option<InfPc.AST.InfPcLiteral> userDefined, 
			Option<InfPc.AST.InfPcLiteral> isParam, 
			Option<InfPc.AST.InfPcLiteral> isExpressionVariable) 
			: this(MemberValidation(name, dataType, precision) ? name : default, dataType, precision, description, scale, defaultValue, aggFunction, userDefined, isParam, isExpressionVariable, 0)
		{
		}
		
		/// <summary>
		/// Checks Name, then DataType, then Precision, and reports only the first null, for example
		/// a null DataType with a null Precision gives ParamName "DataType"; it returns true only
		/// so it can sit inside a constructor argument expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(InfPc.AST.InfPcLiteral name, InfPc.AST.InfPcLiteral dataType, InfPc.AST.InfPcLiteral precision)
		{
			string nullMemberName = name == null ? "Name" : dataType == null ? "DataType" : precision == null ? "Precision" : default;
			if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "InfPcMappingVariable must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Assigns the members without validation; the trailing int only makes this signature
		/// differ from the internal constructor's, which otherwise has the same parameter list. The
		/// Serializer uses it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcMappingVariable(
			InfPc.AST.InfPcLiteral name, 
			InfPc.AST.InfPcLiteral dataType, 
			InfPc.AST.InfPcLiteral precision, 
			Option<InfPc.AST.InfPcLiteral> description, 
			Option<InfPc.AST.InfPcLiteral> scale, 
			Option<InfPc.AST.InfPcLiteral> defaultValue, 
			Option<InfPc.AST.InfPcLiteral> aggFunction, 
			Option<InfPc.AST.InfPcLiteral> userDefined, 
			Option<InfPc.AST.InfPcLiteral> isParam, 
			Option<InfPc.AST.InfPcLiteral> isExpressionVariable, 
			int __filler)
			: base(0)
		{
			this.Name = name;
			this.DataType = dataType;
			this.Precision = precision;
			this.Description = description;
			this.Scale = scale;
			this.DefaultValue = defaultValue;
			this.AggFunction = aggFunction;
			this.UserDefined = userDefined;
			this.IsParam = isParam;
			this.IsExpressionVariable = isExpressionVariable;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but the node also records the given
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcMappingVariable(
			InfPc.AST.InfPcLiteral name, 
			InfPc.AST.InfPcLiteral dataType, 
			InfPc.AST.InfPcLiteral precision, 
			Option<InfPc.AST.InfPcLiteral> description, 
			Option<InfPc.AST.InfPcLiteral> scale, 
			Option<InfPc.AST.InfPcLiteral> defaultValue, 
			Option<InfPc.AST.InfPcLiteral> aggFunction, 
			Option<InfPc.AST.InfPcLiteral> userDefined, 
			Option<InfPc.AST.InfPcLiteral> isParam, 
			Option<InfPc.AST.InfPcLiteral> isExpressionVariable, 
			ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name, dataType, precision) ? name : default, dataType, precision, description, scale, defaultValue, aggFunction, userDefined, isParam, isExpressionVariable)
		{
		}

		/// <summary>
		/// Location-aware counterpart of the unchecked constructor; it passes false for isError to
		/// the base, marking a normal node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcMappingVariable(
			ref LocationInfo locationInfo,
			InfPc.AST.InfPcLiteral name, 
			InfPc.AST.InfPcLiteral dataType, 
			InfPc.AST.InfPcLiteral precision, 
			Option<InfPc.AST.InfPcLiteral> description, 
			Option<InfPc.AST.InfPcLiteral> scale, 
			Option<InfPc.AST.InfPcLiteral> defaultValue, 
			Option<InfPc.AST.InfPcLiteral> aggFunction, 
			Option<InfPc.AST.InfPcLiteral> userDefined, 
			Option<InfPc.AST.InfPcLiteral> isParam, 
			Option<InfPc.AST.InfPcLiteral> isExpressionVariable)
			: base(ref locationInfo, false)
		{
			this.Name = name;
			this.DataType = dataType;
			this.Precision = precision;
			this.Description = description;
			this.Scale = scale;
			this.DefaultValue = defaultValue;
			this.AggFunction = aggFunction;
			this.UserDefined = userDefined;
			this.IsParam = isParam;
			this.IsExpressionVariable = isExpressionVariable;
		}

		/// <summary>
		/// Keeps the members unset and lets the caller choose the isError flag passed to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcMappingVariable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds a node from raw text; NodeFactory uses it for error nodes created from a text
		/// sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcMappingVariable(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes true as isError to the base and assigns no members; NodeFactory.CreateErrorNode
		/// uses it for error nodes at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcMappingVariable(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected InfPcMappingVariable(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return InfPcConstants.MappingVariable;
			}
		}

		/// <summary>
		/// Indexes 0 to 2 are the required members and 3 to 9 the optional ones, each Option
		/// filling the slot itself; any index outside 0..9 throws, matching SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Name);
				case 1:
					return slot.Fill(DataType);
				case 2:
					return slot.Fill(Precision);
				case 3:
					return Description.Fill(ref slot);
				case 4:
					return Scale.Fill(ref slot);
				case 5:
					return DefaultValue.Fill(ref slot);
				case 6:
					return AggFunction.Fill(ref slot);
				case 7:
					return UserDefined.Fill(ref slot);
				case 8:
					return IsParam.Fill(ref slot);
				case 9:
					return IsExpressionVariable.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must stay equal to the number of cases handled by GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 10;
			}
		}

		/// <summary>
		/// The factory is created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<InfPcMappingVariable, InfPcMappingVariable.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new InfPcMappingVariable.NodeFactory());
			}
		}

		/// <summary>
		/// Each parameter left null keeps this node's current member. The optional members are
		/// nullable Option values, so a caller can tell "keep" (null) apart from "clear" (an
		/// Option.Empty value): Copy(scale: Option&lt;InfPcLiteral&gt;.Empty) removes Scale, while
		/// Copy() keeps it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfPcMappingVariable Copy(
			InfPc.AST.InfPcLiteral name = default, 
			InfPc.AST.InfPcLiteral dataType = default, 
			InfPc.AST.InfPcLiteral precision = default, 
			Option<InfPc.AST.InfPcLiteral>? description = default, 
			Option<InfPc.AST.InfPcLiteral>? scale = default, 
			Option<InfPc.AST.InfPcLiteral>? defaultValue = default, 
			Option<InfPc.AST.InfPcLiteral>? aggFunction = default, 
			Option<InfPc.AST.InfPcLiteral>? userDefined = default, 
			Option<InfPc.AST.InfPcLiteral>? isParam = default, 
			Option<InfPc.AST.InfPcLiteral>? isExpressionVariable = default,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = InfPcEmit.Instance.CreateMappingVariable(
				name ?? this.Name, 
				dataType ?? this.DataType, 
				precision ?? this.Precision, 
				description == null ? this.Description : description.Value, 
				scale == null ? this.Scale : scale.Value, 
				defaultValue == null ? this.DefaultValue : defaultValue.Value, 
				aggFunction == null ? this.AggFunction : aggFunction.Value, 
				userDefined == null ? this.UserDefined : userDefined.Value, 
				isParam == null ? this.IsParam : isParam.Value, 
				isExpressionVariable == null ? this.IsExpressionVariable : isExpressionVariable.Value);
			// Records the link between this node and the new copy, using the tracker token source
			// when one is given.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Runs the replacer context over each member, required and optional, in slot order, and
		/// builds a fresh node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return InfPcEmit.Instance.CreateMappingVariable(
				ctx.Apply(this.Name), 
				ctx.Apply(this.DataType), 
				ctx.Apply(this.Precision), 
				ctx.Apply(this.Description), 
				ctx.Apply(this.Scale), 
				ctx.Apply(this.DefaultValue), 
				ctx.Apply(this.AggFunction), 
				ctx.Apply(this.UserDefined), 
				ctx.Apply(this.IsParam), 
				ctx.Apply(this.IsExpressionVariable));
		}

		/// <summary>
		/// Supplies error nodes, from a location or from raw text, and builders seeded with an
		/// existing node, to the shared factory machinery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<InfPcMappingVariable, InfPcMappingVariable.Builder>
		{
			protected override InfPcMappingVariable CreateErrorNode(ref LocationInfo location)
			{
				return new InfPcMappingVariable(ref location);
			}
			
			protected override InfPcMappingVariable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new InfPcMappingVariable(text);
			}
			
			public override InfPcMappingVariable.Builder CreateBuilder(InfPcMappingVariable node)
			{
				return new InfPcMappingVariable.Builder(node);
			}
		}

		/// <summary>
		/// Exported for MEF composition as an ISerializerDelegate so it can be discovered without
		/// explicit registration.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcMappingVariable>
		{
			public override long Key { get { return InfPcMappingVariable.uniqueKey; } }
			
			/// <summary>
			/// The write order, three required members then the seven Options, must match the read
			/// order in CreateObject exactly; swapping two lines would put values into the wrong
			/// members on reading.
			/// </summary>
			protected override void WriteChildren(InfPcMappingVariable node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				ctx.Write(node.DataType);
				ctx.Write(node.Precision);
				node.Description.Serialize(ctx);
				node.Scale.Serialize(ctx);
				node.DefaultValue.Serialize(ctx);
				node.AggFunction.Serialize(ctx);
				node.UserDefined.Serialize(ctx);
				node.IsParam.Serialize(ctx);
				node.IsExpressionVariable.Serialize(ctx);
			}
			
			/// <summary>
			/// Reads the members back in the same order they were written and calls the unchecked
			/// constructor (trailing 0), so no null check is applied to the required members here.
			/// </summary>
			protected override InfPcMappingVariable CreateObject(SerializerContext ctx)
			{
				return new InfPcMappingVariable(
					(InfPc.AST.InfPcLiteral)ctx.Read(),
					(InfPc.AST.InfPcLiteral)ctx.Read(),
					(InfPc.AST.InfPcLiteral)ctx.Read(),
					Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Read(ctx),
					Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Read(ctx),
					Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Read(ctx),
					Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Read(ctx),
					Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Read(ctx),
					Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Read(ctx),
					Zenletia.Common.AST.Option<InfPc.AST.InfPcLiteral>.Read(ctx),
					0);
			}
		}
		
		/// <summary>
		/// Mutable counterpart of the node; each member can hold a value or a child builder, and
		/// BuildImpl turns them into a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcMappingVariable>
		{
			/// <summary>
			/// When seeded from an existing node, the builder copies all three required members,
			/// but copies an optional member only when its Option has a value, so absent members
			/// stay unset.
			/// </summary>
			public Builder(InfPcMappingVariable origin = null) : base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
					dataType.Value = origin.DataType;
					precision.Value = origin.Precision;
					if (origin.Description.HasValue) description.Value = origin.Description.Value;
					if (origin.Scale.HasValue) scale.Value = origin.Scale.Value;
					if (origin.DefaultValue.HasValue) defaultValue.Value = origin.DefaultValue.Value;
					if (origin.AggFunction.HasValue) aggFunction.Value = origin.AggFunction.Value;
					if (origin.UserDefined.HasValue) userDefined.Value = origin.UserDefined.Value;
					if (origin.IsParam.HasValue) isParam.Value = origin.IsParam.Value;
					if (origin.IsExpressionVariable.HasValue) isExpressionVariable.Value = origin.IsExpressionVariable.Value;
				}
			}
			
			#region Members
			/// <summary>
			/// One Member slot per node member; each can carry a plain Value or a nested Builder,
			/// as read by BuildImpl.
			/// </summary>
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> name;
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> dataType;
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> precision;
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> description;
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> scale;
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> defaultValue;
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> aggFunction;
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> userDefined;
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> isParam;
			private BaseBuilder.Member<InfPc.AST.InfPcLiteral> isExpressionVariable;
			#endregion
			
			public override int TypeId { get { return InfPcConstants.MappingVariable; } }
			
			public InfPc.AST.InfPcLiteral Name
			{
				get
				{
					return this.name.Value;
				}
				set
				{
					// The required-member setters reject null at once; the optional-member setters
					// further down pass null through without a check.
					this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets a child builder for Name from the given factory, through the shared base logic
			/// that works on the name slot by reference.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.name);
			}
			
			/// <summary>
			/// Attaches an external builder for Name; BuildImpl reads the member through
			/// name.GetValue().
			/// </summary>
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.name.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The static lambda returns the name field by reference, so the proxy reads and writes
			/// this builder's slot directly rather than a copy of it.
			/// </summary>
			public MemberProxy<InfPc.AST.InfPcLiteral> GetNameSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.name);
			}
			
			public InfPc.AST.InfPcLiteral DataType
			{
				get
				{
					return this.dataType.Value;
				}
				set
				{
					this.dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this);
				}
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.dataType);
			}
			
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.dataType.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPc.AST.InfPcLiteral> GetDataTypeSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.dataType);
			}
			
			public InfPc.AST.InfPcLiteral Precision
			{
				get
				{
					return this.precision.Value;
				}
				set
				{
					this.precision.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Precision value can't be null."), this);
				}
			}

			public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.precision);
			}
			
			public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.precision.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPc.AST.InfPcLiteral> GetPrecisionSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.precision);
			}
			
			/// <summary>
			/// Optional member: unlike Name, the setter accepts null; BuildImpl prefers an attached
			/// Description builder over this value.
			/// </summary>
			public InfPc.AST.InfPcLiteral Description
			{
				get
				{
					return this.description.Value;
				}
				set
				{
					this.description.SetValue(value, this);
				}
			}

			/// <summary>
			/// Works like GetNameBuilder, but for the description slot.
			/// </summary>
			public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.description);
			}
			
			public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.description.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPc.AST.InfPcLiteral> GetDescriptionSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.description);
			}
			
			/// <summary>
			/// Optional member with the same null handling as Description.
			/// </summary>
			public InfPc.AST.InfPcLiteral Scale
			{
				get
				{
					return this.scale.Value;
				}
				set
				{
					this.scale.SetValue(value, this);
				}
			}

			public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.scale);
			}
			
			public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.scale.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPc.AST.InfPcLiteral> GetScaleSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.scale);
			}
			
			/// <summary>
			/// Optional member with the same null handling as Description.
			/// </summary>
			public InfPc.AST.InfPcLiteral DefaultValue
			{
				get
				{
					return this.defaultValue.Value;
				}
				set
				{
					this.defaultValue.SetValue(value, this);
				}
			}

			public TBuilder GetDefaultValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.defaultValue);
			}
			
			public void SetDefaultValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.defaultValue.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPc.AST.InfPcLiteral> GetDefaultValueSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.defaultValue);
			}
			
			/// <summary>
			/// Optional member with the same null handling as Description.
			/// </summary>
			public InfPc.AST.InfPcLiteral AggFunction
			{
				get
				{
					return this.aggFunction.Value;
				}
				set
				{
					this.aggFunction.SetValue(value, this);
				}
			}

			public TBuilder GetAggFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.aggFunction);
			}
			
			public void SetAggFunctionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.aggFunction.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPc.AST.InfPcLiteral> GetAggFunctionSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.aggFunction);
			}
			
			/// <summary>
			/// Optional member with the same null handling as Description.
			/// </summary>
			public InfPc.AST.InfPcLiteral UserDefined
			{
				get
				{
					return this.userDefined.Value;
				}
				set
				{
					this.userDefined.SetValue(value, this);
				}
			}

			public TBuilder GetUserDefinedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.userDefined);
			}
			
			public void SetUserDefinedBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.userDefined.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPc.AST.InfPcLiteral> GetUserDefinedSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.userDefined);
			}
			
			/// <summary>
			/// Optional member with the same null handling as Description.
			/// </summary>
			public InfPc.AST.InfPcLiteral IsParam
			{
				get
				{
					return this.isParam.Value;
				}
				set
				{
					this.isParam.SetValue(value, this);
				}
			}

			public TBuilder GetIsParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.isParam);
			}
			
			public void SetIsParamBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.isParam.SetBuilder(builder, this);
			}
			
			public MemberProxy<InfPc.AST.InfPcLiteral> GetIsParamSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.isParam);
			}
			
			/// <summary>
			/// Optional member with the same null handling as Description.
			/// </summary>
			public InfPc.AST.InfPcLiteral IsExpressionVariable
			{
				get
				{
					return this.isExpressionVariable.Value;
				}
				set
				{
					this.isExpressionVariable.SetValue(value, this);
				}
			}

			public TBuilder GetIsExpressionVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPc.AST.InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.isExpressionVariable);
			}
			
			public void SetIsExpressionVariableBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPc.AST.InfPcLiteral
			{
				this.isExpressionVariable.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Like the other slot proxies, this returns the field by reference through a static
			/// lambda.
			/// </summary>
			public MemberProxy<InfPc.AST.InfPcLiteral> GetIsExpressionVariableSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.isExpressionVariable);
			}
			
			/// <summary>
			/// For each optional member, a nested builder, if one is set, is built and used;
			/// otherwise the stored Value is taken. With an Origin, every optional member is passed
			/// to Copy wrapped by Option.New, so Copy takes the builder's state for all of them
			/// rather than keeping the origin's members.
			/// </summary>
			protected override InfPcMappingVariable BuildImpl()
			{
				if (Origin != null) return Origin.Copy(name.GetValue(), dataType.GetValue(), precision.GetValue(), Option.New(description.Builder?.Build() ?? description.Value), Option.New(scale.Builder?.Build() ?? scale.Value), Option.New(defaultValue.Builder?.Build() ?? defaultValue.Value), Option.New(aggFunction.Builder?.Build() ?? aggFunction.Value), Option.New(userDefined.Builder?.Build() ?? userDefined.Value), Option.New(isParam.Builder?.Build() ?? isParam.Value), Option.New(isExpressionVariable.Builder?.Build() ?? isExpressionVariable.Value), CopyTrackerToken);
            	try
            	{
					// Without an Origin the node is created through InfPcEmit; an
					// ArgumentNullException raised there, for example for an unset Name, is turned
					// into the builder's missing-member exception.
					return InfPcEmit.Instance.MappingVariable(name.GetValue(), dataType.GetValue(), precision.GetValue(), description.Builder?.Build() ?? description.Value, scale.Builder?.Build() ?? scale.Value, defaultValue.Builder?.Build() ?? defaultValue.Value, aggFunction.Builder?.Build() ?? aggFunction.Value, userDefined.Builder?.Build() ?? userDefined.Value, isParam.Builder?.Build() ?? isParam.Value, isExpressionVariable.Builder?.Build() ?? isExpressionVariable.Value);
				}
				catch (ArgumentNullException missingMemberException)
				{
					throw GetMissingMemberException(missingMemberException);
				}
			}
		}
	}
}
