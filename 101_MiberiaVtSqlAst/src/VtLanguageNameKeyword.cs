/*
 * Models a keyword atom for VtLanguageNameKeywords values, stored as a Keyword in the VtKeyword
 * base. Nodes come from the internal constructors or from the implicit conversion through
 * VtEmit.Instance. A nested serializer, exported through MEF, recreates them.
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
	public class VtLanguageNameKeyword : VtKeyword
	{
		/// <summary>
		/// Private, but still reachable from the nested Serializer, which uses it to create
		/// instances.
		/// </summary>
		private VtLanguageNameKeyword() : base() {}

		
			/// <summary>
			/// The cast to Keyword keeps the number, and the base constructor fetches the text for
			/// that number from VtKeywordExt.Values.
			/// </summary>
			internal VtLanguageNameKeyword(VtLanguageNameKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}
		
			internal VtLanguageNameKeyword(string text, VtLanguageNameKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}
		
		public static implicit operator VtLanguageNameKeyword(VtLanguageNameKeywords kind)
		{
			return VtEmit.Instance.LanguageNameKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.LanguageNameKeyword; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730855253;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtLanguageNameKeyword>
		{
			protected override VtLanguageNameKeyword CreateObject( SerializerContext ctx )
			{
				return new VtLanguageNameKeyword();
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
