/*
 * Works through a unit's top-level statements in order, keeping a catalog of the non-temporary
 * tables and views that earlier CREATE and DROP statements prove present or absent. Each SELECT,
 * INSERT, UPDATE or DELETE has its OBJECT_NAME(OBJECT_ID('literal')) calls decorated with the
 * proved spelling or an absent mark. For example, CREATE TABLE t, then DROP TABLE t, then SELECT
 * OBJECT_NAME(OBJECT_ID('t')) marks the call absent. The walk stops at the first statement it
 * cannot account for, so calls after it stay undecorated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Decorates static <c>OBJECT_NAME(OBJECT_ID(literal))</c> calls when object existence is proved
/// at this emission point.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlObjectNamePreprocess : BaseSearchAstDelegate<TSqlsUnit, TSqlPreProcessContext>
{
    const string ObjectName = "OBJECT_NAME";
    const string ObjectId = "OBJECT_ID";

    protected override void Visit(TSqlsUnit node, TSqlPreProcessContext ctx)
    {
        // A missing resolver gives an empty default schema rather than failing.
        string defaultSchema = ctx.SymbolResolver?.DefaultSchema ?? string.Empty;
        // The catalog is new for each unit, so no proof carries over between units.
        ProvedCatalog proved = new ProvedCatalog();
        foreach (var scriptStat in node.GetStatements())
        {
            if (scriptStat is not TSqlsStat statement)
            {
                // Comments, GO and empty statements leave the catalog unchanged, but any other
                // non-statement ends the walk.
                if (scriptStat is ITSqlsComment || scriptStat is TSqlsGo || scriptStat is TSqlsEmptyStat)
                    continue;
                return;
            }

            IScriptTopLevelElement? topLevel = statement.Statement;
            // An absent or erroneous statement, or one that Account rejects, ends the walk;
            // decorations already set remain.
            if (topLevel is null || topLevel.IsError || !Account(topLevel, proved, defaultSchema, ctx))
                return;
        }
    }

    private bool Account(
        IScriptTopLevelElement topLevel,
        ProvedCatalog proved,
        string defaultSchema,
        TSqlPreProcessContext ctx)
    {
        // Returns false to end the walk; DDL cases update the catalog, and query cases only read
        // it.
        switch (topLevel)
        {
            case SqlCreateTable create:
                return Declare(create.TableName, proved, defaultSchema);
            case SqlCreateView create:
                return Declare(create.ViewName, proved, defaultSchema);
            case SqlDropTableStatement drop:
                return Undeclare(drop.TableNames, proved, defaultSchema);
            case SqlDropViewStatement drop:
                return Undeclare(drop.ViewNames, proved, defaultSchema);
            case SqlSelect:
            case SqlInsertStatement:
            case SqlUpdateStatement:
            case SqlDeleteStatement:
                return Answer(topLevel, proved, defaultSchema, ctx);
            // Any statement kind not listed ends the walk.
            default:
                return false;
        }
    }

    private static bool Declare(ISqlName? declared, ProvedCatalog proved, string defaultSchema)
    {
        // A null name becomes empty and goes through the same temporary and key checks.
        string name = declared?.GetName(NameFormat.SchemaMemberChild) ?? string.Empty;
        // Temporary names are not tracked, but they do not stop the walk.
        if (TSqlObjectNameStaticName.IsTemporaryName(name))
            return true;
        // A name that yields no key ends the walk.
        if (!TSqlObjectNameStaticName.TryGetKey(name, defaultSchema, out var key, out var spelling))
            return false;
        proved.Declare(key, spelling);
        return true;
    }

    private static bool Undeclare(IEnumerable<SqlName> dropped, ProvedCatalog proved, string defaultSchema)
    {
        // The first unkeyable name ends the walk, but names before it in the same statement are
        // already undeclared.
        foreach (SqlName droppedName in dropped)
        {
            string name = droppedName?.GetName(NameFormat.SchemaMemberChild) ?? string.Empty;
            if (TSqlObjectNameStaticName.IsTemporaryName(name))
                continue;
            if (!TSqlObjectNameStaticName.TryGetKey(name, defaultSchema, out var key, out _))
                return false;
            proved.Undeclare(key);
        }

        return true;
    }

    private bool Answer(
        IScriptTopLevelElement topLevel,
        ProvedCatalog proved,
        string defaultSchema,
        TSqlPreProcessContext ctx)
    {
        ICompound? root = topLevel;
        if (root is null)
            return false;

        var calls = new List<SqlFunctionExpr>();
        // All descendants are scanned before any decoration, so a rejected statement gets no
        // partial decorations.
        foreach (Compound descendant in root.DescendentCompounds())
        {
            // These forms end the walk for this and later statements.
            if (descendant is ISqlDdl or SqlInto or SqlExecute or TSqlProcedureCall)
                return false;
            if (descendant is SqlFunctionExpr call
                && call.CompareFunctionName(ObjectName, StringComparison.OrdinalIgnoreCase))
            {
                calls.Add(call);
            }
        }

        foreach (var call in calls)
        {
            // Calls outside the static shape stay undecorated without ending the walk.
            if (!TryGetCallKey(call, defaultSchema, out var key))
                continue;

            // An empty result means the key is not proved present.
            string spelling = proved.GetPresentSpelling(key);
            if (spelling.Length > 0)
            {
                TSqlDecorations.SetStaticObjectName(call, ctx.ItemInstance, spelling);
            }
            else if (proved.IsAbsent(key))
            {
                TSqlDecorations.SetStaticObjectAbsent(call, ctx.ItemInstance);
            }
        }

        return true;
    }

    private static bool TryGetCallKey(SqlFunctionExpr call, string defaultSchema, out string key)
    {
        key = string.Empty;
        // Requires exactly one argument, which must be an OBJECT_ID call whose single argument is
        // a quoted literal.
        if (call.ArgumentList.Arguments.Count != 1)
            return false;
        if (call.GetArgumentAt<SqlArgument>(0)?.Expr is not SqlFunctionExpr id)
            return false;
        if (!id.CompareFunctionName(ObjectId, StringComparison.OrdinalIgnoreCase)
            || id.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        if (!TSqlObjectNameStaticName.TryGetQuotedLiteral(
                id.GetArgumentAt<SqlArgument>(0)?.Expr,
                out var name))
        {
            return false;
        }

        return TSqlObjectNameStaticName.TryGetKey(name, defaultSchema, out key, out _);
    }

    /// <summary>
    /// Declare and Undeclare keep present and absent disjoint, and a key in neither is unknown.
    /// </summary>
    private sealed class ProvedCatalog
    {
        private readonly Dictionary<string, string> present = new Dictionary<string, string>();
        private readonly HashSet<string> absent = new HashSet<string>();

        internal void Declare(string key, string spelling)
        {
            present[key] = spelling;
            absent.Remove(key);
        }

        internal void Undeclare(string key)
        {
            present.Remove(key);
            absent.Add(key);
        }

        internal string GetPresentSpelling(string key)
            => present.TryGetValue(key, out var spelling) ? spelling : string.Empty;

        internal bool IsAbsent(string key) => absent.Contains(key);
    }
}
