/*
 * Runs an identity pattern analysis on each data definition statement during preprocessing. When
 * the analysis reports a match, it decorates the node as having an identity, recorded against the
 * current item instance.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities.Identity;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.AlterStatementsPreprocess;

/// <summary>
/// This class marks data definition statements that match the identity pattern
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlAlterTableAddColumnIdentity : BaseSearchAstDelegate<SqlDataDefinitionLanguage, TSqlPreProcessContext>
{
    protected override void Visit(SqlDataDefinitionLanguage node, TSqlPreProcessContext ctx)
    {
        // A new checker is built for every visited node, so no checker instance is shared between
        // statements.
        var identityPatternCheck = new IdentityPatternCheck();
        bool hasIdentity = identityPatternCheck.AnalyzeForIdentity(node);
        if (hasIdentity)
            TSqlDecorations.SetHasIdentity(node, ctx.ItemInstance);
    }
}
