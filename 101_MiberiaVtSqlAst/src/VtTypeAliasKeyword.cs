/*
 * Models a type-alias keyword atom for VtTypeAlias values, built on SqlTypeAliasKeywordBase
 * instead of VtKeyword. The implicit conversion goes through VtEmit.Instance, and the nested
 * MEF-exported serializer recreates instances.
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
	public class VtTypeAliasKeyword : SqlTypeAliasKeywordBase
	{
		protected VtTypeAliasKeyword() : base() {}

		
			/// <summary>
			/// Both constructors cast VtTypeAlias to the Keyword enum of Miberia.AnsiSql.AST, named
			/// in full, before handing it to the base class.
			/// </summary>
			internal VtTypeAliasKeyword(string text, VtTypeAlias kind, ref AtomMetadata md) : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md) {}
		
			internal VtTypeAliasKeyword(VtTypeAlias kind, ref EmitMetadata md) : base((Miberia.AnsiSql.AST.Keyword)kind, ref md) {}
		
		public static implicit operator VtTypeAliasKeyword(VtTypeAlias kind)
		{
			return VtEmit.Instance.TypeAliasKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.TypeAliasKeyword; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730856425;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtTypeAliasKeyword>
		{
			protected override VtTypeAliasKeyword CreateObject( SerializerContext ctx )
			{
				return new VtTypeAliasKeyword();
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
