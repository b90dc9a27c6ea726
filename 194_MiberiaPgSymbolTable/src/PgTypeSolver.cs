/*
 * Resolves types with the ANSI solver, using PostgreSQL mappings and the PostgreSQL key factory. A
 * shared instance is built on the shared analyzer, and a public constructor accepts another
 * analyzer.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.SymbolTable
{
    public class PgTypeSolver : AnsiTypeSolver
    {
        /// <summary>
        /// Each solver built here gets its own new PgMappings object.
        /// </summary>
        public PgTypeSolver(SqlTypeAnalyzer typeAnalyzer) : base(typeAnalyzer, new PgMappings()) { }

        private PgTypeSolver() : base(PgTypeAnalyzer.Instance, new PgMappings()) { }
        private static PgTypeSolver instance = new PgTypeSolver();

        public static PgTypeSolver Instance => instance;

        public override SqlSymbolKeyFactory KeyFactory => PgSymbolKeyFactory.Instance;

        /// <summary>
        /// The type is returned unchanged, whatever forceOriginalType is.
        /// </summary>
        protected override SqlSymbolType CommonTypes(SqlSymbolType type, bool forceOriginalType)
        {
            return type;
        }
    }
}
