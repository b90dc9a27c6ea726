/*
 * Builds a fetch node that pairs an optional result-offset clause with a required FETCH FIRST
 * clause. Both pass straight through CreateFetch to the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfFetch"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfFetch Fetch(Miberia.AnsiSql.AST.SqlFetchFirstClause fetch, Miberia.AnsiSql.AST.SqlResultOffsetClause resultOffset = default) { 
            // The parameter order is reversed here: fetch is the first argument of Fetch but the
            // second of CreateFetch, where the offset comes first. No tokens are created, so there
            // is no comments parameter.
            return this.CreateFetch(Zenletia.Common.AST.Option.New(resultOffset), fetch); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfFetch"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfFetch CreateFetch(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlResultOffsetClause> resultOffset, Miberia.AnsiSql.AST.SqlFetchFirstClause fetch) { return new SfFetch(resultOffset, fetch); }
		
		#endregion
	
	}

}
