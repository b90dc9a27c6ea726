/*
 * Collects assessment inventory entries from Scala syntax-tree nodes. Each subclass handles one
 * node type and implements Collect. Visit skips error nodes, wraps Collect in log scopes and turns
 * any exception into skip-and-report handling. The protected helpers turn a resolved symbol, an
 * import, an SQL snippet, a join or an I/O call into inventory items, stamping each with the
 * project, file, session, execution and notebook cell ids and the line from the shared context.
 * That context also carries state other code sets beforehand, such as the current alias, the
 * package name and the reader/writer format info.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.PackageSupportedData;
using Snowflake.SnowConvert.SparkCommon.Assessment.ExtractSqlAssessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors;

/// <summary>
/// Base for collectors bound to one node type; TDelegator must be a reference type that implements
/// ISclCompound.
/// </summary>
public abstract class
    SclCollectorBase<TDelegator> : SearchAstDelegate<TDelegator, PySclCollectorContext> where TDelegator : class, ISclCompound
{
    /// <summary>
    /// Holds the per-node logic; it runs only through Visit, after error nodes are filtered out and
    /// inside the log scope.
    /// </summary>
    protected abstract void Collect(TDelegator node, PySclCollectorContext ctx);

    public override int Priority => 1;

    /// <summary>
    /// Decides how far a failure reaches: when true, the node's children are skipped as well, not
    /// only the node itself.
    /// </summary>
    protected virtual bool IsScope => false;

    protected override void Visit(TDelegator node, PySclCollectorContext ctx)
    {
        // Nodes the parser flagged as errors yield no inventory entries and are not logged.
        if (node.IsError)
        {
            return;
        }

        try
        {
            var nodeInfo = GetNodeInfo(node, ctx);
            ctx.Logger?.OpenLogScope($"START collecting '{nodeInfo}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            PrivateCollect(node, ctx);
        }
        catch (Exception exc)
        {
            // Skipping keeps the traversal going after a failed collection instead of letting the
            // exception stop the whole file.
            if (IsScope) ctx.Visitor.SkipChildren(true);
            else ctx.Visitor.SkipCurrent();
            PySclContextUtils.PerformCatchLogic(ctx, "Collect", node, IsScope, exc);
        }
        finally
        {
            // Node info is computed again here because the copy from the try block is out of
            // scope; this scope closes even when Collect threw.
            var nodeInfo = GetNodeInfo(node, ctx);
            ctx.Logger?.CloseLogScope($"FINISH collecting '{nodeInfo}' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
        }
    }

    /// <summary>
    /// Sends a resolved symbol to the Spark usages inventory or to the third-party inventory. A
    /// null symbol is ignored, and a null alias falls back to the context's current alias.
    /// </summary>
    protected void AddSymbolToInventory(IPySclCollectorContext ctx, ISclSymbol symbol, ISclCompound node, string kind,
        string name = null, string alias = null)
    {
        if (symbol == null) return;
        if (alias == null) alias = ctx.CurrentAlias;
        var fullName = SparkFullNameUtils.CleanFullName(symbol.FullName);

        var isSparkSymbol = SparkUtils.IsSparkSymbol(symbol);
        // String interpolation calls resolve to this exact StringContext signature and are
        // recorded as Spark usages with their conversion status.
        var isStringContext = symbol.FullName.Equals("scala.StringContext.$(_Seq*[scala.Any])");
        if (isSparkSymbol || isStringContext)
        {
            var conversionStatus = ctx.ConversionStatusData.GetConversionStatusItem(fullName);
            // A result equal to the Scala default value means no specific status matched the
            // cleaned name, so the name is cleaned and looked up again.
            if (conversionStatus.Equals(ctx.ConversionStatusData.ScalaDefaultValue()))
            {
                fullName = SparkFullNameUtils.CleanFullName(symbol?.FullName);
                conversionStatus = ctx.ConversionStatusData.GetConversionStatusItem(fullName);
            }

            AddSparkUsagesInventoryItem(ctx, fullName, node, kind, conversionStatus, alias);
        }
        else
        {
            fullName = SparkFullNameUtils.CleanFullName(symbol?.FullName);
            AddThirdPartyUsagesInventoryItem(ctx, node, fullName, alias, kind);
        }
    }

    /// <summary>
    /// Records an import twice: once as a Spark or third-party usage, chosen by whether the name is
    /// a Spark reference, and once as an import usage item. An empty alias falls back to the
    /// current alias.
    /// </summary>
    protected void AddImportToInventories(IPySclCollectorContext ctx, ISclCompound node, string kind, string name,
        string alias)
    {
        alias = string.IsNullOrEmpty(alias) ? ctx.CurrentAlias : alias;
        var conversionStatusItem = ctx.ConversionStatusData.GetConversionStatusItem(name);
        if (SparkUtils.IsSparkReference(name))
        {
            AddSparkUsagesInventoryItem(ctx, name, node, kind, conversionStatusItem, alias);
        }
        else
        {
            AddThirdPartyUsagesInventoryItem(ctx, node, name, alias, kind);
        }

        // Package support is checked against the first name of the first import expression, which
        // can differ from the name passed in.
        var fullName = (node as SclImport).ImportExprs.FirstOrDefault()
            .GetNames()
            .FirstOrDefault();
        var supported = new SclPackageSupportedData().IsPackageSupported(fullName).ToString();
        var symbol = ctx.SclSymbolResolver.GetSymbolFromFullName(name);
        // Origin stays empty when the import name does not resolve to a symbol.
        var origin = symbol?.Origin.ToString() ?? string.Empty;
        AddImportToInventory(ctx, name, node, conversionStatusItem, alias, supported, origin);
    }

    /// <summary>
    /// Builds the import usage row. Kind and Automated are left empty, and the element's own
    /// package comes from symbol resolution.
    /// </summary>
    private void AddImportToInventory(IPySclCollectorContext ctx, string fullname, ISclAst node,
        ConversionStatusItem conversionStatusItem, string alias, string isSnowparkAnacondaSupported,
        string origin)
    {
        var line = NodeUtils.GetLine(ctx.CurrentItem.Source.GetLocatorToken(), node);
        var statement = NodeUtils.GetStatement(ctx, node);
        var elementPackage = GetElementPackage(ctx, fullname);
        var item = new ImportUsagesInventoryItem
        {
            Element = fullname,
            Kind = string.Empty,
            PackageName = ctx.ScalaCurrentPackageName,
            ElementPackage = elementPackage,
            Alias = alias,
            Line = line,
            IsSnowparkAnacondaSupported = isSnowparkAnacondaSupported,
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
            Origin = origin
        };
        ctx.ImportUsagesInventoryStorage.AddItem(item);
    }

    private string GetElementPackage(IPySclCollectorContext ctx, string name)
    {
        // An unresolved name yields an empty package rather than null.
        var symbol = ctx.SclSymbolResolver.GetSymbol(name, true);
        if (symbol == null) return string.Empty;
        return symbol.PackageName;
    }

    private void AddSparkUsagesInventoryItem(IPySclCollectorContext ctx, string fullName, ISclCompound node,
        string kind, ConversionStatusItem conversionStatusItem, string alias = null)
    {
        // A null name adds no item.
        if (fullName is null) return;

        var line = NodeUtils.GetLine(ctx.CurrentItem.Source.GetLocatorToken(), node);
        var statement = NodeUtils.GetStatement(ctx, node);

        var item = new ApiUsagesInventoryItem()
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
        };

        ctx.SparkUsagesInventoryStorage.AddItem(item);
    }

    /// <summary>
    /// Add a new inventory item for a Scala file
    /// </summary>
    protected void AddSparkUsagesInventoryFileItem(IPySclCollectorContext ctx)
    {
        var fileId = ctx.GetCurrentFileId();
        // When the file id holds this message, there is no usable source path, so no file item is
        // added.
        if (!fileId.Equals("current filename source is empty"))
        {
            // The byte count is read from the file on disk, so the current file name must point to
            // an existing file.
            var fileInfo = new System.IO.FileInfo(ctx.CurrentFileName);
            var fileSize = (int)fileInfo.Length;
            var item = new UsagesInventoryFileItem()
            {
                FilePath = fileId,
                Technology = "Scala",
                FileKind = Miberia.Common.Contracts.AssessmentModel.Enums.FileKind.SourceCodeFile,
                BinaryKind = Miberia.Common.Contracts.AssessmentModel.Enums.FileBinaryKind.Text,
                Bytes = fileSize
            };
            ctx.SparkUsagesInventoryStorage.AddItemFile(item);
        }
    }

    protected void AddSqlExtractionReportAssessmentItem(IPySclCollectorContext ctx, SclSingleExpr node,
        string sqlExtracted, string regexName, string snippetName)
    {
        // The SQL is reported only inside a function definition. The first SclDefFunDef in
        // ctx.Parents provides the method name; when none exists, nothing is recorded.
        var parent = ctx.Parents.FirstOrDefault(f => f is SclDefFunDef) as SclDefFunDef;
        if (parent != null)
        {
            var functionName = parent.GetName();
            var line = node.GetLine(ctx.CurrentItem.Source.GetLocatorToken());

            var reportItem = new SqlExtractionReportItem()
            {
                Element = regexName,
                SqlStatement = sqlExtracted,
                PathFileName = ctx.CurrentFileName,
                PackageName = ctx.ScalaCurrentPackageName,
                Alias = ctx.CurrentAlias,
                Method = functionName,
                Line = line,
                SnippetName = snippetName,
                ProjectId = ctx.ProjectId,
                FileId = ctx.GetCurrentFileId()
            };

            ctx.SqlExtractionReportStorage.AddItem(reportItem);
        }
    }

    protected void AddJoinMetricsInventoryItem(IPySclCollectorContext ctx, Join join)
    {
        var inventoryItem = CreateJoinInventoryItem(ctx, join);
        ctx.JoinMetricsStorage.AddItem(inventoryItem);
    }

    private void AddThirdPartyUsagesInventoryItem(IPySclCollectorContext ctx, ISclAst node, string element,
        string alias, string kind)
    {
        var line = NodeUtils.GetLine(ctx.CurrentItem.Source.GetLocatorToken(), node);
        var statement = NodeUtils.GetStatement(ctx, node);
        // A null package name is stored as an empty string in this inventory.
        var inventoryItem = new ThirdPartyUsagesInventoryItem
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
            ExecutionId = ctx.ExecutionId
        };
        ctx.ThirdPartyUsagesInventoryStorage.AddItem(inventoryItem);
    }

    protected void AddIOFilesUsagesInventoryItem(IPySclCollectorContext ctx, ISclAst node)
    {
        var inventoryItem = CreateIOFilesInventoryItem(ctx, node);
        ctx.IOFilesInventoryStorage.AddItem(inventoryItem);
    }

    private IOFilesInventoryItem CreateIOFilesInventoryItem(IPySclCollectorContext ctx, ISclAst node)
    {
        var line = NodeUtils.GetLine(ctx.CurrentItem.Source.GetLocatorToken(), node);
        // All format, mode and option fields come from ReaderWriterFormatInfo, which must be
        // filled in for the current reader or writer call before this is invoked.
        var inventoryItem = new IOFilesInventoryItem(
            ctx.ReaderWriterFormatInfo.ElementName,
            ctx.ProjectId,
            ctx.GetCurrentFileId(),
            1,
            ctx.SessionId,
            line,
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
        return inventoryItem;
    }

    private JoinInventoryItem CreateJoinInventoryItem(IPySclCollectorContext ctx, Join join)
    {
        // The file is identified by its path relative to the input folder, not by the context's
        // file id. The join's concatenated numbers become the element and its line number is
        // stored as text.
        var trimmedPath = PathsHelper.TrimStartPath(ctx.CurrentFileName, ctx.InputPath);
        var inventoryItem = new JoinInventoryItem(
            join.ConcatenatedNumbers,
            ctx.ProjectId,
            trimmedPath,
            1,
            ctx.SessionId,
            join.LineNumber.ToString(),
            ctx.ExecutionId)
        {
            IsSelfJoin = join.IsSelfJoin,
            HasLeftAlias = join.HasLeftAlias,
            HasRightAlias = join.HasRightAlias,
            Kind = join.Type,
            CellId = ctx.CurrentNotebookCellId
        };
        return inventoryItem;
    }

    private void PrivateCollect(TDelegator node, PySclCollectorContext ctx)
    {
        var fileId = ctx.GetCurrentFileId();
        var line = ctx.GetLine(node);
        // The file name and the rest of the message are separated by the '₡' character. The line
        // is read once, so the start and end messages report the same position.
        ctx.Logger?.LogDebug($"{ctx.CurrentFileName}₡Start collecting node: {typeof(TDelegator)}, '{fileId}:{line}'");
        Collect(node, ctx);
        ctx.Logger?.LogDebug($"{ctx.CurrentFileName}₡End collecting node: {typeof(TDelegator)}, '{fileId}:{line}'");
    }

    /// <summary>
    /// Label used only for the log scope messages.
    /// </summary>
    private object GetNodeInfo(TDelegator node, IPySclCollectorContext ctx)
    {
        try
        {
            return node.GetName();
        }
        catch
        {
            // If the node doesn't have a name, return the statement
            return NodeUtils.GetStatement(ctx, node);
        }
    }
}
