/*
 * Holds a PgPseudoTypeKeywords value as a keyword node. Construction goes through PgEmit: the emit
 * constructor takes only a kind, the other keeps the source text too, and the implicit operator
 * turns an enum value into a node via PgEmit.Instance. The nested serializer, exported as an
 * ISerializerDelegate, restores instances.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgPseudoTypeKeyword : PgKeyword
	{
		private PgPseudoTypeKeyword()
			: base()
		{
		}

		internal PgPseudoTypeKeyword(PgPseudoTypeKeywords kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		/// <summary>
		/// Text-carrying constructor; the kind is passed to PgKeyword as the Keyword with the same
		/// numeric value.
		/// </summary>
		internal PgPseudoTypeKeyword(string text, PgPseudoTypeKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		public static implicit operator PgPseudoTypeKeyword(PgPseudoTypeKeywords kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.PseudoTypeKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.PseudoTypeKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C151;
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgPseudoTypeKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgPseudoTypeKeyword CreateObject(SerializerContext ctx)
			{
				// Supplies the object the serializer restores, built with the private
				// parameterless constructor.
				return new PgPseudoTypeKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
