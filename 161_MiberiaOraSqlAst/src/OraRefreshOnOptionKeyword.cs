/*
 * Wraps a RefreshOnOption value as an Oracle AST keyword node, which the OraKeyword base holds as
 * a Keyword. Nodes come from the OraEmit factory through the implicit conversion, or from the two
 * internal constructors. The nested serializer, exported to MEF as an ISerializerDelegate and
 * keyed by uniqueKey, builds empty nodes through the protected constructor.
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
	/// Represents the OraRefreshOnOptionKeyword production of the Oracle Ast.
	/// </summary>
public class  OraRefreshOnOptionKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.RefreshOnOptionKeyword; } }
	private const long uniqueKey = 639276723781023636L;
	/// <summary>
	/// Assigned once, when the type initializes, so every instance reports the same index through
	/// NodeIndex.
	/// </summary>
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	internal OraRefreshOnOptionKeyword(RefreshOnOption kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraRefreshOnOptionKeyword(string text, RefreshOnOption kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	/// <summary>
	/// Lets a bare RefreshOnOption stand where this keyword is expected; the node comes from the
	/// shared OraEmit instance, not from a constructor here.
	/// </summary>
	public static implicit operator OraRefreshOnOptionKeyword ( RefreshOnOption kind )
	{
		return OraEmit.Instance.RefreshOnOptionKeyword(kind);
	}
	
	protected OraRefreshOnOptionKeyword()
	{
	}
	
	///<summary>
	///Allows creating instances of OraRefreshOnOptionKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraRefreshOnOptionKeyword>
	{
		protected override OraRefreshOnOptionKeyword CreateObject(SerializerContext ctx)
		{
			return new OraRefreshOnOptionKeyword();
		}
		/// <summary>
		/// Hands uniqueKey to the serializer base so this node type can be told apart from the
		/// other keyword types.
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
