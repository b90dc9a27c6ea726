/*
 * Models an operator atom for VtLikeOperators values, held as an Operator in the VtOperator base,
 * which stores the kind and looks up its text in OperatorExt. The implicit conversion goes through
 * VtEmit.Instance, and the nested serializer is exported through MEF.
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
	public class VtLikeOperator : VtOperator
	{
		static readonly Nil InitToken = VtLanguageServices.InitToken;
		private VtLikeOperator() : base() {}

		
			/// <summary>
			/// Casting keeps the number, so the text is the OperatorExt.Values entry at that index;
			/// a value of 10, for example, gives ILIKE.
			/// </summary>
			internal VtLikeOperator(VtLikeOperators kind, ref EmitMetadata md) : base((Operator)kind, ref md) {}
		
			internal VtLikeOperator(string text, VtLikeOperators kind, ref AtomMetadata md) : base(text, (Operator)kind, ref md) {}
		
		public static implicit operator VtLikeOperator(VtLikeOperators kind)
		{
			return VtEmit.Instance.LikeOperator(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.LikeOperator; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730855415;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtLikeOperator>
		{
			protected override VtLikeOperator CreateObject( SerializerContext ctx )
			{
				return new VtLikeOperator();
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
