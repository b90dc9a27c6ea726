/*
 * Wraps a SetStorageKeyword value as a keyword atom. The internal constructors and the implicit
 * conversion through PgEmit.Instance create nodes. The nested exported serializer recreates them
 * from a blank object and reports the class's constant key.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgSetStorageKeyword : PgKeyword
	{
		private PgSetStorageKeyword()
			: base()
		{
		}

		internal PgSetStorageKeyword(SetStorageKeyword kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		/// <summary>
		/// Keeps the text as read; the kind is cast by number to Keyword for PgKeyword.
		/// </summary>
		internal PgSetStorageKeyword(string text, SetStorageKeyword kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		/// <summary>
		/// Any SetStorageKeyword value converts implicitly; PgEmit builds the node with default
		/// comments.
		/// </summary>
		public static implicit operator PgSetStorageKeyword(SetStorageKeyword kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.SetStorageKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.SetStorageKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C706;
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgSetStorageKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgSetStorageKeyword CreateObject(SerializerContext ctx)
			{
				// Uses the private constructor, since the others need a kind and metadata.
				return new PgSetStorageKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
