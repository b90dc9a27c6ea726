/*
 * Decides, for each four-part linked-server table name in a T-SQL unit, whether its server part
 * may be dropped, and records that decision on the name. A single walk over the unit's descendants
 * tracks the current USE database, gathers local object names of up to three parts, and gathers
 * linked-server names found in remote table positions. A linked name is then admitted only if its
 * database.schema.object is reached through exactly one distinct server and no local name could
 * refer to the same object. All decisions are stored before the base visit runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlLinkedServerNamePreprocess : BaseSearchAstDelegate<TSqlsUnit, TSqlPreProcessContext>
{
    /// <summary>
    /// Names with more written parts than this, such as four-part linked-server names, are never
    /// taken as local names.
    /// </summary>
    private const int LocalNameMaxPartCount = 3;
    private const char VariableSigil = '@';

    protected override void Visit(TSqlsUnit node, TSqlPreProcessContext ctx)
    {
        var linkedNames = new List<LinkedServerName>();
        var localNamesByObject = new Dictionary<ISymbolKey, List<LocalName>>();
        // Holds table references under MERGE USING, which are excluded from remote positions; it
        // matches by instance, so only those exact nodes are excluded.
        var tableReferences = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
        ISymbolKey? useDatabase = null;

        foreach (var node2 in node.DescendentCompounds(false))
        {
            // USE sets the default database for names met later in the walk; an empty name leaves
            // it null, meaning unknown.
            if (node2 is TSqlUseStatement useStatement)
            {
                useDatabase = KnownPartKey(useStatement.Name.GetName(NameFormat.ObjectName));
                continue;
            }

            if (node2 is SqlMergeUsingTableReference { TableReference: { } mergeUsingTableReference })
            {
                tableReferences.Add(mergeUsingTableReference);
                continue;
            }

            // Names from INTO, OUTPUT, synonyms, indexes and triggers are collected even when the
            // node holds no table name.
            foreach (var localName in LocalObjectNames(node2))
            {
                CollectLocalName(localName, useDatabase, localNamesByObject);
            }

            if (!TSqlTableNamePosition.HoldsTableName(node2))
            {
                continue;
            }

            var holdsRemoteTableName = TSqlTableNamePosition.HoldsRemoteTableName(node2)
                && !tableReferences.Contains(node2);
            foreach (var name in node2.Children(false).OfType<SqlName>())
            {
                Collect(name, holdsRemoteTableName, useDatabase, linkedNames, localNamesByObject);
            }
        }

        // Counts the distinct servers per database.schema.object; for example, Srv1.Db.dbo.T and
        // Srv2.Db.dbo.T give DB.DBO.T a count of 2, so neither is admitted.
        var serversByObject = linkedNames
            .GroupBy(linkedName => linkedName.RemoteObjectKey)
            .ToDictionary(
                group => group.Key,
                group => group.Select(linkedName => linkedName.Server).Distinct().Count());
        foreach (var linkedName in linkedNames)
        {
            var removalAdmitted = serversByObject[linkedName.RemoteObjectKey] == 1
                && !CollidesWithLocalName(linkedName, localNamesByObject);
            TSqlLinkedServerNameDecorations.SetLinkedServerRemovalAdmission(linkedName.Name, ctx.ItemInstance, removalAdmitted);
        }

        base.Visit(node, ctx);
    }

    private static void Collect(
        SqlName name,
        bool holdsRemoteTableName,
        ISymbolKey? useDatabase,
        List<LinkedServerName> linkedNames,
        Dictionary<ISymbolKey, List<LocalName>> localNamesByObject)
    {
        // A four-part name is recorded only in a remote position, and it is never collected as a
        // local name.
        if (TSqlLinkedServerObjectName.TryGetLinkedServerParts(name, out var parts))
        {
            if (holdsRemoteTableName)
            {
                linkedNames.Add(new LinkedServerName(
                    name,
                    PartKey(parts[0]),
                    PartKey(parts[1]),
                    PartKey(parts[2]),
                    PartKey(parts[3])));
            }

            return;
        }

        CollectLocalName(name, useDatabase, localNamesByObject);
    }

    private static void CollectLocalName(
        ISqlName name,
        ISymbolKey? useDatabase,
        Dictionary<ISymbolKey, List<LocalName>> localNamesByObject)
    {
        var parts = TSqlLinkedServerObjectName.GetWrittenParts(name).Select(KnownPartKey).ToList();
        // The object part is null when it is empty after trimming; names starting with # or @ are
        // skipped because they name no permanent object.
        if (parts.Count > LocalNameMaxPartCount || parts[^1] is not { } objectName || NamesNoPermanentObject(objectName))
        {
            return;
        }

        // Missing parts are filled in: with USE Sales, dbo.T gives (SALES, DBO, T) and T gives
        // (SALES, null, T).
        var localName = parts.Count switch
        {
            3 => new LocalName(parts[0], parts[1], objectName),
            2 => new LocalName(useDatabase, parts[0], objectName),
            _ => new LocalName(useDatabase, null, objectName),
        };

        if (!localNamesByObject.TryGetValue(objectName, out var localNames))
        {
            localNames = new List<LocalName>();
            localNamesByObject[objectName] = localNames;
        }

        localNames.Add(localName);
    }

    private static IEnumerable<ISqlName> LocalObjectNames(ICompound parent)
    {
        switch (parent)
        {
            case SqlInto arguments:
                return arguments.Arguments.OfType<SqlArgument>()
                    .Select(argument => argument.Expr)
                    .OfType<SqlExprName>();
            case SqlOutputClause { TableVariable: { HasValue: true, Value: SqlExprName targetTableVariable } }:
                return [targetTableVariable];
            case SqlOutputClause { TableVariable: { HasValue: true, Value: SqlFunctionExpr { Name: SqlExprName insertTableVariable } } }:
                return [insertTableVariable];
            case SqlCreateSynonym synonym:
                return [synonym.SynonymName];
            case SqlTableIndexDefinition index:
                return [index.TableName];
            case SqlTriggerOnNameClause trigger:
                return [trigger.TableOrViewName];
            default:
                return [];
        }
    }

    private static bool CollidesWithLocalName(
        LinkedServerName linkedName,
        Dictionary<ISymbolKey, List<LocalName>> localNamesByObject)
    {
        if (!localNamesByObject.TryGetValue(linkedName.ObjectName, out var localNames))
        {
            return false;
        }

        // A local name collides when both its database and its schema agree with the linked name,
        // or are unknown.
        return localNames.Any(local =>
            MatchesPart(local.Database, linkedName.Database) && MatchesPart(local.Schema, linkedName.Schema));
    }

    private static bool MatchesPart(ISymbolKey? localPart, ISymbolKey remotePart)
    {
        // A null part acts as a wildcard, because an unknown database or schema might resolve to
        // the remote one.
        return localPart is null || localPart.Equals(remotePart);
    }

    private static bool NamesNoPermanentObject(ISymbolKey objectName)
    {
        return objectName.Key.StartsWith('#') || objectName.Key.StartsWith(VariableSigil);
    }

    private static ISymbolKey PartKey(string part)
    {
        // Keys are trimmed, stripped of identifier delimiters and upper-cased, so [dbo] and DBO
        // compare equal.
        return new SymbolKey(part.Trim().StripIdentifierDelimiters().ToUpperInvariant());
    }

    private static ISymbolKey? KnownPartKey(string part)
    {
        var key = PartKey(part);
        return key.Key.Length == 0 ? null : key;
    }

    private sealed record LinkedServerName(
        SqlName Name,
        ISymbolKey Server,
        ISymbolKey Database,
        ISymbolKey Schema,
        ISymbolKey ObjectName)
    {
        /// <summary>
        /// The server is left out so that the same object reached through different servers falls
        /// into one group.
        /// </summary>
        public ISymbolKey RemoteObjectKey => new QualifiedSymbolKey([Database, Schema, ObjectName]);
    }

    private sealed record LocalName(ISymbolKey? Database, ISymbolKey? Schema, ISymbolKey ObjectName);
}
