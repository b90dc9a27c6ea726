/*
 * Builds the node for the three-keyword WITH MANAGED ACCESS clause. WithManagedAccess creates
 * every keyword and forwards them through CreateWithManagedAccess.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories

        /// <summary>
        /// Initializes a new <see cref="SfWithManagedAccess"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfWithManagedAccess WithManagedAccess(Zenletia.Common.AST.Comments comments = default) { 
            // WITH and ACCESS are ANSI keywords, while MANAGED is taken from this dialect's
            // Instance as an SfKeyword. Each of the three receives the same comments, and their
            // order here is the order of the words in the clause.
            return this.CreateWithManagedAccess(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Instance.Keyword(Ast.Keyword.Managed, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Access, comments)); 
        } 

        /// <summary>
        /// Creates a new <see cref="SfWithManagedAccess"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfWithManagedAccess CreateWithManagedAccess(Miberia.AnsiSql.AST.SqlKeyword @with, SfKeyword @managed, Miberia.AnsiSql.AST.SqlKeyword access) { return new SfWithManagedAccess(@with, @managed, access); }
        
        #endregion
    }
}
