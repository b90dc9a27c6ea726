/*
 * Wraps a SecureBasicFile kind as an Oracle AST keyword node held in OraKeyword as a Keyword.
 * Callers convert from SecureBasicFile through OraEmit.Instance, or use the internal constructors
 * with emit or atom metadata. The exported Serializer produces empty nodes and is identified by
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
	/// Represents the OraSecureBasicFileKeyword production of the Oracle Ast.
	/// </summary>
public class  OraSecureBasicFileKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.SecureBasicFileKeyword; } }
	private const long uniqueKey = 639276723781025214L;
	/// <summary>
	/// Computed once at type initialization; every instance's NodeIndex returns it.
	/// </summary>
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	protected OraSecureBasicFileKeyword()
	{
	}

	internal OraSecureBasicFileKeyword(SecureBasicFile kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraSecureBasicFileKeyword(string text, SecureBasicFile kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	/// <summary>
	/// Creation is delegated to OraEmit, so this operator holds no construction logic of its own.
	/// </summary>
	public static implicit operator OraSecureBasicFileKeyword ( SecureBasicFile kind )
	{
		return OraEmit.Instance.SecureBasicFileKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraSecureBasicFileKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraSecureBasicFileKeyword>
	{
		/// <summary>
		/// Calls the protected parameterless constructor, leaving the node unset.
		/// </summary>
		protected override OraSecureBasicFileKeyword CreateObject(SerializerContext ctx)
		{
			return new OraSecureBasicFileKeyword();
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
