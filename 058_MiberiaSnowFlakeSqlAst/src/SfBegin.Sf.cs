namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfBegin"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfBegin Begin(Zenletia.Common.AST.Comments comments = default) { 
            // Only the ANSI BEGIN keyword is stored. For a full block with END, use CompoundStat
            // instead.
            return this.CreateBegin(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfBegin"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfBegin CreateBegin(Miberia.AnsiSql.AST.SqlKeyword begin) { return new SfBegin(begin); }
		
		#endregion
	
	}

}
