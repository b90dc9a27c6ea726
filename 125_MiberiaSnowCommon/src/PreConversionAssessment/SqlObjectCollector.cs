using Miberia.AnsiSql.SymbolTable.Extensions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Configuration;
using Miberia.Snow.Constants;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Collector searching for the SqlObject.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlObjectCollector : BaseSearchAstDelegate<IScriptUnit, PreConversionAssessmentContext>
    {
        private readonly ILocationService locationService;
        private readonly IMigrationDataService migrationDataService;
        private readonly IObjectsCalculator objectsCalculator;
        private readonly IDependencyGraph dependencyGraph;
        private readonly IAssessmentConfigurationProvider assessmentConfigurationProvider;
        private readonly IScriptFileClassifier scriptFileClassifier;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlObjectCollector" /> class.
        /// </summary>
        /// <param name="locationService">The location service.</param>
        /// <param name="migrationDataService">The migration data service.</param>
        /// <param name="objectsCalculator">The objects calculator.</param>
        /// <param name="dependencyGraph">Dependency graph</param>
        /// <param name="assessmentConfigurationProvider">The assessment configuration provider.</param>
        /// <param name="scriptFileClassifier">The script file classifier.</param>
        [ImportingConstructor]
        public SqlObjectCollector(
            ILocationService locationService,
            IMigrationDataService migrationDataService,
            IObjectsCalculator objectsCalculator,
            IDependencyGraph dependencyGraph,
            IAssessmentConfigurationProvider assessmentConfigurationProvider,
            IScriptFileClassifier scriptFileClassifier)
        {
            this.dependencyGraph = dependencyGraph;
            this.locationService = locationService;
            this.migrationDataService = migrationDataService;
            this.objectsCalculator = objectsCalculator;
            this.assessmentConfigurationProvider = assessmentConfigurationProvider;
            this.scriptFileClassifier = scriptFileClassifier;
        }

        /// <summary>
        /// Registers each named DDL object of the current file as a SQL object item.
        /// </summary>
        protected sealed override void Visit(IScriptUnit node, PreConversionAssessmentContext ctx)
        {
            // Skip ETL SQL fragment sources.
            if (AssessmentDecorations.IsEtlSqlFragmentSource(ctx.CurrentItem.Source))
            {
                // ETL fragment sources are checked first, so they are skipped even when they are
                // not script files.
                return;
            }

            // Script files are catalogued as SCRIPT objects and are not scanned here.
            if (scriptFileClassifier.IsScriptFile(ctx.CurrentFileName))
            {
                return;
            }

            // "Tables in this file" = CREATE TABLE targets declared by the script being assessed, tracked both by
            // their full name and by their leaf name, so indexes over them can be recognised below.
            var tablesInThisFileFullKey = new HashSet<string>();
            // Two passes are needed because a CREATE INDEX can come before the CREATE TABLE it
            // indexes in the same file.
            var tablesInThisFileLeafKey = new HashSet<string>();
            foreach (var stmt in node.GetStatements())
            {
                if (stmt is not IScriptStatWithTermination typedStmt || stmt.IsError)
                {
                    continue;
                }
                var topLevel = typedStmt.GetStat();
                if (topLevel is not ISqlCodeUnit codeUnit || topLevel.IsError)
                {
                    continue;
                }

                if (codeUnit is ISqlDdl && codeUnit is ISqlNamedElement named
                    && codeUnit.CodeUnitCategory == "TABLE"
                    && TryGetNameSegments(named, out var nameSegments))
                {
                    // Both keys are canonicalised like symbol keys, so "Sales.Orders" and a
                    // reference that differs only in form map to the same entry; empty keys are
                    // not stored.
                    var fullKey = CanonicalKey(string.Join(".", nameSegments));
                    var leafKey = CanonicalKey(nameSegments[^1]);
                    if (fullKey.Length > 0) tablesInThisFileFullKey.Add(fullKey);
                    if (leafKey.Length > 0) tablesInThisFileLeafKey.Add(leafKey);
                }
            }

            foreach (var statement in node.GetStatements())
            {
                if (statement is not IScriptStatWithTermination statementWithTermination || statement.IsError)
                {
                    continue;
                }

                var scriptElement = statementWithTermination.GetStat();

                if (scriptElement is not ISqlCodeUnit codeUnit || scriptElement.IsError)
                {
                    continue;
                }

                // Only named DDL elements generate SQL_OBJECT entries in the assessment.
                if (codeUnit is not ISqlDdl ddl || codeUnit is not ISqlNamedElement namedElement)
                {
                    continue;
                }

                // DROP SYNONYM is a cleanup operation, not a DDL object definition.
                // Skip it so it doesn't inflate the synonyms count in the assessment.
                if (codeUnit is SqlDropSynonym || !TryGetNameSegments(namedElement, out var nameSegments))
                {
                    continue;
                }

                // Skip session-scoped temporary tables and indexes whose table is a session-scoped temporary table.
                if (IsSessionScopedTemporaryTable(codeUnit, nameSegments[^1], ctx.SymbolResolver)
                    || IsIndexOnSessionScopedTemporaryTable(codeUnit, ctx.SymbolResolver))
                {
                    continue;
                }

                // Skip indexes whose backing table is defined in this same script. Match either the
                // schema-qualified or the leaf-only name.
                if (codeUnit.CodeUnitCategory == "INDEX"
                    && codeUnit is SqlCreateIndex createIndex
                    && createIndex.IndexDefinition is IIndexOverTable indexOverTable
                    && IsBackingTableInThisFile(indexOverTable.GetReferencedTable(), tablesInThisFileFullKey, tablesInThisFileLeafKey))
                {
                    continue;
                }

                // Skip role statements; roles are not reported in the assessment.
                if (codeUnit is SqlAlterRole)
                {
                    continue;
                }

                var codeUnitId = AssessmentDecorations.GetCodeUnitId(ddl, ctx.ItemInstance);
                // An object with no decorated id is dropped, since the id becomes the item's
                // SQLObjectId.
                if (string.IsNullOrEmpty(codeUnitId))
                {
                    continue;
                }
                var sourceDatabase = AssessmentDecorations.GetCodeUnitDatabase(ddl, ctx.ItemInstance) ?? "N/A";
                var sourceSchema = AssessmentDecorations.GetCodeUnitSchema(ddl, ctx.ItemInstance) ?? "N/A";
                // The symbol key is resolved before the item is built, because the commit flag
                // below depends on looking that key up.
                var sourceSymbolKey = ResolveSymbolKey(ddl, ctx, nameSegments, codeUnitId, sourceDatabase, sourceSchema);

                var sourceName = nameSegments[^1];
                var lineOfCode = locationService.GetNodeStartLine(ddl, ctx.CurrentFileLocator);
                var linesOfCode = locationService.GetLinesOfCodeNumber(ddl, ctx.CurrentFileLocator, true);
                var codeUnitType = codeUnit.CodeUnitCategory;

                // A CREATE TYPE that opens a type body is reported as "TYPE BODY", but presence is
                // still worked out from the original "TYPE" category.
                if (codeUnitType == "TYPE" && codeUnit is SqlCreateType createType && createType.TypeStart is ISqlTypeBodyStart)
                {
                    codeUnitType = "TYPE BODY";
                }

                // Get the topological level from the DependencyGraph
                var topologyInfo = dependencyGraph.GetTopologicalLevel(
                    AssessmentDecorations.GetCodeUnitTopologicalLevelKey(ddl, ctx.ItemInstance)
                );

                var sqlObjectId = AssessmentExtensions.GetRelativePath(migrationDataService.InputPath, ctx.CurrentFileName);
                var resolvedSymbol = ctx.SymbolResolver.GetSymbol(sourceSymbolKey) as IProcedureSymbol;
                // Only procedure symbols carry a commit flag; any other symbol, or none, gives
                // false.
                var containsCommit = resolvedSymbol is not null && resolvedSymbol.ContainsCommit;
                var fileExtension = assessmentConfigurationProvider.GetFileExtension(ctx.CurrentItem.Source);
                var sqlObjectItem = new SqlObjectItem
                {
                    FileExtension = fileExtension,
                    SourceDatabase = sourceDatabase,
                    SourceSchema = sourceSchema,
                    SourceName = sourceName,
                    SQLObjectId = codeUnitId,
                    FilePath = sqlObjectId,
                    FullPath = ctx.CurrentFileName,
                    SQLObjectType = codeUnitType,
                    Presence = CalculatePresence(codeUnit.CodeUnitCategory),
                    LineNumber = lineOfCode.ToString(),
                    LinesOfCode = linesOfCode.ToString(),
                    DeploymentOrder = topologyInfo.ToString(),
                    SourceSymbolKey = sourceSymbolKey,
                    ContainsCommit = containsCommit,
                    TargetFormat = Snowflake.SnowConvert.CodeUnitRegistry.TargetFormat.Sql,
                };

                // Add to the calculator
                objectsCalculator?.AddObjectItem(sqlObjectItem);
            }
        }

        /// <summary>
        /// Resolves the symbol key of a DDL. When no scope key is decorated, builds one from the node's signature
        /// and the missing database/schema parts, falling back to a key created from the id.
        /// </summary>
        private static Miberia.Common.SymbolTable.Interfaces.ISymbolKey ResolveSymbolKey(
            ISqlDdl ddl,
            PreConversionAssessmentContext ctx,
            IReadOnlyList<string> nameSegments,
            string id,
            string sourceDatabase,
            string sourceSchema)
        {
            // A decorated scope key wins; otherwise signature nodes get a key built from the name
            // parts their own name leaves out.
            var scopeKey = ddl.GetScopeKey(ctx.ItemInstance);
            if (scopeKey is null && ddl is ISqlNodeWithSignatureDefinition signatureNode)
            {
                var missingNameParts = new List<string>();

                // For example, with "Proc" (1 segment), database "Db" and schema "Sch", the prefix
                // is "Db.Sch". With "Sch.Proc" the prefix is "Db". With three segments it is
                // empty. Any part that is "N/A" is left out.
                if (nameSegments.Count < 3 && sourceDatabase != "N/A")
                {
                    missingNameParts.Add(sourceDatabase);
                }

                if (nameSegments.Count < 2 && sourceSchema != "N/A")
                {
                    missingNameParts.Add(sourceSchema);
                }

                scopeKey = ctx.SymbolResolver.KeyFactory.CreateKey(
                    signatureNode,
                    string.Join(".", missingNameParts));
            }

            // Non-signature nodes, or key creation returning null, fall back to a key made from
            // the code-unit id.
            return scopeKey ?? ctx.SymbolResolver.KeyFactory.CreateKey(id);
        }

        /// <summary>
        /// Extracts the name segments of a DDL's SQL name (Database.Schema.Object, Schema.Object, or Object).
        /// Returns false when the name is missing or has no segments.
        /// </summary>
        internal static bool TryGetNameSegments(
            ISqlNamedElement namedElement,
            [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out List<string>? names)
        {
            names = null;
            if (namedElement.GetName()?.Names is not { } names2)
            {
                return false;
            }

            // An empty name list counts as no name, so callers can index the last segment without
            // a check.
            var list = names2.ToList();
            if (list.Count == 0)
            {
                return false;
            }

            names = list;
            return true;
        }

        /// <summary>
        /// A <see cref="ISqlCodeUnit"/> counts as a session-scoped temporary table only when its category is a table
        /// and the resolver reports its leaf name as a temporary table.
        /// </summary>
        private static bool IsSessionScopedTemporaryTable(
            ISqlCodeUnit codeUnit,
            string leafName,
            IAnsiSymbolResolver resolver)
            => codeUnit.CodeUnitCategory == "TABLE" && resolver.IsTemporaryTable(leafName);

        /// <summary>
        /// Index DDL whose scope target is a registered session-scoped temporary table.
        /// </summary>
        private static bool IsIndexOnSessionScopedTemporaryTable(ISqlCodeUnit codeUnit, IAnsiSymbolResolver resolver)
        {
            if (codeUnit is SqlCreateIndex createIndex
                && createIndex.GetNameScopeTable()?.GetName(NameFormat.Fullname) is { } indexTableName)
            {
                // The index's scope table name is checked as a whole against the temporary tables,
                // with no leaf extraction.
                return resolver.IsTemporaryTable(indexTableName);
            }

            return false;
        }

        /// <summary>
        /// True when <paramref name="referencedTable"/> matches a CREATE TABLE the same script declares, either by
        /// its schema-qualified name or, for an unqualified reference, by its bare leaf name.
        /// </summary>
        private static bool IsBackingTableInThisFile(
            string? referencedTable,
            HashSet<string> tablesInThisFileFullKey,
            HashSet<string> tablesInThisFileLeafKey)
        {
            // A null or blank reference never matches.
            if (string.IsNullOrWhiteSpace(referencedTable))
            {
                return false;
            }

            var fullKey = CanonicalKey(referencedTable);
            if (fullKey.Length > 0 && tablesInThisFileFullKey.Contains(fullKey))
            {
                return true;
            }

            // Leaf-only fallback is only safe when the reference itself is unqualified, not a different
            // schema-qualified table that happens to share a leaf name with a table declared in this file.
            var refParts = referencedTable.Split('.');
            // For example, "other.Orders" is rejected here even if "dbo.Orders" was declared,
            // because the full-key check above has already failed.
            if (refParts.Length > 1)
            {
                return false;
            }

            var leafKey = CanonicalKey(refParts[^1]);
            return leafKey.Length > 0 && tablesInThisFileLeafKey.Contains(leafKey);
        }

        /// <summary>
        /// Applies the canonical identifier rule of <see cref="Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory"/>,
        /// so script references and DDL names meet in the same lookup space.
        /// </summary>
        private static string CanonicalKey(string? name)
            => string.IsNullOrEmpty(name)
                ? string.Empty
                : Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory.Instance.CreateKey(name)?.Key ?? string.Empty;

        /// <summary>
        /// Only these categories are reported as present in both source and target; every other
        /// category, including "TYPE BODY" and "INDEX", is SOURCE_ONLY.
        /// </summary>
        private static string CalculatePresence(string codeUnitType) => codeUnitType switch
        {
            "TABLE" or
            "MACRO" or
            "VIEW" or
            "PROCEDURE" or
            "FUNCTION" or
            "DATABASE" or
            "SEQUENCE" or
            "SCHEMA" or
            "MATERIALIZED VIEW" or
            "JOIN INDEX" => "BOTH",
            _ => "SOURCE_ONLY"
        };

    }
}
