/*
 * Models an operator atom for RegexOperator values, held as an Operator in the VtOperator base.
 * Nodes come from the internal constructors or the implicit conversion through VtEmit.Instance.
 * The nested serializer, exported through MEF, recreates them.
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
	public class VtRegexOperator : VtOperator
	{
		/// <summary>
		/// Private; only the class itself and its nested Serializer can call it.
		/// </summary>
		private VtRegexOperator() : base() {}

		
			internal VtRegexOperator(RegexOperator kind, ref EmitMetadata md) : base((Operator)kind, ref md) {}
		
			/// <summary>
			/// Keeps the source text as given; the cast to Operator still decides the kind that
			/// SEquals compares.
			/// </summary>
			internal VtRegexOperator(string text, RegexOperator kind, ref AtomMetadata md) : base(text, (Operator)kind, ref md) {}
		
		public static implicit operator VtRegexOperator(RegexOperator kind)
		{
			return VtEmit.Instance.RegexOperator(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.RegexOperator; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730856087;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtRegexOperator>
		{
			protected override VtRegexOperator CreateObject( SerializerContext ctx )
			{
				return new VtRegexOperator();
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
