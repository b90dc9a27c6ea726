/*
 * Comments out a SET clause in a CREATE PROCEDURE or FUNCTION and attaches the RsSetClauseRoutine
 * issue, naming the configuration parameter that the clause was setting.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Comment out the SET clause in CREATE PROCEDURE/FUNCTION.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSetClauseRoutineCharacteristicReplacer
    : BaseCommentOutEwiReplacer<PgSetClauseRoutineCharacteristic, RSToSnowContext>
{
    protected override IssueName IssueToApply(PgSetClauseRoutineCharacteristic node, RSToSnowContext ctx) =>
        IssueName.RsSetClauseRoutine;

    protected override string[] EwiArguments(PgSetClauseRoutineCharacteristic node, RSToSnowContext ctx)
    {
        // The parameter name, in simple qualified form, is the only argument passed into the issue
        // message.
        var name = node.SetClause.ConfParameter.Name.GetName(NameFormat.SimpleQualified);
        return [name];
    }
}
