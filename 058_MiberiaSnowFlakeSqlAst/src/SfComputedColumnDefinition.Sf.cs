/*
 * Builds a computed column definition node of the form name type AS expression, followed by column
 * options. ComputedColumnDefinition creates the AS keyword, and the internal factory passes the
 * five parts to the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories

        /// <summary>
        /// Initializes a new <see cref="SfComputedColumnDefinition"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfComputedColumnDefinition ComputedColumnDefinition(Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlDataType columnType, Miberia.AnsiSql.AST.SqlExpr computedColumnExpr, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> columnOption = default, Zenletia.Common.AST.Comments comments = default) { 
            // Comments attach to the AS keyword between the type and the expression. A null
            // columnOption becomes Sequence.Empty, so a definition with no options still carries a
            // non-null sequence. A sequence that is passed in is forwarded as the same reference.
            return this.CreateComputedColumnDefinition(columnName, columnType, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), computedColumnExpr, columnOption == null ? Zenletia.Common.AST.Sequence<AnsiSql.AST.ISqlColumnDefinitionOption>.Empty : columnOption); 
        } 

        /// <summary>
        /// Creates a new <see cref="SfComputedColumnDefinition"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfComputedColumnDefinition CreateComputedColumnDefinition(Miberia.AnsiSql.AST.SqlName columnName, Miberia.AnsiSql.AST.SqlDataType columnType, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr computedColumnExpr, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> columnOption) { return new SfComputedColumnDefinition(columnName, columnType, aas, computedColumnExpr, columnOption); }
        
        #endregion
    }
}
