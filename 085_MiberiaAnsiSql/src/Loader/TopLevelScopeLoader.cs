/*
 * Base for loaders of DDL objects that form top-level scopes. For each written name it stores the
 * name, schema and database in the context and builds the scope data from those context values.
 * ResetSetup and ExitScope clear those values again.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.AnsiSql.Loader;

public abstract class TopLevelScopeLoader<TTopLevel, TContext> : BaseScopeLoader<TTopLevel, TContext>
    where TTopLevel : SqlDataDefinitionLanguage
    where TContext : SqlSymbolLoaderContext
{
    protected abstract IEnumerable<ISqlName?> GetSymbolName(TTopLevel node, TContext ctx);

    protected override IEnumerable<ScopeData> CreateScopeData(TTopLevel node, TContext ctx)
    {
        var sqlNames = GetSymbolName(node, ctx);

        var symbolKeys = new List<ScopeData>();
        foreach (var name in sqlNames)
        {
            // Names resolved at run time get no scope.
            if(name is ISqlRunTimeName { IsResolvedAtRunTime: true })
                continue;
            
            var objectNames = Configuration.GetObjectNames(name!);
            var quote = Configuration.IsEnclosedQualifiedName(name!) ? Configuration.QuotedIdentifiersCharacter : null as char?;
            // The context values must be set before ScopeData reads them; with several names, the
            // last name's values stay in the context until reset.
            ctx.SetTopLevelSymbolInformation(objectNames);
            var data = new ScopeData(ctx.CurrentTopLevelName, true, ctx.CurrentTopLevelSchema,
                ctx.CurrentTopLevelDatabase, false, quote);
            symbolKeys.Add(data);
        }

        return symbolKeys;
    }

    /// <summary>
    /// Sealed, so derived loaders filter only through ShouldAddTopLevelObject, which defaults to
    /// true.
    /// </summary>
    protected sealed override bool IsApplicable(TTopLevel node, TContext ctx, ScopeData data)
    {
        if (node.IsError)
            return false;
        
        return ShouldAddTopLevelObject(node, ctx);
    }

    protected override void ResetSetup(TTopLevel node, TContext ctx)
    {
        ctx.ResetTopLevelInformation();
    }

    protected override void ExitScope(TTopLevel node, TContext ctx)
    {
        // The top-level information is cleared before the base exit runs.
        ctx.ResetTopLevelInformation();
        
        base.ExitScope(node, ctx);
    }

    protected virtual bool ShouldAddTopLevelObject(TTopLevel node, TContext ctx) => true;
}
