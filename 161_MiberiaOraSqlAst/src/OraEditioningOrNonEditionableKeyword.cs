/*
 * Keyword node for EditioningOrNonEditionable. OraEmit creates it from the enum value, every
 * instance shares the node index fetched from Atom when the class initializes, and a nested
 * serializer exported to MEF supplies empty instances for deserialization.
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
	/// EditioningOrNonEditionable
	/// </summary>
	public class OraEditioningOrNonEditionableKeyword : OraKeyword
	{
		/// <summary>
		/// Written first so that, with in-order static initialization,
		/// OraLanguageServices.InitToken is read before GetNodeIndex.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.EditioningOrNonEditionableKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	private OraEditioningOrNonEditionableKeyword() : base() {}

		/// <summary>
		/// The enum kind is cast to Keyword for the base; this overload takes emit metadata rather
		/// than source text.
		/// </summary>
		internal OraEditioningOrNonEditionableKeyword(EditioningOrNonEditionable kind, ref EmitMetadata md) : base((Keyword) kind, ref md) { }
		internal OraEditioningOrNonEditionableKeyword(string text, EditioningOrNonEditionable kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }

		/// <summary>
		/// Implicit conversion so an enum value can be passed where this node is expected.
		/// </summary>
		public static implicit operator OraEditioningOrNonEditionableKeyword(EditioningOrNonEditionable kind)
		{
			return OraEmit.Instance.EditioningOrNonEditionableKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	/// <summary>
	/// Identifies this serializer through Serializer.Key.
	/// </summary>
	const long uniqueKey = 639276723781014633;

	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraEditioningOrNonEditionableKeyword>, ISerializerDelegate
	{
		protected override OraEditioningOrNonEditionableKeyword CreateObject(SerializerContext ctx)
		{
			return new OraEditioningOrNonEditionableKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
