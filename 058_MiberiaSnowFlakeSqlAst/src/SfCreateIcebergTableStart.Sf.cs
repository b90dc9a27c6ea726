/*
 * Builds the leading part of a CREATE ICEBERG TABLE statement. The public factory assembles
 * CREATE, optional OR REPLACE, optional table scope, ICEBERG, TABLE and optional IF NOT EXISTS in
 * that order. CreateCreateIcebergTableStart forwards them to the constructor.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit : Zenletia.Common.AST.Emit
	{
		#region Factories

        /// <summary>
        /// Initializes a new <see cref="SfCreateIcebergTableStart"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfCreateIcebergTableStart CreateIcebergTableStart(Miberia.AnsiSql.AST.SqlOrReplace orReplace = default, Miberia.AnsiSql.AST.SqlTableScope tableScope = default, Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists = default, Zenletia.Common.AST.Comments comments = default) { 
            // ICEBERG is the only token taken from this dialect's Instance with Ast.Keyword, which
            // yields an SfKeyword; CREATE and TABLE come from the ANSI emitter. All three keywords
            // receive the same comments. The three optional clauses are wrapped with Option.New,
            // and their positions must match the parameter order of CreateCreateIcebergTableStart.
            return this.CreateCreateIcebergTableStart(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Zenletia.Common.AST.Option.New(orReplace), Zenletia.Common.AST.Option.New(tableScope), Instance.Keyword(Ast.Keyword.Iceberg, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), Zenletia.Common.AST.Option.New(ifNotExists)); 
        } 

        /// <summary>
        /// Creates a new <see cref="SfCreateIcebergTableStart"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal SfCreateIcebergTableStart CreateCreateIcebergTableStart(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrReplace> orReplace, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlTableScope> tableScope, SfKeyword iceberg, Miberia.AnsiSql.AST.SqlKeyword table, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists) { return new SfCreateIcebergTableStart(create, orReplace, tableScope, iceberg, table, ifNotExists); }
        
        #endregion
    }
}
