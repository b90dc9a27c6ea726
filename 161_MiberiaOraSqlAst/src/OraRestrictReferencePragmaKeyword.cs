/*
 * Carries a RestrictReferencePragma kind as an Oracle AST keyword node, storing it in the
 * OraKeyword base cast to Keyword. Emitted nodes use the EmitMetadata constructor, and nodes with
 * source text use the AtomMetadata one. The MEF-exported serializer creates blank nodes and
 * identifies itself through uniqueKey.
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
	/// Represents the OraRestrictReferencePragmaKeyword production of the Oracle Ast.
	/// </summary>
public class  OraRestrictReferencePragmaKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.RestrictReferencePragmaKeyword; } }
	/// <summary>
	/// Returned as the serializer Key; each keyword class in this group has its own value.
	/// </summary>
	private const long uniqueKey = 639276723781023752L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	/// <summary>
	/// Protected, so only this type, its subclasses and the nested Serializer can make an empty
	/// node.
	/// </summary>
	protected OraRestrictReferencePragmaKeyword()
	{
	}

	internal OraRestrictReferencePragmaKeyword(RestrictReferencePragma kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	/// <summary>
	/// Takes the source text along with the kind, unlike the EmitMetadata overload, which passes
	/// only the kind.
	/// </summary>
	internal OraRestrictReferencePragmaKeyword(string text, RestrictReferencePragma kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator OraRestrictReferencePragmaKeyword ( RestrictReferencePragma kind )
	{
		return OraEmit.Instance.RestrictReferencePragmaKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraRestrictReferencePragmaKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraRestrictReferencePragmaKeyword>
	{
		protected override OraRestrictReferencePragmaKeyword CreateObject(SerializerContext ctx)
		{
			return new OraRestrictReferencePragmaKeyword();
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
