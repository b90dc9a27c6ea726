/*
 * Keyword node for the DNFSDisableDirectory kind. It is built from the enum value through OraEmit,
 * reports a fixed AST type and a per-class node index, and a nested serializer exported to MEF
 * recreates it.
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
	/// DNFSDisableDirectory
	/// </summary>
	public class OraDNFSDisableDirectoryKeyword : OraKeyword
	{
		/// <summary>
		/// Static initializers run in textual order, so OraLanguageServices.InitToken is read
		/// before Atom.GetNodeIndex is called below.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DNFSDisableDirectoryKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	protected OraDNFSDisableDirectoryKeyword() : base() {}

		/// <summary>
		/// Widens the specific enum to the shared Keyword type for OraKeyword; the next overload
		/// also carries source text and atom metadata.
		/// </summary>
		internal OraDNFSDisableDirectoryKeyword(DNFSDisableDirectory kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		internal OraDNFSDisableDirectoryKeyword(string text, DNFSDisableDirectory kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		/// <summary>
		/// Lets a DNFSDisableDirectory value be used directly where this node is expected, passing
		/// default(Comments) to the factory.
		/// </summary>
		public static implicit operator OraDNFSDisableDirectoryKeyword(DNFSDisableDirectory kind)
		{
			return OraEmit.Instance.DNFSDisableDirectoryKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	const long uniqueKey = 639276723781014069;

	/// <summary>
	/// Found through its ISerializerDelegate export; CreateObject supplies a blank node from the
	/// parameterless constructor.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraDNFSDisableDirectoryKeyword>, ISerializerDelegate
	{
		protected override OraDNFSDisableDirectoryKeyword CreateObject(SerializerContext ctx)
		{
			return new OraDNFSDisableDirectoryKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
