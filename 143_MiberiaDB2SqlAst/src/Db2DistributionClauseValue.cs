using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast {
	//
	// Summary:
	//     A compound node that represents a alter/create table distribution clause value <distribution-clause-value:Db2DistributionClauseValue>.
	//
	// Remarks:
	//		Definition:
	//		<distribution-clause-value> ::= <distribution-clause-column-name> | <distribution-clause-keyword>
	public abstract class Db2DistributionClauseValue : Db2Compound {
		/// <summary>
		/// The node type identifying name
		/// </summary>
		public new const string NodeName = "DistributionClauseValue";

		/// <summary>
		/// This is the base constructor used by factories to create node instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseValue(int __filler): base(0) {
		}

		/// <summary>
		/// This constructor is needed for error node creation and normally should not be used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseValue(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		/// <summary>
		/// This constructor is used by the parser debuggin tool for parsed nodes creation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseValue(Sequence<PlainAtom> text)
			: base(text) {
		}

		/// <summary>
		/// This is a constructor creates nodes from a string text and a position value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseValue(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {
		}

		/// <summary>
		/// This constructor is called from singleton and key copying methods, it copies the node as is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseValue(PlainAtom node)
			: base(node) {
		}
	}
}
