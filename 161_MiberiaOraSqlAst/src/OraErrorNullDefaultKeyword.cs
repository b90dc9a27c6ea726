/*
 * Syntax-tree node for the ErrorNullDefault keyword. OraEmit builds it from the enum value, all
 * instances report the class's single node index, and an exported nested serializer creates empty
 * instances when reading serialized trees.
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
	/// ErrorNullDefault
	/// </summary>
	public class OraErrorNullDefaultKeyword : OraKeyword
	{
		/// <summary>
		/// Listed first so its read happens before Atom.GetNodeIndex, since initializers run in
		/// order.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		static readonly int nodeIndex = Atom.GetNodeIndex();


			[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ErrorNullDefaultKeyword; } }
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
	



		#region Constructors
		
	/// <summary>
	/// Private, yet callable from the nested Serializer, which sees private members.
	/// </summary>
	private OraErrorNullDefaultKeyword() : base() {}

		/// <summary>
		/// Widens the enum to Keyword for the OraKeyword base.
		/// </summary>
		internal OraErrorNullDefaultKeyword(ErrorNullDefault kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
		internal OraErrorNullDefaultKeyword(string text, ErrorNullDefault kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

		public static implicit operator OraErrorNullDefaultKeyword(ErrorNullDefault kind)
		{
			return OraEmit.Instance.ErrorNullDefaultKeyword(kind, default(Comments));
		}

#endregion Constructors
	


















	const long uniqueKey = 639276723781015195;

	/// <summary>
	/// MEF finds this through its ISerializerDelegate export; new hides the base Serializer.
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	protected new class Serializer : Atom.Serializer<OraErrorNullDefaultKeyword>, ISerializerDelegate
	{
		protected override OraErrorNullDefaultKeyword CreateObject(SerializerContext ctx)
		{
			return new OraErrorNullDefaultKeyword();
		}
		public override long Key
		{
			get { return uniqueKey; }
		}
		
	}




	}
}
