using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.Contracts.AssessmentModel;
using System;
using System.Collections.Generic;

namespace Miberia.Assessment.AssessmentMode;
/// <summary>
/// Settings shared by marking, notification and reporting; the reporter reads ReportPath,
/// SessionTimestamp, Reports and the code model reader and writer from here.
/// </summary>
public class AssessmentSetup
{
    public NotificationsSetup Notifications { get; set; }
    public AssessmentStatus DefaultNodeStatus { get; set; }
    public HashSet<string> RequiredObjectDetails { get; set; }
    public bool EnableEmbeddedCategory { get; set; }
    public List<string> TransformationContracts { get; set; }
    public List<string> CollectAssessmentContracts { get; set; }

    public string ReportPath { get; set; }

    /// <summary>
    /// Defines the reports to generate
    /// </summary>
    public ReportFlags Reports { get; set; } = ReportFlags.All;

    public ICodeModelWriter? CodeModelWriter { get; set; }
    public ICodeModelReader? CodeModelReader { get; set; }
    /// <summary>
    /// When null or empty, report file names carry no timestamp suffix.
    /// </summary>
    public string? SessionTimestamp { get; set; }
    /// <summary>
    /// Picks which categorizer groups elements for the categories conversion.
    /// </summary>
    public ElementsCategorizerTypes ElementsCategorizerType { get; set; }

    /// <summary>
    /// Definition of the criteria used to save unique node entries into the CodeModel database for the Elements Categories Conversion
    /// </summary>
    public Func<IDetailedConversionEntry, object> ObjectCriteria { get; set; } = c => new
    {
        c.NodeType,
    };

    /// <summary>
    /// Setting that defines if comments will be considered as converted lines
    /// </summary>
    public bool IgnoreCommentsAsConvertedLines { get; set; } = true;

    /// <summary>
    /// Enum value to set which parts of the Grammar will create a Key for the ElementsEntry tables
    /// You can set a combination of any if needed
    /// Only applies for ElementType CategoryKeyPairCategorizer
    /// </summary>
    public ElementsEntryKeyParts ElementsEntriesKeyParts { get; set; } = ElementsEntryKeyParts.GrammarElement;
}
