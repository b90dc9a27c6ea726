/*
 * Builds an OFFSET rowCount node, which the LIMIT factory accepts as its optional tail. The public
 * factory makes the keyword, and the internal one calls the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfOffset"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfOffset Offset(Miberia.AnsiSql.AST.SqlExpr rowCount, Zenletia.Common.AST.Comments comments = default) { 
            // The row count expression is passed on unchanged, and the comments go to the OFFSET
            // keyword.
            return this.CreateOffset(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Offset, comments), rowCount); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfOffset"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfOffset CreateOffset(Miberia.AnsiSql.AST.SqlKeyword offset, Miberia.AnsiSql.AST.SqlExpr rowCount) { return new SfOffset(offset, rowCount); }
		
		#endregion
	
	}

}
