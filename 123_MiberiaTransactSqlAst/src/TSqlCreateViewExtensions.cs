namespace Miberia.Transact.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using System.Linq;

    /// <summary>
    /// Extension methods for <see cref="SqlCreateView"/> with TSQL-specific helpers.
    /// </summary>
    public static class TSqlCreateViewExtensions
    {
        /// <summary>
        /// Returns the <see cref="TSqlViewWithClause"/> specification, or <c>null</c> if not present.
        /// </summary>
        /// <param name="CreateView">The CREATE VIEW statement to inspect.</param>
        /// <returns>The view WITH clause, or <c>null</c>.</returns>
        public static TSqlViewWithClause ViewWithClause(this SqlCreateView CreateView)
        {
            // Returns the first WITH clause in the view specification; further ones are ignored,
            // and if there is none the result is null.
            return CreateView.ViewSpecification.FirstOrDefault(clause => clause is TSqlViewWithClause) as TSqlViewWithClause;
        }
    }
}
