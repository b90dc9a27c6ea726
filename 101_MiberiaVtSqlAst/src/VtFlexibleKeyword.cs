/*
 * Models a keyword atom whose kind comes from the VtFlexibleKeywords enum and is held as a Keyword
 * in the VtKeyword base. Instances come from the internal constructors or from the implicit
 * conversion, which hands creation to the VtEmit.Instance factory. A nested serializer rebuilds
 * them.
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
	public class VtFlexibleKeyword : VtKeyword
	{
		static readonly Nil InitToken = VtLanguageServices.InitToken;
		protected VtFlexibleKeyword() : base() {}

		
			/// <summary>
			/// Casting to Keyword keeps the number, so a VtFlexibleKeywords member must share its
			/// value with the matching Keyword member.
			/// </summary>
			internal VtFlexibleKeyword(string text, VtFlexibleKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}
		
			internal VtFlexibleKeyword(VtFlexibleKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}
		
		public static implicit operator VtFlexibleKeyword(VtFlexibleKeywords kind)
		{
			return VtEmit.Instance.FlexibleKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.FlexibleKeyword; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730854579;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtFlexibleKeyword>
		{
			/// <summary>
			/// Built with the parameterless constructor, so no kind or text is passed in; MEF
			/// exports the class as an ISerializerDelegate part.
			/// </summary>
			protected override VtFlexibleKeyword CreateObject( SerializerContext ctx )
			{
				return new VtFlexibleKeyword();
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
