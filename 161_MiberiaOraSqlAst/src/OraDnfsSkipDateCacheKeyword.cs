/*
 * Keyword node for DnfsSkipDateCache. It can be built from its enum value through OraEmit, exposes
 * a fixed AST type and per-class node index, and is recreated during deserialization by a nested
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
	/// DnfsSkipDateCache
	/// </summary>
	public class OraDnfsSkipDateCacheKeyword : OraKeyword
	{
		/// <summary>
		/// Because initializers run top to bottom, this reads OraLanguageServices before
		/// Atom.GetNodeIndex below.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DnfsSkipDateCacheKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	/// <summary>
	/// Private constructor, still reachable from the nested Serializer, which has access to private
	/// members.
	/// </summary>
	private OraDnfsSkipDateCacheKeyword() : base() {}

		internal OraDnfsSkipDateCacheKeyword(DnfsSkipDateCache kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		internal OraDnfsSkipDateCacheKeyword(string text, DnfsSkipDateCache kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		/// <summary>
		/// Turns an enum value into a node via OraEmit, with default(Comments) for comments.
		/// </summary>
		public static implicit operator OraDnfsSkipDateCacheKeyword(DnfsSkipDateCache kind)
		{
			return OraEmit.Instance.DnfsSkipDateCacheKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	/// <summary>
	/// Serializer.Key reports this value.
	/// </summary>
	const long uniqueKey = 639276723781014174;

	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraDnfsSkipDateCacheKeyword>, ISerializerDelegate
	{
		protected override OraDnfsSkipDateCacheKeyword CreateObject(SerializerContext ctx)
		{
			return new OraDnfsSkipDateCacheKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
