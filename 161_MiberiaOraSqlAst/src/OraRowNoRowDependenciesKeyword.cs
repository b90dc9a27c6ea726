/*
 * Wraps a RowNoRowDependencies kind as an Oracle AST keyword node in the OraKeyword base. Code
 * converts from the enum-like kind through OraEmit.Instance, or builds nodes directly with emit or
 * atom metadata. The exported Serializer makes empty nodes for deserialization and answers with
 * uniqueKey.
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
	/// Represents the OraRowNoRowDependenciesKeyword production of the Oracle Ast.
	/// </summary>
public class  OraRowNoRowDependenciesKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.RowNoRowDependenciesKeyword; } }
	/// <summary>
	/// Serializer key for this type; it differs from the keys of the sibling keyword classes shown.
	/// </summary>
	private const long uniqueKey = 639276723781024420L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	/// <summary>
	/// Protected rather than private, so subclasses can also build an empty node.
	/// </summary>
	protected OraRowNoRowDependenciesKeyword()
	{
	}

	internal OraRowNoRowDependenciesKeyword(RowNoRowDependencies kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	/// <summary>
	/// The text argument travels to the base with the kind, so a node can keep the spelling it was
	/// read with.
	/// </summary>
	internal OraRowNoRowDependenciesKeyword(string text, RowNoRowDependencies kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator OraRowNoRowDependenciesKeyword ( RowNoRowDependencies kind )
	{
		return OraEmit.Instance.RowNoRowDependenciesKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraRowNoRowDependenciesKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraRowNoRowDependenciesKeyword>
	{
		protected override OraRowNoRowDependenciesKeyword CreateObject(SerializerContext ctx)
		{
			return new OraRowNoRowDependenciesKeyword();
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
