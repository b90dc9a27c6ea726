/*
 * Builds a query node that adds optional QUALIFY, ORDER BY, result offset, FETCH FIRST and
 * fetch-limit parts to a required query. CreateQuerySyntax forwards all six parts to the
 * constructor in that order.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfQuerySyntax"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfQuerySyntax QuerySyntax(Miberia.AnsiSql.AST.ISqlQuery query, Miberia.AnsiSql.AST.SqlQualify qualify = default, Miberia.AnsiSql.AST.SqlOrderBy orderBy = default, Miberia.AnsiSql.AST.SqlResultOffsetClause resultOffset = default, Miberia.AnsiSql.AST.SqlFetchFirstClause fetchFirstClause = default, SfFetchLimit fetchLimit = default) { 
            // No tokens are created here, so there is no comments parameter. Each of the five
            // optional arguments is wrapped with Option.New. In QuerySyntax(q, orderBy: o), for
            // example, the other four slots receive Option.New of their default values.
            return this.CreateQuerySyntax(query, Zenletia.Common.AST.Option.New(qualify), Zenletia.Common.AST.Option.New(orderBy), Zenletia.Common.AST.Option.New(resultOffset), Zenletia.Common.AST.Option.New(fetchFirstClause), Zenletia.Common.AST.Option.New(fetchLimit)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfQuerySyntax"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfQuerySyntax CreateQuerySyntax(Miberia.AnsiSql.AST.ISqlQuery query, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlQualify> qualify, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrderBy> orderBy, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlResultOffsetClause> resultOffset, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlFetchFirstClause> fetchFirstClause, Zenletia.Common.AST.Option<SfFetchLimit> fetchLimit) { return new SfQuerySyntax(query, qualify, orderBy, resultOffset, fetchFirstClause, fetchLimit); }
		
		#endregion
	
	}

}
