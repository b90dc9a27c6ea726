/*
 * Rewrites a one-argument USERENV call whose argument text is 'SESSIONID', 'SID' or 'ISDBA' into a
 * call to CURRENT_SESSION or IS_ROLE_IN_SESSION. Every other USERENV call is handed to the
 * injected function utility's ProcessFunction.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraUserenvFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
    private const string Userenv = "USERENV";
    /// <summary>
    /// The keys keep their single quotes because they are matched against the argument's source
    /// text, so only a quoted string literal matches.
    /// </summary>
    private const string SessionId = "'SESSIONID'";
    private const string Sid = "'SID'";
    private const string IsDba = "'ISDBA'";
    private const string Dba = "DBA";
    private readonly IOraToSnowFunctionUtils oraToSnowFunctionUtils;

    [ImportingConstructor]
    public OraUserenvFunctionReplacer([Import(AllowDefault = true)] IOraToSnowFunctionUtils oraToSnowFunctionUtils)
    {
        this.oraToSnowFunctionUtils = oraToSnowFunctionUtils;
    }

    protected override object SelectionKey => Userenv;

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node,
        OraToSnowContext ctx)
    {
        // Calls with any other argument count skip the table and fall through to ProcessFunction.
        if (node.ArgumentList.Arguments.Count == 1)
        {
            string argumentString = oraToSnowFunctionUtils.GetExprText(FunctionArgumentUtils.ToRegularArgument(node.ArgumentList.Arguments[0])?.Expr);
            if (argumentString != null && ParameterMaps.TryGetValue(argumentString, out string snowUserenvFunc))
            {
                // CURRENT_SESSION is emitted with a null argument list, while IS_ROLE_IN_SESSION
                // gets the single argument DBA.
                SqlArgumentList argList = snowUserenvFunc == "IS_ROLE_IN_SESSION"
                    ? Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                        new List<SqlArgumentBase> { Sql.Argument(Sql.LiteralExpr(Dba)) }))
                    : null;
                return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(snowUserenvFunc)), argList);
            }
        }

        string name = (node.Name as SqlExprName)?.GetName(NameFormat.CaseInsensitive);
        return oraToSnowFunctionUtils.ProcessFunction(name, node, ctx);
    }

    /// <summary>
    /// The lookup ignores case, so USERENV('sid') matches the 'SID' key and becomes
    /// CURRENT_SESSION.
    /// </summary>
    private static readonly Dictionary<string, string> ParameterMaps = new(StringComparer.OrdinalIgnoreCase)
    {
        { SessionId, "CURRENT_SESSION" }, { Sid, "CURRENT_SESSION" }, { IsDba, "IS_ROLE_IN_SESSION" }
    };
}
