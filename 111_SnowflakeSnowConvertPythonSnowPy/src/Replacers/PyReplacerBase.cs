/*
 * Common base for Python replacers. It shares a PyEmit instance for building nodes and resolves
 * the symbols of nodes. ShouldCommentSymbol maps a symbol's entry in the conversion-status data to
 * a yes or no answer, and GetEwiMessagesFromNodeSymbols builds one EWI message per symbol that has
 * a known issue. GetSymbols is built on GetSymbol, and the message builder consumes GetSymbols, so
 * overriding either changes which symbols are reported. For the Issue status, the answer comes
 * from the text of the symbol's issue description.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;

public abstract class PyReplacerBase<TInput, TOutput> : SingleReplacerBase<TInput, TOutput, IPySclReplacerContext>
    where TInput : class, IPyCompound
    where TOutput : class, IPyCompound
{
    /// <summary>
    /// One emitter singleton is shared by every replacer deriving from this class.
    /// </summary>
    protected readonly PyEmit co = PyEmit.Instance;


    protected virtual IPySymbol? GetSymbol<T>(T node, IPySclReplacerContext ctx) where T : class, IPyCompound
    {
        var rawSymbol = ctx.PySymbolResolver.GetSymbol(node);
        return rawSymbol;
    }

    protected virtual IPySymbol?[]? GetSymbols<T>(T node, IPySclReplacerContext ctx) where T : class, IPyCompound
    {
        var symbol = GetSymbol(node, ctx);
        // An unresolved node yields null rather than an array holding a null entry.
        if (symbol == null)
        {
            return null;
        }

        return [symbol];
    }

    protected bool ShouldCommentSymbol(IPySclReplacerContext ctx, IPySymbol? symbol)
    {
        // The default is true, which is returned for a null symbol, a special error symbol, or a
        // symbol with no status item.
        var shouldCommentSymbol = true;

        if (symbol is not null && symbol is not IPySpecialErrorSymbol)
        {
            // The status item is looked up by the symbol's full name; a missing item leaves the
            // status null.
            var conversionMappingStatus = ctx.ConversionStatusData.GetConversionStatusItem(symbol.FullName)?.Status;

            if (conversionMappingStatus != null)
            {
                // Example: Rename gives false, Ready gives true, Issue depends on the issue
                // description, and any value not listed gives true.
                shouldCommentSymbol = conversionMappingStatus switch
                {
                    MappingStatusKind.Recursive    => true,
                    MappingStatusKind.Ready        => true,
                    MappingStatusKind.DirectHelper => true,
                    MappingStatusKind.EwiOverLoad  => true,
                    MappingStatusKind.NotRequired  => true,
                    MappingStatusKind.NotSupported => true,
                    // The catalogue marks a mapped element Direct or Rename (050 ConversionStatusMapsSyncUtils,
                    // ConversionStatusValidator); the import mappings keep and rename those names.
                    MappingStatusKind.Direct => false,
                    MappingStatusKind.Rename => false,
                    MappingStatusKind.NeedsReview => false,
                    MappingStatusKind.NotStarted => false,
                    MappingStatusKind.WorkInProgress => false,
                    MappingStatusKind.Blocked => false,
                    MappingStatusKind.NeedsHelp => false,
                    MappingStatusKind.NeedsRecord => false,
                    MappingStatusKind.Issue => IsNotRequiredIssueForSymbol(ctx, symbol),
                    _ => true,
                };
            }
        }
        return shouldCommentSymbol;
    }

    protected string[] GetEwiMessagesFromNodeSymbols(TOutput node, IPySclReplacerContext ctx)
    {
        var messages = new List<string?>();
        // Null entries are filtered out, and a null array from GetSymbols counts as empty.
        var nodeSymbols = (GetSymbols(node, ctx) ?? new IPySymbol?[0]).Where(sym => sym != null);
        foreach (var symbol in nodeSymbols)
        {
            // Get needed values
            var symbolIssue = ApiPackagesUtils.GetIssue(symbol, ctx);

            if (symbolIssue is not null)
            {
                var neededIssueValues = new[] {
                    NamesHelper.TrimStartSpecialErrorPackage(symbol.FullName) // Error Message Function Parameter
                };

                // One message is added per symbol with an issue, in the order GetSymbols returns
                // them.
                var ewiMessage = PyReplacerUtils.GenerateEwiMessage(node, ctx, symbolIssue, neededIssueValues);
                messages.Add(ewiMessage);
            }
        }

        // Returns an empty array when no symbol has an issue.
        return messages.ToArray();
    }

    private bool IsNotRequiredIssueForSymbol(IPySclReplacerContext ctx, IPySymbol symbol)
    {
        bool isNotRequiredIssue = false;

        var issue = ApiPackagesUtils.GetIssue(symbol, ctx);
        if (issue?.Type != null)
        {
            // The check is ordinal and case-sensitive, and a null description counts as empty.
            // Example: "Import not required" gives true, while "Not Required" gives false.
            isNotRequiredIssue = (issue.Type.Description ?? string.Empty).Contains("not required");
        }
        return isNotRequiredIssue;
    }
}
