namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfTop"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfTop Top(Miberia.AnsiSql.AST.SqlLiteralExpr n, Zenletia.Common.AST.Comments comments = default) { 
            // The row count must be a literal expression, not any expression. TOP comes from this
            // dialect's own keyword set, and only that keyword carries the comments.
            return this.CreateTop(Instance.Keyword(Ast.Keyword.Top, comments), n); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfTop"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfTop CreateTop(SfKeyword top, Miberia.AnsiSql.AST.SqlLiteralExpr n) { return new SfTop(top, n); }
		
		#endregion
	
	}

}
