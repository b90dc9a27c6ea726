/*
 * Represents a keyword atom whose kind comes from ObjectPrivilegeKeywords and is cast to the
 * shared Keyword type for the OraKeyword base. Instances come from the internal constructors, from
 * an implicit conversion of a kind value, or from the nested serializer, which starts from an
 * empty instance made by the parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
	public class OraObjectPrivilegeKeyword : OraKeyword, IUnfixedAtom
	{
		const long uniqueKey = 638470613049745070;
		
		protected OraObjectPrivilegeKeyword()
		{}
		
		internal OraObjectPrivilegeKeyword(ObjectPrivilegeKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
		{
		}

		internal OraObjectPrivilegeKeyword(string text, ObjectPrivilegeKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Obtained once from Atom.GetNodeIndex when the class is initialised; NodeIndex returns it
		/// for every instance.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]		
		protected override int AstType { get { return OraConstants.ObjectPrivilegeKeyword; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected override int NodeIndex { get { return nodeIndex; } }

		/// <summary>
		/// Lets a kind value be used wherever this keyword is expected; the keyword is emitted
		/// through OraEmit with no comments attached.
		/// </summary>
		public static implicit operator OraObjectPrivilegeKeyword(ObjectPrivilegeKeywords kind)
		{
			return OraEmit.Instance.ObjectPrivilegeKeyword(kind, default(Comments));
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraObjectPrivilegeKeyword>
		{
			override protected OraObjectPrivilegeKeyword CreateObject(SerializerContext ctx)
			{
				return new OraObjectPrivilegeKeyword();
			}

			public override long Key { get { return uniqueKey; } }

		}
	}
}
