/*
 * Models a ScaleShard keyword node in the Oracle AST, with the kind held by OraKeyword as a
 * Keyword. The conversion from ScaleShard goes through the OraEmit singleton. An exported
 * Serializer makes blank nodes through the private constructor and reports uniqueKey.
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
	/// Represents the OraScaleShardKeyword production of the Oracle Ast.
	/// </summary>
public class  OraScaleShardKeyword : OraKeyword, IUnfixedAtom
{	
	
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.ScaleShardKeyword; } }
	private const long uniqueKey = 639276723781024949L;
	private static readonly int nodeIndex = Atom.GetNodeIndex();
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
	/// <summary>
	/// Private, so outside code must use the emitter or the internal constructors; the nested
	/// Serializer is the exception.
	/// </summary>
	private OraScaleShardKeyword()
	{
	}

	internal OraScaleShardKeyword(ScaleShard kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	}

	internal OraScaleShardKeyword(string text, ScaleShard kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator OraScaleShardKeyword ( ScaleShard kind )
	{
		// A ScaleShard value becomes a node through the emitter's ScaleShardKeyword method.
		return OraEmit.Instance.ScaleShardKeyword(kind);
	}
	
	///<summary>
	///Allows creating instances of OraScaleShardKeyword.
	///</summary>
	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<OraScaleShardKeyword>
	{
		/// <summary>
		/// Blank node with no kind or metadata set here.
		/// </summary>
		protected override OraScaleShardKeyword CreateObject(SerializerContext ctx)
		{
			return new OraScaleShardKeyword();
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
