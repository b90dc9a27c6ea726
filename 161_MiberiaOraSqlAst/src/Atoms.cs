/*
 * Defines seven keyword atom types for the Oracle SQL tree, all following one pattern over
 * OraKeyword. Each wraps one value of its own enum, cast to Keyword and passed to the base either
 * with emit metadata or with source text and atom metadata. An implicit conversion from the enum
 * gets the node from the shared OraEmit instance, so callers can write a plain enum value where
 * the keyword node is expected. Each type also has a fixed AST type constant, a node index drawn
 * once per type, and a MEF-exported serializer that creates an empty instance and identifies the
 * type by its own uniqueKey.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	
	public class OraValueOrIsKeyword : OraKeyword
	{
		/// <summary>
		/// Serialization key returned by the nested Serializer's Key; each keyword type in this
		/// file carries a different value, which keeps their serializers apart.
		/// </summary>
		const long uniqueKey = 639276723781027387L;
		
		/// <summary>
		/// Private and parameterless, so outside this class only nested code such as the
		/// Serializer's CreateObject can call it; no keyword is passed to the base here.
		/// </summary>
		OraValueOrIsKeyword() { }
		
		/// <summary>
		/// Used for nodes made without source text; the enum value is cast to Keyword before it
		/// reaches OraKeyword.
		/// </summary>
		internal OraValueOrIsKeyword(ValueIs kind, ref Zenletia.Common.AST.EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}
		
		/// <summary>
		/// Used when the keyword arrives with its spelling in text; the metadata is passed by
		/// reference, as the base constructor takes it.
		/// </summary>
		internal OraValueOrIsKeyword(string text, ValueIs kind, ref Zenletia.Common.AST.AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}
		
		/// <summary>
		/// Lets a ValueIs value be assigned where this node type is expected; the instance comes
		/// from OraEmit.Instance, not from a constructor here.
		/// </summary>
		public static implicit operator OraValueOrIsKeyword(ValueIs kind)
		{
			return OraEmit.Instance.ValueOrIsKeyword(kind);
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.ValueOrIsKeyword; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		
		/// <summary>
		/// Drawn once per type during static initialization, so every instance of this class
		/// returns the same index through NodeIndex.
		/// </summary>
		private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		
		/// <summary>
		/// The Export attribute publishes this serializer under the ISerializerDelegate contract,
		/// so MEF composition can find it.
		/// </summary>
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraValueOrIsKeyword>
		{
			protected override OraValueOrIsKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraValueOrIsKeyword();
			}
			
			public override long Key
			{
				get { return OraValueOrIsKeyword.uniqueKey; }
			}
		}
		
	}
	
	/// <summary>
	/// Same pattern as OraValueOrIsKeyword, for ValuesIndicesPairs values; its parameterless
	/// constructor is likewise private.
	/// </summary>
	public class OraValuesIndicesPairsKeyword : OraKeyword
	{
		const long uniqueKey = 639276723781027514L;
		
		OraValuesIndicesPairsKeyword() { }
		
		internal OraValuesIndicesPairsKeyword(ValuesIndicesPairs kind, ref Zenletia.Common.AST.EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}
		
		internal OraValuesIndicesPairsKeyword(string text, ValuesIndicesPairs kind, ref Zenletia.Common.AST.AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}
		
		public static implicit operator OraValuesIndicesPairsKeyword(ValuesIndicesPairs kind)
		{
			return OraEmit.Instance.ValuesIndicesPairsKeyword(kind);
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.ValuesIndicesPairsKeyword; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		
		/// <summary>
		/// One index for the whole type, separate from the index the other keyword classes draw.
		/// </summary>
		private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraValuesIndicesPairsKeyword>
		{
			protected override OraValuesIndicesPairsKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraValuesIndicesPairsKeyword();
			}
			
			public override long Key
			{
				get { return OraValuesIndicesPairsKeyword.uniqueKey; }
			}
		}
		
	}
	
	/// <summary>
	/// Same pattern for VariableOrFixed values, except that the parameterless constructor is
	/// protected, so derived types can call it as well as the Serializer.
	/// </summary>
	public class OraVariableFixedKeyword : OraKeyword
	{
		const long uniqueKey = 639276723781027641L;
		
		protected OraVariableFixedKeyword() { }
		
		internal OraVariableFixedKeyword(VariableOrFixed kind, ref Zenletia.Common.AST.EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}
		
		internal OraVariableFixedKeyword(string text, VariableOrFixed kind, ref Zenletia.Common.AST.AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}
		
		public static implicit operator OraVariableFixedKeyword(VariableOrFixed kind)
		{
			return OraEmit.Instance.VariableFixedKeyword(kind);
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.VariableFixedKeyword; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		
		private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraVariableFixedKeyword>
		{
			protected override OraVariableFixedKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraVariableFixedKeyword();
			}
			
			public override long Key
			{
				get { return OraVariableFixedKeyword.uniqueKey; }
			}
		}
		
	}
	
	/// <summary>
	/// Same pattern for VisibleOrInvisible values, with a protected parameterless constructor.
	/// </summary>
	public class OraVisibleOrInvisibleKeyword : OraKeyword
	{
		const long uniqueKey = 639276723781027769L;
		
		protected OraVisibleOrInvisibleKeyword() { }
		
		internal OraVisibleOrInvisibleKeyword(VisibleOrInvisible kind, ref Zenletia.Common.AST.EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}
		
		internal OraVisibleOrInvisibleKeyword(string text, VisibleOrInvisible kind, ref Zenletia.Common.AST.AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}
		
		public static implicit operator OraVisibleOrInvisibleKeyword(VisibleOrInvisible kind)
		{
			return OraEmit.Instance.VisibleOrInvisibleKeyword(kind);
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.VisibleOrInvisibleKeyword; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		
		private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraVisibleOrInvisibleKeyword>
		{
			protected override OraVisibleOrInvisibleKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraVisibleOrInvisibleKeyword();
			}
			
			public override long Key
			{
				get { return OraVisibleOrInvisibleKeyword.uniqueKey; }
			}
		}
		
	}
	
	/// <summary>
	/// Same pattern for XmlElementNameForm values, with a protected parameterless constructor.
	/// </summary>
	public class OraXmlElementNameFormKeyword : OraKeyword
	{
		const long uniqueKey = 639276723781027897L;
		
		protected OraXmlElementNameFormKeyword() { }
		
		internal OraXmlElementNameFormKeyword(XmlElementNameForm kind, ref Zenletia.Common.AST.EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}
		
		internal OraXmlElementNameFormKeyword(string text, XmlElementNameForm kind, ref Zenletia.Common.AST.AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}
		
		public static implicit operator OraXmlElementNameFormKeyword(XmlElementNameForm kind)
		{
			return OraEmit.Instance.XmlElementNameFormKeyword(kind);
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.XmlElementNameFormKeyword; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		
		private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraXmlElementNameFormKeyword>
		{
			protected override OraXmlElementNameFormKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraXmlElementNameFormKeyword();
			}
			
			public override long Key
			{
				get { return OraXmlElementNameFormKeyword.uniqueKey; }
			}
		}
		
	}
	
	/// <summary>
	/// Same pattern for XmlSerializeDocumentContent values, with a protected parameterless
	/// constructor.
	/// </summary>
	public class OraXmlSerializeDocumentContentKeyword : OraKeyword
	{
		const long uniqueKey = 639276723781028005L;
		
		protected OraXmlSerializeDocumentContentKeyword() { }
		
		internal OraXmlSerializeDocumentContentKeyword(XmlSerializeDocumentContent kind, ref Zenletia.Common.AST.EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}
		
		internal OraXmlSerializeDocumentContentKeyword(string text, XmlSerializeDocumentContent kind, ref Zenletia.Common.AST.AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}
		
		public static implicit operator OraXmlSerializeDocumentContentKeyword(XmlSerializeDocumentContent kind)
		{
			return OraEmit.Instance.XmlSerializeDocumentContentKeyword(kind);
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.XmlSerializeDocumentContentKeyword; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		
		private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraXmlSerializeDocumentContentKeyword>
		{
			protected override OraXmlSerializeDocumentContentKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraXmlSerializeDocumentContentKeyword();
			}
			
			public override long Key
			{
				get { return OraXmlSerializeDocumentContentKeyword.uniqueKey; }
			}
		}
		
	}
	
	/// <summary>
	/// Same pattern for XmlTypes values; the parameterless constructor is private again, as in the
	/// first two classes.
	/// </summary>
	public class OraXmlTypesKeyword : OraKeyword
	{
		const long uniqueKey = 639276723781028144L;
		
		OraXmlTypesKeyword() { }
		
		internal OraXmlTypesKeyword(XmlTypes kind, ref Zenletia.Common.AST.EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}
		
		internal OraXmlTypesKeyword(string text, XmlTypes kind, ref Zenletia.Common.AST.AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}
		
		public static implicit operator OraXmlTypesKeyword(XmlTypes kind)
		{
			return OraEmit.Instance.XmlTypesKeyword(kind);
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.XmlTypesKeyword; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		
		private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraXmlTypesKeyword>
		{
			protected override OraXmlTypesKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraXmlTypesKeyword();
			}
			
			/// <summary>
			/// Must return this type's own key, because the key is what tells this serializer apart
			/// from the other six.
			/// </summary>
			public override long Key
			{
				get { return OraXmlTypesKeyword.uniqueKey; }
			}
		}
		
	}
}
