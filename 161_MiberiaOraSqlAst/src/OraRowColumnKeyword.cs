/*
 * Represents a RowColumn keyword choice in the Oracle AST by passing the kind, cast to Keyword, to
 * OraKeyword. Code can build it from a RowColumn value through the implicit conversion. The
 * exported Serializer supplies empty instances during deserialization and reports uniqueKey as its
 * identity.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents the OraRowColumnKeyword production of the Oracle Ast.
	/// </summary>
public class  OraRowColumnKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.RowColumnKeyword; } }
	private const long uniqueKey = 639276723781024020L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	private OraRowColumnKeyword()
	{
	}

	/// <summary>
	/// Metadata is passed by ref, so the base constructor works on the caller's variable rather
	/// than on a copy.
	/// </summary>
	internal OraRowColumnKeyword(RowColumn kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraRowColumnKeyword(string text, RowColumn kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator OraRowColumnKeyword ( RowColumn kind )
	{
		return OraEmit.Instance.RowColumnKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraRowColumnKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraRowColumnKeyword>
	{
		/// <summary>
		/// Returns a node with no kind or metadata set by this method.
		/// </summary>
		protected override OraRowColumnKeyword CreateObject(SerializerContext ctx)
		{
			return new OraRowColumnKeyword();
		}
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}
	}
}


}
