/*
 * Models a RowIdTypes keyword in the Oracle AST, handing the kind to OraKeyword as a Keyword.
 * Creation goes through OraEmit for conversions, through the internal constructors for emit or
 * parse metadata, and through the exported serializer for blank instances keyed by uniqueKey.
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
	/// Represents the OraRowIdTypeKeyword production of the Oracle Ast.
	/// </summary>
public class  OraRowIdTypeKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.RowIdTypeKeyword; } }
	private const long uniqueKey = 639276723781024276L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	private OraRowIdTypeKeyword()
	{
	}

	/// <summary>
	/// For nodes built from a kind alone; the text overload below also records the source spelling.
	/// </summary>
	internal OraRowIdTypeKeyword(RowIdTypes kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraRowIdTypeKeyword(string text, RowIdTypes kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	/// <summary>
	/// Any RowIdTypes value converts to a node here, with no check in this code.
	/// </summary>
	public static implicit operator OraRowIdTypeKeyword ( RowIdTypes kind )
	{
		return OraEmit.Instance.RowIdTypeKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraRowIdTypeKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraRowIdTypeKeyword>
	{
		protected override OraRowIdTypeKeyword CreateObject(SerializerContext ctx)
		{
			return new OraRowIdTypeKeyword();
		}
		/// <summary>
		/// Constant per class, so every serializer instance for this type reports the same key.
		/// </summary>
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
