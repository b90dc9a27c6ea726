/*
 * Syntax-tree node for the DeleteDisableEnable keyword. Instances come from OraEmit or the
 * implicit conversion from the enum, share one node index and an AST type constant, and are
 * recreated by a MEF-exported nested serializer.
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
	/// DeleteDisableEnable
	/// </summary>
	public class OraDeleteDisableEnableKeyword : OraKeyword
	{
		/// <summary>
		/// Reading this first, in textual initializer order, means OraLanguageServices has been
		/// touched before GetNodeIndex runs.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DeleteDisableEnableKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	/// <summary>
	/// Private, yet the nested Serializer can still call it because nested types see their
	/// container's private members.
	/// </summary>
	private OraDeleteDisableEnableKeyword() : base() {}

		/// <summary>
		/// The enum is cast to Keyword so the shared OraKeyword base stores it.
		/// </summary>
		internal OraDeleteDisableEnableKeyword(DeleteDisableEnable kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		internal OraDeleteDisableEnableKeyword(string text, DeleteDisableEnable kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		public static implicit operator OraDeleteDisableEnableKeyword(DeleteDisableEnable kind)
		{
			return OraEmit.Instance.DeleteDisableEnableKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	/// <summary>
	/// Returned by Serializer.Key to identify this node type's serializer.
	/// </summary>
	const long uniqueKey = 639276723781013673;

	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraDeleteDisableEnableKeyword>, ISerializerDelegate
	{
		protected override OraDeleteDisableEnableKeyword CreateObject(SerializerContext ctx)
		{
			return new OraDeleteDisableEnableKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
