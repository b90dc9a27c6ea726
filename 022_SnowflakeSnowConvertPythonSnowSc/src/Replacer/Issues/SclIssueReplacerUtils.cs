/*
 * Decides whether a Scala node or full name should raise an EWI issue, and registers issues with
 * ctx.IssueManager. A node is resolved to a symbol by its kind, and the full name must start with
 * the Spark prefix. The conversion status data is then looked up by that name, retrying with a
 * cleaned name when only the default entry comes back. An issue applies only when the entry has a
 * non-empty EWI code; StructField symbols follow an argument-based rule. Import helpers expand
 * selector imports into full names and flag imports left empty.
 */
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues
{
    public static class SclIssueReplacerUtils
    {
        private const string Underscore = "_";
        private const string SparkReference = "org.apache.spark";
        /// <summary>
        /// Matched exactly by the applicability checks, which reject it, but matched as a prefix by
        /// IsStructFieldSymbol.
        /// </summary>
        private const string StructFieldPackage = "org.apache.spark.sql.types.StructField";

        /// <summary>
        /// StructField symbols skip the Spark and status checks and are decided by
        /// HasMetadataParameter alone. Otherwise isSpark is true only for a non-null symbol whose
        /// full name starts with the Spark prefix. A node that GetSymbol cannot resolve therefore
        /// yields false.
        /// </summary>
        public static bool IsIssueApplicableByNode(SclCompound node, IPySclReplacerContext ctx)
        {
            var symbol = GetSymbol(node, ctx);
            if (IsStructFieldSymbol(symbol))
            {
                return HasMetadataParameter(node);
            }
            bool isSpark = (symbol?.FullName.StartsWith(SparkReference)) == true;
            return IsIssueApplicable(symbol, isSpark, ctx);
        }

        public static bool IsIssueApplicableByName(this string name, IPySclReplacerContext ctx, bool isImport = false)
        {
            var isSpark = name.StartsWith(SparkReference);
            return IsIssueApplicableByName(name, isSpark, ctx, isImport);
        }

        /// <summary>
        /// A null symbol or null full name makes isSpark false, so the check ends before any status
        /// lookup.
        /// </summary>
        public static bool IsIssueApplicableBySymbol(this ISclSymbol symbol, IPySclReplacerContext ctx, bool isImport = false)
        {
            var isSpark = symbol?.FullName?.StartsWith(SparkReference) == true;
            return IsIssueApplicable(symbol, isSpark, ctx, isImport);
        }

        /// <summary>
        /// Resolves the symbol again and takes the EWI code from its status item. It then registers
        /// the issue at the node's line and column with the symbol name as the message argument.
        /// Generic methods have their arguments removed from that name; other names go through
        /// CleanFullName.
        /// </summary>
        public static string GetIssueMessage(SclCompound node, IPySclReplacerContext ctx)
        {
            var symbol = GetSymbol(node, ctx);
            var conversionStatusItem = GetConversionStatusItem(ctx, symbol);
            var symbolFullName = symbol?.FullName;
            var symbolName = IsGenericMethod(symbol) ? SparkFullNameUtils.RemoveArguments(symbolFullName) : SparkFullNameUtils.CleanFullName(symbolFullName);

            var nodeType = node.GetType().FullName;
            var line = ctx.GetLineNumber(node);
            var column = ctx.GetColumnNumber(node);
            var notebookCellId = ctx.CurrentNotebookCellId;
            var ewiMessage = ctx.IssueManager.GetAndRegisterIssue(
                conversionStatusItem.EWICode,
                ctx.ProjectId,
                ctx.FileId,
                notebookCellId,
                line,
                column,
                nodeType,
                ctx.ShouldAddEwiToInventory,
                symbolName);
            return ewiMessage;
        }

        /// <summary>
        /// Registers a caller-supplied issue instead of one looked up by symbol. The location comes
        /// from the current file locator and the file id is normalized. The issue is always added
        /// to the inventory, and args are forwarded for the message.
        /// </summary>
        public static string GetIssueMessage(SclCompound node, IIssue issueItem, IPySclReplacerContext ctx, params object[] args)
        {
            var nodeType = node.GetType().FullName;
            var location = SparkCommon.Assessment.Extensions.NodeExt.GetLocation(node, ctx.CurrentFileLocator);
            var notebookCellId = ctx.CurrentNotebookCellId;
            var ewiMessage = ctx.IssueManager.RegisterIssue(
                issueItem,
                ctx.ProjectId,
                PathUtils.NormalizePath(ctx.FileId),
                notebookCellId,
                location.Line,
                location.Column,
                nodeType,
                shouldAddEwiToInventory: true,
                args
            );
            return ewiMessage;
        }

        public static string GetIssueMessage(SclCompound node, ConversionStatusItem item, IPySclReplacerContext ctx, string projectId)
        {
            // The entry's source full name is preferred; the node's own name is used only when
            // that is null or empty.
            var itemName = !string.IsNullOrEmpty(item.ConversionNamesData.SourceFullName) ? item.ConversionNamesData.SourceFullName : node.GetName();
            var nodeType = node.GetType().FullName;
            var location = SparkCommon.Assessment.Extensions.NodeExt.GetLocation(node, ctx.CurrentFileLocator);
            var notebookCellId = ctx.CurrentNotebookCellId;
            var ewiMessage = ctx.IssueManager.GetAndRegisterIssue(
                item.EWICode,
                projectId,
                ctx.FileId,
                notebookCellId,
                location.Line,
                location.Column,
                nodeType,
                ctx.ShouldAddEwiToInventory,
                itemName);
            return ewiMessage;
        }

        /// <summary>
        /// A selector import expands to one name per selector; any other import expression yields
        /// its own name.
        /// </summary>
        public static IEnumerable<string> GetImportNames(SclImportExpr node)
        {
            return node switch
            {
                SclImportExprImportSelector m => GetImportNames(m),
                _ => new[] { node.GetName() }
            };
        }

        /// <summary>
        /// True only for an SclImport with no import expressions left.
        /// </summary>
        public static bool ShouldBeRemoved(IAst node)
        {
            return node is SclImport sclImport && sclImport.ImportExprs.Count == 0;
        }

        private static bool IsGenericMethod(ISclSymbol symbol)
        {
            return symbol is SclFunctionSymbol sclFunctionSymbol && sclFunctionSymbol.Symbols.OfType<SclTypeParamSymbol>().Any();
        }

        /// <summary>
        /// Builds prefix.selector for each selector, keeping first-seen order and dropping
        /// duplicates. Example: prefix a.b with selectors x, x and a lambda selector whose Id2 is _
        /// gives a.b.x, then a.b. The empty selector name maps to the bare prefix.
        /// </summary>
        private static IEnumerable<string> GetImportNames(SclImportExprImportSelector node)
        {
            var importNamesList = new List<string>();
            var prefix = node.StableId.GetName();
            foreach (var sclImportSelector in node.ImportSelector.ImportSelectors)
            {
                var currentName = GetSelectorImportName(sclImportSelector);
                var importName = string.IsNullOrEmpty(currentName) ? prefix : $"{prefix}.{currentName}";
                if (!importNamesList.Contains(importName))
                {
                    importNamesList.Add(importName);
                }
            }

            return importNamesList;
        }

        private static string GetSelectorImportName(SclImportSelector node)
        {
            return node switch
            {
                SclImportSelectorLambdaId m => GetSelectorImportName(m),
                _ => node.GetName()
            };
        }

        private static string GetSelectorImportName(SclImportSelectorLambdaId node)
        {
            // The second identifier being exactly _ means the selector contributes no name of its
            // own.
            if (node.Id2.Text.Equals(Underscore)) return string.Empty;
            return node.Id.GetName();
        }

        private static ConversionStatusItem GetConversionStatusItem(IPySclReplacerContext ctx, ISclSymbol symbol)
        {
            var symbolFullName = symbol.FullName;
            var isGenericMethod = IsGenericMethod(symbol);
            return GetConversionStatusItemByName(ctx, symbolFullName, isGenericMethod);
        }

        /// <summary>
        /// The exact full name is tried first. Only when that returns the Scala default entry is a
        /// second lookup made with the cleaned name, and that result is returned even if it is the
        /// default too.
        /// </summary>
        private static ConversionStatusItem GetConversionStatusItemByName(IPySclReplacerContext ctx, string fullName, bool isGenericMethod = false)
        {
            var conversionStatusItem = ctx.ConversionStatusData.GetConversionStatusItem(fullName);
            if (conversionStatusItem.Equals(ctx.ConversionStatusData.ScalaDefaultValue()))
            {
                var symbolName = isGenericMethod ? SparkFullNameUtils.RemoveArguments(fullName) : SparkFullNameUtils.CleanFullName(fullName);
                conversionStatusItem = ctx.ConversionStatusData.GetConversionStatusItem(symbolName);
            }

            return conversionStatusItem;
        }

        /// <summary>
        /// Tail calls and dot-ids resolve against the first SclSimpleExprBase in ctx.Parents, and
        /// SclPath1Id against the first SclPath there. Unlisted node kinds give null.
        /// </summary>
        private static ISclSymbol GetSymbol(SclCompound node, IPySclReplacerContext ctx)
        {
            return node switch
            {
                SclBinaryIdentExpr m => ctx.SclSymbolResolver.GetSymbol(m),
                SclPath m => ctx.SclSymbolResolver.GetSymbol(m),
                SclTailCallFunction m => ctx.SclSymbolResolver.GetSymbolWithParent(m, ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault()),
                SclTailExprDotId m => ctx.SclSymbolResolver.GetSymbolWithParent(m, ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault()),
                SclPrefixOperatorExpr m => ctx.SclSymbolResolver.GetSymbol(m),
                SclPath1Id m => ctx.SclSymbolResolver.GetSymbolWithParent(m, ctx.Parents.OfType<SclPath>().FirstOrDefault()),
                SclSimpleExpr m => ctx.SclSymbolResolver.GetSymbol(m),
                _ => null,
            };
        }

        /// <summary>
        /// Checks run in order: non-Spark or the exact StructField name, then a missing status
        /// item, then an empty EWI code. For imports, a NotSupported entry also gives false even
        /// with a code. Such an entry therefore returns true for a call but false for an import.
        /// </summary>
        private static bool IsIssueApplicable(ISclSymbol symbol, bool isSpark, IPySclReplacerContext ctx, bool isImport = false)
        {
            // A symbol reaches GetConversionStatusItem below only when isSpark is true, which in
            // both callers needs a non-null full name.
            var isStructFieldSymbol = symbol?.FullName is { } fullName && fullName.Equals(StructFieldPackage);
            var shouldNotBeCollected = !isSpark || isStructFieldSymbol;
            if (shouldNotBeCollected)
            {
                return false;
            }
            var conversionStatusItem = GetConversionStatusItem(ctx, symbol);
            if (conversionStatusItem == null)
            {
                return false;
            }
            var hasEwiCode = !string.IsNullOrEmpty(conversionStatusItem.EWICode);
            if (isImport)
            {
                var isNotImplemented = conversionStatusItem.Status.Equals(MappingStatusKind.NotSupported);
                return hasEwiCode && !isNotImplemented;
            }
            return hasEwiCode;
        }

        /// <summary>
        /// Same rule as IsIssueApplicable but keyed on a string, and the status lookup never
        /// applies the generic-method cleanup.
        /// </summary>
        private static bool IsIssueApplicableByName(string fullName, bool isSpark, IPySclReplacerContext ctx, bool isImport = false)
        {
            var isStructFieldSymbol = !string.IsNullOrEmpty(fullName) && fullName.Equals(StructFieldPackage);
            var shouldNotBeCollected = !isSpark || isStructFieldSymbol;
            if (shouldNotBeCollected)
            {
                return false;
            }
            var conversionStatusItem = GetConversionStatusItemByName(ctx, fullName, false);
            if (conversionStatusItem == null)
            {
                return false;
            }
            var hasEwiCode = !string.IsNullOrEmpty(conversionStatusItem.EWICode);
            if (isImport)
            {
                var isNotImplemented = conversionStatusItem.Status.Equals(MappingStatusKind.NotSupported);
                return hasEwiCode && !isNotImplemented;
            }
            return hasEwiCode;
        }

        private static bool IsStructFieldSymbol(ISclSymbol symbol)
        {
            return symbol is ISclSymbolWithType directFunctionSymbol && directFunctionSymbol.FullName.StartsWith(StructFieldPackage);
        }

        /// <summary>
        /// Only tail calls can qualify: exactly four arguments, or any argument named metadata.
        /// Four positional arguments give true, two with one named metadata give true, and three
        /// unnamed ones give false.
        /// </summary>
        private static bool HasMetadataParameter(SclCompound node)
        {
            if (node is not SclTailCallFunction function)
            {
                return false;
            }
            var argsInfo = SclArgsResolver.GetArgsInfo(function);
            var isMetadataConstructor = argsInfo.Length.Equals(4);
            var hasNameMetadata = argsInfo.Any(argument => argument.Name.Equals("metadata"));
            return isMetadataConstructor || hasNameMetadata;
        }
    }
}
