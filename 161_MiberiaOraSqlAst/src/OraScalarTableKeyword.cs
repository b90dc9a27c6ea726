/*
 * Holds a ScalarTable kind as an Oracle AST keyword, stored in OraKeyword as a Keyword. The
 * implicit operator delegates creation to OraEmit.Instance. A MEF-exported serializer builds empty
 * nodes and is told apart from the others by uniqueKey.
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
	/// Represents the OraScalarTableKeyword production of the Oracle Ast.
	/// </summary>
public class  OraScalarTableKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.ScalarTableKeyword; } }
	private const long uniqueKey = 639276723781024806L;
	/// <summary>
	/// Initialised once per type by Atom.GetNodeIndex, then shared by all instances through
	/// NodeIndex.
	/// </summary>
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	private OraScalarTableKeyword()
	{
	}

	internal OraScalarTableKeyword(ScalarTable kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	/// <summary>
	/// Unlike the EmitMetadata constructor, this one also records the keyword text.
	/// </summary>
	internal OraScalarTableKeyword(string text, ScalarTable kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator OraScalarTableKeyword ( ScalarTable kind )
	{
		return OraEmit.Instance.ScalarTableKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraScalarTableKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraScalarTableKeyword>
	{
		protected override OraScalarTableKeyword CreateObject(SerializerContext ctx)
		{
			return new OraScalarTableKeyword();
		}
		/// <summary>
		/// Returns the constant uniqueKey and never changes for this type.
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
