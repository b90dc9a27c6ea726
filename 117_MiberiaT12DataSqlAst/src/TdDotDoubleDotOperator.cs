/*
 * Wraps a DotDoubleDotOperator value as a TdOperator atom rather than a keyword, casting it to
 * Operator for the base. Instances come from TdEmit.Instance or the MEF-exported serializer.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdDotDoubleDotOperator : TdOperator, IUnfixedAtom
	{
		private TdDotDoubleDotOperator(): base() { }

		/// <summary>
		/// Casting to Operator keeps the enum member's underlying number, so the base receives it
		/// as an operator kind.
		/// </summary>
		internal TdDotDoubleDotOperator(DotDoubleDotOperator kind, ref EmitMetadata md): base((Operator)kind, ref md) { }

		internal TdDotDoubleDotOperator(string text, DotDoubleDotOperator kind, ref AtomMetadata md): base(text, (Operator)kind, ref md) { }

		public static implicit operator TdDotDoubleDotOperator(DotDoubleDotOperator kind) 
			=> TdEmit.Instance.DotDoubleDotOperator(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.DotDoubleDotOperator;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdDotDoubleDotOperator.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723624454541L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdDotDoubleDotOperator>
		{
			/// <summary>
			/// Uses the private constructor, so the base constructor receives no operator, text or
			/// metadata.
			/// </summary>
			protected override TdDotDoubleDotOperator CreateObject(SerializerContext ctx) => new TdDotDoubleDotOperator();

			public override long Key => TdDotDoubleDotOperator.uniqueKey;
		}
	}
}
