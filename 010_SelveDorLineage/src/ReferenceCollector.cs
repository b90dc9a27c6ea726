/*
 * Turns named SQL nodes into lineage references on the context's tracker. GetName chooses which
 * name of a node to resolve, and GetObjectNames splits it into parts using the current USE scope.
 * Helper methods check whether a name points to a common table expression, a trigger's conceptual
 * table, an information-schema view or a DDL symbol, the last found through an ordered series of
 * fallbacks. AddReference stores resolved symbols in ObjectReferences and unresolved names in
 * MissingObjects. Derived collectors exported under "Lineage" change name choice, priority and
 * child skipping for member access, package declarations and procedure calls.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace SelveDor.Lineage
{
    public abstract partial class ReferenceCollector<TNode> :
        NamedObjectCollector<TNode, LineageContext>
        where TNode : class, ISqlNamedElement
    {
        /// <summary>
        /// Matched case-insensitively, and only while the closest caller is a CREATE TRIGGER (see
        /// IsContextConceptualTable).
        /// </summary>
        static readonly ISet<string> TriggerConceptualTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "DELETED", "INSERTED" };
        /// <summary>
        /// True only for the two replacement name kinds and dynamic-SQL variable names.
        /// </summary>
        private static bool IsSqlReplacement(ISqlName node) => node
            switch
            {
                SqlNameReplacement or
                SqlNameReplacementExpr or
                SqlDynamicSqlVarRefName => true,
                _ => false,
            };

        /// <summary>
        /// Order of choice: a node that allows partial names gets its partial name. Inside CREATE
        /// TABLE, CREATE CONSTRAINT or CREATE INDEX, any partially referenced node gets its partial
        /// name too. Every other node gets its full name.
        /// </summary>
        protected override ISqlName GetName(TNode node, ILineageContext ctx)
        {
            if (node is ISqlPartiallyReferencedElement trigram
                && trigram.AllowUsePartialName)
            {
                return trigram.GetPartialName();
            }

            if (ctx.Tracker.ClosestCaller is ElementKind.CreateTable or
                ElementKind.CreateConstraint or
                ElementKind.CreateIndex &&
                node is ISqlPartiallyReferencedElement tableNode)
            {
                return tableNode.GetPartialName();
            }

            return node.GetName();
        }

        /// <summary>
        /// The database comes from the USE scope and falls back to the implicit context database.
        /// includeFullObjectName adds the full name as part 3, which AddReference reports for
        /// missing objects. The result is null when there is no Configuration.
        /// </summary>
        protected virtual IList<string> GetObjectNames(ISqlName nodeName, LineageContext ctx)
        {
            return Configuration?.GetObjectNames(
                nodeName,
                ctx.UseScopeHandler.Database ?? ctx.ImplicitContextDatabase,
                ctx.UseScopeHandler.Schema,
                includeFullObjectName: true);
        }

        /// <summary>
        /// Walks the node's ancestors and checks each CTE of every enclosing WITH. Without
        /// recursion, scanning stops at the CTE that encloses the node, so it cannot see itself or
        /// later CTEs. For WITH a AS (...), b AS (SELECT * FROM a), a name "a" inside b matches,
        /// while "b" inside b reaches b, stops and returns false.
        /// </summary>
        private static bool IsCommonTableExpressionReference(TNode node, string nodeNameStr, LineageContext ctx)
        {
            if (node is not ISqlSingleTableReference)
            {
                return false;
            }

            var keyFactory = ctx.SymbolResolver.KeyFactory;
            var areCommonTableExpressionsImplicitlyRecursive = ctx.SymbolResolver.AreCommonTableExpressionsImplicitlyRecursive;
            ISymbolKey? commonTableExpressionKey = null;

            var parents = ctx.GetParents();
            foreach (var current in parents)
            {
                if (current is SqlWithCte withCte)
                {
                    // The key is built once, and only when some WITH encloses the node. Comparing
                    // keys makes name matching follow the resolver's key rules.
                    commonTableExpressionKey ??= keyFactory.CreateKey(nodeNameStr);
                    var recursiveKeyword = !areCommonTableExpressionsImplicitlyRecursive &&
                        withCte.CTEs.Any(element => element is SqlCommonTableExpression commonTableExpression &&
                                                    commonTableExpression.Recursive.HasValue);
                    foreach (var element in withCte.CTEs)
                    {
                        if (element is not SqlCommonTableExpression commonTableExpression)
                        {
                            continue;
                        }

                        parents = ctx.GetParents();
                        var shouldStopOnMatch = !recursiveKeyword &&
                            parents.Any<SqlCommonTableExpression>(commonTableExpression, (target, ancestor) =>
                                ReferenceEquals(ancestor, target));

                        // When CTEs are not implicitly recursive, scanning stops before the
                        // enclosing CTE is compared. When they are, the enclosing CTE is compared
                        // first (so it can refer to itself), and scanning stops just after it,
                        // below.
                        if (shouldStopOnMatch && !areCommonTableExpressionsImplicitlyRecursive)
                        {
                            break;
                        }

                        if (commonTableExpressionKey.Equals(keyFactory.CreateKey(commonTableExpression.QueryName.GetName(NameFormat.Simple))))
                        {
                            return true;
                        }

                        if (shouldStopOnMatch)
                        {
                            break;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when the name resolves through Get or through its INFORMATION_SCHEMA suffix.
        /// </summary>
        private bool IsParentObjectReference<T>(ISqlName nodeName, string nodeNameStr, ILineageContext ctx) where T : ISymbol
        {
            return Get<T>(nodeName, nodeNameStr, ctx) is { } ||
                   IsInformationSchemaReference<T>(nodeNameStr, ctx);
        }

        /// <summary>
        /// Fallback order: a table-scoped index, then the symbol bound to the node, then a lookup
        /// by name, then a package synonym function call, then a unique cross-schema target. Last,
        /// for table-or-query factors only, an unbound table is searched across databases; any
        /// other node gets null.
        /// </summary>
        private IDdlSymbol? GetDdl(TNode node, ISqlName nodeName, string nodeNameStr, ILineageContext ctx)
        {
            IDdlSymbol? symbol = GetTableScopedIndex(node, nodeNameStr, ctx) ?? ctx.SymbolResolver.GetSymbol<IDdlSymbol>(node);

            symbol ??= Get<IDdlSymbol>(nodeName, nodeNameStr, ctx);

            if (symbol is not null)
            {
                return symbol;
            }

            if (node is SqlFunctionExpr functionExpr &&
                ctx.SymbolResolver.ResolvePackageSynonymFunctionCall(functionExpr) is { } synonymCall)
            {
                return synonymCall;
            }

            if (ctx.SymbolResolver.ResolveUniqueCrossSchemaTarget(nodeNameStr) is { } crossSchemaDdl)
            {
                return crossSchemaDdl;
            }

            return node is SqlTableOrQueryFactor tableOrQueryFactor
                    ? ctx.SymbolResolver.ResolveUnboundTableAcrossDatabases(nodeNameStr)
                    : null;
        }

        /// <summary>
        /// Handles index-on-object nodes and names under ALTER INDEX only. Unlike GetObjectNames,
        /// the schema falls back to the resolver's default schema, and there is no implicit
        /// database.
        /// </summary>
        private IDdlSymbol? GetTableScopedIndex(TNode node, string nodeNameStr, ILineageContext ctx)
        {
            if (ctx is not LineageContext lineageContext ||
                Configuration is not { } configuration)
            {
                return null;
            }

            var parent = lineageContext.Parent;
            (ISqlName? tableName, string? indexName) = node switch
            {
                SqlIndexOnObject indexRef => (indexRef.GetNameScopeTable(), indexRef.GetScopedIndexName()?.GetName(NameFormat.Simple)),
                _ when parent is SqlAlterIndex alterIndex => (alterIndex.GetNameScopeTable(), nodeNameStr),
                _ => (null, null),
            };

            if (tableName is null || indexName is null)
            {
                return null;
            }

            var tableParts = configuration.GetObjectNames(
                tableName,
                lineageContext.UseScopeHandler.Database,
                lineageContext.UseScopeHandler.Schema ?? ctx.SymbolResolver.DefaultSchema);
            // The last part is swapped for the table-scoped index name, and empty parts are
            // dropped when joining. With no database, parts ["", "dbo", "T"] and index "IX" join
            // as "dbo." followed by the scoped name built from "T" and "IX".
            tableParts[^1] = SqlCreateIndexSymbol.GetTableScopedName(tableParts[^1], indexName);
            var qualifiedIndexName = string.Join('.', tableParts.Where(part => !string.IsNullOrEmpty(part)));

            return ctx.SymbolResolver.GetSymbol<SqlCreateIndexSymbol>(qualifiedIndexName);
        }

        /// <summary>
        /// The name node is tried first. After that only the first dot-separated segment is tried,
        /// so "pkg.proc" is looked up as "pkg".
        /// </summary>
        private T? Get<T>(ISqlName nodeName, string nodeNameStr, ILineageContext ctx) where T : ISymbol
        {
            var symbol = ctx.SymbolResolver.GetSymbol<T>(nodeName, true);
            return symbol ?? ctx.SymbolResolver.GetSymbol<T>(nodeNameStr.Split('.').FirstOrDefault() ?? string.Empty);
        }

        /// <summary>
        /// Everything before INFORMATION_SCHEMA is cut off, so "db.INFORMATION_SCHEMA.TABLES" is
        /// looked up as "INFORMATION_SCHEMA.TABLES". A null or non-matching name gives false.
        /// </summary>
        private bool IsInformationSchemaReference<T>(string nodeNameStr, ILineageContext ctx) where T : ISymbol
        {
            var informationSchemaIndex = nodeNameStr?.IndexOf("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) ?? -1;
            if (informationSchemaIndex == -1)
            {
                return false;
            }

            var targetName = nodeNameStr!.Substring(informationSchemaIndex);

            return ctx.SymbolResolver.GetSymbol<T>(targetName) is not null;
        }

        /// <summary>
        /// True only when the item's language is the one named in the check, the closest caller is
        /// CREATE TRIGGER, and the name is INSERTED or DELETED in any case.
        /// </summary>
        private bool IsContextConceptualTable(string nodeNameStr, ILineageContext ctx)
        {
            if (ctx.CurrentItem.Source is null ||
                !ctx.CurrentItem.Source.Language.Equals("Transact", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return ctx.Tracker.CurrentCallerObjectType == ElementKind.CreateTrigger &&
                TriggerConceptualTables.Contains(nodeNameStr);
        }

        /// <summary>
        /// In a MERGE, a target that names a CTE is also recorded as a reference to the CTE's
        /// single base table, if it has one.
        /// </summary>
        private void AddMergeTargetCteBaseReference(TNode node, ISqlName nodeName, string nodeNameStr, LineageContext ctx)
        {
            if (ctx.Tracker.RelationType != SnowFlake.Common.Script.Ast.RelationKind.Merge ||
                node is not SqlMergeTargetName)
            {
                return;
            }

            var cte = Get<ICommonTableExpressionSymbol>(nodeName, nodeNameStr, ctx);
            if (cte is null || TryResolveSingleBaseTable(cte) is not { } baseTable)
            {
                return;
            }

            AddReference(baseTable, node, nodeName, nodeNameStr, ctx);
        }

        /// <summary>
        /// Columns with no declaring DDL are skipped. Columns from T and T give T; columns from T
        /// and U (compared by reference) give null, and so does a CTE with no resolvable columns.
        /// </summary>
        private static IDdlSymbol? TryResolveSingleBaseTable(ICommonTableExpressionSymbol cte)
        {
            IDdlSymbol? resolved = null;

            foreach (var column in cte.Query?.Symbols?.OfType<IColumnSymbol>() ?? Array.Empty<IColumnSymbol>())
            {
                var declaringDdl = TryGetDeclaringDdl(column);
                if (declaringDdl is null)
                {
                    continue;
                }

                if (resolved is not null && !ReferenceEquals(resolved, declaringDdl))
                {
                    return null;
                }

                resolved = declaringDdl;
            }

            return resolved;
        }

        /// <summary>
        /// A column declared by an alias is traced to the DDL symbol that alias refers to.
        /// </summary>
        private static IDdlSymbol? TryGetDeclaringDdl(IColumnSymbol? column) => column?.Parent switch
        {
            IDdlSymbol ddl => ddl,
            IAliasSymbol alias => alias.GetReference<IDdlSymbol>(),
            _ => null,
        };

        /// <summary>
        /// The located line is shifted by LineOffset. When the location cannot be found, -1 is
        /// returned.
        /// </summary>
        private int GetNodeLine(TNode node, LineageContext ctx)
        {
            var result = node.GetLocation(ctx.Locator, out FullLocation nodeLocation);

            return result ? ctx.LineOffset + nodeLocation.Line : -1;
        }

        /// <summary>
        /// Returns an empty string for a null list or an index past the end, so a short or missing
        /// name list still yields a ReferenceInfo.
        /// </summary>
        private static string GetNamePart(IList<string>? names, int index)
        {
            return names is not null && index < names.Count ? names[index] : string.Empty;
        }

        /// <summary>
        /// A resolved symbol gives its own names, 0 through 2, with its text and element kind. An
        /// unresolved one gets the parts from GetObjectNames in the same argument order, plus the
        /// full name. A database-link name uses its raw text in place of the full name.
        /// </summary>
        private void AddReference(IReferenceSymbol? reference, TNode node, ISqlName nodeName, string nodeNameStr, LineageContext ctx)
        {
            var nodeLine = GetNodeLine(node, ctx);
            var relationType = ctx.Tracker.GetRelationType(node);

            if (reference is not null)
            {
                var names = reference.Names;

                var info = new ReferenceInfo(
                    nodeLine,
                    names[2],
                    relationType,
                    names[0],
                    names[1],
                    reference.ToString(),
                    reference.ReferencedElementKind);

                ctx.Tracker.ObjectReferences?.Add(info);
            }
            else
            {
                var names = GetObjectNames(nodeName, ctx);
                var missingInfo = new ReferenceInfo(
                    nodeLine,
                    GetNamePart(names, 2),
                    relationType,
                    GetNamePart(names, 0),
                    GetNamePart(names, 1),
                    (nodeName is Miberia.Ora.Sql.Ast.OraAtDbLinkName) ? nodeNameStr : GetNamePart(names, 3),
                    null);

                ctx.Tracker.MissingObjects?.Add(missingInfo);
            }
        }
    }

    [Export("Lineage", typeof(IExtensibleAstDelegate))]
    public class SqlReferenceExprCollector : ReferenceCollector<SqlMemberAccessExpr>
    {
        /// <summary>
        /// Sequence pseudo-columns; the object is resolved through the sequence that owns them.
        /// </summary>
        static readonly ISet<string> ValidSequenceProps = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "NEXTVAL", "CURRVAL" };
        static readonly ISet<string?> SequenceSupportedLanguages = new HashSet<string?>(StringComparer.OrdinalIgnoreCase) { "Oracle" };

        /// <summary>
        /// Ordering value of this collector among the "Lineage" collectors; the others shown use 0
        /// and 1.
        /// </summary>
        public override int Priority => -2;

        protected override void EnterNode(SqlMemberAccessExpr node, LineageContext ctx)
        {
            // Children of ignored member accesses are skipped, so no references are collected
            // beneath them.
            ctx.Visitor.SkipChildren(node.ShouldBeIgnored(ctx.ItemInstance));
        }

        protected override ISqlName? GetName(SqlMemberAccessExpr node, ILineageContext ctx)
        {
            var member = node.Member.GetName(NameFormat.Simple);
            var language = ctx.CurrentItem.Source?.Language;

            // In the listed languages, seq.NEXTVAL resolves to the owner "seq". An owner that is
            // not an ISqlName gives null.
            if (SequenceSupportedLanguages.Contains(language) && ValidSequenceProps.Contains(member))
            {
                return node.Owner as ISqlName;
            }

            return node.GetObjectName(ctx);
        }
    }

    /// <summary>
    /// Skips the children of every signature declaration node, so the "Lineage" collectors do not
    /// visit any node beneath them.
    /// </summary>
    [Export("Lineage", typeof(IExtensibleAstDelegate))]
    public class OraPackageObjectDeclarationCollector : SearchAstDelegate<Miberia.Ora.Sql.Ast.IOraNodeWithSignatureDeclaration, ILineageContext>
    {
        public override int Priority => 0;

        protected override void EnterNode(Miberia.Ora.Sql.Ast.IOraNodeWithSignatureDeclaration node, ILineageContext ctx)
        {
            ((SearchContext)ctx).Visitor.SkipChildren(true);
        }
    }

    [Export("Lineage", typeof(IExtensibleAstDelegate))]
    public class OraProcedureReferenceCollector :
        ReferenceCollector<Miberia.Ora.Sql.Ast.OraPlProcedureCall>
    {
        public override int Priority => 1;

        protected override ISqlName? GetName(Miberia.Ora.Sql.Ast.OraPlProcedureCall node, ILineageContext ctx)
        {
            // Only calls with a nesting count of at most 1 get a name; deeper nested calls return
            // null.
            return ctx.NestedOraProcedureCalls <= 1 ? node.Name.GetCalledSymbolName(ctx) : null;
        }
    }
}
