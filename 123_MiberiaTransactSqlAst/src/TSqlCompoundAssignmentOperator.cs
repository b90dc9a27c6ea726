/*
 * Represents a T-SQL compound assignment operator as an atom node whose text also serves as its
 * partial-grammar element, whatever context is passed in. Instances come from the internal
 * constructors, from the implicit conversion of a CompoundAssignmentOperator value through
 * TSqlEmit, or from the nested serializer. That serializer is exported through MEF, keyed by
 * uniqueKey, and builds an empty instance with the protected parameterless constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using AST = Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Transact.Sql.Ast
{
	// NOTE: compound assignment operators
	public class TSqlCompoundAssignmentOperator : TSqlOperator, IUnfixedAtom, IPartialGrammarElement
	{

		private static readonly Zenletia.Common.Nil InitToken;
		private static readonly int nodeIndex;
		private const long uniqueKey = 639276723842743629L;

		public string GetPartialGrammarElement(IElementsContext elementsContext)
			=> base.Text;

		protected TSqlCompoundAssignmentOperator() { }

		/// <summary>
		/// The CompoundAssignmentOperator value is cast to the base Operator type, so the base
		/// class stores its numeric value.
		/// </summary>
		internal TSqlCompoundAssignmentOperator(string text, CompoundAssignmentOperator kind, ref AtomMetadata md)
			: base(text, (Operator)kind, ref md) { }

		internal TSqlCompoundAssignmentOperator(CompoundAssignmentOperator kind, ref EmitMetadata md)
			: base((Operator)kind, ref md) { }

		public static implicit operator TSqlCompoundAssignmentOperator(CompoundAssignmentOperator kind)
			=> TSqlEmit.Instance.CompoundAssignmentOperator(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.CompoundAssignmentOperator;

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;

		static TSqlCompoundAssignmentOperator()
		{
			InitToken = TSqlLanguageServices.InitToken;
			// Each type gets its own index from Atom.GetNodeIndex once, during type
			// initialization, and NodeIndex returns that value for every instance.
			nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		}

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TSqlCompoundAssignmentOperator>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TSqlCompoundAssignmentOperator CreateObject(SerializerContext ctx)
				=> new TSqlCompoundAssignmentOperator();

			public override long Key => uniqueKey;
		}
	}
}
