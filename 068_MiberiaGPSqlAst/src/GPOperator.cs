/*
 * Atom for an Operator token that stores only its kind as a ushort, gets its text from
 * OperatorExt, and equals another GPOperator by kind alone. Instances come from GPEmit on explicit
 * conversion, from the internal constructors, or blank from the serializer.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;
using Miberia.GP.Sql.Ast;

namespace Miberia.GP.Sql.Ast
{
    public class GPOperator : SqlAtom
    {
		/// <summary>
		/// Its initializer reads GPLanguageServices.InitToken while this class is initialized, so
		/// that type's static setup has run by then.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = GPLanguageServices.InitToken;

		protected GPOperator() : base() {}
		
		internal GPOperator(Operator kind, ref EmitMetadata md) : base((int)kind, ref md) {}
		internal GPOperator(string text, Operator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) {}


		public static explicit operator GPOperator(Operator keyword)
		{
			return GPEmit.Instance.Operator(keyword);
		} 

		
		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{
			get { return GPConstants.Operator; }
		} 
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex;}
		}
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		
		[ExcludeFromCodeCoverage]
		public Operator Kind
		{
			get { return (Operator)kind; }
		}
		private ushort kind;

		
		[ExcludeFromCodeCoverage]
		protected override int IntKind
		{
			get { return kind; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			// Values above 65535 are truncated to the low 16 bits, so 65537 is stored as 1.
			kind = (ushort)value;
			// With getText false no lookup is done and null is returned.
			return getText ? OperatorExt.ToText((Operator)kind) : null;
		}

		
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			var lo = other as GPOperator;
			// Text is not compared; null or a different atom type gives false.
			return lo != null && lo.kind == kind;
		}

		[Export(typeof(ISerializerDelegate))]
		private class Serializer : Atom.Serializer<GPOperator>
		{
			protected override GPOperator CreateObject(SerializerContext ctx)
			{
				return new GPOperator();
			}
			public override long Key { get { return uniqueKey; } }

		}
		private const long uniqueKey = 639276723828086374;

    }
}
