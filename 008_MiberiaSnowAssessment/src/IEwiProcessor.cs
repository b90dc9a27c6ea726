using Zenletia.Common.AST;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Issues;
using Miberia.Common.Tasks;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Records errors, warnings and issues during conversion and serves the issue lists to the reports.
/// </summary>
public interface IEwiProcessor
{
    IEnumerable<EwiInfo> Issues { get; }
    IEnumerable<CustomIssueItem> UniqueIssues { get; }
    public int ConversionErrors { get; }

    /// <summary>
    /// Processes the EWI using a Issue name, column, line and a filename
    /// </summary>
    /// <param name="node"></param>
    /// <param name="ctx"></param>
    /// <param name="issue">Name of the issue to process</param>
    /// <param name="recursive">Determines if the current node's children must be processed as well for EWIS</param>
    /// <param name="args">EWI arguments</param>
    [Obsolete("Obsolete EWI process: Missing information in report caused by copied nodes")]
    string ProcessEWI(IAst node, IEwiProcessorContext ctx, IssueName issue, bool recursive, params object[] args);
    /// <summary>
    /// Obsolete: issues raised through copied nodes lose report information; use AddEwiDecoration
    /// or CreateEwi with RegisterEwi instead.
    /// </summary>
    [Obsolete("Obsolete EWI process: Missing information in report caused by copied nodes")]
    string ProcessEWI(IAst node, IEwiProcessorContext ctx, IssueName issue, params object[] args);
    /// <summary>
    /// Obsolete overload that carries only a file name and no position.
    /// </summary>
    [Obsolete("Obsolete EWI process: Missing information in report caused by copied nodes")]
    void ProcessEWI(IssueName issue, string fileName);
    /// <summary>
    /// Use this overload when the position is unknown; the next one also takes a line and column.
    /// </summary>
    void ProcessEWI(IssueName issue, string fileName, params object[] args);
    void ProcessEWI(IssueName issue, string fileName, int line, int column, params object[] args);

    /// <summary>
    /// Adds EWI's explanation for the node conversion via an ewi decorator for the original node.
    /// </summary>
    /// <param name="convertedNode">Node containing the final output code resulting of the conversion.</param>
    /// <param name="originalNode">Node containing the original source code.</param>
    /// <param name="context">EWI processor context.</param>
    /// <param name="issue">Issue to be displayed as explanation.</param>
    /// <param name="position">Position of the EWI in the ast.</param>
    /// <param name="args">Arguments to be substituted in the EWI message.</param>
    void AddEwiDecoration(ICompound convertedNode, IAst originalNode, IEwiProcessorContext context, IssueName issue, CommentPos position = default, params string[] args);

    /// <summary>
    /// Adds EWI's explanation for the node conversion via an ewi decorator for the original node.
    /// </summary>
    /// <param name="convertedNode">Node containing the final output code resulting of the conversion.</param>
    /// <param name="context">Processor replacer context including original node.</param>
    /// <param name="issue">Issue to be displayed as explanation.</param>
    /// <param name="position">Position of the EWI in the ast.</param>
    /// <param name="args">Arguments to be substituted in the EWI message.</param>


    void AddEwiDecoration(ICompound convertedNode, IReplacerEwiProcessorContext context, IssueName issue, CommentPos position = default, params string[] args);
    /// <summary>
    /// Creates an EWI instance with the specified information.
    /// </summary>
    /// <param name="originalNode">Item node of the construct that generated the EWI.</param>
    /// <param name="context">Context information containing additional information for the EWI construction process.</param>
    /// <param name="issue">Unique Issue that represents the reason why EWI was constructed.</param>
    /// <param name="position">Location of where the EWI should be placed in the AST.</param>
    /// <param name="ewiDescriptionArguments">Arguments that will be used to fill the description of the EWI.</param>
    /// <returns>Constructed EWI.</returns>
    Ewi CreateEwi(IAst originalNode, IEwiProcessorContext context, IssueName issue, CommentPos position = default, IEnumerable<Object> ewiDescriptionArguments = null);
    /// <summary>
    /// Prepares the given <paramref name="ewi"/> by performing arguments substitutions using the given replacer context.
    /// </summary>
    /// <param name="ewi">EWI to process.</param>
    /// <param name="context">Context containing the values to substitute as well as the constraints of the substitutions.</param>
    /// <returns>The same <paramref name="ewi"/> instance, substituted with the changes described by the <paramref name="context"/>.</returns>
    Ewi PrepareEwiArguments(Ewi ewi, IReplacerEwiProcessorContext context);


    /// <summary>
    /// Stops issue processing for the given process.
    /// </summary>
    void StopProcessing(EFProcess process);
    int GetCategoryCount(EwiCategory category);
    string GetEwiCode(IssueName issue);
    /// <summary>
    /// Adds a ready-made EWI to the recorded issues, for example one returned by CreateEwi.
    /// </summary>
    void RegisterEwi(IEwiProcessorContext ctx, Ewi ewi);
    IEnumerable<CustomIssueItem> GetIssuesOfType(IssueType type);
    /// <summary>
    /// Other issues with the out-of-scope ones removed.
    /// </summary>
    IEnumerable<CustomIssueItem> GetOtherIssuesWithoutOutOfScopeIssues();
}
