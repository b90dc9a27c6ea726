/*
 * Shared helpers that decide whether a Scala node or name should carry a conversion issue and that
 * register the issue message. Symbols come from the context's symbol resolver. Status items come
 * from ctx.ConversionStatusData, and a lookup that returns the Scala default value is retried with
 * a cleaned full name. Import names are expanded per selector so each imported member gets its own
 * status item. StructField constructors are a special case decided by their arguments instead of
 * the status data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnow.Assessment;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;

public static class SclIssueReplacerUtils
{
    private const string Underscore           = "_";
    private const string SparkReference       = "org.apache.spark";
    private const string StructFieldPackage   = "org.apache.spark.sql.types.StructField";

    /// <summary>
    /// StructField symbols skip the status lookup and are flagged only when metadata is passed. For
    /// other symbols, a null symbol gives isSpark false and therefore no issue.
    /// </summary>
    public static bool IsIssueApplicableByNode(SclCompound node, IPySclReplacerContext ctx)
    {
        var symbol = GetSymbol(node, ctx);
        if (IsStructFieldSymbol(symbol))
        {
            return HasMetadataParameter(node);
        }
        var isSpark = symbol != null && symbol.FullName.StartsWith(SparkReference);
        return IsIssueApplicable(symbol?.FullName, isSpark, ctx);
    }
    
    /// <summary>
    /// This is the name-based variant; a name outside "org.apache.spark" is never applicable.
    /// </summary>
    public static bool IsIssueApplicableByName(string nodeName, IPySclReplacerContext ctx)
    {
        var isSpark = nodeName.StartsWith(SparkReference);
        return IsIssueApplicable(nodeName, isSpark, ctx);
    }

    /// <summary>
    /// Passes the cleaned full name of the resolved symbol as the message argument, at the node's
    /// line and column.
    /// </summary>
    public static string GetIssueMessage(SclCompound node, IPySclReplacerContext ctx)
    {
        var symbol = GetSymbol(node, ctx);
        var conversionStatusItem = GetConversionStatusItem(ctx, symbol.FullName);
        var cleanFullFullName = SparkFullNameUtils.CleanFullName(symbol?.FullName);
        var type = node.GetType().FullName;
        var location = SparkCommon.Assessment.Extensions.NodeExt.GetLocation(node, ctx.CurrentFileLocator);
        return ctx.IssueManager.GetAndRegisterIssue(
            conversionStatusItem.EWICode,
            ctx.ProjectId, ctx.FileId, ctx.CurrentNotebookCellId,
            location.Line, location.Column, type,
            ctx.ShouldAddEwiToInventory, cleanFullFullName
        );
    }
    
    /// <summary>
    /// Same lookup as above, but the caller's args become the message arguments instead of the
    /// symbol name.
    /// </summary>
    public static string GetIssueMessage(SclCompound node, IPySclReplacerContext ctx, params object[] args)
    {
        var symbol = GetSymbol(node, ctx);
        var conversionStatusItem = GetConversionStatusItem(ctx, symbol.FullName);
        var type = node.GetType().FullName;
        var location = SparkCommon.Assessment.Extensions.NodeExt.GetLocation(node, ctx.CurrentFileLocator);
        return ctx.IssueManager.GetAndRegisterIssue(
            conversionStatusItem.EWICode,
            ctx.ProjectId, ctx.FileId, ctx.CurrentNotebookCellId,
            location.Line, location.Column, type,
            ctx.ShouldAddEwiToInventory, args
        );
    }

    /// <summary>
    /// Uses a status item the caller already has and an explicit project id. The reported name is
    /// the item's source full name, or the node's own name when that is empty.
    /// </summary>
    public static string GetIssueMessage(SclCompound node, ConversionStatusItem item, IPySclReplacerContext ctx, string projectId)
    {
        var fullname = string.IsNullOrEmpty(item.ConversionNamesData.SourceFullName) ? node.GetName() : item.ConversionNamesData.SourceFullName;
        var type = node.GetType().FullName;
        var location = SparkCommon.Assessment.Extensions.NodeExt.GetLocation(node, ctx.CurrentFileLocator);
        return ctx.IssueManager.GetAndRegisterIssue(
            item.EWICode,
            projectId, ctx.FileId, ctx.CurrentNotebookCellId,
            location.Line, location.Column, type,
            ctx.ShouldAddEwiToInventory, fullname
        );
    }

    /// <summary>
    /// A selector import expands to one name per selector; any other import expression yields just
    /// its own name.
    /// </summary>
    public static IEnumerable<string> GetImportNames(SclImportExpr node)
    {
        var importSelector = node as SclImportExprImportSelector;

        return importSelector != null ? 
            GetImportNames(importSelector) :
            new [] { node.GetName() };
    }

    /// <summary>
    /// Builds one status item per Spark import name. Wildcard names ending in "._" are skipped, as
    /// are non-Spark names.
    /// </summary>
    public static IEnumerable<ConversionStatusItem> GetImportStatusItems(SclImportExpr node, IPySclReplacerContext ctx)
    {
        List<ConversionStatusItem> items = new();
        var importNames = GetImportNames(node);
        var domainNames = importNames.Where(name => name.StartsWith(SparkReference) &&  !name.EndsWith("._"));
        foreach (var fullName in domainNames)
        {
            var item = ctx.ConversionStatusData.GetConversionStatusItem(fullName);
            // When the lookup returns the Scala default value, a copy keyed on this full name is
            // built and added to ConversionStatusData. It keeps the default's status and EWI code.
            if (item.Equals(ctx.ConversionStatusData.ScalaDefaultValue()))
            {
                item = new ConversionStatusItem(item.Category, new(fullName, string.Empty, string.Empty), item.Supported, item.Automated, item.Status, item.EWICode, item.Comments, item.IsScosSupported, item.IsScosToolSupported, item.ScosEwi);
                ctx.ConversionStatusData.AddConversionStatusItem(item);
            }

            items.Add(item);
        }
        return items;
    }

    /// <summary>
    /// An import with zero expressions left is what the block replacer strips from its enclosing
    /// block.
    /// </summary>
    public static bool ShouldBeRemoved(IAst node)
    {
        return node is SclImport import && import.ImportExprs.Count == 0;
    }

    private static IEnumerable<string> GetImportNames(SclImportExprImportSelector node)
    {
        var originalNames = new List<string>();
        var baseName = node.StableId.GetName();
        
        foreach (var selector in node.ImportSelector.ImportSelectors)
        {
            var typeName = GetSelectorImportName(selector);
            // Example: "org.apache.spark.sql.{functions, Row}" gives
            // "org.apache.spark.sql.functions" and "org.apache.spark.sql.Row". A selector with an
            // empty name contributes the base name alone. Repeated names are added once.
            var importName = string.IsNullOrEmpty(typeName) ? baseName : $"{baseName}.{typeName}";
            if (!originalNames.Contains(importName))
            {
                originalNames.Add(importName);
            }
        }
        
        return originalNames;
    }

    private static string GetSelectorImportName(SclImportSelector node)
    {
        return node switch
        {
            SclImportSelectorLambdaId lambdaSelector => GetSelectorImportName(lambdaSelector),
            _ => node.GetName()
        };
    }
    
    private static string GetSelectorImportName(SclImportSelectorLambdaId node)
    {
        // A lambda selector whose second identifier is an underscore yields an empty name. Any
        // other lambda selector yields its first identifier, not the second.
        return node.Id2.Text == Underscore ? string.Empty : node.Id.GetName();
    }

    /// <summary>
    /// The retry uses the name cleaned by SparkFullNameUtils. If that lookup also misses, its
    /// result is returned as is.
    /// </summary>
    private static ConversionStatusItem GetConversionStatusItem(IPySclReplacerContext ctx, string fullName)
    {
        var item = ctx.ConversionStatusData.GetConversionStatusItem(fullName);
        if (item.Equals(ctx.ConversionStatusData.ScalaDefaultValue()))
        {
            var newFullName = SparkFullNameUtils.CleanFullName(fullName);
            item = ctx.ConversionStatusData.GetConversionStatusItem(newFullName);
        }
        return item;
    }
    
    /// <summary>
    /// Tail calls and dot-ids are resolved together with the first SclSimpleExprBase in
    /// ctx.Parents; a Path1Id uses the first SclPath. Node kinds not listed resolve to null.
    /// </summary>
    private static ISclSymbol GetSymbol(SclCompound node, IPySclReplacerContext ctx)
    {
        var symbol = node switch
        {
            SclBinaryIdentExpr binaryNode => ctx.SclSymbolResolver.GetSymbol(binaryNode),
            SclPath pathNode => ctx.SclSymbolResolver.GetSymbol(pathNode),
            SclTailCallFunction tailCallFunctionNode => ctx.SclSymbolResolver.GetSymbolWithParent(tailCallFunctionNode, ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault()),
            SclTailExprDotId tailExprDotIdNode => ctx.SclSymbolResolver.GetSymbolWithParent(tailExprDotIdNode, ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault()),
            SclPrefixOperatorExpr prefixNode => ctx.SclSymbolResolver.GetSymbol(prefixNode),
            SclPath1Id path1IdNode => ctx.SclSymbolResolver.GetSymbolWithParent(path1IdNode, ctx.Parents.OfType<SclPath>().FirstOrDefault()),
            _ => null
        };
        return symbol;
    }

    private static bool IsIssueApplicable(string fullName, bool isSpark, IPySclReplacerContext ctx)
    {
        // Only the exact StructField name is excluded here; names that merely start with it are
        // not.
        var isStructFieldType = !string.IsNullOrEmpty(fullName) && fullName.Equals(StructFieldPackage);
        if (!isSpark || isStructFieldType)
        {
            return false;
        }
        var item = GetConversionStatusItem(ctx, fullName);
        // An issue applies only when the status item carries a non-empty EWI code.
        return !string.IsNullOrEmpty(item?.EWICode);
    }
    
    private static bool IsStructFieldSymbol(ISclSymbol symbol)
    {
        // A prefix match, so StructField symbols with longer full names also take the metadata
        // rule.
        return symbol is ISclSymbolWithType symbolWithType && symbolWithType.FullName.StartsWith(StructFieldPackage);
    }
    
    /// <summary>
    /// Only tail-call nodes can qualify; any other node kind returns false.
    /// </summary>
    private static bool HasMetadataParameter(SclCompound node)
    {
        if (node is not SclTailCallFunction tailCallFunction)
        {
            return false;
        }
        var args = SclArgsResolver.GetArgsInfo(tailCallFunction);
        // StructField has two constructors, one of length equal to three is skipped, as is the case when the metadata parameter is not present
        var isValidConstructor = args.Length.Equals(4);
        var hasMetadataArgument = args.Any(argument => argument.Name.Equals("metadata"));
        // Example: StructField("a", StringType, true, md) has four arguments and is flagged.
        // StructField("a", StringType, true) is not flagged unless one argument is named metadata.
        return isValidConstructor || hasMetadataArgument;
    }
}
