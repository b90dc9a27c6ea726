/*
 * Records every name brought in by a Scala import as an import inventory entry. For each name text
 * of each import expression, Collect first rewrites a leading segment that refers to a local
 * value, variable, object or parameter into that symbol's resolved type name. It then splits the
 * result into the imported name and its alias, and passes the name, the alias and the rewritten
 * full name to AddImportToInventories. Name and alias parsing is plain string work on two forms:
 * names ending in "._" and names containing "=>word".
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using SearchState = Zenletia.Common.Tools.SearchState;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Imports;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclImportCollector : SclCollectorBase<SclImport>
{
    private const string ImportKind = "Import";
    private const string Dot = ".";
    private const string Underscore = "_";
    private const string Arrow = "=>";
    private const string ImportAliasPattern = @"=>\w+";
    private const string AnyWordPattern = @".*";

    private string ImportAll => $"{Dot}{Underscore}";

    protected override void Collect(SclImport node, IPySclCollectorContext ctx)
    {
        foreach (var importExpr in node.ImportExprs.ToList())
        {
            foreach (var namesText in importExpr.GetNames())
            {
                var fullQualifiedName = GetFullQualifiedImportName( namesText, ctx);
                var name = GetName(fullQualifiedName);
                var alias = GetAlias(fullQualifiedName);
                AddImportToInventories(ctx, node, ImportKind, name, alias, fullQualifiedName);
            }
        }
    }

    private string GetFullQualifiedImportName(string importName, IPySclCollectorContext ctx)
    {
        var fullQualifiedName = importName;
        var namesParts = importName.Split(Dot);

        // Only the first segment is looked up; for "s.implicits._" the resolver is asked about
        // "s". If s is a val whose type resolves to the full name "a.B", the result is
        // "a.B.implicits._". When the symbol has no type, or its type does not resolve, the
        // segment stays as written.
        var potentialInternalSymbol = ctx.SclSymbolResolver.GetSymbol(namesParts.FirstOrDefault());
        if (potentialInternalSymbol is SclValSymbol or SclVarSymbol
            or SclClassSymbol { Kind: SclSymbolKind.Object } or SclParamSymbol)
        {
            var potentialInternalSymbolWithType = potentialInternalSymbol as ISclSymbolWithType;
            if (potentialInternalSymbolWithType is not null)
            {
                var resolvedType = potentialInternalSymbolWithType.ResolveType(ctx.SclSymbolResolver);

                namesParts[0] = resolvedType?.FullName ?? namesParts[0];
                fullQualifiedName = string.Join(".", namesParts);
            }
        }

        return fullQualifiedName;
    }

    private string GetName(string importName)
    {
        var name = new StringBuilder(importName);

        if (IsImportAll(importName))
        {
            // StringBuilder.Replace removes every "._", so "a.b._" yields the name "a.b".
            name.Replace(ImportAll, string.Empty);
            return name.ToString();
        }

        if (IsImportAlias(importName))
        {
            // Strips the first "=>word" match, so "a.b.C=>D" yields the name "a.b.C".
            var regex = new Regex(ImportAliasPattern);
            var match = regex.Match(importName);
            name.Replace(match.Value, string.Empty);
            return name.ToString();
        }

        return importName;
    }

    private string GetAlias(string importName)
    {
        if (IsImportAll(importName))
        {
            // A wildcard import gets "_" as its alias, an aliased one gets the word after "=>",
            // and a plain import gets an empty alias.
            return Underscore;
        }

        if (IsImportAlias(importName))
        {
            var regex = new Regex(ImportAliasPattern);
            return regex.Match(importName).Value.Replace(Arrow, string.Empty);
        }

        return string.Empty;
    }

    private bool IsImportAll(string import)
    {
        return import.EndsWith(ImportAll);
    }

    private bool IsImportAlias(string import)
    {
        string[] parts =
        {
            AnyWordPattern, ImportAliasPattern
        };
        // Joining [".*", "=>\w+"] with ".*" gives ".*.*=>\w+". That pattern matches any name
        // containing "=>" directly followed by a word character, wherever it sits.
        var regex = new Regex(string.Join(AnyWordPattern, parts));
        return regex.IsMatch(import);
    }
}
