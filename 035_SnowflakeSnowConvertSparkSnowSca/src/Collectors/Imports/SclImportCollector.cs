/*
 * Records every name brought in by a Scala import statement in the import inventories, split into
 * the imported name and its alias. Each name is first rewritten so that a leading value, variable,
 * parameter or object becomes its resolved type's full name. The wildcard suffix or the =>alias
 * part is then cut off to form the name, and "_" or the alias text is kept as the alias.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools.Composition;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Imports;

[Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclImportCollector : SclCollectorBase<SclImport>
{
    private const string AnyWordPattern = ".*";
    private const string Arrow = "=>";
    private const string Dot = ".";
    private const string ImportKind = "Import";
    private const string ImportAliasPattern = @"=>\w+";
    private const string Underscore = "_";
    private string ImportAll => $"{Dot}{Underscore}";

    protected override void Collect(SclImport node, PySclCollectorContext ctx)
    {
        foreach (var importExpr in node.ImportExprs.ToList())
        {
            foreach (var import in importExpr.GetNames())
            {
                var importName = GetFullQualifiedImportName(import, ctx);
                var name = GetName(importName);
                var alias = GetAlias(importName);
                AddImportToInventories(ctx, node, ImportKind, name, alias);
            }
        }
    }

    private string GetFullQualifiedImportName(string importName, IPySclCollectorContext ctx)
    {
        var newFullName = importName;
        var importNameParts = importName.Split(Dot.FirstOrDefault());
        // Only the first segment is resolved. For example, if spark is a val whose type resolves
        // to T, spark.implicits._ becomes T.implicits._, and a type that does not resolve leaves
        // the segment unchanged.
        var symbol = ctx.SclSymbolResolver.GetSymbol(importNameParts.FirstOrDefault());
        if (
            symbol is SclValSymbol or SclVarSymbol
            || symbol is SclClassSymbol { Kind: SclSymbolKind.Object }
            || symbol is SclParamSymbol
        )
        {
            if (symbol is ISclSymbolWithType scopeSymbol)
            {
                importNameParts[0] = scopeSymbol.ResolveType(ctx.SclSymbolResolver)?.FullName ?? importNameParts[0];
                newFullName = string.Join(Dot, importNameParts);
            }
        }

        return newFullName;
    }

    private string GetName(string importName)
    {
        var result = new StringBuilder(importName);
        if (IsImportAll(importName))
        {
            // Wildcard imports: a.b._ gives the name a.b, and the alias is "_".
            result.Replace(ImportAll, string.Empty);
            return result.ToString();
        }

        // Renamed imports: a.B=>C gives the name a.B and the alias C, and only the first =>word
        // match is removed.
        if (IsImportAlias(importName))
        {
            var regex = new Regex(ImportAliasPattern);
            var match = regex.Match(importName);
            result.Replace(match.Value, string.Empty);
            return result.ToString();
        }

        return importName;
    }

    private string GetAlias(string importName)
    {
        if (IsImportAll(importName))
        {
            return Underscore;
        }

        if (IsImportAlias(importName))
        {
            var regex = new Regex(ImportAliasPattern);
            return regex.Match(importName).Value.Replace(Arrow, string.Empty);
        }

        // Plain imports have an empty alias.
        return string.Empty;
    }

    private bool IsImportAll(string import) => import.EndsWith(ImportAll);

    private bool IsImportAlias(string import)
    {
        // Joining a single pattern yields that pattern, so any =>word anywhere in the import
        // counts as an alias.
        var regex = new Regex(string.Join(AnyWordPattern, ImportAliasPattern));
        return regex.IsMatch(import);
    }
}
