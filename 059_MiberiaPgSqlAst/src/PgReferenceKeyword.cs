/*
 * Keyword node for PgReferenceKeywords values. PgEmit creates it through the internal
 * constructors, or it is made from an enum value by the implicit conversion. The nested serializer
 * restores it and is exported through MEF's Export attribute.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgReferenceKeyword : PgKeyword
	{
		/// <summary>
		/// Protected, so subclasses and the nested serializer can both create a blank node.
		/// </summary>
		protected PgReferenceKeyword()
			: base()
		{
		}

		
		internal PgReferenceKeyword(string text, PgReferenceKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}

		/// <summary>
		/// Emit path: only the kind, numerically cast to Keyword, and the emit metadata are passed
		/// on.
		/// </summary>
		internal PgReferenceKeyword(PgReferenceKeywords kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}
		
		public static implicit operator PgReferenceKeyword(PgReferenceKeywords kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.ReferenceKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.ReferenceKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C3A4;
		/// <summary>
		/// Per-type index, fixed when static fields initialize.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgReferenceKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgReferenceKeyword CreateObject(SerializerContext ctx)
			{
				return new PgReferenceKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
