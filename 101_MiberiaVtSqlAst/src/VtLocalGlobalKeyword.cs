/*
 * Models a keyword atom for VtLocalGlobal values, stored as a Keyword in the VtKeyword base.
 * Instances come from the internal constructors or from the implicit conversion through
 * VtEmit.Instance. A nested serializer, exported through MEF, rebuilds them.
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
	public class VtLocalGlobalKeyword : VtKeyword
	{
		/// <summary>
		/// Protected rather than private, so derived classes can build on it as well as the nested
		/// Serializer.
		/// </summary>
		protected VtLocalGlobalKeyword() : base() {}

		
			internal VtLocalGlobalKeyword(string text, VtLocalGlobal kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}
		
			/// <summary>
			/// Passes no text; VtKeyword looks it up from the cast kind.
			/// </summary>
			internal VtLocalGlobalKeyword(VtLocalGlobal kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}
		
		public static implicit operator VtLocalGlobalKeyword(VtLocalGlobal kind)
		{
			return VtEmit.Instance.LocalGlobalKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.LocalGlobalKeyword; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730855576;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtLocalGlobalKeyword>
		{
			protected override VtLocalGlobalKeyword CreateObject( SerializerContext ctx )
			{
				return new VtLocalGlobalKeyword();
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
