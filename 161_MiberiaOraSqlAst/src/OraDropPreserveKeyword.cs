/*
 * DropPreserve keyword as an AST node. It stores its enum kind as a Keyword in OraKeyword, takes
 * its AST type from OraConstants and a class-wide node index from Atom, and is recreated by an
 * exported serializer.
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
	/// DropPreserve
	/// </summary>
	public class OraDropPreserveKeyword : OraKeyword
	{
		/// <summary>
		/// Ordered before nodeIndex; static initializers run in that order.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DropPreserveKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	/// <summary>
	/// Private; only code inside this class, including the nested Serializer, can make an empty
	/// node.
	/// </summary>
	private OraDropPreserveKeyword() : base() {}

		internal OraDropPreserveKeyword(DropPreserve kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		internal OraDropPreserveKeyword(string text, DropPreserve kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		/// <summary>
		/// Enum-to-node conversion through OraEmit.Instance, passing default(Comments).
		/// </summary>
		public static implicit operator OraDropPreserveKeyword(DropPreserve kind)
		{
			return OraEmit.Instance.DropPreserveKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	const long uniqueKey = 639276723781014504;

	/// <summary>
	/// Key returns uniqueKey; CreateObject hands back the blank node.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraDropPreserveKeyword>, ISerializerDelegate
	{
		protected override OraDropPreserveKeyword CreateObject(SerializerContext ctx)
		{
			return new OraDropPreserveKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
