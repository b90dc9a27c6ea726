namespace Miberia.SnowFlake.Sql.Ast {

	public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfCaller"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfCaller Caller(Zenletia.Common.AST.Comments comments = default) { 
            // CALLER comes from this dialect's keywords, not the ANSI set, and it is the only
            // token in the node.
            return this.CreateCaller(Instance.Keyword(Ast.Keyword.Caller, comments)); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfCaller"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfCaller CreateCaller(SfKeyword caller) { return new SfCaller(caller); }
		
		#endregion
	
	}

}
