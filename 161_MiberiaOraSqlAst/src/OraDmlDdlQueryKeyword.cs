/*
 * AST keyword node for DmlDdlQuery. It wraps the enum value as a Keyword, takes its type from
 * OraConstants and its index from Atom once per class, and is restored through an exported
 * serializer.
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
	/// DmlDdlQuery
	/// </summary>
	public class OraDmlDdlQueryKeyword : OraKeyword
	{
		/// <summary>
		/// Initialized ahead of nodeIndex because static field initializers run in the order
		/// written.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DmlDdlQueryKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	protected OraDmlDdlQueryKeyword() : base() {}

		internal OraDmlDdlQueryKeyword(DmlDdlQuery kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		/// <summary>
		/// Used with source text; the kind is widened to Keyword like the metadata-only overload
		/// above.
		/// </summary>
		internal OraDmlDdlQueryKeyword(string text, DmlDdlQuery kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		public static implicit operator OraDmlDdlQueryKeyword(DmlDdlQuery kind)
		{
			return OraEmit.Instance.DmlDdlQueryKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	const long uniqueKey = 639276723781013931;

	/// <summary>
	/// CreateObject returns an empty node that the serializer base works with; Key returns
	/// uniqueKey.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraDmlDdlQueryKeyword>, ISerializerDelegate
	{
		protected override OraDmlDdlQueryKeyword CreateObject(SerializerContext ctx)
		{
			return new OraDmlDdlQueryKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
