/*
 * Wraps a PgParallelKeywords value as a keyword node in the syntax tree. Nodes are built through
 * PgEmit, either directly via the internal constructors or from a bare enum value by the implicit
 * conversion. The nested serializer, exported for composition, recreates them from a blank
 * instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgParallelKeyword : PgKeyword
	{
		private PgParallelKeyword()
			: base()
		{
		}

		/// <summary>
		/// The kind is cast to Keyword by its numeric value, so the base receives the Keyword
		/// member with the same number.
		/// </summary>
		internal PgParallelKeyword(PgParallelKeywords kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		internal PgParallelKeyword(string text, PgParallelKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		public static implicit operator PgParallelKeyword(PgParallelKeywords kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.ParallelKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.ParallelKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C02F;
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgParallelKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgParallelKeyword CreateObject(SerializerContext ctx)
			{
				// Serialization relies on this private constructor, since the others need a kind
				// and metadata.
				return new PgParallelKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
