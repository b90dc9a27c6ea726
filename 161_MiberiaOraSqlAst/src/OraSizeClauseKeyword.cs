/*
 * Represents a SizeClauseKeyword kind as the Oracle AST node OraSizeClauseKeyword, which passes
 * the kind to OraKeyword cast to Keyword. Conversions go through OraEmit.Instance. The
 * MEF-exported Serializer creates blank nodes through the protected constructor and reports
 * uniqueKey as its key.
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
	/// Represents the OraSizeClauseKeyword production of the Oracle Ast.
	/// </summary>
public class  OraSizeClauseKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.SizeClauseKeyword; } }
	/// <summary>
	/// Constant key for this type's serializer; no other keyword class shown uses this value.
	/// </summary>
	private const long uniqueKey = 639276723781025349L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	protected OraSizeClauseKeyword()
	{
	}

	/// <summary>
	/// The parameter type is named SizeClauseKeyword; it is the kind value, not this node class.
	/// </summary>
	internal OraSizeClauseKeyword(SizeClauseKeyword kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraSizeClauseKeyword(string text, SizeClauseKeyword kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator OraSizeClauseKeyword ( SizeClauseKeyword kind )
	{
		return OraEmit.Instance.SizeClauseKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraSizeClauseKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraSizeClauseKeyword>
	{
		/// <summary>
		/// Returns an empty node; this method sets no kind or metadata.
		/// </summary>
		protected override OraSizeClauseKeyword CreateObject(SerializerContext ctx)
		{
			return new OraSizeClauseKeyword();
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
