/*
 * Stores a RowCountBulkRowCount kind as an Oracle AST keyword, with OraKeyword holding it as a
 * Keyword. The conversion operator routes creation through OraEmit.Instance. A MEF-exported
 * serializer creates empty nodes through the protected constructor and is identified by uniqueKey.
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
	/// Represents the OraRowCountBulkRowCountKeyword production of the Oracle Ast.
	/// </summary>
public class  OraRowCountBulkRowCountKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.RowCountBulkRowCountKeyword; } }
	private const long uniqueKey = 639276723781024150L;
	/// <summary>
	/// Read once per type, at type initialization; NodeIndex returns this cached value for every
	/// instance.
	/// </summary>
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	protected OraRowCountBulkRowCountKeyword()
	{
	}

	/// <summary>
	/// The cast to Keyword lets all keyword node types share one base constructor whatever their
	/// kind type.
	/// </summary>
	internal OraRowCountBulkRowCountKeyword(RowCountBulkRowCount kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraRowCountBulkRowCountKeyword(string text, RowCountBulkRowCount kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator OraRowCountBulkRowCountKeyword ( RowCountBulkRowCount kind )
	{
		return OraEmit.Instance.RowCountBulkRowCountKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraRowCountBulkRowCountKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraRowCountBulkRowCountKeyword>
	{
		/// <summary>
		/// Uses the parameterless constructor, so the node starts without kind or text.
		/// </summary>
		protected override OraRowCountBulkRowCountKeyword CreateObject(SerializerContext ctx)
		{
			return new OraRowCountBulkRowCountKeyword();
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
