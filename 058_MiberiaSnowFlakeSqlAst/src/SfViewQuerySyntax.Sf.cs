namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfViewQuerySyntax"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfViewQuerySyntax ViewQuerySyntax(Miberia.AnsiSql.AST.ISqlQuery querySyntax) { 
            // This just passes the query through, with no tokens and no comments added. Any query
            // interface value is accepted, and nothing here wraps it in parentheses.
            return this.CreateViewQuerySyntax(querySyntax); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfViewQuerySyntax"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfViewQuerySyntax CreateViewQuerySyntax(Miberia.AnsiSql.AST.ISqlQuery querySyntax) { return new SfViewQuerySyntax(querySyntax); }
		
		#endregion
	
	}

}
