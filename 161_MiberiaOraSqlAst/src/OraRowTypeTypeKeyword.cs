/*
 * Represents a RowTypeType kind as a keyword node of the Oracle AST, passing it to OraKeyword cast
 * to Keyword. Instances come from OraEmit through the implicit conversion, or from the internal
 * constructors. The exported Serializer creates blanks for deserialization and identifies itself
 * by uniqueKey.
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
	/// Represents the OraRowTypeTypeKeyword production of the Oracle Ast.
	/// </summary>
public class  OraRowTypeTypeKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.RowTypeTypeKeyword; } }
	/// <summary>
	/// Constant key reported by the serializer; it is unique among the keyword classes here.
	/// </summary>
	private const long uniqueKey = 639276723781024663L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	private OraRowTypeTypeKeyword()
	{
	}

	/// <summary>
	/// Passes the metadata by ref to the base constructor, which receives the caller's variable
	/// itself.
	/// </summary>
	internal OraRowTypeTypeKeyword(RowTypeType kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraRowTypeTypeKeyword(string text, RowTypeType kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator OraRowTypeTypeKeyword ( RowTypeType kind )
	{
		return OraEmit.Instance.RowTypeTypeKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraRowTypeTypeKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraRowTypeTypeKeyword>
	{
		/// <summary>
		/// Reaches the private constructor through nested-type access, so the node starts with
		/// nothing set.
		/// </summary>
		protected override OraRowTypeTypeKeyword CreateObject(SerializerContext ctx)
		{
			return new OraRowTypeTypeKeyword();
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
