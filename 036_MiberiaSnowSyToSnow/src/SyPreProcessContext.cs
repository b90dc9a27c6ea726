/*
 * Preprocess context for Sybase. It uses the Sybase binding manager and type solver, and fixes a
 * set of inherited T-SQL preprocess flags to false.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Snow.Issues;
using Miberia.Sybase.Sql.Ast;
using Miberia.Sybase.SymbolTable;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.SyToSnow
{
    public class SyPreProcessContext : TSqlPreProcessContext
    {
        /// <summary>
        /// Passes null as the first base argument and the shared Sybase binding manager as the
        /// second.
        /// </summary>
        public SyPreProcessContext() : base(null, SyBindingManager.Instance)
        {
        }

        /// <summary>
        /// Defaults to the Sybase type solver, and a caller can replace it through the setter.
        /// </summary>
        public override AnsiTypeSolver TypeSolver { get; set; } = SyTypeSolver.Instance;

        public override bool CanRemoveRowGuidCol => false;

        public override bool ProvesCursorRows => false;

        public override bool CanRemoveFilestreamColumnOption => false;

        public override bool ConvertsDateCastToPackedDateProbe => false;

        public override bool OpensFunctionDatabaseScope => false;

        public override bool CanFoldSequenceRestart => false;

        /// <summary>
        /// Returns false for every function name, whatever the argument.
        /// </summary>
        public override bool IsCheckConstraintBuiltInFunction(string functionName) => false;
    }
}
