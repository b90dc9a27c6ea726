/*
 * Records what Python collectors find as inventory items in storages kept on the collector
 * context: API usages, imports, joins and I/O file references. AddUsagesInventoryItem picks the
 * storage from the API the symbol resolves to. That is pyspark, pandas, a Dbutils field among
 * third-party symbols, or any other third-party symbol; symbols that match none of these are
 * dropped. Each public Add method builds one item with Count 1 through a private Create method and
 * then adds it. The Create methods read the current file, package, notebook cell, session and
 * execution ids from the context, so that context state must already describe the node being
 * recorded.
 */
using System;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Snowflake.SnowConvert.PythonSnow.Common;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors
{
    /// <summary>
    /// Base collector for Python SMA that centralizes inventory item creation and storage.
    /// Python collectors can inherit from this class to centralize AddItem calls and interface the usage of Usage Inventory names (interchangeable to IO within notebooks).
    /// </summary>
    /// <typeparam name="TNode">The AST node type this collector processes</typeparam>
    public abstract class PyCollectorBase<TNode> : CollectorBase<TNode, SparkCommon.Assessment.SmaContext.IPySclCollectorContext>
        where TNode : class, IPyCompound
    {
        /// <summary>
        /// Sorts one symbol usage into one storage, or into none. The order of checks matters: the
        /// API match runs first, so a pyspark or pandas symbol is never tested for Dbutils or
        /// third-party origin.
        /// </summary>
        protected void AddUsagesInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, IPySymbol symbol, IPy node, string alias = "")
        {
            // A node with no resolved symbol records nothing, so callers may pass an unresolved
            // lookup straight through.
            if (symbol is null)
            {
                return;
            }
            var symbolFullName = symbol.FullName;
            var kind = EntityKindConstants.GetKind(symbol);
            // The storage is chosen by this API string alone; any value other than "pyspark" or
            // "pandas" falls to the default branch.
            var api = PythonToSnow.Utils.ApiPackagesUtils.GetSymbolApi(symbol, ctx);

            IUsagesInventoryItem item;
            switch (api)
            {
                case "pyspark":
                    item = CreatePySparkUsagesInventoryItem(ctx, symbol, kind, node, alias);
                    // CreatePySparkUsagesInventoryItem always builds an ApiUsagesInventoryItem, so
                    // this "as" conversion yields the same object.
                    ctx.SparkUsagesInventoryStorage.AddItem(item as ApiUsagesInventoryItem);
                    return;

                case "pandas":
                    item = CreatePandasUsagesInventoryItem(ctx, symbol, kind, node, alias);
                    ctx.PandasUsagesInventoryStorage.AddItem(item as PandasUsagesInventoryItem);
                    return;

                default:
                    // Outside pyspark and pandas, only symbols whose origin is Third_Party go on;
                    // any other origin ends here without an item.
                    if (symbol.Origin != Origin.Third_Party)
                    {
                        return;
                    }
                    break;
            }

            // Temporary Fix to get only the Dbutils Entities.
            // We are only searching by the string "Dbutils" in the element Full name
            var isEntityField = symbol.Kind == PySymbolKind.Field;
            // Both conditions must hold, and the match ignores case. For example, a Field named
            // "x.DBUtils.fs" goes to the Dbx storage, while a Function with the same name falls
            // through to the third-party storage.
            if (symbolFullName.Contains("Dbutils", StringComparison.OrdinalIgnoreCase) && isEntityField)
            {
                item = CreateDbxElementsInventoryItem(ctx, symbolFullName, node);
                ctx.DbxElementsInventoryStorage.AddItem(item as DbxElementsInventoryItem);
                return;
            }
            // Third-party items carry the plain full name and no conversion status, unlike the
            // pyspark and pandas items.
            item = CreateThirdPartyUsagesInventoryItem(ctx, symbolFullName, kind, node, alias);
            ctx.ThirdPartyUsagesInventoryStorage.AddItem((ThirdPartyUsagesInventoryItem)item);
        }

        /// <summary>
        /// Records one import. The Create overload it calls takes the support flag before the
        /// origin, so the arguments are passed in a different order from this method's parameters.
        /// </summary>
        protected void AddImportUsagesInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx,
            string elementName, PyImport node, MappingStatusKind? status,
            Origin origin, bool isSnowparkAnacondaSupported,
            string alias, string fullName)
        {
            var item = CreateImportUsagesInventoryItem(ctx, elementName, node, status, isSnowparkAnacondaSupported, origin, alias, fullName);
            ctx.ImportUsagesInventoryStorage.AddItem(item);
        }

        /// <summary>
        /// Records one join. The item is named after the join's concatenated numbers and is keyed
        /// to the current file name relative to the input path.
        /// </summary>
        protected void AddJoinMetricsInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, Join join)
        {
            var item = CreateJoinInventoryItem(ctx, join);
            ctx.JoinMetricsStorage.AddItem(item);
        }

        /// <summary>
        /// Records one read or write of a file element. The format, mode, options and support flag
        /// come from ctx.ReaderWriterFormatInfo, so that info must describe this element when the
        /// call is made.
        /// </summary>
        protected void AddIOFilesInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, string element, string lineNumber)
        {
            var item = CreateIOFilesInventoryItem(ctx, element, lineNumber);
            ctx.IOFilesInventoryStorage.AddItem(item);
        }

        /// <summary>
        /// Given an fully quantified element name (e.g. "package.module.Element"), this method obtains the package name, that in this example would be
        /// "package.module".
        /// </summary>
        /// <param name="element"> Name of the member</param>
        private static string GetPackageName(string element)
        {
            // Splits on every dot and drops the last part. "a.b.C" gives "a.b", and a name with no
            // dot such as "C" gives an empty string.
            var splitElementImport = element.Split('.');
            var filteredElementImport = splitElementImport.SkipLast(1).ToArray();
            var packageName = string.Join(".", filteredElementImport);

            return packageName;
        }

        /// <summary>
        /// Create a UsageInventoryItem specific for a PySpark entity.
        /// </summary>
        private IApiInventoryItem CreatePySparkUsagesInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, IPySymbol symbol, string kind, IPy node, string alias = "")
        {
            // The support, automation, mapping status and source full name all come from this one
            // lookup keyed by the symbol.
            var conversionStatusItem = ctx.GetConversionStatusItem(symbol);

            var line = ctx.GetLine(node);
            var fileId = ctx.GetCurrentFileId();
            var statement = ctx.GetStatement(node);
            var symbolOriginalFullName = symbol.FullName;
            // Filled only when the node is a function call, otherwise empty.
            var elementParameters = GetParametersInfo(ctx, node);
            // The check below compares against this source name, not against the symbol's own full
            // name.
            var sourceFullName = conversionStatusItem.ConversionNamesData.SourceFullName;

            // Edge case for DataFrame[attribute]
            // Since there is no symbol within the node, we need to manually set the symbol's full name and kind to get the proper
            // SMA action.
            if (sourceFullName.Equals("pyspark.sql.dataframe.DataFrame.__getattr__"))
            {
                // Overwrites both the element and the kind, so the stored item reports the source
                // name, not symbol.FullName.
                symbolOriginalFullName = sourceFullName;
                kind = PySymbolKind.Field.ToString();
            }

            // Supported, Automated and the two Scos flags are stored as their ToString text.
            // Technology is the literal "Python", and the Snowpark Python version is recorded.
            IApiInventoryItem upsertUsagesInventoryItemAction = new ApiUsagesInventoryItem()
            {
                Element = symbolOriginalFullName,
                ProjectId = ctx.ProjectId,
                FileId = fileId,
                Count = 1,
                Alias = alias,
                Kind = kind,
                Line = line,
                PackageName = ctx.PythonCurrentPackageName,
                Supported = conversionStatusItem.Supported.ToString(),
                Automated = conversionStatusItem.Automated.ToString(),
                MappingStatus = conversionStatusItem.Status,
                Statement = statement,
                SessionId = ctx.SessionId,
                SnowConvertCoreVersion = ctx.SnowConvertCoreVersion,
                SnowparkVersion = ctx.SnowparkPythonVersion,
                CellId = ctx.CurrentNotebookCellId,
                ExecutionId = ctx.ExecutionId,
                ParametersInfo = elementParameters,
                Technology = "Python",
                IsScosSupported = conversionStatusItem.IsScosSupported.ToString(),
                IsScosToolSupported = conversionStatusItem.IsScosToolSupported.ToString()
            };

            return upsertUsagesInventoryItemAction;
        }

        /// <summary>
        /// Create a UsageInventoryItem specific for a Pandas entity.
        /// </summary>
        private IApiInventoryItem CreatePandasUsagesInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, IPySymbol symbol, string kind, IPy node, string alias = "")
        {
            // Follows the same steps as the pyspark creator, including the same pyspark
            // DataFrame.__getattr__ check. The pandas item differs in recording PandasVersion and
            // in having no Scos fields.
            var conversionStatusItem = ctx.GetConversionStatusItem(symbol);

            var line = ctx.GetLine(node);
            var fileId = ctx.GetCurrentFileId();
            var statement = ctx.GetStatement(node);
            var symbolOriginalFullName = symbol.FullName;
            var elementParameters = GetParametersInfo(ctx, node);
            var sourceFullName = conversionStatusItem.ConversionNamesData.SourceFullName;

            // Edge case for DataFrame[attribute]
            // Since there is no symbol within the node, we need to manually set the symbol's full name and kind to get the proper
            // SMA action.
            if (sourceFullName.Equals("pyspark.sql.dataframe.DataFrame.__getattr__"))
            {
                // Replaces the element and kind exactly as in the pyspark creator when the source
                // name matches.
                symbolOriginalFullName = sourceFullName;
                kind = PySymbolKind.Field.ToString();
            }

            // Technology here comes from Technology.Python.ToString() rather than a literal.
            IApiInventoryItem upsertUsagesInventoryItemAction = new PandasUsagesInventoryItem()
            {
                Element = symbolOriginalFullName,
                ProjectId = ctx.ProjectId,
                FileId = fileId,
                Count = 1,
                Alias = alias,
                Kind = kind,
                Line = line,
                PackageName = ctx.PythonCurrentPackageName,
                Supported = conversionStatusItem.Supported.ToString(),
                Automated = conversionStatusItem.Automated.ToString(),
                MappingStatus = conversionStatusItem.Status,
                Statement = statement,
                SessionId = ctx.SessionId,
                SnowConvertCoreVersion = ctx.SnowConvertCoreVersion,
                PandasVersion = ctx.PandasVersion,
                CellId = ctx.CurrentNotebookCellId,
                ExecutionId = ctx.ExecutionId,
                ParametersInfo = elementParameters,
                Technology = Technology.Python.ToString(),
            };

            return upsertUsagesInventoryItemAction;
        }

        /// <summary>
        /// Create a UsageInventoryItem specific for a Third Party entity.
        /// </summary>
        private IUsagesInventoryItem CreateThirdPartyUsagesInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, string elementName, string kind, IPy node, string alias = "")
        {
            // The item has no support, automation, mapping status or version fields, since no
            // conversion status is looked up for third-party elements.
            var line = ctx.GetLine(node);
            var fileId = ctx.GetCurrentFileId();
            var statement = ctx.GetStatement(node);
            var elementParameters = GetParametersInfo(ctx, node);

            var item = new ThirdPartyUsagesInventoryItem()
            {
                Element = elementName,
                ProjectId = ctx.ProjectId,
                FileId = fileId,
                Count = 1,
                Alias = alias,
                Kind = kind,
                Line = line,
                PackageName = ctx.PythonCurrentPackageName,
                Statement = statement,
                SessionId = ctx.SessionId,
                CellId = ctx.CurrentNotebookCellId,
                ExecutionId = ctx.ExecutionId,
                ParametersInfo = elementParameters
            };
            return item;
        }

        private IUsagesInventoryItem CreateDbxElementsInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, string elementName, IPy node)
        {
            var line = ctx.GetLine(node);
            // The status is looked up in the Dbx data by the element's full name string, not by
            // the symbol.
            var conversionStatusItem = ctx.ConversionStatusDbxElementsData.GetConversionStatusItem(elementName);

            // Unlike the other creators, this one passes true to GetCurrentFileId and
            // GetCurrentPackageName. Kind is fixed to "Dbutils" whatever the symbol kind.
            var item = new DbxElementsInventoryItem()
            {
                Element = elementName,
                ProjectId = ctx.ProjectId,
                FileId = ctx.GetCurrentFileId(true),
                Count = 1,
                Category = conversionStatusItem.Category,
                Kind = "Dbutils",
                Line = line,
                PackageName = ctx.GetCurrentPackageName(true),
                Supported = conversionStatusItem.SnowflakeSupported.ToString(),
                Automated = conversionStatusItem.ToolSupported.ToString(),
                MappingStatus = conversionStatusItem.Status,
                SessionId = ctx.SessionId,
                SnowConvertCoreVersion = ctx.SnowConvertCoreVersion,
                CellId = ctx.CurrentNotebookCellId,
                ExecutionId = ctx.ExecutionId,
                Technology = Technology.Python.ToString()
            };

            return item;
        }

        private ImportUsagesInventoryItem CreateImportUsagesInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, string elementName, PyImport node, MappingStatusKind? status,
            bool supported, Origin origin,
            string alias, string fullName)
        {
            // Turns the bool and the Origin enum into their ToString text, then delegates to the
            // string overload.
            return CreateImportUsagesInventoryItem(ctx, elementName, node, status, supported.ToString(), origin.ToString(), alias, fullName);
        }

        private ImportUsagesInventoryItem CreateImportUsagesInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, string elementName, PyImport node, MappingStatusKind? status,
            string supported, string origin,
            string alias, string fullName)
        {
            var line = ctx.GetLine(node);
            var statement = ctx.GetStatement(node);
            // Two package values are kept: ElementPackage comes from the context, while
            // PackageName is derived locally by removing the last dotted part of the name.
            var elementPackage = ctx.GetElementPackage(elementName);
            var packageName = GetPackageName(elementName);
            var englishLanguageLevel = SourceLanguage.Python.ToString();
            // This is a prefix test on the element package. "pandas.core" selects the Snowpark
            // pandas version, and any package starting with "pandas" matches too; every other
            // package gets the Snowpark Python version.
            var versionPackage = elementPackage.StartsWith("pandas") ?
                ctx.SnowparkPandasVersion :
                ctx.SnowparkPythonVersion;

            var upsertImportUsagesInventoryAction = new ImportUsagesInventoryItem()
            {
                Element = elementName,
                ProjectId = ctx.ProjectId,
                FileId = ctx.GetCurrentFileId(),
                Count = 1,
                Alias = alias,
                Kind = string.Empty,
                Line = line,
                PackageName = packageName,
                ElementPackage = elementPackage,
                IsSnowparkAnacondaSupported = supported,
                Automated = string.Empty,
                MappingStatus = status.GetValueOrDefault(),
                Statement = statement,
                SessionId = ctx.SessionId,
                SnowConvertCoreVersion = ctx.SnowConvertCoreVersion,
                SnowparkVersion = versionPackage,
                CellId = ctx.CurrentNotebookCellId,
                ExecutionId = ctx.ExecutionId,
                Origin = origin,
                Technology = englishLanguageLevel,
                FullName = fullName
            };
            return upsertImportUsagesInventoryAction;
        }

        private JoinInventoryItem CreateJoinInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, Join join)
        {
            // Strips the input path prefix so the stored file name is relative to the input root.
            var filename = PathsHelper.TrimStartPath(ctx.CurrentFileName, ctx.InputPath);
            // The Count argument is 1 and the join's line number is converted to a string for the
            // item.
            var upsertJoinInventoryItem = new JoinInventoryItem(join.ConcatenatedNumbers, ctx.ProjectId, filename, 1, ctx.SessionId, join.LineNumber.ToString(), ctx.ExecutionId)
            {
                IsSelfJoin = join.IsSelfJoin,
                HasLeftAlias = join.HasLeftAlias,
                HasRightAlias = join.HasRightAlias,
                Kind = join.Type,
                CellId = ctx.CurrentNotebookCellId
            };
            return upsertJoinInventoryItem;
        }

        private IOFilesInventoryItem CreateIOFilesInventoryItem(SparkCommon.Assessment.SmaContext.IPySclCollectorContext ctx, string element, string lineNumber)
        {
            // Uses the same relative file name rule as join items, so both inventories name the
            // file the same way.
            var filename = PathsHelper.TrimStartPath(ctx.CurrentFileName, ctx.InputPath);
            // Every format field is copied from the context's current reader/writer info rather
            // than from the arguments.
            var ioFilesInventoryItem = new IOFilesInventoryItem(
                element,
                ctx.ProjectId,
                filename,
                1,
                ctx.SessionId,
                lineNumber,
                ctx.ExecutionId)
            {
                IsLiteral = ctx.ReaderWriterFormatInfo.IsLiteral,
                Format = ctx.ReaderWriterFormatInfo.Format,
                FormatType = ctx.ReaderWriterFormatInfo.FormatType,
                Mode = ctx.ReaderWriterFormatInfo.AccessMode,
                Supported = ctx.ReaderWriterFormatInfo.IsFormatSupported,
                OptionSettings = ctx.ReaderWriterFormatInfo.OptionSettings,
                CellId = ctx.CurrentNotebookCellId
            };
            return ioFilesInventoryItem;
        }

        /// <summary>
        /// Shared by the usage creators. Only a PyFuncCall node yields JSON parameter info, and any
        /// other node gets an empty string.
        /// </summary>
        private string GetParametersInfo(IPySclCollectorContext ctx, IPy node)
        {
            string parametersInfo = string.Empty;
            if (node is PyFuncCall funcCall)
            {
                parametersInfo = PythonToSnow.Utils.JsonParameterHelper.CreateJsonParametersInfo(funcCall, ctx);
            }
            return parametersInfo;
        }
    }
}
