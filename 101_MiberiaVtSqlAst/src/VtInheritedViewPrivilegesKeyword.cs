/*
 * Models a keyword atom for InheritedViewPrivilegesKeyword values, kept as a Keyword in the
 * VtKeyword base, which supplies kind storage, equality and text lookup. The implicit conversion
 * hands creation to VtEmit.Instance. The internal constructors take either emitted or parsed
 * metadata, and the nested MEF-exported serializer rebuilds instances.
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
	public class VtInheritedViewPrivilegesKeyword : VtKeyword
	{
		static readonly Nil InitToken = VtLanguageServices.InitToken;
		private VtInheritedViewPrivilegesKeyword() : base() {}

		internal VtInheritedViewPrivilegesKeyword(InheritedViewPrivilegesKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}
		
			/// <summary>
			/// This overload keeps the caller's text instead of looking it up from the kind.
			/// </summary>
			internal VtInheritedViewPrivilegesKeyword(string text, InheritedViewPrivilegesKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}
		
		public static implicit operator VtInheritedViewPrivilegesKeyword(InheritedViewPrivilegesKeyword kind)
		{
			return VtEmit.Instance.InheritedViewPrivilegesKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.InheritedViewPrivilegesKeyword; }
		}
		/// <summary>
		/// Set once when the class's static fields are initialized; this class has its own field,
		/// separate from the one in VtKeyword.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730854922;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtInheritedViewPrivilegesKeyword>
		{
			protected override VtInheritedViewPrivilegesKeyword CreateObject( SerializerContext ctx )
			{
				return new VtInheritedViewPrivilegesKeyword();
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
