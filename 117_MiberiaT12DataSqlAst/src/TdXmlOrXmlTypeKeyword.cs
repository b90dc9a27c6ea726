/*
 * Keyword atom whose kind comes from the XmlOrXmlType enumeration and is cast to Keyword when
 * passed to TdKeyword. Nodes are made by the internal constructors, which carry emit or atom
 * metadata, or by the implicit conversion through TdEmit. The Serializer creates an empty instance
 * with the private parameterless constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
using Sequence = Zenletia.Common.AST.Sequence;

namespace Miberia.T12Data.Sql.Ast
{
	
	public class TdXmlOrXmlTypeKeyword : TdKeyword, IUnfixedAtom
	{
		const long uniqueKey = 639276723624458641L;

		private TdXmlOrXmlTypeKeyword()
        { }

		internal TdXmlOrXmlTypeKeyword(XmlOrXmlType kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { } 

		internal TdXmlOrXmlTypeKeyword(string text, XmlOrXmlType kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }  


		/// <summary>
		/// Lets callers pass an XmlOrXmlType value where this keyword is expected; each conversion
		/// asks TdEmit.Instance for the node.
		/// </summary>
		public static implicit operator TdXmlOrXmlTypeKeyword(
			XmlOrXmlType kind)
		{
			return TdEmit.Instance.XmlOrXmlTypeKeyword(kind);
		}


		protected override int AstType
		{
			[ExcludeFromCodeCoverage]
			get { return TdConstants.XmlOrXmlTypeKeyword; }
		}

		protected override int NodeIndex
		{
			[ExcludeFromCodeCoverage]
			get { return nodeIndex; }
		}

		/// <summary>
		/// Assigned once, when the type is initialized, from Atom.GetNodeIndex, and returned by
		/// NodeIndex.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdXmlOrXmlTypeKeyword>
		{
			protected override TdXmlOrXmlTypeKeyword CreateObject(SerializerContext ctx)
			{
			    return new TdXmlOrXmlTypeKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	
}
