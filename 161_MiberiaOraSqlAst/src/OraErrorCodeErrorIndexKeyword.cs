/*
 * Keyword node for ErrorCodeErrorIndex. It holds its enum kind as a Keyword, reports an
 * OraConstants AST type and a node index fetched once per class, and is recreated by a nested
 * serializer exported to MEF.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// A token with the following form:
	/// ErrorCodeErrorIndex
	/// </summary>
	public class OraErrorCodeErrorIndexKeyword : OraKeyword
	{
		/// <summary>
		/// In-order static initialization reads OraLanguageServices.InitToken before GetNodeIndex.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ErrorCodeErrorIndexKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	/// <summary>
	/// Protected, so derived classes and the nested Serializer can make an empty node.
	/// </summary>
	protected OraErrorCodeErrorIndexKeyword() : base() {}

		internal OraErrorCodeErrorIndexKeyword(ErrorCodeErrorIndex kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		internal OraErrorCodeErrorIndexKeyword(string text, ErrorCodeErrorIndex kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		/// <summary>
		/// Builds the node from an enum value through OraEmit, with default(Comments).
		/// </summary>
		public static implicit operator OraErrorCodeErrorIndexKeyword(ErrorCodeErrorIndex kind)
		{
			return OraEmit.Instance.ErrorCodeErrorIndexKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	const long uniqueKey = 639276723781015088;

	/// <summary>
	/// Exported as ISerializerDelegate; CreateObject returns the blank node and Key returns
	/// uniqueKey.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraErrorCodeErrorIndexKeyword>, ISerializerDelegate
	{
		protected override OraErrorCodeErrorIndexKeyword CreateObject(SerializerContext ctx)
		{
			return new OraErrorCodeErrorIndexKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
