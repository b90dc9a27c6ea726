/*
 * Carries a ScnTimestamp kind as the Oracle AST keyword node OraScnOrTimestampKeyword, which the
 * OraKeyword base stores as a Keyword. Nodes come from OraEmit through the implicit conversion or
 * from the two internal constructors. The MEF-exported serializer creates empty ones, keyed by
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
	/// Represents the OraScnOrTimestampKeyword production of the Oracle Ast.
	/// </summary>
public class  OraScnOrTimestampKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.ScnOrTimestampKeyword; } }
	private const long uniqueKey = 639276723781025081L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	/// <summary>
	/// Protected, so subclasses and the nested Serializer can create an empty node.
	/// </summary>
	protected OraScnOrTimestampKeyword()
	{
	}

	/// <summary>
	/// The kind parameter is of type ScnTimestamp; the cast to Keyword adapts it to the base
	/// constructor.
	/// </summary>
	internal OraScnOrTimestampKeyword(ScnTimestamp kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraScnOrTimestampKeyword(string text, ScnTimestamp kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator OraScnOrTimestampKeyword ( ScnTimestamp kind )
	{
		return OraEmit.Instance.ScnOrTimestampKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraScnOrTimestampKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraScnOrTimestampKeyword>
	{
		protected override OraScnOrTimestampKeyword CreateObject(SerializerContext ctx)
		{
			return new OraScnOrTimestampKeyword();
		}
		/// <summary>
		/// Exposes the per-class constant so this node type has its own serializer identity.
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
