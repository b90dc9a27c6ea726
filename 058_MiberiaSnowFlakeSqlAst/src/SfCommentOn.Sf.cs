/*
 * Builds nodes for COMMENT statements. CommentOn assembles COMMENT, an optional IF EXISTS part, an
 * optional ON keyword, an optional object type and an optional SqlAsIsComment part.
 * CommentOnDynamicTable assembles the DYNAMIC TABLE keywords with an object name. Each public
 * factory creates its keyword tokens with the caller's comments and delegates to an internal
 * Create method that only calls the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories

        /// <summary>
        /// Initializes a new <see cref="SfCommentOn"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfCommentOn CommentOn(Miberia.AnsiSql.AST.SqlIfNotExists ifExists = default, bool? on = default, Miberia.AnsiSql.AST.ISqlCommentType commentedObjectType = default, Miberia.AnsiSql.AST.SqlAsIsComment asIsComment = default, Zenletia.Common.AST.Comments comments = default) { 
            // The ON keyword is decided case by case. on=true emits ON and on=false passes
            // Option.Empty. on=null falls back to this emitter's commentOnOnDefaultValue field, so
            // the result of omitting the argument depends on that field. ifExists, the object type
            // and asIsComment are each wrapped with Option.New. The comments are given to both the
            // COMMENT and the ON keyword.
            return this.CreateCommentOn(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Comment, comments), Zenletia.Common.AST.Option.New(ifExists), (on ?? this.commentOnOnDefaultValue) ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments) : Zenletia.Common.AST.Option<AnsiSql.AST.SqlKeyword>.Empty, Zenletia.Common.AST.Option.New(commentedObjectType), Zenletia.Common.AST.Option.New(asIsComment)); 
        } 

        /// <summary>
        /// Creates a new <see cref="SfCommentOn"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfCommentOn CreateCommentOn(Miberia.AnsiSql.AST.SqlKeyword comment, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> on, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.ISqlCommentType> commentedObjectType, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsIsComment> asIsComment) { return new SfCommentOn(comment, ifExists, on, commentedObjectType, asIsComment); }
        
        #endregion
    }

    public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories
		
		/// <summary>
		/// Initializes a new <see cref="SfCommentOnDynamicTable"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public SfCommentOnDynamicTable CommentOnDynamicTable(Miberia.AnsiSql.AST.SqlName objectName, Zenletia.Common.AST.Comments comments = default) { 
            // DYNAMIC and TABLE are two separate ANSI keywords, and each is given the same
            // comments. The object name is passed on as it is.
            return this.CreateCommentOnDynamicTable(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Dynamic, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), objectName); 
        } 
		
		/// <summary>
		/// Creates a new <see cref="SfCommentOnDynamicTable"/>.
		/// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfCommentOnDynamicTable CreateCommentOnDynamicTable(Miberia.AnsiSql.AST.SqlKeyword @dynamic, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName objectName) { return new SfCommentOnDynamicTable(@dynamic, table, objectName); }
		
		#endregion
	
	}

}
