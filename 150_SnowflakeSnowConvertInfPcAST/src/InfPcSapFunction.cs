/*
 * Represents one SAPFUNCTION element as an immutable tree node holding a name literal, an optional
 * description and two sequences of parameter children. ReadFrom builds the node from an XmlReader,
 * and WriteTo writes the same element back. The constructors reject null members, except the
 * overload used by Serializer, which writes and reads the members in one fixed order. Copy,
 * Replace and the nested Builder all produce new nodes through InfPcEmit rather than changing this
 * one, and GetSlot exposes the four members by index.
 */
namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcSapFunction : InfPcCompound
	{
		public const string NodeName = "SapFunction";
		public readonly InfPcLiteral Name;
		public readonly Zenletia.Common.AST.Option<InfPcLiteral> Description;
		public readonly Zenletia.Common.AST.Sequence<InfPcSapFuncParam> SapFuncParams;
		public readonly Zenletia.Common.AST.Sequence<InfPcSapTableParam> SapTableParams;
		public static InfPcSapFunction ReadFrom(System.Xml.XmlReader reader)
		{
			// Name stays null if the element has no NAME attribute. Description stays null if
			// there is no DESCRIPTION attribute, and the calls below then turn that into
			// Option.Empty.
			InfPcLiteral Name = default;
			InfPcLiteral Description = default;
			System.Collections.Generic.List<InfPcSapFuncParam> SapFuncParams;
			System.Collections.Generic.List<InfPcSapTableParam> SapTableParams;
			// Read attributes
			for (int i = 0; i < reader.AttributeCount; i++)
			{
				reader.MoveToAttribute(i);
				// Every attribute value becomes a literal before its name is checked. Any
				// attribute other than NAME or DESCRIPTION throws, so unknown attributes are never
				// silently dropped.
				InfPcLiteral val = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
					case "NAME":
						Name = val;
						break;
					case "DESCRIPTION":
						Description = val;
						break;
					default:
						throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// MoveToAttribute left the reader on an attribute node. It must go back to the element
			// so that IsEmptyElement and ReadStartElement test and consume the element itself.
			reader.MoveToElement();
			// Handle empty element case
			if (reader.IsEmptyElement)
			{
				// No children elements, return empty node and advance reader
				reader.Read();
				// A self-closing element has no parameters, and null is passed for both sequences
				// here. The reader has already moved past the element, so the caller resumes at
				// the next sibling.
				return InfPcEmit.Instance.CreateSapFunction(
						Name,
						Description != null ? Description : Zenletia.Common.AST.Option<InfPcLiteral>.Empty,
						null,
						null
				);
			}
			// Read children elements
			reader.ReadStartElement();
			SapFuncParams = new System.Collections.Generic.List<InfPcSapFuncParam>();
			SapTableParams = new System.Collections.Generic.List<InfPcSapTableParam>();
			// Each child ReadFrom must leave the reader after its own element, as this method
			// does. Otherwise this loop would never reach the closing tag.
			while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
			{
				// Parameters of the two kinds may interleave in the input. Each kind keeps its own
				// document order, but WriteTo emits all SAPFUNCPARAM before all SAPTABLEPARAM, so
				// interleaved input comes out regrouped.
				if (reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "SAPFUNCPARAM":
							SapFuncParams.Add(InfPcSapFuncParam.ReadFrom(reader));
							break;
						case "SAPTABLEPARAM":
							SapTableParams.Add(InfPcSapTableParam.ReadFrom(reader));
							break;
						default:
							// Skip consumes an unrecognised child together with its whole subtree.
							// Read consumes text, whitespace or comments one node at a time.
							reader.Skip();
							break;
					}
				}
				else
				{
					reader.Read();
				}
			}
			// This consumes the closing tag, so on return the reader is positioned after this
			// element, just as in the empty case.
			reader.ReadEndElement();
			return InfPcEmit.Instance.CreateSapFunction(
					Name,
					Description != null ? Description : Zenletia.Common.AST.Option<InfPcLiteral>.Empty,
					SapFuncParams.ToArray(),
					SapTableParams.ToArray()
			);
		}
		public override void WriteTo(System.Xml.XmlWriter writer)
		{
			// Write header
			writer.WriteStartElement("SAPFUNCTION");
			// Name must be set here, because Value is dereferenced without a check. Description is
			// written only when the Option holds a value.
			writer.WriteAttributeString("NAME", Name.Value.AsString());
			Snowflake.SnowConvert.InfPc.Tools.Extensions.IfSome(Description, desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
			// Write children
			foreach (var SAPFUNCPARAM_item in SapFuncParams)
			{
				SAPFUNCPARAM_item.WriteTo(writer);
			}
			foreach (var SAPTABLEPARAM_item in SapTableParams)
			{
				SAPTABLEPARAM_item.WriteTo(writer);
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so null members throw before
		/// the base constructor runs. It either throws or returns true, which means the ternary
		/// always passes name through.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal InfPcSapFunction(
				InfPcLiteral name,
				Zenletia.Common.AST.Option<InfPcLiteral> description,
				Zenletia.Common.AST.Sequence<InfPcSapFuncParam> sapFuncParams,
				Zenletia.Common.AST.Sequence<InfPcSapTableParam> sapTableParams
		)
				: this((MemberValidation(name, sapFuncParams, sapTableParams)) ? name : default(InfPcLiteral), description, sapFuncParams, sapTableParams, 0)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(
				InfPcLiteral name,
				Zenletia.Common.AST.Sequence<InfPcSapFuncParam> sapFuncParams,
				Zenletia.Common.AST.Sequence<InfPcSapTableParam> sapTableParams
		)
		{
			// The members are checked in the order Name, SapFuncParams, SapTableParams, and only
			// the first null is reported. For example, with name and sapTableParams both null the
			// exception names "Name". Description is not checked because it is an Option.
			var argumentNullExceptionParam =
					(name == null) ? "Name" :
					(sapFuncParams == null) ? "SapFuncParams" :
					(sapTableParams == null) ? "SapTableParams" : null;
			if (argumentNullExceptionParam != null)
			{
				throw new System.ArgumentNullException(argumentNullExceptionParam, "InfPcSapFunction must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The unused int parameter only separates this overload from the validating one with the
		/// same four members. Serializer.CreateObject calls it, so deserialized nodes skip null
		/// checks.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected InfPcSapFunction(
				InfPcLiteral name,
				Zenletia.Common.AST.Option<InfPcLiteral> description,
				Zenletia.Common.AST.Sequence<InfPcSapFuncParam> sapFuncParams,
				Zenletia.Common.AST.Sequence<InfPcSapTableParam> sapTableParams,
				int __filler
		)
				: base(0)
		{
			Name = name;
			Description = description;
			SapFuncParams = sapFuncParams;
			SapTableParams = sapTableParams;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal InfPcSapFunction(
				InfPcLiteral name,
				Zenletia.Common.AST.Option<InfPcLiteral> description,
				Zenletia.Common.AST.Sequence<InfPcSapFuncParam> sapFuncParams,
				Zenletia.Common.AST.Sequence<InfPcSapTableParam> sapTableParams,
				ref Zenletia.Common.AST.LocationInfo locationInfo
		)
				: this(
						ref locationInfo,
						MemberValidation(name, sapFuncParams, sapTableParams) ? name : default(InfPcLiteral),
						description,
						sapFuncParams,
						sapTableParams
				)
		{
		}
		/// <summary>
		/// This constructor attaches a source location and marks the node as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected InfPcSapFunction(
				ref Zenletia.Common.AST.LocationInfo locationInfo,
				InfPcLiteral name,
				Zenletia.Common.AST.Option<InfPcLiteral> description,
				Zenletia.Common.AST.Sequence<InfPcSapFuncParam> sapFuncParams,
				Zenletia.Common.AST.Sequence<InfPcSapTableParam> sapTableParams
		)
				: base(ref locationInfo, false)
		{
			Name = name;
			Description = description;
			SapFuncParams = sapFuncParams;
			SapTableParams = sapTableParams;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected InfPcSapFunction(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal InfPcSapFunction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
				: base(text)
		{
		}
		/// <summary>
		/// This creates an error node with a location only, so all four members stay null.
		/// NodeFactory uses it for error recovery.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal InfPcSapFunction(ref Zenletia.Common.AST.LocationInfo locationInfo)
				: base(ref locationInfo, isError: true)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected InfPcSapFunction(Zenletia.Common.AST.PlainAtom node)
				: base(node)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => InfPcConstants.SapFunction;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// The indices must follow the member order and match SlotCount, which is 4. Index 4 or
			// higher throws an ArgumentException.
			return index switch
			{
				0 => slot.Fill(Name),
				1 => Description.Fill(ref slot),
				2 => SapFuncParams.Fill(ref slot),
				3 => SapTableParams.Fill(ref slot),
				_ => throw new System.ArgumentException("Index out of bounds"),
			};
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		/// <summary>
		/// The factory is created on the first access to Factory and reused after that.
		/// </summary>
		static NodeFactory factory = null;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<InfPcSapFunction, Builder> Factory => factory ?? (factory = new NodeFactory());
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Zenletia.Common.AST.Factory<InfPcSapFunction, Builder>
		{
			protected override InfPcSapFunction CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new InfPcSapFunction(ref location);
			protected override InfPcSapFunction CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new InfPcSapFunction(text);
			public override Builder CreateBuilder(InfPcSapFunction node) => new Builder(node);
		}
		/// <summary>
		/// The Export attribute publishes the serializer as an ISerializerDelegate, so a MEF
		/// composition container can discover it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[
				System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))
		]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcSapFunction>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// The write order here must match the read order in CreateObject: Name, Description,
			/// then the two sequences. Reordering either one would misread the stored data.
			/// </summary>
			protected override void WriteChildren(InfPcSapFunction node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Name);
				node.Description.Serialize(ctx);
				Zenletia.Common.AST.SequenceExt.Serialize(node.SapFuncParams, ctx);
				Zenletia.Common.AST.SequenceExt.Serialize(node.SapTableParams, ctx);
			}
			protected override InfPcSapFunction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new InfPcSapFunction(
					(InfPcLiteral) ctx.Read(),
					Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx),
					Zenletia.Common.AST.Sequence<InfPcSapFuncParam>.Read(ctx),
					Zenletia.Common.AST.Sequence<InfPcSapTableParam>.Read(ctx),
					0
				);
			}
		}
		const long uniqueKey = 639276723730954950;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public InfPcSapFunction Copy(
				InfPcLiteral name = null,
				Zenletia.Common.AST.Option<InfPcLiteral>? description = null,
				Zenletia.Common.AST.Sequence<InfPcSapFuncParam> sapFuncParams = null,
				Zenletia.Common.AST.Sequence<InfPcSapTableParam> sapTableParams = null,
				Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null argument keeps the current member. Description is a nullable Option, so
			// passing Option.Empty clears an existing description, while passing null keeps it.
			var result = InfPcEmit.Instance.CreateSapFunction(name ?? Name, description != null ? description.Value : Description, sapFuncParams ?? SapFuncParams, sapTableParams ?? SapTableParams);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every member goes through the replacer context, and a new node is always emitted,
			// even when nothing was replaced.
			return InfPcEmit.Instance.CreateSapFunction(ctx.Apply(Name), ctx.Apply(Description), ctx.Apply(SapFuncParams), ctx.Apply(SapTableParams));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<InfPcSapFunction>
		{
			Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> name;
			Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> description;
			Zenletia.Common.AST.Sequence<InfPcSapFuncParam> sapFuncParams;
			Zenletia.Common.AST.SequenceBuilder<InfPcSapFuncParam> sapFuncParamsBuilder;
			Zenletia.Common.AST.Sequence<InfPcSapTableParam> sapTableParams;
			Zenletia.Common.AST.SequenceBuilder<InfPcSapTableParam> sapTableParamsBuilder;
			public Builder(InfPcSapFunction origin = null)
					: base(origin)
			{
				// Description is copied only when the origin has one, so the builder's description
				// member stays unset otherwise.
				if (origin != null)
				{
					name.Value = origin.Name;
					if (origin.Description.HasValue)
					{
						description.Value = origin.Description.Value;
					}
					sapFuncParams = origin.SapFuncParams;
					sapTableParams = origin.SapTableParams;
				}
			}
			public override int TypeId => InfPcConstants.SapFunction;
			public InfPcLiteral Name
			{
				get => name.Value;
				// Name rejects null at assignment, whereas Description below accepts null.
				set => name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
					where TNode : InfPcLiteral
					where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> =>
					((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
			public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
					where TNode : InfPcLiteral
			{
				name.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.name);
			}
			public InfPcLiteral Description
			{
				get => description.Value;
				set => description.SetValue(value, this);
			}
			public TBuilder GetDescriptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
					where TNode : InfPcLiteral
					where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> =>
					((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref description);
			public void SetDescriptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
					where TNode : InfPcLiteral
			{
				description.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetDescriptionSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.description);
			}
			/// <summary>
			/// The sequence builder is created lazily from the current sequence. BuildImpl uses its
			/// output instead of the stored sequence once it exists.
			/// </summary>
			public Zenletia.Common.AST.SequenceBuilder<InfPcSapFuncParam> SapFuncParamsBuilder => sapFuncParamsBuilder ?? (sapFuncParamsBuilder = CreateSequenceBuilder(sapFuncParams));
			public new Zenletia.Common.AST.Sequence<InfPcSapFuncParam> SapFuncParams
			{
				get => sapFuncParams;
				// Assigning a whole sequence discards any pending sequence builder. Otherwise
				// earlier builder edits would override the new value at build time.
				set
				{
					sapFuncParams = value;
					SetModified();
					sapFuncParamsBuilder = null;
				}
			}
			public Zenletia.Common.AST.SequenceBuilder<InfPcSapTableParam> SapTableParamsBuilder => sapTableParamsBuilder ?? (sapTableParamsBuilder = CreateSequenceBuilder(sapTableParams));
			public new Zenletia.Common.AST.Sequence<InfPcSapTableParam> SapTableParams
			{
				get => sapTableParams;
				set
				{
					sapTableParams = value;
					SetModified();
					sapTableParamsBuilder = null;
				}
			}
			/// <summary>
			/// With an origin, the build goes through Copy, so copy tracking receives
			/// CopyTrackerToken. Without one, the node is emitted from scratch. In both cases a
			/// pending member builder takes precedence over a stored value.
			/// </summary>
			protected override InfPcSapFunction BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(name.GetValue(), Zenletia.Common.AST.Option.New(description.Builder?.Build() ?? description.Value), sapFuncParamsBuilder?.Build() ?? sapFuncParams, sapTableParamsBuilder?.Build() ?? sapTableParams, CopyTrackerToken);
				}
				try
				{
					return InfPcEmit.Instance.SapFunction(name.GetValue(), description.Builder?.Build() ?? description.Value, sapFuncParamsBuilder?.Build() ?? sapFuncParams, sapTableParamsBuilder?.Build() ?? sapTableParams);
				}
				catch (System.ArgumentNullException e)
				{
					// An ArgumentNullException, for example when Name was never set on a fresh
					// builder, is rethrown as the base class's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
