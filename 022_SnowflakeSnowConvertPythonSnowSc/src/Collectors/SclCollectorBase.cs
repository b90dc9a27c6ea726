/*
 * Base class for Scala AST collectors: each collector visits one node type and records what it
 * finds into the assessment inventories held by the shared context. Visit skips nodes marked as
 * errors. It wraps the subclass's Collect in an open and close log-scope pair, and if Collect
 * throws, it skips the node or its children and hands the exception to the shared catch logic. The
 * protected helpers build inventory items for Spark API usages, Dbutils elements, third-party
 * usages, imports, IO files, joins and per-file entries. They fill each item from the current
 * file, package, alias and run identifiers in the context, then add it to the matching storage.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors
{
    /// <summary>
    /// The SclCollectorBase class
    /// </summary>
    /// <typeparam name="TDelegator">The node type</typeparam>
    public abstract class SclCollectorBase<TDelegator> : SearchAstDelegate<TDelegator, IPySclCollectorContext> where TDelegator : class, ISclCompound
    {
        /// <summary>
        ///  Collect the node
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="ctx">The context</param>
        protected abstract void Collect(TDelegator node, IPySclCollectorContext ctx);

        /// <summary>
        /// Collectors derived from this class report 1 unless they override the property again.
        /// </summary>
        public override int Priority => 1;

        /// <summary>
        /// Sets how far the traversal skips after Collect throws: true skips the node's children,
        /// false skips only the current node. The same flag is passed to the shared catch logic.
        /// </summary>
        protected virtual bool IsScope => false;

        /// <summary>
        /// Visit the node
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="ctx">The context</param>
        protected override void Visit(TDelegator node, IPySclCollectorContext ctx)
        {
            // Error nodes return before any log scope opens, so they get neither a START nor a
            // FINISH entry.
            if (node.IsError)
            {
                return;
            }

            try
            {
                // The node name, or its statement text as a fallback, is computed only for the log
                // message.
                var nodeInfo = GetNodeInfo(node, ctx);
                ctx.Logger?.OpenLogScope($"START collecting '{nodeInfo}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
                PrivateCollect(node, ctx);
            }
            catch (Exception e)
            {
                // The context must also be a SearchContext; this cast is what gives access to the
                // visitor to change the traversal.
                var searchContext = (SearchContext)ctx;
                if (IsScope)
                {
                    searchContext.Visitor.SkipChildren();
                }
                else
                {
                    searchContext.Visitor.SkipCurrent();
                }

                // Runs after the skip call, so the traversal is already adjusted when the failure
                // is logged or recorded.
                PySclContextUtils.PerformCatchLogic(ctx, "Collect", node, IsScope, e);
            }
            finally
            {
                // The finally block closes the scope after both a normal return and a caught
                // exception, so each START pairs with a FINISH.
                var nodeInfo = GetNodeInfo(node, ctx);
                ctx.Logger?.CloseLogScope($"FINISH collecting '{nodeInfo}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            }
        }

        /// <summary>
        /// Sends a resolved symbol to exactly one inventory, checked in this order: Spark symbols
        /// and the string interpolator go to the Spark usages inventory, Dbutils packages to the
        /// Dbx elements inventory, and all others to the third-party inventory. A null symbol
        /// records nothing.
        /// </summary>
        protected void AddSymbolToInventory(IPySclCollectorContext ctx, ISclSymbol symbol, ISclCompound node, string kind, string name = null, string alias = null)
        {
            if (symbol is null)
            {
                return;
            }

            // Only a null alias is replaced by the context's current alias; an empty string is
            // kept, unlike in AddImportToInventories.
            alias ??= ctx.CurrentAlias;
            var fullname = SparkFullNameUtils.CleanFullName(symbol.FullName);
            var isSparkSymbol = SparkUtils.IsSparkSymbol(symbol);
            // An exact match on the interpolator's full symbol name, so s"..." interpolation is
            // recorded as a Spark usage even when the Spark check is false.
            var isStringInterpolatorSymbol = symbol.FullName.Equals("scala.StringContext.$(_Seq*[scala.Any])");
            if (isSparkSymbol || isStringInterpolatorSymbol)
            {
                // The mapping status is looked up by the cleaned full name; if the result equals
                // the context's Scala default status, the lookup is tried once more.
                var status = ctx.ConversionStatusData.GetConversionStatusItem(fullname);
                if (status.Equals(ctx.ConversionStatusData.ScalaDefaultValue()))
                {
                    fullname = SparkFullNameUtils.CleanFullName(symbol?.FullName);
                    status = ctx.ConversionStatusData.GetConversionStatusItem(fullname);
                }

                AddSparkUsagesInventoryItem(ctx, fullname, node, kind, status, alias);
                // Returning here keeps a Spark symbol out of the Dbutils and third-party
                // inventories.
                return;
            }

            // Both conditions are required: a package symbol whose cleaned name contains "dbutils"
            // in any letter case. For example, a class with that text in its name falls through to
            // the third-party inventory.
            var isDbxElement = symbol.Kind == SclSymbolKind.Package;
            if (fullname.Contains("Dbutils", StringComparison.OrdinalIgnoreCase) && isDbxElement)
            {
                var dbxInventoryItem = CreateDbxElementsInventoryItem(ctx, fullname, node);
                // CreateDbxElementsInventoryItem builds a DbxElementsInventoryItem, so this cast
                // yields that item.
                ctx.DbxElementsInventoryStorage.AddItem(dbxInventoryItem as DbxElementsInventoryItem);
                return;
            }

            fullname = SparkFullNameUtils.CleanFullName(symbol?.FullName);
            AddThirdPartyUsagesInventoryItem(ctx, node, fullname, alias, kind);
        }

        /// <summary>
        /// Adds an import to the inventories
        /// </summary>
        /// <param name="ctx">The context</param>
        /// <param name="node">The node</param>
        /// <param name="kind">The kind</param>
        /// <param name="name">The imported name</param>
        /// <param name="alias">The alias</param>
        /// <param name="fullName">The full name</param>
        protected void AddImportToInventories(IPySclCollectorContext ctx, ISclCompound node, string kind, string name, string alias, string fullName)
        {

            // Both a null and an empty alias fall back to the context's current alias.
            alias = string.IsNullOrEmpty(alias) ? ctx.CurrentAlias : alias;
            // One status lookup by the imported name is used for both the usage item and the
            // import item below.
            var statusItem = ctx.ConversionStatusData.GetConversionStatusItem(name);

            // The Spark check runs on the name string, not on a resolved symbol, so imports are
            // split even when no symbol resolves.
            var isSparkReference = name.IsSparkReference();
            if (isSparkReference)
            {
                AddSparkUsagesInventoryItem(ctx, name, node, kind, statusItem, alias);
            }
            else
            {
                AddThirdPartyUsagesInventoryItem(ctx, node, name, alias, kind);
            }

            // The defaults hold when neither source gives information: not supported, origin
            // Unknown.
            var isSnowparkAnacondaSupported = false;
            var origin = Origin.Unknown;
            var libraryStatusItem = GetConversionLibraryStatusFromNode(ctx, node);
            // Library data for the import's package takes precedence and supplies both the origin
            // and the support flag.
            if (libraryStatusItem is not null)
            {
                origin = libraryStatusItem.Origin;
                isSnowparkAnacondaSupported = libraryStatusItem.Supported;
            }
            else
            {
                // In the fallback, support is true only when the resolved symbol's origin is
                // Common, and the origin reported stays Unknown.
                var symbol = ctx.SclSymbolResolver.GetSymbolFromFullName(name);
                if (symbol is not null)
                {
                    isSnowparkAnacondaSupported = symbol.Origin == Origin.Common;
                }
            }

            // Every call adds an import item, in addition to the Spark or third-party usage item
            // added above.
            AddImportToInventory(ctx, name, node, statusItem, alias, isSnowparkAnacondaSupported, origin, fullName);
        }

        /// <summary>
        /// Only SclImport nodes consult the library data, using the first name of the first import
        /// expression. Other nodes return null, and an import without expressions passes a null
        /// package name to the lookup.
        /// </summary>
        private ConversionStatusLibraryItem GetConversionLibraryStatusFromNode(IPySclCollectorContext ctx, ISclCompound node)
        {
            ConversionStatusLibraryItem libraryStatusItem = null;
            if (node is SclImport importNode)
            {
                var packageName = importNode.ImportExprs.FirstOrDefault()?.GetNames().FirstOrDefault();
                libraryStatusItem = ctx.ConversionStatusLibraryData.GetConversionStatusLibraryItemForPackageName(packageName);
            }

            return libraryStatusItem;
        }

        private void AddImportToInventory(IPySclCollectorContext ctx, string fullname, ISclAst node, ConversionStatusItem conversionStatusItem, string alias, bool isSnowparkAnacondaSupported, Origin origin, string fullName)
        {
            // Line and statement text come from the node, so the item points at the import site in
            // the current file.
            var line = ctx.GetLine(node);
            var statement = PySclContextUtils.GetStatement(ctx, node);
            // The element package comes from the symbol resolved by the Element name, not by the
            // separate fullName argument.
            var elementPackage = GetElementPackage(ctx, fullname);
            var technology = Technology.Scala.ToString();

            // The first fullname parameter fills Element, and the separate fullName parameter
            // fills FullName.
            var item = new ImportUsagesInventoryItem
            {
                Element = fullname,
                Kind = string.Empty,
                PackageName = ctx.ScalaCurrentPackageName,
                ElementPackage = elementPackage,
                Alias = alias,
                Line = line,
                IsSnowparkAnacondaSupported = isSnowparkAnacondaSupported.ToString(),
                Automated = string.Empty,
                MappingStatus = conversionStatusItem.Status,
                Statement = statement,
                ProjectId = ctx.ProjectId,
                FileId = ctx.GetCurrentFileId(),
                SessionId = ctx.SessionId,
                SnowConvertCoreVersion = ctx.SnowConvertCoreVersion,
                SnowparkVersion = ctx.SnowparkScalaVersion,
                CellId = ctx.CurrentNotebookCellId,
                ExecutionId = ctx.ExecutionId,
                Origin = origin.ToString(),
                Technology = technology,
                FullName = fullName,
            };

            // Added to the import storage only; the usage items were added by the caller before
            // this call.
            ctx.ImportUsagesInventoryStorage.AddItem(item);
        }

        /// <summary>
        /// Returns an empty string when the name does not resolve to a symbol, so the item never
        /// carries a null package.
        /// </summary>
        private string GetElementPackage(IPySclCollectorContext ctx, string name)
        {
            var symbol = ctx.SclSymbolResolver.GetSymbol(name);
            if (symbol is null)
            {
                return string.Empty;
            }

            return symbol.PackageName;
        }

        private void AddSparkUsagesInventoryItem(IPySclCollectorContext ctx, string fullName, ISclCompound node, string kind, ConversionStatusItem conversionStatusItem, string alias = null)
        {
            // A null name records nothing, so callers can pass an unresolved name without checking
            // it.
            if (fullName is null)
            {
                return;
            }
            var line = ctx.GetLine(node);
            var statement = PySclContextUtils.GetStatement(ctx, node);

            // The boolean status flags are stored as their string forms, such as "True" or
            // "False".
            var item = new ApiUsagesInventoryItem
            {
                Element = fullName,
                Kind = kind,
                PackageName = ctx.ScalaCurrentPackageName,
                Alias = alias,
                Line = line,
                Supported = conversionStatusItem.Supported.ToString(),
                Automated = conversionStatusItem.Automated.ToString(),
                MappingStatus = conversionStatusItem.Status,
                Statement = statement,
                ProjectId = ctx.ProjectId,
                FileId = ctx.GetCurrentFileId(),
                SessionId = ctx.SessionId,
                SnowConvertCoreVersion = ctx.SnowConvertCoreVersion,
                SnowparkVersion = ctx.SnowparkScalaVersion,
                CellId = ctx.CurrentNotebookCellId,
                ExecutionId = ctx.ExecutionId,
                Technology = Technology.Scala.ToString(),
                IsScosSupported = conversionStatusItem.IsScosSupported.ToString(),
                IsScosToolSupported = conversionStatusItem.IsScosToolSupported.ToString()
            };

            ctx.SparkUsagesInventoryStorage.AddItem(item);
        }

        /// <summary>
        /// Builds one item per occurrence (Count 1) with a fixed "Dbutils" kind. Unlike the other
        /// items, its file id cuts out the DBC working folder and its package name comes from
        /// GetCurrentPackageName.
        /// </summary>
        private IUsagesInventoryItem CreateDbxElementsInventoryItem(IPySclCollectorContext ctx, string elementName, ISclCompound node)
        {
            var line = ctx.GetLine(node);
            // The status comes from the Dbx-specific status data, whose Snowflake and tool support
            // flags fill Supported and Automated.
            var itemStatus = ctx.ConversionStatusDbxElementsData.GetConversionStatusItem(elementName);

            var item = new DbxElementsInventoryItem
            {
                Element = elementName,
                ProjectId = ctx.ProjectId,
                FileId = ctx.GetCurrentFileId(cutOutDbcWorkingFolder: true),
                Count = 1,
                Category = itemStatus.Category,
                Kind = "Dbutils",
                Line = line,
                PackageName = ctx.GetCurrentPackageName(),
                Supported = itemStatus.SnowflakeSupported.ToString(),
                Automated = itemStatus.ToolSupported.ToString(),
                MappingStatus = itemStatus.Status,
                SessionId = ctx.SessionId,
                SnowConvertCoreVersion = ctx.SnowConvertCoreVersion,
                CellId = ctx.CurrentNotebookCellId,
                ExecutionId = ctx.ExecutionId,
                Technology = Technology.Scala.ToString(),
            };

            return item;
        }

        /// <summary>
        /// Adds a per-file entry for the Spark usages inventory, with the file's size in bytes read
        /// from disk.
        /// </summary>
        protected void AddSparkUsagesInventoryFileItem(IPySclCollectorContext ctx)
        {
            var filePath = ctx.GetCurrentFileId();

            // When the current file id equals this fixed text, no file entry is recorded.
            if (filePath.Equals("current filename source is empty"))
            {
                return;
            }

            // FileInfo.Length reads the size of the file at CurrentFileName and throws
            // FileNotFoundException if the file does not exist.
            var fileInfo = new System.IO.FileInfo(ctx.CurrentFileName);
            var fileSize = (int)fileInfo.Length;

            var item = new UsagesInventoryFileItem
            {
                FilePath = filePath,
                Technology = Technology.Scala.ToString(),
                FileKind = Miberia.Common.Contracts.AssessmentModel.Enums.FileKind.Inventory,
                BinaryKind = Miberia.Common.Contracts.AssessmentModel.Enums.FileBinaryKind.Text,
                Bytes = fileSize,
            };
            ctx.SparkUsagesInventoryStorage.AddItemFile(item);
        }

        /// <summary>
        /// The join item is built from the Join object passed in, not from an AST node.
        /// </summary>
        protected void AddJoinMetricsInventoryItem(IPySclCollectorContext ctx, Join join)
        {
            var item = CreateJoinInventoryItem(ctx, join);
            ctx.JoinMetricsStorage.AddItem(item);
        }

        private void AddThirdPartyUsagesInventoryItem(IPySclCollectorContext ctx, ISclAst node, string element, string alias, string kind)
        {
            var line = ctx.GetLine(node);
            var statement = PySclContextUtils.GetStatement(ctx, node);

            var item = new ThirdPartyUsagesInventoryItem
            {
                Element = element,
                ProjectId = ctx.ProjectId,
                FileId = ctx.GetCurrentFileId(),
                Alias = alias,
                Kind = kind,
                Line = line,
                PackageName = ctx.ScalaCurrentPackageName ?? string.Empty,
                Statement = statement,
                SessionId = ctx.SessionId,
                CellId = ctx.CurrentNotebookCellId,
                ExecutionId = ctx.ExecutionId,
            };
            ctx.ThirdPartyUsagesInventoryStorage.AddItem(item);
        }

        /// <summary>
        /// Reads the reader or writer format details already stored in the context, so the caller
        /// must set ReaderWriterFormatInfo for this node first.
        /// </summary>
        protected void AddIOFilesUsagesInventoryItem(IPySclCollectorContext ctx, ISclAst node)
        {
            var item = CreateIOFilesInventoryItem(ctx, node);
            ctx.IOFilesInventoryStorage.AddItem(item);
        }

        private IOFilesInventoryItem CreateIOFilesInventoryItem(IPySclCollectorContext ctx, ISclAst node)
        {
            var line = ctx.GetLine(node);

            // Each call records a single occurrence (count 1) at the node's line.
            IOFilesInventoryItem item = new(ctx.ReaderWriterFormatInfo.ElementName, ctx.ProjectId, ctx.GetCurrentFileId(), 1, ctx.SessionId, line, ctx.ExecutionId)
            {
                IsLiteral = ctx.ReaderWriterFormatInfo.IsLiteral,
                Format = ctx.ReaderWriterFormatInfo.Format,
                FormatType = ctx.ReaderWriterFormatInfo.FormatType,
                Mode = ctx.ReaderWriterFormatInfo.AccessMode,
                Supported = ctx.ReaderWriterFormatInfo.IsFormatSupported,
                OptionSettings = ctx.ReaderWriterFormatInfo.OptionSettings,
                CellId = ctx.CurrentNotebookCellId
            };

            return item;
        }

        private JoinInventoryItem CreateJoinInventoryItem(IPySclCollectorContext ctx, Join join)
        {
            // The file is identified by its path relative to the input folder, not by
            // GetCurrentFileId as in the other items.
            var relativePath = ctx.CurrentFileName.TrimStartPath(ctx.InputPath);

            // The element is the join's concatenated numbers, and the line number is stored as
            // text.
            var item = new JoinInventoryItem(join.ConcatenatedNumbers, ctx.ProjectId, relativePath, 1, ctx.SessionId, join.LineNumber.ToString(), ctx.ExecutionId)
            {
                IsSelfJoin = join.IsSelfJoin,
                HasLeftAlias = join.HasLeftAlias,
                HasRightAlias = join.HasRightAlias,
                Kind = join.Type,
                CellId = ctx.CurrentNotebookCellId
            };

            return item;
        }

        private void PrivateCollect(TDelegator node, IPySclCollectorContext ctx)
        {
            // File id and line are computed once, so the start and end messages show the same
            // location.
            var fileId = ctx.GetCurrentFileId();
            var line = ctx.GetLine(node);
            // The "₡" character separates the file name from the rest of the message.
            ctx.Logger?.LogDebug($"{ctx.CurrentFileName}{"₡"}Start collecting node: {typeof(TDelegator)}, '{fileId}:{line}'");
            Collect(node, ctx);
            ctx.Logger?.LogDebug($"{ctx.CurrentFileName}{"₡"}End collecting node: {typeof(TDelegator)}, '{fileId}:{line}'");
        }

        private object GetNodeInfo(TDelegator node, IPySclCollectorContext ctx)
        {
            try
            {
                // If GetName throws for this node, the statement text from NodeUtils is returned
                // instead.
                return node.GetName();
            }
            catch
            {
                return NodeUtils.GetStatement(ctx, node);
            }
        }

    }
}
