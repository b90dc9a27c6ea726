/*
 * Rewrites T-SQL object names into Snowflake-ready qualified names, and decides which schema and
 * database a table or routine reference should receive. The static helpers read a
 * TSqlToSnowContext to pick schema and database values, and to build providers for the current
 * context, a module or a called routine. Those factory methods pass the context's USE-database
 * state and routine database into each instance, and ForContext also passes its session table
 * scope. An instance's GetNewName splits a name into parallel lists of string parts and original
 * AST nodes, rewrites temporary, variable and session table parts, fills in schema and database
 * parts, converts each part to a Snowflake identifier and rebuilds an AST name that carries the
 * original trivia. ApplyScriptDefaultSchema sets a flag on the context before seeding the
 * resolver, so later lookups on the same context skip the seeding.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Instances hold the USE-database state and routine database, and read SchemaParameter,
    /// DatabaseParameter, SchemaFromTag and PublicSchema from the base provider when they fill in
    /// missing parts.
    /// </summary>
    public class TSqlNameProvider : SqlNameProvider
    {
        /// <summary>
        /// Schema given to one-part CREATE targets when the source is Azure Synapse and no custom
        /// schema is set.
        /// </summary>
        public const string SynapseDefaultSchema = "DBO";
        /// <summary>
        /// Set from the context's USE-database flag. When true, two-part names take the schema-only
        /// path in ReplaceSchemaAndName, which never adds a database part.
        /// </summary>
        private readonly bool hasExplicitUseDB;
        /// <summary>
        /// Database named by the current USE statement; it is read only when an a..b style name
        /// omits its database, in SplitName.
        /// </summary>
        private readonly string currentUseDatabaseName;

        /// <summary>
        /// Scope used to rewrite the object part of session table names.
        /// </summary>
        public TSqlProcedureSessionTableScope SessionTableScope { get; init; }
            = TSqlProcedureSessionTableScope.Empty;

        /// <summary>
        /// Database of the routine being converted. Empty unless it was explicitly supplied.
        /// </summary>
        public string RoutineDatabaseName { get; init; } = string.Empty;

        /// <summary>
        /// The last three parameters are optional, so callers without USE-database information get
        /// false and an empty database; the registry goes straight to the base provider.
        /// </summary>
        public TSqlNameProvider(string schema,
                 string datawarehouse,
                 string customSchemaNameGivenBySourceCode,
                 bool useExistingNameQualification,
                 bool hasExplicitUseDB = false,
                 string currentUseDatabaseName = "",
                 IBindableDatabaseRegistry? bindableDatabaseRegistry = null)
            : base(schema, datawarehouse, customSchemaNameGivenBySourceCode, useExistingNameQualification, bindableDatabaseRegistry)
        {
            this.hasExplicitUseDB = hasExplicitUseDB;
            this.currentUseDatabaseName = currentUseDatabaseName;
        }

        /// <summary>
        /// Modifies the coalesce settings regarding the schema and database for tables
        /// </summary>
        public static void GetProcessedNameResultForTables(TSqlToSnowContext ctx, ISqlName tableName, out string schemaFinal, out string dbFinal, bool isTemporalTable = false, bool isCreateTarget = false, bool isCommonTableExpression = false)
        {
            // Both outputs start empty, so the early return leaves the name with no schema and no
            // database.
            schemaFinal = string.Empty;
            dbFinal = string.Empty;

            // Table variable references get neither a schema nor a database.
            if (IsSnowScriptTableVariableReference(ctx, tableName))
            {
                return;
            }

            // A custom schema wins over every other schema rule, temporary tables included.
            if (!string.IsNullOrEmpty(ctx.CustomSchemaName))
            {
                schemaFinal = ctx.CustomSchemaName;
            }
            else
            {
                // Temporary (#) names and one-part temporal table names get no schema.
                if (IsTemporaryTableName(tableName) || (isTemporalTable && tableName.Names.Count() == 1))
                {
                    schemaFinal = string.Empty;
                }
                else if (isCreateTarget && ShouldDefaultMissingSchemaToDbo(ctx) && tableName.Names.Count() == 1)
                {
                    // Reached only for a one-part CREATE target in an Azure Synapse source. For
                    // example, CREATE TABLE t gets schema DBO.
                    schemaFinal = SynapseDefaultSchema;
                }
                else if (!isCommonTableExpression
                         && tableName.Names.Count() == 1
                         && !IsVariableName(tableName)
                         && QualifiesWithResolverSchema(ctx)
                         && ShouldQualifySqlServerReferenceWithDefaultSchema(ctx)
                         && TryResolverDefaultSchema(ctx, out var defaultSchemaForTable))
                {
                    // Only one-part names that are neither CTEs nor @variables, in Transact
                    // source, get the resolver default, and only when the resolver schema
                    // qualifies and the default is non-empty. TryResolverDefaultSchema also seeds
                    // the script default on first use. Example: t with resolver default sales gets
                    // schema sales.
                    schemaFinal = defaultSchemaForTable;
                }
            }

            // The database does not depend on the schema branch: the only database ever returned
            // is the custom one.
            if (!string.IsNullOrEmpty(ctx.CustomDatabaseName))
            {
                dbFinal = ctx.CustomDatabaseName;
            }
        }

        public static bool IsTemporaryTableName(ISqlName? tableName)
        {
            // Only the rightmost part is checked, so db.dbo.#t and #t both count as temporary. A
            // null name counts as not temporary.
            return tableName is not null && IsTemporaryObjectName(GetObjectPartName(tableName));
        }

        /// <summary>
        /// Peels references and qualifications recursively down to the rightmost part; for a..b
        /// style names the right slot holds the table.
        /// </summary>
        public static ISqlName GetObjectPart(ISqlName name)
            => name switch
            {
                SqlReferencedName reference => GetObjectPart(reference.Name),
                ISqlQualifiedName qualified => GetObjectPart(qualified.GetRightPart()),
                TSqlDoubleDotIdentifier doubleDot => doubleDot.Right,
                _ => name,
            };

        private static string GetObjectPartName(ISqlName name)
            => GetObjectPart(name).GetName(NameFormat.Optimum);

        /// <summary>
        /// Quotes are stripped first, so "#t" counts as temporary just as #t does.
        /// </summary>
        private static bool IsTemporaryObjectName(string objectName)
        {
            return objectName.Replace("\"", string.Empty)
                .StartsWith("#");
        }

        /// <summary>
        /// Same test as for temporary names, but for a leading @, and read from the object part
        /// only.
        /// </summary>
        private static bool IsVariableName(ISqlName tableName)
        {
            return GetObjectPartName(tableName).Replace("\"", string.Empty)
                .StartsWith("@");
        }

        private static bool IsSnowScriptTableVariableReference(TSqlToSnowContext ctx, ISqlName tableName)
        {
            // Table variables are recognised only when converting to Snowflake Scripting and an
            // item instance exists to check against.
            if (!ctx.ShouldMigrateToSnowScript || ctx.ItemInstance is null)
            {
                return false;
            }

            return TSqlDecorations.IsTableVariableReference(GetObjectPart(tableName), ctx.ItemInstance);
        }

        /// <summary>
        /// Azure Synapse omitted-schema names default to DBO unless an explicit custom schema is configured.
        /// </summary>
        public static bool ShouldDefaultMissingSchemaToDbo(TSqlToSnowContext ctx)
        {
            return string.IsNullOrEmpty(ctx.CustomSchemaName)
                   && string.Equals(ctx.SourceLanguage, "AzureSynapse", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The resolver schema applies when no custom database is configured, or inside a
        /// procedure, function or view.
        /// </summary>
        private static bool QualifiesWithResolverSchema(TSqlToSnowContext ctx)
        {
            if (string.IsNullOrEmpty(ctx.CustomDatabaseName))
            {
                return true;
            }

            return ctx.IsInsideProcedure || ctx.IsInsideFunction || ctx.IsInsideView;
        }

        /// <summary>
        /// Omitted-schema source references can inherit the symbol resolver's default schema.
        /// Do this only for Transact source input without a custom schema.
        /// </summary>
        public static bool ShouldQualifySqlServerReferenceWithDefaultSchema(TSqlToSnowContext ctx)
        {
            return string.IsNullOrEmpty(ctx.CustomSchemaName)
                && string.Equals(ctx.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the resolver's default schema, or <c>dbo</c> when none is set.
        /// </summary>
        public static string SchemaDroppedAfterRename(TSqlToSnowContext ctx)
        {
            var resolverSchema = ctx.SymbolResolver?.DefaultSchema;
            return string.IsNullOrEmpty(resolverSchema) ? "dbo" : resolverSchema;
        }

        /// <summary>
        /// Forwards the context's USE-database flag, current USE database, session table scope and
        /// routine database, so the instance sees the same state as the context. The custom schema
        /// given by source code is always empty here.
        /// </summary>
        public static TSqlNameProvider ForContext(TSqlToSnowContext ctx,
            string schema,
            string database,
            bool useExistingNameQualification,
            IBindableDatabaseRegistry? bindableDatabaseRegistry = null)
            => new(schema, database, string.Empty, useExistingNameQualification,
                ctx.IsUsingDatabase, ctx.CurrentUseDatabaseName, bindableDatabaseRegistry)
            {
                SessionTableScope = ctx.SessionTableScope,
                RoutineDatabaseName = ctx.RoutineDatabaseName,
            };

        /// <summary>Creates a naming context from an already-populated source translation context.</summary>
        public static TSqlNameProvider ForContext(TSqlToSnowContext ctx)
            => ForContext(ctx, ctx.CustomSchemaName, ctx.CustomDatabaseName,
                ctx.UseExistingNameQualification);

        /// <summary>Creates a naming context for a module that owns the supplied routine name.</summary>
        public static TSqlNameProvider ForRoutineName(TSqlToSnowContext ctx, ISqlName routineName)
            => ForRoutineName(ctx, routineName, string.Empty);

        /// <summary>
        /// Creates a naming context for a routine called from the current module. Two-part names
        /// receive the current routine database.
        /// </summary>
        public static TSqlNameProvider ForCalledRoutineName(TSqlToSnowContext ctx, ISqlName routineName)
            => ForRoutineName(ctx, routineName, ctx.RoutineDatabaseName);

        /// <summary>
        /// Qualifies a SQL Server two-part routine call with the current module database. Returns false
        /// for omitted-database calls, leaving their intentionally unknown installed location unchanged.
        /// </summary>
        public static bool TryQualifyCalledRoutineName(
            TSqlToSnowContext ctx,
            ISqlName routineName,
            [NotNullWhen(true)] out SqlName? qualifiedName)
        {
            // Only two-part names are qualified, and only when a routine database is known.
            // Example: with routine database SALES_DB, dbo.usp_x gains SALES_DB as a first part,
            // unless a database parameter is configured.
            if (string.IsNullOrEmpty(ctx.RoutineDatabaseName)
                || routineName.Names.Count() != 2)
            {
                qualifiedName = null;
                return false;
            }

            // ForCalledRoutineName builds a provider that carries the routine database, and
            // InsertRoutineDatabase then prefixes it inside GetNewName.
            qualifiedName = ForCalledRoutineName(ctx, routineName).GetNewName(routineName);
            return true;
        }

        private static TSqlNameProvider ForRoutineName(TSqlToSnowContext ctx, ISqlName routineName,
            string routineDatabaseName)
        {
            // The null-coalescing keeps both values non-null for the constructor.
            var schema = ctx.CustomSchemaName ?? string.Empty;
            var database = ctx.CustomDatabaseName ?? string.Empty;

            // Mirror the table rule: one-part references may inherit the resolver schema.
            if (string.IsNullOrEmpty(schema)
                && routineName.Names.Count() == 1
                && string.IsNullOrEmpty(ctx.CustomDatabaseName)
                && ShouldQualifySqlServerReferenceWithDefaultSchema(ctx)
                && TryResolverDefaultSchema(ctx, out var defaultSchema))
            {
                schema = defaultSchema;
            }

            // Providers built here keep the default empty session table scope and get no bindable
            // database registry, unlike ForContext. Apart from the schema and database, only the
            // caller's routine database is set.
            return new TSqlNameProvider(schema, database, string.Empty,
                ctx.UseExistingNameQualification, ctx.IsUsingDatabase, ctx.CurrentUseDatabaseName)
            {
                RoutineDatabaseName = routineDatabaseName,
            };
        }

        /// <summary>
        /// Applies the script default schema once, then reads the resolver's default schema.
        /// </summary>
        private static bool TryResolverDefaultSchema(TSqlToSnowContext ctx, out string schema)
        {
            // Seeding runs first, so the read below comes after any script default has been given
            // to the resolver.
            ApplyScriptDefaultSchema(ctx);
            schema = ctx.SymbolResolver?.DefaultSchema ?? string.Empty;
            // A missing resolver or an empty default yields false with an empty schema.
            return !string.IsNullOrEmpty(schema);
        }

        private static void ApplyScriptDefaultSchema(TSqlToSnowContext ctx)
        {
            if (ctx.ScriptDefaultSchemaApplied)
            {
                return;
            }

            // The flag is set before the resolver type check, so a context whose resolver is not a
            // TSqlSymbolResolver is also checked only once.
            ctx.ScriptDefaultSchemaApplied = true;

            if (ctx.SymbolResolver is not Miberia.Transact.SymbolTable.TSqlSymbolResolver resolver)
            {
                return;
            }

            var scriptDefault = TSqlDecorations.GetScriptDefaultSchema(ctx);
            if (!string.IsNullOrEmpty(scriptDefault))
            {
                // An empty script default leaves the resolver untouched.
                resolver.ApplyDatabaseDefaultSchema(scriptDefault);
            }
        }

        public virtual SqlExprName GetNewExprName(SqlExprName expr, ToSnowContext? context = null)
        {
            // The expression path goes through strings: GetNewNameString produces a qualified
            // string, and ToNameExpr splits and rebuilds it.
            string newName = GetNewNameString(expr, context);
            return ToNameExpr(newName);
        }
        /// <summary>
        /// Step order matters here. The session, variable and temporary-table rewrites must run
        /// before qualification, so that the part count reflects the final shape. Identifier
        /// conversion runs before InsertRoutineDatabase, so the routine database is inserted as
        /// given and is not converted.
        /// </summary>
        public override SqlName GetNewName(ISqlName expr, bool inScript = false)
        {
            // A linked-server four-part name with an empty part (for example [fs]...[t]) must not be
            // cut off at the third part by the generic limit below; keep every part and convert each
            // single name for the Snowflake target instead.
            if (UnwrapReferencedName(expr) is SqlDotName fourPartName
                && HasEmptyPartBeyondThreeParts(fourPartName))
            {
                // These names skip every rewrite and qualification step below; each part is only
                // converted.
                return ConvertKeepingSeparators(fourPartName, inScript);
            }

            // We get the name to replace
            List<string> splitName = new();
            // originalParts stays index-aligned with splitName, and any inserted part with no
            // source node gets a null placeholder.
            var originalParts = new List<ISqlName>();
            SplitName(expr, ref splitName, ref originalParts);
            // Only the last (object) part goes through the session table scope.
            RewriteSessionTableName(splitName);
            ReplaceAmpersand(splitName);
            var discardedNamesFromTemporaryTables = new List<ISqlName>();
            if (ReplaceHashTag(ref splitName))
            {
                // A temporary name loses all its qualifiers. Their nodes are kept so their trivia
                // can be carried onto the result.
                discardedNamesFromTemporaryTables = DropTemporaryTableQualifier(splitName, originalParts);
            }
            // Fills in the schema and database by how many parts remain (one, two or three);
            // longer names pass through unchanged.
            ReplaceFullyQualifiedObjectName(splitName, originalParts);

            ConvertAllIdentifiersToSnowflake(ref splitName, inScript);

            // Runs after qualification, so it acts only on names that are still two parts after
            // that step.
            InsertRoutineDatabase(splitName, originalParts);
            var replacedName = ToName(splitName, originalParts);
            // Each dropped qualifier node is passed through CarryLeafTrivia with the rebuilt name,
            // in left-to-right order.
            return CarryDiscardedLeafTrivia(discardedNamesFromTemporaryTables, replacedName);
        }

        /// <summary>
        /// True when the name is a four-part T-SQL name whose segment below the third part is empty,
        /// e.g. a linked-server value name with an empty schema: <c>[fs].[dbname]...[t]</c> has no
        /// individual schema between the second (<c>[dbname]</c>) and <c>[t]</c> segments. Rejoining
        /// such a name with dots would read that run of empty segments as ONE quoted identifier, so
        /// each part is converted on its own. The emptiness is read from the written dot separators.
        /// </summary>
        public static bool IsLinkedServerNameWithEmptyPart(ISqlName name)
        {
            return UnwrapReferencedName(name) is SqlDotName dotName
                && HasEmptyPartBeyondThreeParts(dotName);
        }

        private static ISqlName UnwrapReferencedName(ISqlName name)
            => name is SqlReferencedName { Name: var inner } ? inner : name;

        private static bool HasEmptyPartBeyondThreeParts(SqlDotName dotName)
        {
            // Walks the left-leaning dot chain, counting one part per separator, plus one empty
            // part for each dot beyond the first in a separator.
            int partCount = 1;
            int emptyPartWidth = 0;
            SqlName current = dotName;
            // The walk stops at the first left node that is not a SqlDotName with an operator
            // separator.
            while (current is SqlDotName { Dot: SqlOperator dot } dotted)
            {
                partCount++;
                emptyPartWidth += dot.Text.Length - 1;
                current = dotted.Left;
            }

            // Example: srv.db..t has separators '.' and '..', so partCount is 3 and the empty
            // width is 1; 4 > 3, so it matches. A dotted a..b gives 2 + 1 = 3 and does not match.
            return emptyPartWidth > 0 && partCount + emptyPartWidth > 3;
        }

        private SqlName ConvertKeepingSeparators(SqlName name, bool inScript)
        {
            // Recurses down the left side and hands the converted halves to Copy on the original
            // dot node, so the multi-dot separators are kept rather than rejoined.
            if (name is SqlDotName dotName)
            {
                return dotName.Copy(
                    ConvertKeepingSeparators(dotName.Left, inScript),
                    ConvertNamePart(dotName.Right, inScript));
            }

            return ConvertNamePart(name, inScript);
        }

        private static SqlName ConvertNamePart(SqlName part, bool inScript)
        {
            // Each part is converted on its own and trimmed, then wrapped as a simple name with
            // the source part's trivia.
            var converted = part.GetName(NameFormat.Optimum).ToSnowflakeIdentifier(inScript: inScript);
            return CarryLeafTrivia(part, SqlEmit.Instance.SimpleName(TSqlEmit.Instance.Ident(converted.Trim())));
        }

        private static List<ISqlName> DropTemporaryTableQualifier(List<string> splitName,
            List<ISqlName> originalParts)
        {
            var discarded = new List<ISqlName>();
            // Collects every qualifier ahead of the last part, bounded by originalParts in case it
            // is shorter. Example: db.dbo.#t gives parts [db, dbo, T_t], so the db and dbo nodes
            // are discarded and only T_t remains.
            for (var i = 0; i < splitName.Count - 1 && i < originalParts.Count; i++)
            {
                discarded.Add(originalParts[i]);
            }

            originalParts.RemoveRange(0, discarded.Count);
            if (splitName.Count > 1)
            {
                // Keeps only the last string part; a single-part name is left unchanged.
                splitName.RemoveRange(0, splitName.Count - 1);
            }

            return discarded;
        }

        private static SqlName CarryDiscardedLeafTrivia(List<ISqlName> discardedLeaves, SqlName target)
        {
            foreach (var discarded in discardedLeaves)
            {
                target = CarryLeafTrivia(discarded, target);
            }

            return target;
        }

        private void ConvertAllIdentifiersToSnowflake(ref List<string> newNameParts, bool inScript = false)
        {
            for (var i = 0; i < newNameParts.Count; i++)
            {
                // Every part is converted in place, including schema and database values inserted
                // during qualification.
                newNameParts[i] = newNameParts[i].ToSnowflakeIdentifier(inScript: inScript);
            }

            // Binding runs after conversion, so it sees the converted identifiers.
            TryBindDatabaseSlot(newNameParts);
        }

        /// <summary>
        /// Prefixes two-part names with the routine database when one is set and no database
        /// parameter is configured.
        /// </summary>
        private void InsertRoutineDatabase(List<string> splitName, List<ISqlName> originalParts)
        {
            // A configured database parameter takes precedence, and names that are not exactly two
            // parts are left alone.
            if (string.IsNullOrEmpty(RoutineDatabaseName)
                || !string.IsNullOrEmpty(DatabaseParameter)
                || splitName.Count != 2)
            {
                return;
            }

            splitName.Insert(0, RoutineDatabaseName);
            // The null placeholder keeps originalParts aligned with splitName, so later indexes in
            // ToName still match.
            originalParts.Insert(0, null!);
        }

        private void RewriteSessionTableName(List<string>  splitName)
        {
            if (splitName.Count > 0)
            {
                // Only the object part is rewritten; the schema and database parts are left as
                // they are.
                splitName[^1] = SessionTableScope.RewriteObjectPart(splitName[^1]);
            }
        }

        private void ReplaceAmpersand(List<string> splitName) 
        {
            var lastName = splitName.LastOrDefault();
            // Only a leading @ on the last part triggers the rewrite, but Replace then turns every
            // @ in that part into T_; for example, @t becomes T_t.
            if (lastName?.StartsWith("@") == true)
            {
                splitName[splitName.Count - 1] = lastName.Replace("@", "T_");
            }
        }

        public void SplitName(ISqlName name, ref List<string> splitName)
        {
            // Overload for callers that need only the strings; the parallel node list is
            // discarded.
            var ignored = new List<ISqlName>();
            SplitName(name, ref splitName, ref ignored);
        }

        private void SplitName(ISqlName name, ref List<string> splitName, ref List<ISqlName> originalParts)
        {
            // A reference is unwrapped once at each recursion level, before the shape switch.
            if (name is SqlReferencedName reference)
            {
                name = reference.Name;
            }

            switch (name)
            {
                case ISqlQualifiedName qualified:
                    ISqlName rightPart = qualified.GetRightPart();
                    // Parts are prepended while recursing leftward, so the list ends up in source
                    // order. Example: a.b.c inserts c, then b, then a, giving [a, b, c].
                    splitName.Insert(0, rightPart.GetName(NameFormat.Optimum));
                    originalParts.Insert(0, rightPart);
                    SplitName(qualified.GetLeftPart(), ref splitName, ref originalParts);
                    return;
                case TSqlDoubleDotIdentifier doubleDot:
                    // `a..b` means database.[omitted schema].table. The parser stores that table Name in
                    // the right slot and the database SimpleName in the optional left slot; dbo is the
                    // schema placeholder required for the equivalent Snowflake qualified table name.
                    splitName.Insert(0, doubleDot.Right.GetName(NameFormat.Optimum));
                    originalParts.Insert(0, doubleDot.Right);
                    splitName.Insert(0, "dbo");
                    originalParts.Insert(0, null!);
                    // Example: db..t gives [db, dbo, t] with nodes [db, null, t].
                    if (doubleDot.Left.HasValue)
                    {
                        SplitName(doubleDot.Left.Value, ref splitName, ref originalParts);
                    }
                    else if (!string.IsNullOrEmpty(currentUseDatabaseName))
                    {
                        // Without an explicit database, the current USE database is applied.
                        splitName.Insert(0, currentUseDatabaseName);
                        // With neither a database nor a current USE database, an a..b style name
                        // yields just [dbo, t].
                        originalParts.Insert(0, null!);
                    }

                    return;
                case TSqlDotSimpleName dotSimpleName:
                    // Preserve the literal segment, including its original quoting.
                    splitName.Insert(0, dotSimpleName.Name);
                    originalParts.Insert(0, name);
                    return;
                default:
                    // Any other shape becomes a single part in its optimum format.
                    splitName.Insert(0, name.GetName(NameFormat.Optimum));
                    originalParts.Insert(0, name);
                    return;
            }
        }
        private void ReplaceSchemaAndName(ref List<string> splitName,
             List<ISqlName> originalParts)
        {
            // Under an explicit USE, the candidate order flips with UseExistingNameQualification:
            // the written schema comes first when it is set, and last otherwise. An empty result
            // falls back to PublicSchema, and no database part is added.
            if (hasExplicitUseDB)
            {
                var replacedValue = UseExistingNameQualification
                     ? CoalesceSchemasAndDatabases(new [] { splitName[0], SchemaFromTag, SchemaParameter })
                     : CoalesceSchemasAndDatabases(new [] { SchemaParameter, SchemaFromTag, splitName[0] });

                if (!string.IsNullOrEmpty(replacedValue))
                {
                    splitName[0] = replacedValue;
                }
                else
                {
                    splitName[0] = PublicSchema;
                }
                
                return;
            }
            
            PartialNameReplaceName(ref splitName, originalParts);
        }

        private void PartialNameReplaceName(ref List<string> splitName, List<ISqlName> originalParts)
        {
            // The written schema is kept under existing qualification; otherwise the schema
            // parameter, tag schema and written schema are passed in that order.
            var replacedValue = UseExistingNameQualification
                 ? splitName[0]
                 : CoalesceSchemasAndDatabases(new [] { SchemaParameter, SchemaFromTag, splitName[0] });

            if (!string.IsNullOrEmpty(replacedValue))
            {
                splitName[0] = replacedValue;
            }

            // Adding the database parameter turns the two-part name into three parts.
            if (!string.IsNullOrEmpty(DatabaseParameter))
            {
                splitName.Insert(0, DatabaseParameter);
                originalParts.Insert(0, null!);
            }
        }

        private SqlName ToName(List<string> splitName, List<ISqlName> originalParts)
        {
            var sqlEmit = SqlEmit.Instance;
            var tsqlEmit = TSqlEmit.Instance;

            // The joined value is used only when the list is empty.
            var value = string.Join(".", splitName);
            SqlName names = splitName.Count > 0
                ? CarryLeafTrivia(GetOriginalAt(originalParts, 0), sqlEmit.SimpleName(tsqlEmit.Ident(splitName[0].Trim())))
                : sqlEmit.SimpleName(tsqlEmit.Ident(value.Trim()));
            for (var i = 1; i < splitName.Count; i++)
            {
                // An empty part after the first ends the loop early. Parts 2 and 0 are wrapped
                // with their nodes' trivia and returned as a double-dot identifier instead of a
                // dotted chain.
                if (splitName[i] == string.Empty)
                {
                    var catalogName = CarryLeafTrivia(GetOriginalAt(originalParts, 2),
                        sqlEmit.SimpleName(tsqlEmit.Ident(splitName[2].Trim())));
                    var schemaName = CarryLeafTrivia(GetOriginalAt(originalParts, 0),
                        sqlEmit.SimpleName(tsqlEmit.Ident(splitName[0].Trim())));
                    return tsqlEmit.DoubleDotIdentifier(catalogName, schemaName, default);
                }

                // Each later part becomes a simple name carrying its original node's trivia and is
                // chained left to right into a dot name.
                var name = CarryLeafTrivia(GetOriginalAt(originalParts, i),
                    sqlEmit.SimpleName(tsqlEmit.Ident(splitName[i].Trim())));
                names = sqlEmit.DotName(names, name, default(Comments));
            }

            return names;
        }

        private static ISqlName? GetOriginalAt(List<ISqlName> originalParts, int index)
            => index >= 0 && index < originalParts.Count ? originalParts[index] : null;

        private static T CarryLeafTrivia<T>(ISqlName? source, T target) where T : class, IAst
            => SqlNameProvider.CarryLeafTrivia(source, target);


        private SqlExprName ToNameExpr(string newName, bool inScript = false)
        {
            // The string from the base GetNewName is split again on dots outside quotes. Only the
            // hash-tag rewrite and identifier conversion are repeated here, so temporary
            // qualifiers are not dropped on this path.
            var splitName = SplitNameByDots(newName);
            ReplaceHashTag(ref splitName);
            var tsqlEmit = TSqlEmit.Instance;
            ConvertAllIdentifiersToSnowflake(ref splitName, inScript);

            SqlExprName nameParts = splitName.Count > 0
            ? tsqlEmit.SingleNameExpr((SqlIdent)splitName[0].Trim())
            : tsqlEmit.SingleNameExpr((SqlIdent)newName.Trim());
            for (var i = 1; i < splitName.Count; i++)
            {
                // Parts are chained left to right with the plain dot operator.
                nameParts = tsqlEmit.QualifiedNameExpr(nameParts, DotDoubleDotOperator.Dot, tsqlEmit.SingleNameExpr((SqlIdent)splitName[i].Trim()));
            }
            return nameParts;
        }

        private void ReplaceFullyQualifiedObjectName(List<string> splitName,
           List<ISqlName> originalParts)
        {
            switch (splitName.Count)
            {
                case 1:
                    ReplaceSingleName(ref splitName, originalParts);
                    break;
                case 2:
                    ReplaceSchemaAndName(ref splitName, originalParts);
                    break;
                case 3:
                    ReplaceDbSchemaAndName(ref splitName);
                    break;
            }
        }

        private void ReplaceDbSchemaAndName(ref List<string> splitName)
        {
            // Under existing qualification, both the written schema and the written database are
            // kept. Otherwise the schema parameter and tag schema, and the database parameter, are
            // offered ahead of the written values.
            var schemaReplaced = UseExistingNameQualification
                 ? splitName[1]
                 : CoalesceSchemasAndDatabases(new[]
                 {
                     SchemaParameter,
                     SchemaFromTag,
                     splitName[1]
                 });

            if (!string.IsNullOrEmpty(schemaReplaced))
            {
                splitName[1] = schemaReplaced;
            }

            var dbReplaced = UseExistingNameQualification
                 ? splitName[0]
                 : CoalesceSchemasAndDatabases(new[]
                 {
                     DatabaseParameter,
                     splitName[0],
                 });

            // An empty coalesce result leaves the written database in place.
            if (!string.IsNullOrEmpty(dbReplaced))
            {
                splitName[0] = dbReplaced;
            }

        }
        private void ReplaceSingleName(ref List<string> splitName,
         List<ISqlName> originalParts)
        {
            // Existing qualification leaves a bare name unqualified.
            if (UseExistingNameQualification)
            {
                return;
            }

            string schemaName = GetSchemaToApply();
            if (!string.IsNullOrEmpty(schemaName))
            {
                splitName.Insert(0, schemaName);
                originalParts.Insert(0, null!);
            }

            if (string.IsNullOrEmpty(DatabaseParameter))
            {
                return;
            }

            // A database needs a schema between it and the object, so PublicSchema fills the gap.
            // Example: t with no schema to apply and database parameter D becomes [D, the
            // PublicSchema value, t].
            if (splitName.Count == 1)
            {
                splitName.Insert(0, PublicSchema);
                originalParts.Insert(0, null!);
            }

            splitName.Insert(0, DatabaseParameter);
            originalParts.Insert(0, null!);
        }

        private bool ReplaceHashTag(ref List<string> values)
        {
            // Quotes are removed before the check and are not put back.
            var name = values.Last().Replace("\"", string.Empty);
            if (!IsTemporaryObjectName(name))
            {
                return false;
            }
            // Every # is removed and T_ is prefixed, so ##g becomes T_g and "#t" becomes T_t.
            values[^1] = $"T_{name.Replace("#", string.Empty)}";
            return true;
        }

        private string GetNewNameString(SqlExprName expr, ToSnowContext? context)
        {
            var splitName = SplitNameByDots(expr.GetName(NameFormat.Optimum));
            RewriteSessionTableName(splitName);
            var value = string.Join(".", splitName);
            // Unlike ReplaceAmpersand, a leading @ here replaces every @ in the whole joined name,
            // qualifiers included.
            if (value.StartsWith("@"))
            {
                value = value.Replace("@", "T_");
            }
            // The base provider's string overload does the qualification, and ToNameExpr rebuilds
            // its result.
            var newName = GetNewName(value, context);
            return newName;
        }
        private List<string> SplitNameByDots(string name)
        {
            // Splits on a dot only when an even number of quote characters follows it, which keeps
            // dots inside quoted parts. Example: a."b.c".d splits into a, "b.c" and d.
            return Regex.Split(name, "[.](?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))").ToList();
        }
    }
}
