/*SECTION 0: USING STATEMENTS*/
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.InlineProcedures;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Snow.OraToSnow;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Observes Oracle hierarchical query blocks found in subqueries.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalSubQueryObserver : BaseSearchAstDelegate<SqlSubQuery, OraPreprocessContext>
    {
        /// <summary>
        /// Hands every subquery node, with the shared preprocess context, to the static observation
        /// helper; this delegate keeps no state of its own, so whatever is observed lives in the
        /// context or the helper.
        /// </summary>
        protected override void Visit(SqlSubQuery node, OraPreprocessContext ctx)
        {
            OraHierarchicalSelectObservations.ObserveSubQuery(node, ctx);
        }
    }

    /// <summary>
    /// Observes hierarchical query blocks nested inside WITH clauses.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalWithObserver : BaseSearchAstDelegate<SqlWithCte, OraPreprocessContext>
    {
        /// <summary>
        /// Only the context is passed on; the CTE node itself is not inspected here, so the helper
        /// must work from what the context already holds.
        /// </summary>
        protected override void Visit(SqlWithCte node, OraPreprocessContext ctx)
        {
            OraHierarchicalSelectObservations.ObserveNestedQueryBlock(ctx);
        }
    }

    /// <summary>
    /// Finalizes the hierarchical query observations of one Oracle statement
    /// after its children have been visited.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraHierarchicalStatementObserver : BaseSearchAstDelegate<Compound, OraPreprocessContext>
    {
        /// <summary>
        /// Runs after the compound's descendants have been visited, so the subquery and WITH
        /// observations recorded beneath this statement exist before it is finalized.
        /// </summary>
        protected override void AfterChildren(Compound node, OraPreprocessContext ctx)
        {
            OraHierarchicalSelectObservations.FinalizeStatement(node, ctx);
            base.AfterChildren(node, ctx);
        }
    }

    /// <summary>
    /// Preprocessing rule for Oracle inline constraint attributes.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraInlineColumnConstraintPreProcess : BaseSearchAstDelegate<OraColumnInlineConstraint, OraPreprocessContext>
    {
        /// <summary>
        /// Compared case-insensitively, so DISABLE, disable and Disable all match.
        /// </summary>
        private const string DisableState = "DISABLE";

        protected override void BeforeChildren(OraColumnInlineConstraint node, OraPreprocessContext ctx)
        {
            // The state clause is optional; when present, one DISABLE keyword among its
            // ENABLE/DISABLE items is enough to mark the constraint, even if an ENABLE item also
            // appears.
            if (node.State.HasValue &&
                node.State.Value.Items.OfType<OraConstraintStateEnableDisable>()
                    .Any(enableDisable => enableDisable.EnableDisableKeyword.Text.Equals(DisableState, StringComparison.OrdinalIgnoreCase)))
            {
                OraDecorations.MarkConstraintAsDisabled(node, ctx.ItemInstance);
            }

            // The base traversal runs whether or not the constraint was marked.
            base.BeforeChildren(node, ctx);
        }
    }
    /// <summary>
    /// Inline procedure ADR-008 classification: structural signature analysis for
    /// every Oracle procedure body, plus hybrid-table selection for the tables and
    /// views the body references.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraInlineProcedureEligibilityPreProcess : BaseSearchAstDelegate<SqlCreateProcedure, OraPreprocessContext>
    {
        /// <summary>
        /// Supplies the hybrid-table conversion mode and is also handed to the selector for each
        /// table decision.
        /// </summary>
        private readonly IMigrationDataService migrationDataService;
        /// <summary>
        /// One selector per delegate instance, reused for every procedure this delegate visits.
        /// </summary>
        private readonly HybridTableSelector hybridTableSelector = new();

        [ImportingConstructor]
        public OraInlineProcedureEligibilityPreProcess(IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        /// <summary>
        /// Builds one eligibility result per procedure from three sources in order: body signature
        /// disqualifiers, invoker rights, then the tables and views the body references; it is
        /// written as a decoration only once, after all reasons are collected.
        /// </summary>
        protected override void Visit(SqlCreateProcedure node, OraPreprocessContext ctx)
        {
            // With conversion mode Standard (no hybrid tables), no eligibility decoration is written for any procedure.
            if (migrationDataService.HybridTableConversionMode == HybridTableConversionMode.Standard)
            {
                return;
            }

            var accumulator = new InlineProcedureEligibilityAccumulator();
            InlineProcedureBodyAnalyzer.CollectSignatureDisqualifiers(node, accumulator);

            if (OraToSnowTransformationUtils.UsesInvokerRights(node.RoutineCharacteristics))
            {
                accumulator.AddReason(InlineProcedureIneligibilityReason.CallerRightsRequired);
            }

            // Must run before Build so that view, table and database reasons land in the same
            // accumulator as the signature reasons.
            CorrelateReferencedObjects(node, ctx, accumulator);
            InlineProcedureDecorations.SetInlineProcedureEligibility(node, ctx.ItemInstance, accumulator.Build());
        }

        private void CorrelateReferencedObjects(SqlCreateProcedure node, OraPreprocessContext ctx, InlineProcedureEligibilityAccumulator accumulator)
        {
            // Case-insensitive, so DB1 and db1 count as one database.
            var referencedDatabases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var tableReference in node.RoutineBody.Descendants(false)
                .OfType<ISqlTableReference>())
            {
                // DUAL is skipped entirely: it counts toward no database and is never resolved.
                if (InlineProcedureBodyAnalyzer.IsDualTable(tableReference))
                {
                    continue;
                }

                var qualifiedName = tableReference.GetName()?.GetName(NameFormat.SnowFlake);
                if (string.IsNullOrEmpty(qualifiedName))
                {
                    continue;
                }

                // The database is recorded before the view and table checks, so views and
                // unresolved names still count toward the multiple-database rule.
                var database = GetDatabaseQualifier(qualifiedName);
                if (database != null)
                {
                    referencedDatabases.Add(database);
                }

                // Views are checked first; a view adds its reason and skips both table resolution
                // and the hybrid check.
                if (ResolvesToView(qualifiedName, ctx))
                {
                    accumulator.AddReason(InlineProcedureIneligibilityReason.UnsupportedObjectTypeReference);
                    continue;
                }

                // A name that resolves to neither a view nor a table is recorded as unresolved
                // rather than as an ineligibility reason.
                var table = ResolveTableSymbol(qualifiedName, ctx);
                if (table == null)
                {
                    accumulator.AddUnresolvedObject(qualifiedName);
                    continue;
                }

                // Referenced tables must qualify for hybrid-table conversion.
                var candidate = new HybridTableCandidate(
                    qualifiedName,
                    table.PrimaryKeyColumns is { Count: > 0 },
                    false,
                    false);

                // The candidate carries only whether the table has a primary key; the selector,
                // using the migration data service, decides whether it converts, and each
                // referenced table it rejects adds this reason.
                if (!hybridTableSelector.Select(candidate, migrationDataService).ShouldConvert)
                {
                    accumulator.AddReason(InlineProcedureIneligibilityReason.NonHybridTableReference);
                }
            }

            // For example, DB1.S.T and DB2.S.U give two databases and add MultipleDatabases;
            // two-part names like S.T add no database.
            if (referencedDatabases.Count > 1)
            {
                accumulator.AddReason(InlineProcedureIneligibilityReason.MultipleDatabases);
            }
        }

        /// <summary>
        /// True as soon as any candidate name, tried in GetResolutionNames order, resolves to a
        /// view symbol.
        /// </summary>
        private static bool ResolvesToView(string qualifiedName, OraPreprocessContext ctx)
        {
            foreach (var candidateName in GetResolutionNames(qualifiedName, ctx))
            {
                if (ctx.SymbolResolver.GetSymbol<IViewSymbol>(candidateName) != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same name order as the view check; the first name that resolves to a table
        /// symbol wins, else null.
        /// </summary>
        private static ITableSymbol ResolveTableSymbol(string qualifiedName, OraPreprocessContext ctx)
        {
            foreach (var candidateName in GetResolutionNames(qualifiedName, ctx))
            {
                var symbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(candidateName);
                if (symbol != null)
                {
                    return symbol;
                }
            }

            return null;
        }

        /// <summary>
        /// Yields the name as written first; a dotted name stops there. An undotted name then tries
        /// the implicit schema, if set, and finally PUBLIC. For example, ORDERS with schema SALES
        /// gives ORDERS, SALES.ORDERS, PUBLIC.ORDERS, while HR.EMP gives only HR.EMP.
        /// </summary>
        private static IEnumerable<string> GetResolutionNames(string qualifiedName, OraPreprocessContext ctx)
        {
            yield return qualifiedName;

            if (qualifiedName.Contains('.'))
            {
                yield break;
            }

            if (!string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
            {
                yield return string.Concat(ctx.CurrentImplicitSchema, ".", qualifiedName);
            }

            yield return string.Concat("PUBLIC", ".", qualifiedName);
        }

        /// <summary>
        /// Only names of three or more parts have a database qualifier: DB.S.T gives DB, while S.T
        /// and T give null.
        /// </summary>
        private static string GetDatabaseQualifier(string qualifiedName)
        {
            var parts = qualifiedName.Split('.');
            return parts.Length >= 3 ? parts[0] : null;
        }
    }
}
