/*
 * Represents a SetReset value as a keyword node. PgEmit produces nodes through the internal
 * constructors or the implicit conversion. The nested serializer recreates them from the private
 * parameterless constructor and is identified by the class's constant key.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
	public class PgSetResetKeyword : PgKeyword
	{
		private PgSetResetKeyword()
			: base()
		{
		}

		/// <summary>
		/// Emit constructor: the SetReset kind becomes the Keyword with the same numeric value, and
		/// only EmitMetadata accompanies it.
		/// </summary>
		internal PgSetResetKeyword(SetReset kind, ref EmitMetadata md)
			: base((Keyword) kind, ref md)
		{
		}

		internal PgSetResetKeyword(string text, SetReset kind, ref AtomMetadata md)
			: base(text, (Keyword) kind, ref md)
		{
		}
		
		public static implicit operator PgSetResetKeyword(SetReset kind)
		{
			var emitServices = PgEmit.Instance;
			// Delegates to PgEmit.Instance.SetResetKeyword, passing the default Comments value.
			return emitServices.SetResetKeyword(kind, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// ANsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.SetResetKeyword; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C678;
		/// <summary>
		/// Fixed once for the type at static initialization and shared by all instances.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<PgSetResetKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgSetResetKeyword CreateObject(SerializerContext ctx)
			{
				return new PgSetResetKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}
}
