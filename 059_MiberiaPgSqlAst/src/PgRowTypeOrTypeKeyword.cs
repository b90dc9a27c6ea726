/*
 * Keyword node for the PgRowTypeOrTypeKeywords set. PgEmit makes instances through the internal
 * constructors or the implicit enum conversion. The nested serializer restores them, reports the
 * class's constant key and creates blank objects via the private constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgRowTypeOrTypeKeyword : PgKeyword
	{
		private PgRowTypeOrTypeKeyword()
			: base()
		{
		}

		/// <summary>
		/// Casting to Keyword keeps the numeric value, so the base sees the Keyword member with
		/// that number.
		/// </summary>
		internal PgRowTypeOrTypeKeyword(PgRowTypeOrTypeKeywords kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		internal PgRowTypeOrTypeKeyword(string text, PgRowTypeOrTypeKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		public static implicit operator PgRowTypeOrTypeKeyword(PgRowTypeOrTypeKeywords kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.RowTypeOrTypeKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.RowTypeOrTypeKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C553;
		/// <summary>
		/// Computed once per type and reported by NodeIndex for all instances.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgRowTypeOrTypeKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgRowTypeOrTypeKeyword CreateObject(SerializerContext ctx)
			{
				return new PgRowTypeOrTypeKeyword();
			}

			/// <summary>
			/// Serializer key; each keyword class here holds a different constant.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
