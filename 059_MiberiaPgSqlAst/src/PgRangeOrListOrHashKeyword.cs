/*
 * Represents a PgRangeOrListOrHashKeywords value as a keyword node. Both internal constructors
 * cast the kind to Keyword by number before handing it to PgKeyword; one adds the source text and
 * AtomMetadata, the other takes EmitMetadata. The implicit operator is the public entry point, and
 * the nested serializer is the persistence entry point.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgRangeOrListOrHashKeyword : PgKeyword
	{
		private PgRangeOrListOrHashKeyword()
			: base()
		{
		}

		internal PgRangeOrListOrHashKeyword(PgRangeOrListOrHashKeywords kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		internal PgRangeOrListOrHashKeyword(string text, PgRangeOrListOrHashKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		/// <summary>
		/// Any enum value converts implicitly; the node comes from PgEmit.Instance with default
		/// comments rather than from a constructor here.
		/// </summary>
		public static implicit operator PgRangeOrListOrHashKeyword(PgRangeOrListOrHashKeywords kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.RangeOrListOrHashKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.RangeOrListOrHashKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C318;
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgRangeOrListOrHashKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			/// <summary>
			/// Uses the private parameterless constructor, the only one that needs no kind or
			/// metadata.
			/// </summary>
			protected override PgRangeOrListOrHashKeyword CreateObject(SerializerContext ctx)
			{
				return new PgRangeOrListOrHashKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
