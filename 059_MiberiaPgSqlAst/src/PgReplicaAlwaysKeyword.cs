/*
 * Wraps a ReplicaAlwaysKeyword value as a keyword atom. PgEmit creates nodes through the internal
 * constructors or the implicit operator, and the nested serializer exported as ISerializerDelegate
 * rebuilds them. AstType and NodeIndex give fixed per-type values; the index is fetched once from
 * Atom.GetNodeIndex.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgReplicaAlwaysKeyword : PgKeyword
	{
		private PgReplicaAlwaysKeyword()
			: base()
		{
		}

		internal PgReplicaAlwaysKeyword(ReplicaAlwaysKeyword kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		/// <summary>
		/// Keeps the source text next to the kind; the kind reaches PgKeyword as the Keyword with
		/// the same underlying number.
		/// </summary>
		internal PgReplicaAlwaysKeyword(string text, ReplicaAlwaysKeyword kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		public static implicit operator PgReplicaAlwaysKeyword(ReplicaAlwaysKeyword kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.ReplicaAlwaysKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.ReplicaAlwaysKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C42D;
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgReplicaAlwaysKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgReplicaAlwaysKeyword CreateObject(SerializerContext ctx)
			{
				return new PgReplicaAlwaysKeyword();
			}

			/// <summary>
			/// Returns this type's constant key, which differs from every other key in this set of
			/// classes.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
