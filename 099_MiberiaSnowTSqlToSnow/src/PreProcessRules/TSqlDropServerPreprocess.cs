using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Comments out calls to the system procedure <c>sp_dropserver</c> with an issue, because Snowflake has no
    /// linked or remote servers. Calls inside dynamic SQL and calls that capture a return status are left as they are.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlDropServerPreprocess : BaseSearchAstDelegate<SqlExecute, TSqlPreProcessContext>
    {
        public const string RemovalReason =
            "SP_DROPSERVER HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO LINKED OR REMOTE SERVERS. "
            + "ON SQL SERVER A CALL FOR A SERVER THAT DOES NOT EXIST RAISES AN ERROR; "
            + "HERE IT DOES NOTHING.";

        private const string DropServerProcedureName = "sp_dropserver";

        /// <summary>
        /// The largest number of name parts, <c>[database].[schema].[object]</c>, that still names the local
        /// procedure; a name with a server qualifier is not matched.
        /// </summary>
        private const int MaximumLocalNamePartCount = 3;

        protected override void Visit(SqlExecute node, TSqlPreProcessContext ctx)
        {
            // Text inside dynamic SQL is only a string here, so no call found in it is commented
            // out.
            if (ctx.DynamicSqlBlock.IsInside)
            {
                return;
            }

            // A call that stores a return status, such as EXEC @rc = sp_dropserver, is left alone,
            // because commenting it out would leave the variable unassigned.
            if (node.ExecuteBody is not TSqlExecuteBody { ReturnStatusName.HasValue: false } body
                || !IsSystemDropServerName(body, ctx.SymbolResolver))
            {
                return;
            }

            node.SetIssueCodeForComment(
                ctx.ItemInstance,
                IssueName.SpDropserverNotSupported,
                RemovalReason);
        }

        private static bool IsSystemDropServerName(TSqlExecuteBody body, IAnsiSymbolResolver resolver)
        {
            // A module named by a variable is only known at run time.
            if (body.ModuleName.Name is TSqlAtName)
            {
                return false;
            }

            var fullName = body.ModuleName.Name.GetName(NameFormat.Symbol);
            if (string.IsNullOrEmpty(fullName))
            {
                return false;
            }

            var nameParts = fullName.Split('.');
            // Four or more parts means a server qualifier, so the call goes to another server's
            // procedure and is not matched.
            if (nameParts.Length > MaximumLocalNamePartCount
                || !IsNamePart(nameParts[^1], DropServerProcedureName, resolver))
            {
                return false;
            }

            // A schema, when given, has to be sys or dbo.
            if (nameParts.Length > 1)
            {
                var schemaPart = nameParts[^2];
                // An empty schema part, as in db..sp_dropserver, means the default schema and is
                // accepted.
                if (schemaPart.Length > 0
                    && !IsNamePart(schemaPart, "sys", resolver)
                    && !IsNamePart(schemaPart, "dbo", resolver))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Both sides go through the resolver's key factory, so the case and quoting rules match
        /// the symbol table. If both keys come back null, the parts count as equal.
        /// </summary>
        private static bool IsNamePart(string namePart, string expectedName, IAnsiSymbolResolver resolver) => string.Equals(
            resolver.KeyFactory.CreateKey(namePart)?.Key,
            resolver.KeyFactory.CreateKey(expectedName)?.Key,
            StringComparison.Ordinal);
    }
}
