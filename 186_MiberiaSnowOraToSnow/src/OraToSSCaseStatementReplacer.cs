using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// A one-to-one mapping: the PL/SQL CASE statement's parts are moved into the generic SQL CASE
/// statement node.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSCaseStatementReplacer : OraToSSSingleReplaceAstDelegate<OraPlCaseStatement, SqlCaseStatement, OraToSnowContext>
{
    protected override SqlCaseStatement NewNode(OraPlCaseStatement node, OraToSnowContext ctx)
    {
        // PL/SQL CASE statement has the same shape as SQL CASE statement (ValueToMatch + WhenCase list + ELSE).
        // The base type already has all the data we need; preserve the Case2 form.
        return Sql.CaseStatement(node.ValueToMatch.Value, node.WhenCases, node.ElseCase.Value, node.Case2.HasValue);
    }
}
