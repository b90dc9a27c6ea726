/*
 * AST keyword node for EnforcedTrusted. Instances come from OraEmit, including through the
 * implicit conversion from the enum, share one node index per class, and are recreated during
 * deserialization by a MEF-exported serializer.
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
	/// EnforcedTrusted
	/// </summary>
	public class OraEnforcedTrustedKeyword : OraKeyword
	{
		/// <summary>
		/// Read before nodeIndex, since static initializers run in textual order.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.EnforcedTrustedKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	/// <summary>
	/// Both internal overloads cast the enum to Keyword; this one takes emit metadata, the next
	/// adds source text.
	/// </summary>
	internal OraEnforcedTrustedKeyword(EnforcedTrusted kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		internal OraEnforcedTrustedKeyword(string text, EnforcedTrusted kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		/// <summary>
		/// Protected parameterless constructor used by the nested Serializer's CreateObject.
		/// </summary>
		protected OraEnforcedTrustedKeyword() : base() {}

		public static implicit operator OraEnforcedTrustedKeyword(EnforcedTrusted kind)
		{
			return OraEmit.Instance.EnforcedTrustedKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	const long uniqueKey = 639276723781014958;

	/// <summary>
	/// Key returns uniqueKey; the export makes it discoverable as an ISerializerDelegate.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraEnforcedTrustedKeyword>, ISerializerDelegate
	{
		protected override OraEnforcedTrustedKeyword CreateObject(SerializerContext ctx)
		{
			return new OraEnforcedTrustedKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
