/*
 * Represents the DirectNodirectIO keyword as an AST node. OraEmit builds it from the enum value,
 * each instance reports the class's single node index, and the exported nested serializer creates
 * empty instances for deserialization.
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
	/// DirectNodirectIO
	/// </summary>
	public class OraDirectNodirectIOKeyword : OraKeyword
	{
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		/// <summary>
		/// Taken once at type initialization, so every DirectNodirectIO node returns the same
		/// index.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DirectNodirectIOKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	/// <summary>
	/// Protected, so derived classes as well as the nested Serializer can create an empty node.
	/// </summary>
	protected OraDirectNodirectIOKeyword() : base() {}

		internal OraDirectNodirectIOKeyword(DirectNodirectIO kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		internal OraDirectNodirectIOKeyword(string text, DirectNodirectIO kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		/// <summary>
		/// Implicit conversion: assigning the enum goes through OraEmit.Instance with
		/// default(Comments).
		/// </summary>
		public static implicit operator OraDirectNodirectIOKeyword(DirectNodirectIO kind)
		{
			return OraEmit.Instance.DirectNodirectIOKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	const long uniqueKey = 639276723781013803;

	/// <summary>
	/// MEF discovers this through the ISerializerDelegate export; new hides the inherited
	/// Serializer.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraDirectNodirectIOKeyword>, ISerializerDelegate
	{
		protected override OraDirectNodirectIOKeyword CreateObject(SerializerContext ctx)
		{
			return new OraDirectNodirectIOKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
