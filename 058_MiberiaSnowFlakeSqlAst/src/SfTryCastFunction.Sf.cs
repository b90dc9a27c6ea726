/*
 * Builds a TRY_CAST ( expression AS type ) node. TryCastFunction creates the four tokens, and
 * CreateTryCastFunction forwards all six parts in source order to the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfTryCastFunction"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfTryCastFunction TryCastFunction(Miberia.AnsiSql.AST.SqlExpr instring, Miberia.AnsiSql.AST.SqlDataType type, Zenletia.Common.AST.Comments comments = default) { 
            // TRY_CAST comes from this dialect's Instance and is typed SfKeyword, while the
            // parentheses and AS come from the ANSI emitter. The same comments value goes to all
            // four tokens. AS is the same Keyword.Aas that AsStringBody and
            // ComputedColumnDefinition use.
            return this.CreateTryCastFunction(Instance.Keyword(Ast.Keyword.Try_Cast, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), instring, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), type, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfTryCastFunction"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfTryCastFunction CreateTryCastFunction(SfKeyword try_Cast, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr instring, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlDataType type, Miberia.AnsiSql.AST.SqlPunctuator rpar) { return new SfTryCastFunction(try_Cast, lpar, instring, aas, type, rpar); }
		
		#endregion
	
	}

}
