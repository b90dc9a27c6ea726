/*
 * Represents a PgTypeAlias value as a type-alias keyword node built on SqlTypeAliasKeywordBase
 * instead of PgKeyword. Both internal constructors cast the kind to Miberia.AnsiSql.AST.Keyword by
 * number before calling the base. The implicit operator goes through PgEmit.Instance, and the
 * nested serializer restores instances under uniqueKey.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgTypeAliasKeyword : SqlTypeAliasKeywordBase
	{
		/// <summary>
		/// Reported by the nested serializer's Key property.
		/// </summary>
		const long uniqueKey = 0x08DF_2ACB_0F3C_C792;

		/// <summary>
		/// Protected, so derived types and the nested serializer can create a blank node.
		/// </summary>
		protected PgTypeAliasKeyword()
			: base()
		{
		}

		internal PgTypeAliasKeyword(PgTypeAlias kind, ref EmitMetadata md)
			: base((Miberia.AnsiSql.AST.Keyword)kind, ref md)
		{
		}

		internal PgTypeAliasKeyword(string text, PgTypeAlias kind, ref AtomMetadata md)
			: base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md)
		{
		}
		
		public static implicit operator PgTypeAliasKeyword(PgTypeAlias kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.TypeAliasKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.TypeAliasKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		/// <summary>
		/// One index per type, set during static initialization and returned by NodeIndex for every
		/// instance.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgTypeAliasKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgTypeAliasKeyword CreateObject(SerializerContext ctx)
			{
				return new PgTypeAliasKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
