/*
 * Represents an immutable AST node with three optional literal members and one required literal,
 * and moves it between XML, a binary serializer and a mutable builder. ReadFrom turns the
 * attributes of an XML element into literals and passes them to InfPcEmit, and WriteTo writes them
 * back out, with DSQINSTNAME written first and each optional attribute written only when it is
 * present. The nested Builder either copies an existing node, seeding its member slots from it, or
 * assembles a new node through InfPcEmit. The Serializer writes the four members in slot order,
 * and CreateObject must read them back in that same order.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcSapOutputPort : InfPcCompound
	{
		/// <summary>
		/// An absent optional member is stored as an empty Option rather than null; ReadFrom passes
		/// Option&lt;InfPcLiteral&gt;.Empty for each attribute it did not find.
		/// </summary>
		public readonly Option<InfPcLiteral> PortName;
		public readonly Option<InfPcLiteral> FieldName;
		public readonly Option<InfPcLiteral> VarName;
		/// <summary>
		/// This is the only required member: ReadFrom, the builder's DsqInstName setter and
		/// MemberValidation all reject null for it.
		/// </summary>
		public readonly InfPcLiteral DsqInstName;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<InfPcSapOutputPort>
		{
			/// <summary>
			/// An optional slot is seeded only when the origin holds a value, so an empty Option
			/// leaves that slot unset; dsqInstName is copied without a check because it is
			/// required.
			/// </summary>
			public Builder(InfPcSapOutputPort origin = null) : base(origin)
			{
				if(origin != null)
				{
					if(origin.PortName.HasValue) this.portName.Value = origin.PortName.Value;
					if(origin.FieldName.HasValue) this.fieldName.Value = origin.FieldName.Value;
					if(origin.VarName.HasValue) this.varName.Value = origin.VarName.Value;
					this.dsqInstName.Value = origin.DsqInstName;
				}
			}
		
			/// <summary>
			/// For each member, a nested builder takes priority over a plain value
			/// (Builder?.Build() ?? Value). A builder made from an origin goes through Origin.Copy,
			/// which keeps copy tracking through CopyTrackerToken; otherwise the node is built
			/// fresh through InfPcEmit.
			/// </summary>
			protected override InfPcSapOutputPort BuildImpl() 
			{
				if(Origin != null)
				{
					// Each argument is a non-null nullable Option, so Copy takes all four values
					// from this builder and never falls back to the origin's members.
					return Origin.Copy(Option.New<InfPcLiteral>(portName.Builder?.Build() ?? portName.Value), Option.New<InfPcLiteral>(fieldName.Builder?.Build() ?? fieldName.Value), Option.New<InfPcLiteral>(varName.Builder?.Build() ?? varName.Value), dsqInstName.GetValue(), CopyTrackerToken);
				}
				else
				{
					try 
					{
						return InfPcEmit.Instance.SapOutputPort(dsqInstName.GetValue(), portName.Builder?.Build() ?? portName.Value, fieldName.Builder?.Build() ?? fieldName.Value, varName.Builder?.Build() ?? varName.Value);
					}
					catch(ArgumentNullException exception)
					{
						// An ArgumentNullException raised while emitting, such as one for an unset
						// required member, is rethrown as whatever GetMissingMemberException
						// returns.
						throw GetMissingMemberException(exception);
					}
				}
			}
		
			public override int TypeId { get { return InfPcConstants.SapOutputPort; } }
			
			public InfPcLiteral PortName
			{
				get { return portName.Value; }
				set { portName.SetValue(value, this); }
			}
			/// <summary>
			/// Passes the portName slot by ref, so the base GetBuilder can store the builder it
			/// obtains from factory directly into this builder's slot.
			/// </summary>
			public TBuilder GetPortNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref portName);
			}
			public void SetPortNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				portName.SetBuilder(builder, this);
			}
			/// <summary>
			/// The static lambda returns a ref to the field, so the proxy reads and writes this
			/// builder's own slot instead of a copy of it.
			/// </summary>
			public MemberProxy<InfPcLiteral> GetPortNameSlot() 
			{
				return CreateMemberProxy(this, static builder => ref builder.portName);
			}
			
			public InfPcLiteral FieldName
			{
				get { return fieldName.Value; }
				set { fieldName.SetValue(value, this); }
			}
			public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref fieldName);
			}
			public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				fieldName.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetFieldNameSlot() 
			{
				return CreateMemberProxy(this, static builder => ref builder.fieldName);
			}
			
			public InfPcLiteral VarName
			{
				get { return varName.Value; }
				set { varName.SetValue(value, this); }
			}
			public TBuilder GetVarNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref varName);
			}
			public void SetVarNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				varName.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetVarNameSlot() 
			{
				return CreateMemberProxy(this, static builder => ref builder.varName);
			}
			
			public InfPcLiteral DsqInstName
			{
				get { return dsqInstName.Value; }
				// Unlike the optional members, a null value is rejected here before it reaches the
				// slot.
				set { dsqInstName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DsqInstName value can't be null."), this); }
			}
			public TBuilder GetDsqInstNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref dsqInstName);
			}
			public void SetDsqInstNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				dsqInstName.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetDsqInstNameSlot() 
			{
				return CreateMemberProxy(this, static builder => ref builder.dsqInstName);
			}
			#region Private fields
			private Member<InfPcLiteral> portName;
			private Member<InfPcLiteral> fieldName;
			private Member<InfPcLiteral> varName;
			private Member<InfPcLiteral> dsqInstName;
			#endregion
		}
		public const string NodeName = "SapOutputPort";
		private static NodeFactory factory;
		/// <summary>
		/// This value is returned as Key by the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723730959080L;
		/// <summary>
		/// Reads every attribute of the current element and converts each value to a literal before
		/// matching the name, so an unknown name throws only after that conversion. For example,
		/// &lt;SAPOUTPUTPORT DSQINSTNAME="d" PORTNAME="p"/&gt; gives PortName Some(p), FieldName
		/// and VarName Empty, and DsqInstName d.
		/// </summary>
		public static InfPcSapOutputPort ReadFrom(XmlReader reader) 
		{
			InfPcLiteral portName = null;
			InfPcLiteral fieldName = null;
			InfPcLiteral varName = null;
			InfPcLiteral dsqInstName = null;

			for (int i = 0; i < reader.AttributeCount; i++)
			{
				reader.MoveToAttribute(i);
				InfPcLiteral literal = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch(reader.Name)
				{
					case "PORTNAME": portName = literal; break;
					case "FIELDNAME": fieldName = literal; break;
					case "VARNAME": varName = literal; break;
					case "DSQINSTNAME": dsqInstName = literal; break;
					default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// The reader moves to the next node before the required-attribute check, so when
			// DSQINSTNAME is missing the reader has already advanced by the time the exception is
			// thrown.
			reader.Read();
			if (dsqInstName is null) 
			{
				throw new InvalidOperationException("Required attribute DSQINSTNAME is missing");
			}
			return InfPcEmit.Instance.CreateSapOutputPort( portName is not null ? portName : Option<InfPcLiteral>.Empty, fieldName is not null ? fieldName : Option<InfPcLiteral>.Empty, varName is not null ? varName : Option<InfPcLiteral>.Empty,dsqInstName);
		}

		/// <summary>
		/// Attribute values are taken from each literal's Value through AsString; an optional
		/// attribute is omitted entirely when its Option is empty, and ReadFrom reads it back as
		/// Empty.
		/// </summary>
		public override void WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement("SAPOUTPUTPORT");
			writer.WriteAttributeString("DSQINSTNAME", this.DsqInstName.Value.AsString());
			PortName.IfSome(value => writer.WriteAttributeString("PORTNAME", value.Value.AsString()));
			FieldName.IfSome(value => writer.WriteAttributeString("FIELDNAME", value.Value.AsString()));
			VarName.IfSome(value => writer.WriteAttributeString("VARNAME", value.Value.AsString()));
			writer.WriteEndElement();
		}

		#region Framework internals

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(InfPcLiteral dsqInstName)
		{
			string message = null;
			if(dsqInstName is null) 
				message = nameof(DsqInstName);
			if (message is not null)
			{
				throw new ArgumentNullException(message, "InfPcSapOutputPort must not contain null members.");
			}
			return true;
		}

		// Added: the forms InfPcEmit creates this node with (not in the first commit).
		internal InfPcSapOutputPort(Option<InfPcLiteral> portName, Option<InfPcLiteral> fieldName, Option<InfPcLiteral> varName, InfPcLiteral dsqInstName) : this(portName, fieldName, varName, dsqInstName, 0) { }
		internal InfPcSapOutputPort(Option<InfPcLiteral> portName, Option<InfPcLiteral> fieldName, Option<InfPcLiteral> varName, InfPcLiteral dsqInstName, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, portName, fieldName, varName, dsqInstName) { }

		/// <summary>
		/// The int parameter only selects this overload, and its value is never read; both the
		/// Serializer and the four-argument internal constructor reach it with 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected InfPcSapOutputPort(Option<InfPcLiteral> portName, Option<InfPcLiteral> fieldName, Option<InfPcLiteral> varName, InfPcLiteral dsqInstName, int __filler) : base(0) 
		{
			PortName = portName;
			FieldName = fieldName;
			VarName = varName;
			DsqInstName = dsqInstName;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected InfPcSapOutputPort(ref LocationInfo locationInfo, Option<InfPcLiteral> portName, Option<InfPcLiteral> fieldName, Option<InfPcLiteral> varName, InfPcLiteral dsqInstName) : base(ref locationInfo, false) 
		{
			PortName = portName;
			FieldName = fieldName;
			VarName = varName;
			DsqInstName = dsqInstName;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected InfPcSapOutputPort(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal InfPcSapOutputPort(Sequence<PlainAtom> text) : base(text) 
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal InfPcSapOutputPort(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected InfPcSapOutputPort(PlainAtom node) : base(node) 
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return InfPcConstants.SapOutputPort; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) 
		{
			switch(index) 
			{
				case 0: return PortName.Fill(ref slot);
				case 1: return FieldName.Fill(ref slot);
				case 2: return VarName.Fill(ref slot);
				case 3: return slot.Fill(DsqInstName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<InfPcSapOutputPort, Builder> Factory
		{
			// The factory is created on the first access and then cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public InfPcSapOutputPort Copy(Option<InfPcLiteral>? portName = null, Option<InfPcLiteral>? fieldName = null, Option<InfPcLiteral>? varName = null, InfPcLiteral dsqInstName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) 
		{
			var result = InfPcEmit.Instance.CreateSapOutputPort(portName.HasValue ? portName.Value : this.PortName, fieldName.HasValue ? fieldName.Value : this.FieldName, varName.HasValue ? varName.Value : this.VarName, dsqInstName ?? this.DsqInstName);
			// Records the new node as a copy of this one, using the given token source, which may
			// be null.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies the context to each member in slot order and builds a new node from the
			// results, leaving this node unchanged.
			return InfPcEmit.Instance.CreateSapOutputPort(
				ctx.Apply(PortName),
				ctx.Apply(FieldName),
				ctx.Apply(VarName),
				ctx.Apply(DsqInstName));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcSapOutputPort, Builder>
		{
			/// <summary>
			/// Error nodes are built from a location or from raw text and carry no member values.
			/// </summary>
			protected override InfPcSapOutputPort CreateErrorNode(ref LocationInfo location)
			{
				return new InfPcSapOutputPort(ref location);
			}

			protected override InfPcSapOutputPort CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new InfPcSapOutputPort(text);
			}

			public override Builder CreateBuilder(InfPcSapOutputPort node) 
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfPcSapOutputPort>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order is PortName, FieldName, VarName, DsqInstName; reordering these calls
			/// without also changing CreateObject would mismatch the reads.
			/// </summary>
			protected override void WriteChildren(InfPcSapOutputPort node, SerializerContext ctx)
			{
				node.PortName.Serialize(ctx);
				node.FieldName.Serialize(ctx);
				node.VarName.Serialize(ctx);
				ctx.Write(node.DsqInstName);
			}

			protected override InfPcSapOutputPort CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three Option reads and the final
				// cast consume the values in exactly the order WriteChildren wrote them.
				return new InfPcSapOutputPort(Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), (InfPcLiteral)ctx.Read(), 0);
			}
		}
		#endregion
	}
}
