/*
 * Builds a SUBSTRING call node in the shape SUBSTRING ( base , start [, length] ). The public
 * factory creates every keyword and punctuator itself. The internal factory receives all seven
 * parts in source order and passes them to the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfCharacterSubstringFunctionExpr"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfCharacterSubstringFunctionExpr CharacterSubstringFunctionExpr(Miberia.AnsiSql.AST.SqlExpr baseExpr, Miberia.AnsiSql.AST.SqlExpr startExpr, SfCommaLengthExpr commaLengthExpr = default, Zenletia.Common.AST.Comments comments = default) { 
            // The same comments value is given to the SUBSTRING keyword and to all three
            // punctuators, not only to the first token. The optional length part is wrapped with
            // Option.New. A caller builds that part with CommaLengthExpr, which supplies its own
            // leading comma, so this factory emits only the comma between base and start.
            return this.CreateCharacterSubstringFunctionExpr(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Substring, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), baseExpr, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), startExpr, Zenletia.Common.AST.Option.New(commaLengthExpr), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfCharacterSubstringFunctionExpr"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfCharacterSubstringFunctionExpr CreateCharacterSubstringFunctionExpr(Miberia.AnsiSql.AST.SqlKeyword substring, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr baseExpr, Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlExpr startExpr, Zenletia.Common.AST.Option<SfCommaLengthExpr> commaLengthExpr, Miberia.AnsiSql.AST.SqlPunctuator rpar) { return new SfCharacterSubstringFunctionExpr(substring, lpar, baseExpr, comma, startExpr, commaLengthExpr, rpar); }
		
		#endregion
	
	}

}
