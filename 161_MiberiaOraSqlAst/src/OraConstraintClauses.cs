/*
 * Abstract Oracle base for ALTER TABLE constraint clauses, deriving from the ANSI
 * SqlAlterTableAction and reporting OraLanguageServices.Instance as its services. Every
 * constructor forwards to the base and then reads InitToken.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;

	public abstract partial class OraConstraintClauses : SqlAlterTableAction, IOraAst, IAst, IVisitable<IAst>, ILocatable
	{
		public const string NodeName = @"ConstraintClauses";

		private static readonly Nil InitToken;

		/// <summary>
		/// Reads OraLanguageServices.InitToken, so that type is initialized when this type's static
		/// constructor runs.
		/// </summary>
		static OraConstraintClauses()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintClauses(int __filler) : base(0)
		{
			// A discarded read of InitToken, so each construction path touches the field set by
			// the static constructor.
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintClauses(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintClauses(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintClauses(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintClauses(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;
	}
}
