namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfCommit"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfCommit Commit(Zenletia.Common.AST.Comments comments = default) { 
            // Only the ANSI COMMIT keyword is stored, and it carries the comments.
            return this.CreateCommit(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Commit, comments)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfCommit"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfCommit CreateCommit(Miberia.AnsiSql.AST.SqlKeyword commit) { return new SfCommit(commit); }
		
		#endregion
	
	}

}
