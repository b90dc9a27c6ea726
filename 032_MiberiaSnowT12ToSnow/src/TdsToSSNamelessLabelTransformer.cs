/*
 * Routes LABEL commands that have no name to the shared base for nameless dot commands. This type
 * sets only a low priority and the selection test; the base class produces all output.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment.Teradata;
using Miberia.T12Data.Script.Ast;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Handles a LABEL that carries no name.
/// </summary>
[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSNamelessLabelTransformer : TdsToSSBaseNamelessDotCommandTransformer<TdsLabel>
{
    public override PriorityLevel SCPriority => PriorityLevel.LowFewStatements;

    /// <summary>
    /// This is the exact complement of TdsToSSLabelTransformer's NameOf != null test. In a
    /// supported script, each LABEL therefore matches exactly one of the two, and when the script
    /// is unsupported it matches neither.
    /// </summary>
    protected override bool IsApplicable(TdsLabel delegator, T12ScriptsToSnowTransformerContext context)
        => context.IsSupportedScriptToSnow && TdsDotCommandSection.NameOf(delegator) is null;
}
