/*
 * Decides whether a converted Snowflake routine body may keep owner rights by walking every
 * uncommented node. A first pass collects temporary tables created in the body, so that dropping
 * only those tables is allowed. The main walk refuses dynamic SQL, execute bodies, names of
 * INFORMATION_SCHEMA.INDEXES, calls to any procedure but the one converted, session variable reads
 * and statements outside an allowed list, stopping at the first refusal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>Determines whether the converted body keeps 'EXECUTE AS OWNER' authority</summary>
public static class TSqlOwnerRightsProcedureBody
{
    const string InformationSchema = "INFORMATION_SCHEMA";

    const string IndexesView = "INDEXES";

    const char NamePartSeparator = '.';

    /// <summary>Whether the converted body keeps 'EXECUTE AS OWNER' authority</summary>
    /// <remarks>Every statement must spell out what it does. Anything that reads, writes, emits DDL or executes dynamic SQL beyond the recognized statements refuses.</remarks>
    public static bool RunsWithOwnerRights(this SfRoutineBody body, SqlName procedureName, IDecorable instance)
    {
        var temporaryTables = new HashSet<string>(SnowflakeIdentifierComparer.Instance);
        // Collection runs before the main walk, so a drop can match a create wherever it sits in
        // the body.
        CollectSessionTemporaryTables(body, temporaryTables, instance);

        // Depth-first walk with an explicit stack; a commented node is skipped with its whole
        // subtree, since its children are never pushed.
        var pending = new Stack<Compound>(body.Children());
        while (pending.TryPop(out var node))
        {
            if (node.IsCommented(instance)) continue;

            // Arms are tried in order, so a node matching an earlier arm is judged by that arm
            // alone.
            var allowed = node switch
            {
                ISqlDynamicSqlExecution or SqlExecuteBody => false,
                ISqlName { } name when NamesIndexesView(name) => false,
                SqlCall { } call => CallsProcedure(call, procedureName),
                SqlSingleNameExpr { } variable => !IsSessionVariable(variable.Name.Text),
                SqlFunctionExpr { } function => !ReadsSessionVariable(function),
                ISqlStatementWithTermination wrapper => IsOwnerRightsStatement(Unwrap(wrapper.GetStatement()), instance, temporaryTables),
                _ => true,
            };
            if (!allowed) return false;

            foreach (var child in node.Children()) pending.Push(child);
        }
        return true;
    }

    static ISqlStatement Unwrap(ISqlStatement statement)
    {
        // Stops when a wrapper returns null or itself, so a self-wrapping node does not loop
        // forever.
        while (statement is ISqlStatementWithTermination { } wrapper && wrapper.GetStatement() is { } inner && !ReferenceEquals(inner, statement))
            statement = inner;
        return statement;
    }

    /// <summary>Whether a statement may run with owner rights</summary>
    static bool IsOwnerRightsStatement(ISqlStatement statement, IDecorable instance, HashSet<string> temporaryTables)
    {
        if (statement is not null && Decorations.IsCommented(statement, instance)) return true;

        // Only the first matching arm counts, so the create and drop table arms must stay above
        // the general DDL arm; session changes and SET refuse, and unlisted kinds refuse by
        // default.
        return statement switch
        {
            SfAlterSession => false,
            SfSet => false,
            ISqlDynamicSqlExecution => true,
            SqlExecuteBody => true,
            SqlCall => true,
            SfStat => true,
            SqlCompoundStat => true,
            ISqlControlOfFlowStatement => true,
            SqlElseIf => true,
            SqlFlowInterruptionStatement => true,
            SqlNullStatement => true,
            SqlEmptyStat => true,
            ISqlTransactionalDml => true,
            ISqlSelect => true,
            SqlCreateTable createTable => IsSessionTemporaryTable(createTable),
            SqlDropTableStatement drop => DropsOnlySessionTemporaryTables(drop, temporaryTables),
            SqlDataDefinitionLanguage => false,
            SqlDataControlLanguage => false,
            SqlDeclareStatement => true,
            ISqlVariableAssignment => true,
            SqlReturnStatement => true,
            SqlRaise => true,
            SfRaise => true,
            SqlOpenStatement => true,
            SqlFetchStatement => true,
            SqlCloseStatement => true,
            ISqlTcl => true,
            _ => false,
        };
    }

    static void CollectSessionTemporaryTables(Compound root, HashSet<string> names, IDecorable instance)
    {
        var pending = new Stack<Compound>(root.Children());
        while (pending.TryPop(out var node))
        {
            if (node.IsCommented(instance)) continue;
            if (node is SqlCreateTable { } createTable && IsSessionTemporaryTable(createTable))
                names.Add(NameKey(createTable.TableName));
            foreach (var child in node.Children()) pending.Push(child);
        }
    }

    /// <summary>Whether the drop names at least one table and none that was not created in this body</summary>
    static bool DropsOnlySessionTemporaryTables(SqlDropTableStatement drop, HashSet<string> temporaryTables)
    {
        // Becomes true on the first name, so a drop with no names refuses.
        var named = false;
        foreach (var name in drop.TableNames)
        {
            named = true;
            if (!temporaryTables.Contains(NameKey(name)))
                return false;
        }
        return named;
    }

    /// <summary>
    /// Parts "db" and "#t" give the key "db.#t"; a one-part and a two-part spelling of the same
    /// table give different keys.
    /// </summary>
    static string NameKey(SqlName name) => string.Join(NamePartSeparator, name.Names);

    /// <summary>
    /// Only a create with an explicit scope that is temporary or a Snowflake table scope counts.
    /// </summary>
    static bool IsSessionTemporaryTable(SqlCreateTable createTable) =>
        createTable.TableStart is SqlCreateTableStartBase { TableScope.HasValue: true } start &&
        (start.TableScope.Value is SqlTemporaryScope or SfTableScope);

    /// <summary>Whether a variable is a Snowflake session variable</summary>
    static bool IsSessionVariable(string name) =>
        name.Length > 1 && name[0] == '$' && (char.IsLetter(name[1]) || name[1] == '_');

    /// <summary>Whether a function expression reads a Snowflake session variable</summary>
    static bool ReadsSessionVariable(SqlFunctionExpr function) =>
        string.Equals(function.GetFunctionName(NameFormat.NoQuotes), "GETVARIABLE", StringComparison.OrdinalIgnoreCase);

    /// <summary>Whether a name refers to the 'INFORMATION_SCHEMA.INDEXES' view</summary>
    /// <remarks>A quoted part is not split on periods.</remarks>
    static bool NamesIndexesView(ISqlName name)
    {
        // A single part "information_schema.indexes" splits into two and matches, while a
        // double-quoted part such as "A.B" stays whole.
        var parts = name.Names.SelectMany(SplitUnquotedPart).ToList();
        // Only the last two parts are compared, so a database prefix still matches.
        return parts is [.., var schema, var view] &&
               SnowflakeIdentifierComparer.Instance.Equals(schema, InformationSchema) &&
               SnowflakeIdentifierComparer.Instance.Equals(view, IndexesView);
    }

    static string[] SplitUnquotedPart(string part) =>
        SnowflakeIdentifierComparer.IsDoubleQuoted(part) ? [part] : part.Split(NamePartSeparator);

    /// <summary>Whether a procedure call spells out the procedure this body converts</summary>
    static bool CallsProcedure(SqlCall call, SqlName procedureName) =>
        call.RoutineInvocation.RoutineName.Names.SequenceEqual(
            procedureName.Names,
            SnowflakeIdentifierComparer.Instance);
}
