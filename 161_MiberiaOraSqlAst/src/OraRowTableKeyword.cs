/*
 * Puts a RowTable kind into the Oracle AST as a keyword node, with OraKeyword keeping it as a
 * Keyword. Conversions obtain nodes from OraEmit.Instance. The MEF-exported serializer uses the
 * private parameterless constructor and is recognised by uniqueKey.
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
	/// Represents the OraRowTableKeyword production of the Oracle Ast.
	/// </summary>
public class  OraRowTableKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.RowTableKeyword; } }
	private const long uniqueKey = 639276723781024562L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	/// <summary>
	/// Private; only this class and its nested Serializer can create a blank node.
	/// </summary>
	private OraRowTableKeyword()
	{
	}

	internal OraRowTableKeyword(RowTable kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraRowTableKeyword(string text, RowTable kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	/// <summary>
	/// Converting a RowTable value yields whatever RowTableKeyword the emitter factory returns.
	/// </summary>
	public static implicit operator OraRowTableKeyword ( RowTable kind )
	{
		return OraEmit.Instance.RowTableKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraRowTableKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraRowTableKeyword>
	{
		protected override OraRowTableKeyword CreateObject(SerializerContext ctx)
		{
			return new OraRowTableKeyword();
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
