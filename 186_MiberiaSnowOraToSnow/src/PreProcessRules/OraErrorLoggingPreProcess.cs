/*
 * Processes each error logging clause on a DML statement. It registers the error table, explicit
 * or derived, against the target table in the shared registries. It then removes the clause when
 * the target table resolves to a known DDL symbol. Otherwise, for non-DELETE statements, it
 * records the target table name on the clause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraErrorLoggingPreProcess : BaseSearchAstDelegate<OraErrorLoggingClause, OraPreprocessContext>
{
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorLoggingPreProcess(ErrorTableNamesRegistry errorTableRegistry,
        OraErrorTablePendingRegistry pendingRegistry)
    {
        this.errorTableRegistry = errorTableRegistry;
        this.pendingRegistry = pendingRegistry;
    }

    protected override void Visit(OraErrorLoggingClause node, OraPreprocessContext ctx)
    {
        var isDelete = IsParentDelete(ctx);
        var dmlTableName = OraLoggingErrorsHelper.GetDmlTargetTableName(ctx.Parent);
        // Without a resolvable DML target table nothing is registered.
        if (dmlTableName is null)
        {
            return;
        }
        string errorTableName;
        string? explicitErrName = node.IntoName.Value?.GetName(NameFormat.Dot);

        if (!string.IsNullOrEmpty(explicitErrName))
        {
            IDdlSymbol? ddlSymbol = ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(explicitErrName);
            errorTableRegistry.Register(ddlSymbol, explicitErrName, dmlTableName);
            errorTableName = explicitErrName;
        }
        else
        {
            // With no INTO name the error table name is derived; for example, EMP gives ERR$_EMP.
            string syntheticErrName = "ERR$_" + dmlTableName;
            IDdlSymbol? ddlSymbolSynthetic = ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(syntheticErrName);
            errorTableRegistry.Register(ddlSymbolSynthetic, syntheticErrName, dmlTableName);
            errorTableName = syntheticErrName;
        }

        // Both reference flags and the base link are recorded whether or not the tables resolve.
        // The base entry notes whether the target table was found.
        pendingRegistry.MarkHasDmlRef(errorTableName);
        pendingRegistry.MarkHasLogErrorsRef(errorTableName);

        var baseDdl = ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(dmlTableName);
        pendingRegistry.AddLogErrorsBase(errorTableName, dmlTableName, baseDdl != null);

        if (baseDdl is not null)
        {
            errorTableRegistry.FlagBaseTable(baseDdl, dmlTableName);
            Decorations.SetShouldBeRemoved(node, ctx.ItemInstance);
        }
        else if (!isDelete)
        {
            Decorations.SetErrorLoggingClauseTargetTableName(node, ctx.ItemInstance, dmlTableName);
        }
    }

    private static bool IsParentDelete(OraPreprocessContext ctx) => ctx.Parent is OraDeleteStatement;
}
