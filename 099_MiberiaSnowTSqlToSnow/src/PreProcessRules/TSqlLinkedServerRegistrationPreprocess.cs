/*
 * Finds EXEC calls to the local system procedures sp_dropserver and sp_addlinkedserver and tags
 * each with an issue comment that carries the procedure's removal reason. Visit filters out calls
 * it can't judge, then GetSystemRegistrationRemovalReason checks the written name's part count,
 * schema part and procedure part. IsNamePart compares names through the symbol resolver's key
 * factory.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

#nullable disable
namespace Miberia.Snow.TSqlToSnow.PreProcessRules;
#nullable enable

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlLinkedServerRegistrationPreprocess : BaseSearchAstDelegate<SqlExecute, TSqlPreProcessContext>
{
    public const string DropServerRemovalReason =
        "SP_DROPSERVER HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO LINKED OR REMOTE SERVERS. ON SQL SERVER A CALL FOR " +
        "A SERVER THAT DOES NOT EXIST RAISES AN ERROR; HERE IT DOES NOTHING.";

    public const string AddLinkedServerRemovalReason =
        "SP_ADDLINKEDSERVER HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO LINKED SERVERS. ON SQL SERVER A CALL FOR A " +
        "SERVER THAT ALREADY EXISTS OR INSIDE A USER TRANSACTION RAISES AN ERROR; HERE IT DOES NOTHING.";

    private const string DropServerProcedureName = "sp_dropserver";
    private const string AddLinkedServerProcedureName = "sp_addlinkedserver";
    private const int MaximumLocalNamePartCount = 3;

    /// <summary>
    /// Table that maps each procedure name to the reason text attached to its call; lookups walk it
    /// in order and stop at the first match.
    /// </summary>
    private static readonly (string Name, string Reason)[] RegistrationProcedures =
    [
        (DropServerProcedureName, DropServerRemovalReason),
        (AddLinkedServerProcedureName, AddLinkedServerRemovalReason)
    ];

    protected override void Visit(SqlExecute node, TSqlPreProcessContext ctx)
    {
        // Calls inside dynamic SQL, bodies that aren't TSqlExecuteBody, and calls that capture a
        // return status (EXEC @rc = ...) are left untouched.
        if (ctx.DynamicSqlBlock.IsInside ||
            node.ExecuteBody is not TSqlExecuteBody body || body.ReturnStatusName.HasValue)
        {
            return;
        }

        var reason = GetSystemRegistrationRemovalReason(body, ctx.SymbolResolver);
        if (reason is null)
        {
            return;
        }

        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.TransactRegistrationProcedureIsRemoved, reason);
    }

    private static string? GetSystemRegistrationRemovalReason(TSqlExecuteBody body, IAnsiSymbolResolver resolver)
    {
        // A module named by an @ name is resolved at run time, so its target can't be known here.
        if (body.ModuleName.Name is TSqlAtName)
        {
            return null;
        }

        var qualifiedName = body.ModuleName.Name.GetName(NameFormat.FinalKeyName);
        if (string.IsNullOrEmpty(qualifiedName))
        {
            return null;
        }

        var nameParts = qualifiedName.Split('.');
        // More than three parts means a four-part name such as server.db.schema.proc, which runs
        // remotely rather than as the local system procedure.
        if (nameParts.Length > MaximumLocalNamePartCount)
        {
            return null;
        }

        if (nameParts.Length > 1)
        {
            var schemaPart = nameParts[^2];
            // The schema part is the part just before the procedure name. An empty part, as in
            // master..sp_dropserver, is accepted, and otherwise it must be sys or dbo. For
            // example, "master.dbo.sp_addlinkedserver" passes, but "x.sp_dropserver" returns null.
            if (schemaPart.Length > 0 &&
                !IsNamePart(schemaPart, "sys", resolver) &&
                !IsNamePart(schemaPart, "dbo", resolver))
            {
                return null;
            }
        }

        var procedureName = nameParts[^1];
        foreach (var (name, reason) in RegistrationProcedures)
        {
            if (IsNamePart(procedureName, name, resolver))
            {
                return reason;
            }
        }

        return null;
    }

    /// <summary>
    /// Both names go through the resolver's key factory and are compared ordinally, so case and
    /// quoting follow its key rules rather than a raw string match.
    /// </summary>
    private static bool IsNamePart(string namePart, string expectedName, IAnsiSymbolResolver resolver)
        => string.Equals(
            resolver.KeyFactory.CreateKey(namePart)?.Key,
            resolver.KeyFactory.CreateKey(expectedName)?.Key,
            StringComparison.Ordinal);
}
