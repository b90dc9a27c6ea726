using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Contexts;

/// <summary>
/// Context for printing EWIs (Errors, Warnings, and Issues) during the assessment phase.
/// This context is used when generating reports of issues found in the source code.
/// </summary>
public class ReportPrintEwisContext : ToSnowContext
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ReportPrintEwisContext"/> class.
    /// </summary>
    /// <param name="ewiProcessor">The EWI processor responsible for managing issues.</param>
    /// <param name="topLevelsInformation">The top-level information collection for SQL code units.</param>
    /// <param name="itemInstance">The instance of the item being processed.</param>
    /// <param name="codeModelWriter">The code model writer for generating assessment output.</param>
    /// <param name="isInEmbeddedStatement">Indicates whether the current statement is embedded within another statement.</param>
    /// <param name="assessmentState">The state of the assessment process.</param>
    public ReportPrintEwisContext(IEwiProcessor ewiProcessor, Dictionary<long, ISqlCodeUnitInformationBuilder> topLevelsInformation, IDecorable itemInstance, ICodeModelWriter codeModelWriter, bool isInEmbeddedStatement, AssessmentState assessmentState) : base(null, ewiProcessor, null, null, null)
    {
        // The base constructor receives null for every argument except the EWI processor, so only
        // the members assigned here and that processor are set on this context.
        TopLevelsInformation = topLevelsInformation;
        ItemInstance = itemInstance;
        CodeModelWriter = codeModelWriter;
        IsInEmbeddedStatement = isInEmbeddedStatement;
        // The assessment state is kept as passed, so embedded-level changes made elsewhere on that
        // state object are seen through this context as well.
        AssessmentState = assessmentState;
    }

    /// <summary>
    /// Gets a value indicating whether the current statement is embedded within another statement.
    /// </summary>
    public bool IsInEmbeddedStatement { get; }

    /// <summary>
    /// Sets up the visitor for the report printing context.
    /// For this context, the visitor setup is a no-op since we don't need to traverse the AST.
    /// </summary>
    /// <param name="visitor">The delegator visitor to configure.</param>
    protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
    {
        // No traversal needed for report printing.
    }
}
