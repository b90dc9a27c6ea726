/*
 * Builds the ", length" tail that the substring node uses. It is a comma punctuator followed by
 * the length expression, created in CommaLengthExpr and passed through CreateCommaLengthExpr to
 * the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfCommaLengthExpr"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfCommaLengthExpr CommaLengthExpr(Miberia.AnsiSql.AST.SqlExpr lengthExpr, Zenletia.Common.AST.Comments comments = default) { 
            // The comma is an ANSI punctuator and receives the supplied comments, so the comments
            // sit on the token that comes before the length expression.
            return this.CreateCommaLengthExpr(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), lengthExpr); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfCommaLengthExpr"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfCommaLengthExpr CreateCommaLengthExpr(Miberia.AnsiSql.AST.SqlPunctuator comma, Miberia.AnsiSql.AST.SqlExpr lengthExpr) { return new SfCommaLengthExpr(comma, lengthExpr); }
		
		#endregion
	
	}

}
