using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast {
	//
	// Summary:
	//     A compound node that represents a alter/create table distribution clause <distribution-clause:Db2DistributionClause>.
	//
	// Remarks:
	//		Definition:
	//		<distribution-clause> ::=
	//		DISTRIBUTE BY HASH ( <column-name-list ::= <column-name> ( </ , <column-name> )* > )
	//		[ USING HASHING ] 	|
	//		DISTRIBUTE BY REPLICATION |
	//		DISTRIBUTE BY RANDOM
	public abstract class Db2DistributionClauseOption : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, IDb2Ast {
		/// <summary>
		/// The node type identifying name
		/// </summary>
		public new const string NodeName = "DistributionClauseOption";

		/// <summary>
		/// Holds the language's initialization token; constructors read it so that the static
		/// constructor, and with it Db2LanguageServices.InitToken, runs before any instance is
		/// built.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// This is the base constructor used by factories to create node instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseOption(int __filler): base(0) {
			// Reading the static field forces the type initializer to run; the local itself is not
			// used.
			Nil initToken = InitToken;
		}

		/// <summary>
		/// This constructor is needed for error node creation and normally should not be used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			Nil initToken = InitToken;
		}

		/// <summary>
		/// This constructor is used by the parser debuggin tool for parsed nodes creation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseOption(Sequence<PlainAtom> text)
			: base(text) {
			Nil initToken = InitToken;
		}

		/// <summary>
		/// This is a constructor creates nodes from a string text and a position value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {
			Nil initToken = InitToken;
		}

		/// <summary>
		/// This constructor is called from singleton and key copying methods, it copies the node as is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistributionClauseOption(PlainAtom node)
			: base(node) {
			Nil initToken = InitToken;
		}

		/// <summary>
		/// The language services for this compound node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Runs once per type before the first instance or static member access, copying the shared
		/// token from the language services.
		/// </summary>
		static Db2DistributionClauseOption() {
			InitToken = Db2LanguageServices.InitToken;
		}
	}
}
