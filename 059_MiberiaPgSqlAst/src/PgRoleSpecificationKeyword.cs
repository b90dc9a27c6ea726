/*
 * Carries a PgRoleSpecificationKeywords value as a keyword node in the syntax tree. The emit
 * constructor needs only a kind and EmitMetadata, while the other also takes the text as read. The
 * implicit operator lets callers pass a bare enum value and gets the node from PgEmit.Instance,
 * and the nested serializer recreates nodes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgRoleSpecificationKeyword : PgKeyword
	{
		private PgRoleSpecificationKeyword()
			: base()
		{
		}

		internal PgRoleSpecificationKeyword(PgRoleSpecificationKeywords kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		internal PgRoleSpecificationKeyword(string text, PgRoleSpecificationKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		/// <summary>
		/// The caller supplies no comments; the factory receives the default Comments value.
		/// </summary>
		public static implicit operator PgRoleSpecificationKeyword(PgRoleSpecificationKeywords kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.RoleSpecificationKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.RoleSpecificationKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C4B9;
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgRoleSpecificationKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgRoleSpecificationKeyword CreateObject(SerializerContext ctx)
			{
				// Blank node from the private constructor, reachable here because the serializer
				// is nested.
				return new PgRoleSpecificationKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
