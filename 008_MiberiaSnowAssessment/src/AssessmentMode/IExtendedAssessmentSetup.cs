namespace Miberia.Snow.Assessment.AssessmentMode;

using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Reporter;

/// <summary>
/// Interface defining configuration settings for extended assessment functionality.
/// </summary>
///
/// <remarks>
/// This interface encapsulates assessment setup configuration, including contract specifications,
/// notification setup, and output path settings for assessment operations.
/// </remarks>
public interface IExtendedAssessmentSetup
{
    /// <summary>
    /// Notification settings applied to the assessment run; the concrete shape of
    /// NotificationsSetup is defined elsewhere.
    /// </summary>
    public NotificationsSetup Notifications { get; }

    /// <summary>
    /// Output location for generated reports.
    /// </summary>
    public string ReportPath { get; }

    /// <summary>
    /// Contract names applied during transformation; order and duplicates are kept because this is
    /// a List.
    /// </summary>
    public List<string> TransformationContracts { get; }

    /// <summary>
    /// Contract names used when collecting assessment data.
    /// </summary>
    public List<string> CollectAssessmentContracts { get; }

    /// <summary>
    /// Status given to a node when nothing more specific is assigned.
    /// </summary>
    public AssessmentStatus DefaultNodeStatus { get; }

    /// <summary>
    /// Object detail names requested for output; a HashSet ignores duplicates.
    /// </summary>
    public HashSet<string> RequiredObjectDetails { get; }

    /// <summary>
    /// Flags selecting which reports are produced.
    /// </summary>
    public ReportFlags Reports { get; }
}
