/*
 * Passes every name expression, with the preprocess context, shared registry and conversion
 * service, to OraRowIdLocatorScan.TryRegister. This visitor does no filtering of its own and does
 * not test the rowid conversion flag, so all of those decisions rest with that call.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.OraToSnow;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRowIdLocatorScanPreProcess : BaseSearchAstDelegate<SqlExprName, OraPreprocessContext>
{
    private readonly RowIdLocatorTablesRegistry registry;
    private readonly OraConversionService conversionService;

    [ImportingConstructor]
    public OraRowIdLocatorScanPreProcess(
        RowIdLocatorTablesRegistry registry,
        OraConversionService conversionService)
    {
        this.registry = registry;
        this.conversionService = conversionService;
    }

    protected override void Visit(SqlExprName node, OraPreprocessContext ctx)
    {
        OraRowIdLocatorScan.TryRegister(node, ctx, this.registry, this.conversionService);
    }
}
