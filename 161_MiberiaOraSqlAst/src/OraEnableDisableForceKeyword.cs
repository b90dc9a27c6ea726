/*
 * Represents the EnableDisableForce keyword in the syntax tree. It is built from its enum value
 * through OraEmit, reports an OraConstants AST type and a per-class node index, and is recreated
 * by an exported nested serializer.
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
	/// EnableDisableForce
	/// </summary>
	public class OraEnableDisableForceKeyword : OraKeyword
	{
		/// <summary>
		/// Static initializers run in order, so this precedes the GetNodeIndex call.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.EnableDisableForceKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	/// <summary>
	/// Protected, letting subclasses and the nested Serializer create an empty node.
	/// </summary>
	protected OraEnableDisableForceKeyword() : base() {}

		internal OraEnableDisableForceKeyword(EnableDisableForce kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		/// <summary>
		/// Takes the token's source text as well; the kind is widened to Keyword.
		/// </summary>
		internal OraEnableDisableForceKeyword(string text, EnableDisableForce kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		public static implicit operator OraEnableDisableForceKeyword(EnableDisableForce kind)
		{
			return OraEmit.Instance.EnableDisableForceKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	const long uniqueKey = 639276723781014793;

	/// <summary>
	/// Discovered by MEF via the ISerializerDelegate export; new hides the inherited Serializer.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraEnableDisableForceKeyword>, ISerializerDelegate
	{
		protected override OraEnableDisableForceKeyword CreateObject(SerializerContext ctx)
		{
			return new OraEnableDisableForceKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
