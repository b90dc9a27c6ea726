/*
 * Models a keyword atom for SetDropKeyword values, stored as a Keyword in the VtKeyword base.
 * Instances come from the internal constructors or the implicit conversion through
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
	public class VtSetDropKeyword : VtKeyword
	{
		private VtSetDropKeyword() : base() {}

		/// <summary>
		/// The text is looked up in the Keyword table by the cast number, so SetDropKeyword values
		/// must line up with Keyword values.
		/// </summary>
		internal VtSetDropKeyword(SetDropKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {}
		
			internal VtSetDropKeyword(string text, SetDropKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {}
		
		public static implicit operator VtSetDropKeyword(SetDropKeyword kind)
		{
			return VtEmit.Instance.SetDropKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.SetDropKeyword; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730856266;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtSetDropKeyword>
		{
			/// <summary>
			/// Uses the private constructor, which this nested class can reach.
			/// </summary>
			protected override VtSetDropKeyword CreateObject( SerializerContext ctx )
			{
				return new VtSetDropKeyword();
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
