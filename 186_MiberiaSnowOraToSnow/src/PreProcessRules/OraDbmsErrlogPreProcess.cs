/*
 * Handles calls to DBMS_ERRLOG.CREATE_ERROR_LOG, matched by dotted name ignoring case. When the
 * first argument is a string literal naming a table the symbol resolver knows, that table is
 * flagged as a base table in the shared error table registry and the call is marked for removal.
 * The enclosing terminated script statement is also marked when the call is the only statement of
 * its block. Otherwise an issue comment carrying the table name, which may be empty, is attached
 * to the call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraDbmsErrlogPreProcess : BaseSearchAstDelegate<OraPlProcedureCall, OraPreprocessContext>
{
    private readonly ErrorTableNamesRegistry errorTableRegistry;

    [ImportingConstructor]
    public OraDbmsErrlogPreProcess(ErrorTableNamesRegistry errorTableRegistry)
        => this.errorTableRegistry = errorTableRegistry;

    protected override void Visit(OraPlProcedureCall node, OraPreprocessContext ctx)
    {
        if (!IsDbmsErrlogCreateErrorLog(node))
        {
            return;
        }

        // A missing or non-literal first argument becomes an empty name, which skips the symbol
        // lookup and leads to the not-found issue.
        var dmlTableName = ExtractDmlTableNameArgument(node) ?? string.Empty;
        var nameDdl = string.IsNullOrEmpty(dmlTableName)
            ? null
            : ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(dmlTableName);

        if (!string.IsNullOrEmpty(dmlTableName) && nameDdl is not null)
        {
            errorTableRegistry.FlagBaseTable(nameDdl, dmlTableName);
            Decorations.SetShouldBeRemoved(node, ctx.ItemInstance);
            MarkSoleStatementBlockForRemoval(ctx);
        }
        else
        {
            Decorations.SetIssueCodeForComment(
                node,
                ctx.ItemInstance,
                IssueName.Ora_PreProcess_DbmsErrlog_TableNotFound,
                new[] { dmlTableName });
        }
    }

    // PRE_MGSCL-1462: Block removal when the call was its sole statement.
    private static void MarkSoleStatementBlockForRemoval(OraPreprocessContext ctx)
    {
        Compound? directChild = null;
        OraPlBody? enclosingBody = null;

        // Climbs the ancestors of the call through statement, body and block wrappers. Any
        // ancestor that matches no case ends the walk without removing anything.
        foreach (var ancestor in ctx.GetParents())
        {
            switch (ancestor)
            {
                case OraStat when enclosingBody == null:
                    directChild = ancestor;
                    continue;
                case OraPlBody body when enclosingBody == null:
                    // The body qualifies only if it holds exactly one statement, that statement is
                    // the wrapper already seen, and it has no exception handler. For example, a
                    // body with two statements returns here.
                    if (body.Stats.Count != 1 || body.ExceptionHandlerClause.HasValue
                        || (directChild != null && !ReferenceEquals(body.Stats[0], directChild)))
                    {
                        return;
                    }
                    enclosingBody = body;
                    directChild = ancestor;
                    continue;
                // A block is climbed only when it owns the qualifying body and has no declare
                // section.
                case OraPlSqlBlock block
                    when enclosingBody != null && ReferenceEquals(block.Body, enclosingBody)
                         && !block.DeclareSection.HasValue:
                    directChild = ancestor;
                    continue;
                // Removal is applied at the terminated script statement that wraps the climbed
                // node. This case ends the walk whether or not it matches.
                case IScriptStatWithTermination stat:
                    if (directChild != null && enclosingBody != null
                        && ReferenceEquals(stat.GetStat(), directChild))
                    {
                        Decorations.SetShouldBeRemoved(directChild, ctx.ItemInstance);
                    }
                    return;
            }

            return;
        }
    }

    public static bool IsDbmsErrlogCreateErrorLog(OraPlProcedureCall node)
        => string.Equals(node.Name.GetName(NameFormat.SingleLine), "DBMS_ERRLOG.CREATE_ERROR_LOG", StringComparison.OrdinalIgnoreCase);

    public static string? ExtractDmlTableNameArgument(OraPlProcedureCall node)
    {
        // Returns null when there is no parameter list or it has no arguments.
        if (node.ParameterList is not { HasValue: true, Value.Arguments.Count: > 0 })
        {
            return null;
        }
        // Surrounding single and double quotes are trimmed from the literal text, so 'EMP' becomes
        // EMP.
        return FunctionArgumentUtils.GetExpression(node.ParameterList.Value.Arguments[0]) is SqlLiteralExpr literal
            ? literal.Literal.Text?.Trim('\'', '"')
            : null;
    }
}
