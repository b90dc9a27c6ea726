/*
 * Builds the node for an AS keyword followed by a string body. AsStringBody makes the AS keyword
 * through the ANSI SQL emitter and attaches any supplied comments to it. It then passes the
 * keyword and the body to the internal CreateAsStringBody, which only calls the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast 
{
    public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories

        /// <summary>
        /// Initializes a new <see cref="SfAsStringBody"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfAsStringBody AsStringBody(SfProcedureBodyString body, Zenletia.Common.AST.Comments comments = default) { 
            // The comments go on the AS keyword, which is the only token this factory creates.
            return this.CreateAsStringBody(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), body); 
        } 

        /// <summary>
        /// Creates a new <see cref="SfAsStringBody"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfAsStringBody CreateAsStringBody(Miberia.AnsiSql.AST.SqlKeyword aas, SfProcedureBodyString body) { return new SfAsStringBody(aas, body); }
        
        #endregion
    }
}
