/*
 * Python transformation context holding the services, file details, label sets, pending comments
 * and flags used while a script is converted. The constructor stores the error-message customizer,
 * message processor and location service, exposing the first two through getters, and creates a
 * fresh AssessmentState. Unlike the script context, it receives no replacer context, so
 * T12ToSnowReplacerContext must be assigned before TopLevelsInformation is read.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.Parser;
using Miberia.Common.Collections;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using System;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.T12ToSnow
{
    public class T12ToPythonContext : PrefixTransformContext, Miberia.Snow.Assessment.Teradata.IAssessmentContext
    {
        private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;

        private readonly IEwiProcessor ewiProcessor;

        public T12ToPythonContext(IEwiProcessor ewiProcessor, ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer, ILocationService locationService, ExceptionHandler exceptionHandler) : base(exceptionHandler)
        {
            AssessmentState = new AssessmentState();
            this.ewiProcessor = ewiProcessor;
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
            LocationService = locationService;
        }

        public ISqlParsingErrorMessageCustomizer ParsingErrorMessageCustomizer => parsingErrorMessageCustomizer;
        public IEwiProcessor EwiManager => ewiProcessor;

        public EmbeddedCommentsBehavior EmbeddedCommentsBehavior { get; set; }
        public T12ToSnowReplacerContext T12ToSnowReplacerContext { get; set; }
        public AstLocatorToken CurrentFileLocator { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Fixed module names, returned on every read; they have no setters.
        /// </summary>
        public string SnowConvertHelperModuleName => "snowconvert.helpers";

        public string ExportHelperModuleName => "Export";
        public string ParentFileName { get; set; }
        public FileExtensions CurrentFileLanguage { get; set; }
        public IDecorable ItemInstance { get; set; }
        public bool PeriodDataTypeShouldBeSplitted { get; set; }
        /// <summary>
        /// Each instance starts with its own PatternTransformationState.
        /// </summary>
        public PatternTransformationState PatternTransformationState { get; set; } = new PatternTransformationState();
        public string InputDirectory { get; set; }
        public bool IsEmbeddedInProceduralBlock { get; init; }
        public ElementReportItem CurrentTopObjectDetailsItem { get; set; }
        public ICodeModelWriter CodeModelWriter { get; set; }
        public AssessmentState AssessmentState { get; set; }
        public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }
        public int EmbeddedCodeStartLine { get; set; }
        public bool EnableEmbeddedCategory { get; set; }

        public T12RepeatedLabelsUtils RepeatedLabelUtils { get; } = new T12RepeatedLabelsUtils();
        /// <summary>
        /// Ordinal case-insensitive, so labels that differ only by case are one entry.
        /// </summary>
        public ISet<string> FunctionLabels { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; set; }
        /// <summary>
        /// Assigned only by the constructor.
        /// </summary>
        public ILocationService LocationService { get; private set; }
        public string CurrentFileType { get; set; }
        /// <summary>
        /// Both lists start empty and can be replaced through their setters.
        /// </summary>
        public List<string> DropTablesNamesToComment { get; set; } = new List<string>();
        public List<IComment> SemicolonComments { get; set; } = new List<IComment>();
        /// <summary>
        /// Defaults to true, marking the unit as a script until changed.
        /// </summary>
        public bool IsScript { get; set; } = true;
        public bool IsBeginLoadingActive { get; set; }

        public bool HasSetRecord { get; set; }

        /// <summary>
        /// Throws NullReferenceException while T12ToSnowReplacerContext is unset.
        /// </summary>
        public Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation => T12ToSnowReplacerContext.TopLevelsInformation;

        ArrayList<Compound>.Array Miberia.Snow.Assessment.Teradata.IAssessmentContext.GetParents()
        {
            return base.GetParents();
        }

        /// <summary>
        /// Explicit implementation returning the base Parent, so the interface view matches the
        /// class's own parent.
        /// </summary>
        Compound ISqlTransformContext.Parent => base.Parent;
    }
}
