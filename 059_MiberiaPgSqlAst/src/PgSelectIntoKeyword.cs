/*
 * Turns PgSelectIntoKeywords values into keyword nodes. PgEmit creates them through the internal
 * constructors, or the implicit operator does so via PgEmit.Instance. The nested serializer,
 * exported for composition, restores them starting from a blank instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgSelectIntoKeyword : PgKeyword
	{
		private PgSelectIntoKeyword()
			: base()
		{
		}

		internal PgSelectIntoKeyword(PgSelectIntoKeywords kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		/// <summary>
		/// Text-bearing constructor; the kind and AtomMetadata are forwarded, with the kind cast by
		/// number to Keyword.
		/// </summary>
		internal PgSelectIntoKeyword(string text, PgSelectIntoKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		/// <summary>
		/// Implicit, so an enum value can be passed wherever this node type is expected.
		/// </summary>
		public static implicit operator PgSelectIntoKeyword(PgSelectIntoKeywords kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.SelectIntoKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.SelectIntoKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C5EA;
		/// <summary>
		/// Static per type, fetched once from Atom.GetNodeIndex.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgSelectIntoKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgSelectIntoKeyword CreateObject(SerializerContext ctx)
			{
				return new PgSelectIntoKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
