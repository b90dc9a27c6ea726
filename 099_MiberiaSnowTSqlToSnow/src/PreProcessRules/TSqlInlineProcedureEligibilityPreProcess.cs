/*
 * Decides whether each CREATE PROCEDURE can be inlined, but only when hybrid table conversion is
 * not in Standard mode. Entering a procedure pushes an eligibility scope onto the context. The
 * companion execute-option, routine-body and table-reference delegates then fill the innermost
 * scope as the procedure's subtree is searched. VisitScope gathers disqualifiers from the
 * signature, the EXECUTE AS options and the referenced objects into an accumulator and stores the
 * result on the node. ExitNode pops the scope, so each push must be matched by a pop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Transact.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.InlineProcedures;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlInlineProcedureEligibilityPreProcess
    : BaseScopeSearchAstDelegate<SqlCreateProcedure, TSqlPreProcessContext>
{
    private readonly IMigrationDataService migrationDataService;
    /// <summary>
    /// A single selector instance serves every procedure this delegate handles.
    /// </summary>
    private readonly HybridTableSelector hybridTableSelector = new();

    [ImportingConstructor]
    public TSqlInlineProcedureEligibilityPreProcess(IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
    }

    protected override bool IsApplicable(SqlCreateProcedure node, TSqlPreProcessContext ctx)
    {
        return migrationDataService.HybridTableConversionMode != HybridTableConversionMode.Standard;
    }

    protected override void EnterNodeLogic(SqlCreateProcedure node, TSqlPreProcessContext ctx)
    {
        ctx.InlineProcedureEligibilityScopes.Push(new InlineProcedureEligibilityScope());
    }

    protected override void VisitScope(SqlCreateProcedure node, TSqlPreProcessContext ctx)
    {
        // With no open scope nothing was collected, so no eligibility is recorded.
        if (!ctx.InlineProcedureEligibilityScopes.TryPeek(out var scope))
        {
            return;
        }

        var accumulator = new InlineProcedureEligibilityAccumulator();
        InlineProcedureBodyAnalyzer.CollectSignatureDisqualifiers(node, accumulator);
        CollectExecuteAsDisqualifier(scope.ExecuteOptions, accumulator);
        CorrelateReferencedObjects(scope.TableReferences, ctx, accumulator);
        node.SetInlineProcedureEligibility(ctx.ItemInstance, accumulator.Build());
    }

    protected override void ExitNode(SqlCreateProcedure node, TSqlPreProcessContext ctx)
    {
        // The guard keeps an exit without a matching push from popping an empty stack.
        if (ctx.InlineProcedureEligibilityScopes.Count > 0)
        {
            ctx.InlineProcedureEligibilityScopes.Pop();
        }
    }

    /// <summary>
    /// Adds CallerRightsRequired once for each EXECUTE AS option other than OWNER or SELF, so
    /// CALLER or a named user disqualifies the procedure; with no options nothing is added.
    /// </summary>
    private static void CollectExecuteAsDisqualifier(
        IEnumerable<TSqlExecuteOption> executeOptions,
        InlineProcedureEligibilityAccumulator accumulator)
    {
        foreach (var option in executeOptions)
        {
            if (!IsOwnerRightsClause(option))
            {
                accumulator.AddReason(InlineProcedureIneligibilityReason.CallerRightsRequired);
            }
        }
    }

    private static bool IsOwnerRightsClause(TSqlExecuteOption executeOption)
    {
        // Any clause that is not a bare name counts as not owner rights.
        if (executeOption.Clause is not TSqlSingleNameExpr name)
        {
            return false;
        }

        var clause = name.GetName(NameFormat.Delimited);
        return clause.Equals("Owner", StringComparison.OrdinalIgnoreCase)
            || clause.Equals("Self", StringComparison.OrdinalIgnoreCase);
    }

    private void CorrelateReferencedObjects(
        IEnumerable<ISqlTableReference> references,
        TSqlPreProcessContext ctx,
        InlineProcedureEligibilityAccumulator accumulator)
    {
        // The set is case-insensitive, so DB1 and db1 count as one database.
        var databaseQualifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var reference in references)
        {
            var objectName = reference.GetName();
            var qualifiedName = objectName?.GetName(NameFormat.SearchCondition);
            if (string.IsNullOrEmpty(qualifiedName))
            {
                continue;
            }

            var diagnosticName = objectName?.GetName(NameFormat.Delimited);
            // Local and global temp tables, written bare or bracketed, are counted as non-hybrid
            // references.
            var isTemporaryObject = diagnosticName?.StartsWith('#') == true
                || diagnosticName?.StartsWith("[#", StringComparison.Ordinal) == true;
            if (isTemporaryObject)
            {
                accumulator.AddReason(InlineProcedureIneligibilityReason.NonHybridTableReference);
                continue;
            }

            // The qualifier is collected before the view and table checks, so views and unresolved
            // names also count toward the multiple-database test.
            var databaseQualifier = GetDatabaseQualifier(qualifiedName);
            if (databaseQualifier is not null)
            {
                databaseQualifiers.Add(databaseQualifier);
            }

            var viewDdl = ctx.SymbolResolver.GetSymbol<IViewSymbol>(qualifiedName);
            if (viewDdl is not null)
            {
                accumulator.AddReason(InlineProcedureIneligibilityReason.UnsupportedObjectTypeReference);
                continue;
            }

            // An unresolved name is recorded on the accumulator rather than added as a reason
            // here.
            var ddl = ctx.SymbolResolver.GetSymbol<ITableSymbol>(qualifiedName);
            if (ddl is null)
            {
                accumulator.AddUnresolvedObject(qualifiedName);
                continue;
            }

            // A table has a primary key if its table-level key list is non-empty or if any column
            // is flagged as a key.
            var candidate = new HybridTableCandidate(
                qualifiedName,
                ddl.PrimaryKeyColumns is { Count: > 0 }
                || ddl.Symbols.OfType<IColumnSymbol>().Any(column => column.IsPrimaryKey));
            var selection = hybridTableSelector.Select(candidate, migrationDataService);
            if (!selection.ShouldConvert)
            {
                accumulator.AddReason(InlineProcedureIneligibilityReason.NonHybridTableReference);
            }
        }

        // Two or more distinct database qualifiers, e.g. db1.dbo.a and db2.dbo.b, disqualify the
        // procedure; references with no database part are not counted.
        if (databaseQualifiers.Count > 1)
        {
            accumulator.AddReason(InlineProcedureIneligibilityReason.MultipleDatabases);
        }
    }

    /// <summary>
    /// Takes the third part from the right: db1.dbo.t gives db1, srv.db2.dbo.t gives db2 and dbo.t
    /// gives null.
    /// </summary>
    private static string? GetDatabaseQualifier(string qualifiedName)
    {
        var parts = qualifiedName.Split('.');
        return parts.Length >= 3 ? parts[parts.Length - 3] : null;
    }
}
