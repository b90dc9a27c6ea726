namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfEmptyQuery"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfEmptyQuery EmptyQuery(Zenletia.Common.AST.Comments comments = default) { 
            // The node holds only the dialect's EmptyToken keyword. Comments given here attach to
            // that token, since the node has no other token to carry them.
            return this.CreateEmptyQuery(Instance.Keyword(Ast.Keyword.EmptyToken, comments)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfEmptyQuery"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfEmptyQuery CreateEmptyQuery(SfKeyword emptyToken) { return new SfEmptyQuery(emptyToken); }
		
		#endregion
	
	}

}
