/*
 * Carries a PgPredicateKeywords value as a keyword node for the PostgreSQL tree. The internal
 * constructors and the implicit enum conversion, which delegates to PgEmit.Instance, are the ways
 * in. The exported nested Serializer is the way back from serialized form, keyed by the class's
 * own constant.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgPredicateKeyword : PgKeyword
	{
		private PgPredicateKeyword()
			: base()
		{
		}

		internal PgPredicateKeyword(PgPredicateKeywords kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		internal PgPredicateKeyword(string text, PgPredicateKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		/// <summary>
		/// Converts without any caller-supplied comments: the default Comments value is passed to
		/// PgEmit's factory.
		/// </summary>
		public static implicit operator PgPredicateKeyword(PgPredicateKeywords kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.PredicateKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.PredicateKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C0BF;
		/// <summary>
		/// Fetched once per type at static initialization and returned unchanged by NodeIndex for
		/// every instance.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgPredicateKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgPredicateKeyword CreateObject(SerializerContext ctx)
			{
				return new PgPredicateKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
