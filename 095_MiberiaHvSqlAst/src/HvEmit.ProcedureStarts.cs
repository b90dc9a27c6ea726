/*
 * Builds the three ways a procedure definition can start: ALTER; CREATE with an optional OR
 * REPLACE; and REPLACE. Each is followed by a procedure keyword made by ProcedureProcKeyword. Each
 * public method creates its leading ANSI keyword through SqlEmit with the caller's comments and
 * hands it, with the procedure keyword, to an internal Create method that only calls the
 * constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvAlterProcedureStart AlterProcedureStart(HvProcedureProcKeyword procedure, Comments comments = default)
        {
            return CreateAlterProcedureStart
            (
                alter: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Alter, comments),
                procedure: procedure
            );
        }
        
        [ExcludeFromCodeCoverage]
        internal HvAlterProcedureStart CreateAlterProcedureStart(SqlKeyword alter, HvProcedureProcKeyword procedure)
        {
            return new HvAlterProcedureStart(alter, procedure);
        }
        
        /// <summary>
        /// The name CreateProcedureStart belongs to the public factory for HvCreateProcedureStart,
        /// so its internal counterpart is CreateCreateProcedureStart. orReplace is an existing node
        /// wrapped with Option.New, not a flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvCreateProcedureStart CreateProcedureStart(HvProcedureProcKeyword procedure, SqlOrReplace? orReplace = null, Comments comments = default)
        {
            return CreateCreateProcedureStart
            (
                create: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Create, comments),
                orReplace: Option.New(orReplace),
                procedure: procedure
            );
        }
        
        [ExcludeFromCodeCoverage]
        internal HvCreateProcedureStart CreateCreateProcedureStart(SqlKeyword create, Option<SqlOrReplace> orReplace, HvProcedureProcKeyword procedure)
        {
            return new HvCreateProcedureStart(create, orReplace, procedure);
        }
        
        [ExcludeFromCodeCoverage]
        public HvReplaceProcedureStart ReplaceProcedureStart(HvProcedureProcKeyword procedure, Comments comments = default)
        {
            // REPLACE is the ANSI REPLACE keyword value, and the procedure keyword is passed
            // unchanged.
            return CreateReplaceProcedureStart
            (
                rEPLACE: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.REPLACE, comments),
                procedure: procedure
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvReplaceProcedureStart CreateReplaceProcedureStart(SqlKeyword rEPLACE, HvProcedureProcKeyword procedure)
        {
            return new HvReplaceProcedureStart
            (
                rEPLACE: rEPLACE,
                procedure: procedure
            );
        }
    }
}
