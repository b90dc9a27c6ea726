/*
 * Holds a ReturnReturning kind as an Oracle AST keyword node in the OraKeyword base. The implicit
 * conversion gets nodes from OraEmit.Instance. The internal constructors pass either emit metadata
 * alone or text with atom metadata. A MEF-exported serializer, matched by uniqueKey, rebuilds
 * nodes from a blank instance.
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
	/// Represents the OraReturnReturningKeyword production of the Oracle Ast.
	/// </summary>
public class  OraReturnReturningKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.ReturnReturningKeyword; } }
	private const long uniqueKey = 639276723781023884L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	/// <summary>
	/// Private, yet the nested Serializer can still call it, because a nested type may use its
	/// enclosing type's private members.
	/// </summary>
	private OraReturnReturningKeyword()
	{
	}

	internal OraReturnReturningKeyword(ReturnReturning kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraReturnReturningKeyword(string text, ReturnReturning kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	/// <summary>
	/// Whether the result is new or shared depends on the OraEmit factory method, not on this
	/// operator.
	/// </summary>
	public static implicit operator OraReturnReturningKeyword ( ReturnReturning kind )
	{
		return OraEmit.Instance.ReturnReturningKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraReturnReturningKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraReturnReturningKeyword>
	{
		protected override OraReturnReturningKeyword CreateObject(SerializerContext ctx)
		{
			return new OraReturnReturningKeyword();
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
