/*
 * Hands each EXECUTE statement met during preprocessing to an injected IOraDynamicSqlUsagesHelper,
 * which records it as a dynamic SQL usage against the context. The helper is imported with
 * AllowDefault, so the container may supply null when no export exists.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraExecutePreProcess : BaseSearchAstDelegate<SqlExecute, OraPreprocessContext>
{
    /// <summary>
    /// Assigned once in the importing constructor and never changed afterwards.
    /// </summary>
    private readonly IOraDynamicSqlUsagesHelper OraDynamicSqlUsagesHelper;

    /// <summary>
    /// This constructor is used to inject the dependency of the OraDynamicSqlUsagesHelper.
    /// </summary>
    /// <param name="oraDynamicSqlUsagesHelper">The OraDynamicSqlUsagesHelper instance to be injected.</param>
    [ImportingConstructor]
    public OraExecutePreProcess([Import(AllowDefault = true)] IOraDynamicSqlUsagesHelper oraDynamicSqlUsagesHelper)
    {
        OraDynamicSqlUsagesHelper = oraDynamicSqlUsagesHelper;
    }

    protected override void Visit(SqlExecute node, OraPreprocessContext ctx)
    {
        // The node and context are passed through unchanged. What gets recorded is decided
        // entirely by the helper.
        OraDynamicSqlUsagesHelper.MarkDynamicSqlUsage(node, ctx);
    }
}
