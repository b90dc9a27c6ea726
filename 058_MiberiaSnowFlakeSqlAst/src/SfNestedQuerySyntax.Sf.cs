/*
 * Wraps a query in parentheses as a nested query node. NestedQuerySyntax builds both punctuators
 * and passes left parenthesis, query and right parenthesis through CreateNestedQuerySyntax.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfNestedQuerySyntax"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfNestedQuerySyntax NestedQuerySyntax(Miberia.AnsiSql.AST.SqlQuery querySyntax, Zenletia.Common.AST.Comments comments = default) { 
            // The same comments value is given to both the opening and the closing parenthesis.
            return this.CreateNestedQuerySyntax(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), querySyntax, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfNestedQuerySyntax"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfNestedQuerySyntax CreateNestedQuerySyntax(Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlQuery querySyntax, Miberia.AnsiSql.AST.SqlPunctuator rpar) { return new SfNestedQuerySyntax(lpar, querySyntax, rpar); }
		
		#endregion
	
	}

}
