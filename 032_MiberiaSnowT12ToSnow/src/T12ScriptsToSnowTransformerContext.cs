/*
 * Script transformation context built on an existing replacer context: the constructor copies that
 * context's code model writer, failure callback and location service, and TopLevelsInformation
 * reads through to it live. Flags and file-language values describe the current script, and two
 * explicit interface members expose the base class's parent chain and parent.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.Collections;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
  public class T12ScriptsToSnowTransformerContext : PrefixTransformContext, Miberia.Snow.Assessment.Teradata.IAssessmentContext
  {
    private readonly IEwiProcessor ewiProcessor;
    public const string StatusObjectName = "STATUS_OBJECT";
    public string StatusVariablesObjectName => StatusObjectName;
    public bool IsScript { get; set; } = true;
    /// <summary>
    /// Get-only list; entries accumulate and nothing in this class clears them.
    /// </summary>
    public List<IScriptStat> PostExecuteImmediateStats { get; } = new List<IScriptStat>();

    /// <summary>
    /// toSnowCtx must not be null; the three copied members are snapshots, so reassigning them on
    /// toSnowCtx later does not reach this context.
    /// </summary>
    public T12ScriptsToSnowTransformerContext(IEwiProcessor ewiProcessor, ExceptionHandler exceptionHandler, T12ToSnowReplacerContext toSnowCtx) : base(exceptionHandler)
    {
      T12ToSnowReplacerContext = toSnowCtx;
      CodeModelWriter = toSnowCtx.CodeModelWriter;
      OverrideInstanceAsFailed = toSnowCtx.OverrideInstanceAsFailed;
      this.ewiProcessor = ewiProcessor;
      LocationService = toSnowCtx.LocationService;
    }

    public IEwiProcessor EwiManager => ewiProcessor;
    public T12ToSnowReplacerContext T12ToSnowReplacerContext { get; set; }
    public IDecorable ItemInstance { get; set; }

    /// <summary>
    /// Throws if T12ToSnowReplacerContext has been set to null after construction.
    /// </summary>
    public Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation => T12ToSnowReplacerContext.TopLevelsInformation;
    public ElementReportItem CurrentTopObjectDetailsItem { get; set; }
    public bool IsEmbeddedInProceduralBlock { get; init; }
    public ICodeModelWriter CodeModelWriter { get; set; }
    public AssessmentState AssessmentState { get; set; }
    public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }
    public int EmbeddedCodeStartLine { get; set; }
    public string ParentFileName { get; set; }
    public AstLocatorToken CurrentFileLocator { get; set; }
    public FileExtensions CurrentFileLanguage { get; set; }
    /// <summary>
    /// True only when CurrentFileLanguage equals FileExtensions.BTEQ; every other value, including
    /// the default, gives false.
    /// </summary>
    public bool IsSupportedScriptToSnow => CurrentFileLanguage == FileExtensions.BTEQ;
    public bool EnableEmbeddedCategory { get; set; }
    public CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; set; }
    /// <summary>
    /// Private setter: only the constructor assigns it, from toSnowCtx.
    /// </summary>
    public ILocationService LocationService { get; private set; }
    public string CurrentFileType { get; set; }
    public Miberia.AnsiSql.Parser.ISqlParsingErrorMessageCustomizer ParsingErrorMessageCustomizer
    { get; set; }
    public bool UnitHasLabels { get; set; }

    public TdsLabelSections LabelSections { get; set; }
    public bool ContainsPutStatement { get; set; }
    public bool ContainsExportStage { get; set; }

    public bool IsMload => CurrentFileLanguage == FileExtensions.MultiLoad;

    /// <summary>
    /// Explicit implementation that forwards to the base GetParents, so callers through the
    /// interface see the same parent chain.
    /// </summary>
    ArrayList<Compound>.Array Miberia.Snow.Assessment.Teradata.IAssessmentContext.GetParents()
    {
      return base.GetParents();
    }

    Compound ISqlTransformContext.Parent => base.Parent;
  }
}
