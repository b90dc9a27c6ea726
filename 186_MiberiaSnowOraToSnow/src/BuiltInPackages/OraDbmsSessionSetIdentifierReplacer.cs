/*
 * Rewrites Oracle PL/SQL calls to DBMS_SESSION.SET_IDENTIFIER into Snowflake statements that set
 * or unset the session QUERY_TAG. The class is exported for the Ora->Snow conversion as an AST
 * delegate that replaces a single node. IsApplicable filters procedure calls by member name and
 * resolved built-in package. NewNode then picks one of three builders from the shape of the first
 * argument and attaches the same issue comment to whichever statement it returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.BuiltInPackages;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class OraDbmsSessionSetIdentifierReplacer(
    [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
    : SingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>()
{
    /// <summary>
    /// Both names come from one dotted string: Package is "DBMS_SESSION" and Member is
    /// "SET_IDENTIFIER".
    /// </summary>
    private static readonly string Package = "DBMS_SESSION.SET_IDENTIFIER".Split('.')[0];
    private static readonly string Member = "DBMS_SESSION.SET_IDENTIFIER".Split('.')[1];
    private static readonly SfEmit Sf = SfEmit.Instance;
    private const string QueryTag = "QUERY_TAG";
    private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils = oraBuiltInPackageUtils;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        // The member name is checked first, so calls with any other name return false before the
        // package utilities are consulted.
        if (!node.Name.GetName().Equals(Member, StringComparison.OrdinalIgnoreCase)) return false;
        var packageName = OraBuiltInPackageUtils.GetBuiltInPackageName(OraBuiltInPackageUtils.GetPackageName(node.Name));
        return packageName.Equals(Package, StringComparison.OrdinalIgnoreCase) &&
               OraBuiltInPackageUtils.IsBuiltInPkg(packageName, ctx);
    }

    protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        // If the parameter list is absent or has no argument at index 0, firstArg is null and the
        // call becomes an unset.
        var firstArg = node.ParameterList.Value is { } args
            ? FunctionArgumentUtils.GetArgumentAt(args.Arguments, 0)?.GetExpr()
            : null;

        SqlStat result;
        // A missing argument or a NULL literal clears the tag with ALTER SESSION UNSET QUERY_TAG.
        if (firstArg is null or SqlLiteralExpr { Literal.Kind: LiteralKind.NullLiteral })
        {
            result = BuildUnset();
        }
        else if (firstArg is SqlLiteralExpr { Literal.Kind: LiteralKind.StringLiteral or LiteralKind.NationalStringLiteral or LiteralKind.NlString })
        {
            // String literals are known at conversion time, so they go straight into ALTER SESSION
            // SET.
            result = BuildDirectSet(firstArg);
        }
        else
        {
            // Any other expression, such as a variable or a concatenation, has no fixed value, so
            // the statement text is assembled and run with EXECUTE IMMEDIATE.
            result = BuildExecuteImmediateSet(firstArg);
        }

        // The decoration is added after the branch, so every result carries it, placed before the
        // statement.
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NoSnowflakeSessionIdentifier, CommentPos.Before, "DBMS_SESSION.SET_IDENTIFIER");
        return result;
    }

    private static SqlStat BuildUnset()
    {
        return Sf.AlterSession(
            Sf.AlterSessionUnset(
                new List<SqlName> { Sql.SimpleName(QueryTag) }));
    }

    private static SqlStat BuildDirectSet(SqlExpr value)
    {
        var param = Sf.AlterSessionSetParameter(Sql.SimpleName(QueryTag), value);
        return Sf.AlterSession(Sf.AlterSessionSet(new List<SfAlterSessionSetParameter> { param }));
    }

    private static SqlStat BuildExecuteImmediateSet(SqlExpr value)
    {
        var stmt = Sql.LiteralExpr("ALTER SESSION SET QUERY_TAG = ''");
        var args = Sql.ArgumentList(
        new List<SqlArgumentBase>
        {
            Sql.Argument(value),
            Sql.Argument(Sql.LiteralExpr("''")),
            Sql.Argument(Sql.LiteralExpr("''''"))
        });
        var replaceFn = Sql.FunctionExpr(Sql.SingleNameExpr("REPLACE"), args);
        // The text is the statement prefix, then REPLACE applied to the value, then a closing
        // literal, nested as prefix || (replace || closing).
        var expr = Sql.Concatenation(stmt, Sql.Concatenation(replaceFn, Sql.LiteralExpr("''")));
        return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(expr));
    }
}
