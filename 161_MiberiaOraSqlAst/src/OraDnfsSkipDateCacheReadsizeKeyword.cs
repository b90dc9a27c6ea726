/*
 * Syntax node for the DnfsSkipDateCacheReadsize keyword. Nodes are made by OraEmit, either
 * directly or through the implicit conversion from the enum, and a MEF-exported nested serializer
 * builds blank ones for deserialization, each reporting the class-wide node index.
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
	/// DnfsSkipDateCacheReadsize
	/// </summary>
	public class OraDnfsSkipDateCacheReadsizeKeyword : OraKeyword
	{
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		/// <summary>
		/// Computed once when the type initializes, after InitToken above; all instances share it.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DnfsSkipDateCacheReadsizeKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	private OraDnfsSkipDateCacheReadsizeKeyword() : base() {}

		/// <summary>
		/// Casting to Keyword lets this specific enum feed the general OraKeyword constructor.
		/// </summary>
		internal OraDnfsSkipDateCacheReadsizeKeyword(DnfsSkipDateCacheReadsize kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		internal OraDnfsSkipDateCacheReadsizeKeyword(string text, DnfsSkipDateCacheReadsize kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		/// <summary>
		/// Lets callers write the enum value where this node type is required.
		/// </summary>
		public static implicit operator OraDnfsSkipDateCacheReadsizeKeyword(DnfsSkipDateCacheReadsize kind)
		{
			return OraEmit.Instance.DnfsSkipDateCacheReadsizeKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	const long uniqueKey = 639276723781014362;

	/// <summary>
	/// Exported under ISerializerDelegate; it hides the base Serializer with new.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraDnfsSkipDateCacheReadsizeKeyword>, ISerializerDelegate
	{
		protected override OraDnfsSkipDateCacheReadsizeKeyword CreateObject(SerializerContext ctx)
		{
			return new OraDnfsSkipDateCacheReadsizeKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
