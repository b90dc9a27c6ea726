/*
 * Turns a RaiseLevel value into a keyword node of the PostgreSQL tree. PgEmit builds nodes through
 * the two internal constructors or the implicit conversion. The nested exported serializer
 * recreates them from a blank instance identified by the class's constant key.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgRaiseLevelKeyword : PgKeyword
	{
		/// <summary>
		/// Protected rather than private, so derived types can use it as well as the serializer.
		/// </summary>
		protected PgRaiseLevelKeyword()
			: base()
		{
		}

		
		internal PgRaiseLevelKeyword(string text, RaiseLevel kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}

		internal PgRaiseLevelKeyword(RaiseLevel kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}
		
		/// <summary>
		/// Builds the node via PgEmit.Instance.RaiseLevelKeyword with the default Comments value.
		/// </summary>
		public static implicit operator PgRaiseLevelKeyword(RaiseLevel kind)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.RaiseLevelKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.RaiseLevelKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C284;
		/// <summary>
		/// One index per type, assigned at static initialization.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgRaiseLevelKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgRaiseLevelKeyword CreateObject(SerializerContext ctx)
			{
				return new PgRaiseLevelKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
