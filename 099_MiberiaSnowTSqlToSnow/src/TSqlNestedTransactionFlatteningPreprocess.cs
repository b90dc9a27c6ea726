/*
 * Limits the removal of nested transaction statements to T-SQL procedures that are migrated to
 * SnowScript. When a procedure qualifies, every statement that TSqlStaticNestedTransactionPairs
 * reports is decorated as removed for the current item.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using AST = Miberia.AnsiSql.AST;
using T_Ast = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Removes the statements reported by
    /// <see cref="TSqlStaticNestedTransactionPairs.FindRemovableStatements"/>
    /// from T-SQL procedures that are migrated to SnowScript.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlNestedTransactionFlatteningPreprocess : BaseSearchAstDelegate<AST.SqlCreateProcedure, TSqlPreProcessContext>
    {
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TSqlNestedTransactionFlatteningPreprocess(IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        /// <summary>
        /// All three conditions must hold: SnowScript migration, a T-SQL routine body, and Transact
        /// as the source language in any letter case.
        /// </summary>
        protected override bool IsApplicable(AST.SqlCreateProcedure node, TSqlPreProcessContext ctx) =>
            ctx.ShouldMigrateToSnowScript
            && node.RoutineBody is T_Ast.TSqlRoutineBody
            && string.Equals(migrationDataService.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase);

        protected override void Visit(AST.SqlCreateProcedure node, TSqlPreProcessContext ctx)
        {
            // Visit repeats the check itself, and the type pattern gives it the body as a
            // TSqlRoutineBody for the pair search.
            if (IsApplicable(node, ctx) is false || node.RoutineBody is not T_Ast.TSqlRoutineBody routineBody)
            {
                return;
            }

            foreach (var statement in TSqlStaticNestedTransactionPairs.FindRemovableStatements(routineBody))
            {
                // Each reported statement is marked individually against ctx.ItemInstance; an
                // empty result marks nothing.
                Decorations.SetShouldBeRemoved(statement, ctx.ItemInstance);
            }
        }
    }
}
