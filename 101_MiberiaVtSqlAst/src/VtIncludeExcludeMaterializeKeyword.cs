/*
 * Models a keyword atom whose kind is an IncludeExcludeMaterializeKeyword value, stored as a
 * Keyword in the VtKeyword base. Callers get nodes from the internal constructors or from the
 * implicit conversion, which delegates to VtEmit.Instance. The nested serializer, exported through
 * MEF, recreates them.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Vt.Sql.Ast
{
	public class VtIncludeExcludeMaterializeKeyword : VtKeyword
	{
		static readonly Nil InitToken = VtLanguageServices.InitToken;
		/// <summary>
		/// Private, but the nested Serializer can still call it because nested types share the
		/// class's access.
		/// </summary>
		private VtIncludeExcludeMaterializeKeyword() : base() {}

		/// <summary>
		/// The text comes from ToText on the cast kind, so the enum value must index the matching
		/// entry of VtKeywordExt.Values.
		/// </summary>
		internal VtIncludeExcludeMaterializeKeyword(IncludeExcludeMaterializeKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}
		
			internal VtIncludeExcludeMaterializeKeyword(string text, IncludeExcludeMaterializeKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}
		
		public static implicit operator VtIncludeExcludeMaterializeKeyword(IncludeExcludeMaterializeKeyword kind)
		{
			return VtEmit.Instance.IncludeExcludeMaterializeKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.IncludeExcludeMaterializeKeyword; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730854756;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtIncludeExcludeMaterializeKeyword>
		{
			protected override VtIncludeExcludeMaterializeKeyword CreateObject( SerializerContext ctx )
			{
				return new VtIncludeExcludeMaterializeKeyword();
			}

			/// <summary>
			/// Unique key associated to this serializer.
			/// </summary>

			public override long Key
			{
				get { return uniqueKey; }
			}
		}
	}
}
