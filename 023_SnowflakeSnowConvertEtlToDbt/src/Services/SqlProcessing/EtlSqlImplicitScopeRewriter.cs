using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

/// <summary>
/// Rewrites unqualified object names inside an EM_Sql implicit scope (e.g. a semantic view) to the
/// database it would have been read from at runtime. ETL SQL leaves table names bare because the engine
/// implicitly applies the current database; once the statement is carved out into its own converted SQL
/// file, those names no longer resolve.
/// </summary>
public static class EtlSqlImplicitScopeRewriter
{
    /// <summary>
    /// Returns the same builder it was given, with its Root replaced by the rewritten tree; callers
    /// may ignore the return value. Names that are not exactly two simple parts are left untouched,
    /// so running it twice adds no second database prefix.
    /// </summary>
    public static AstSourceBuilder AddImplicitDatabase(AstSourceBuilder outputBuilder, string implicitDatabaseName)
    {
        var root = outputBuilder.Root;
        if (root is null) return outputBuilder;

        // These rewrites must run as Replace, not in-place: an in-place RemoveAnnotation on the full-name
        // overload only clears the node's text annotation while leaving an intact AST prefix and the Tokens
        // list, so ToString keeps emitting the original name.
        new ReplaceSearcher()
        {
            Spec = RSpec<ReplaceState>.New<SqlRoutineInvocation, SqlRoutineInvocation>(
                    routine =>
                    {
                        // Each handler returns the original node when QualifyName hands back the
                        // same instance, so unchanged nodes are not copied.
                        var qualifiedName = QualifyName(implicitDatabaseName, routine.RoutineName);
                        return ReferenceEquals(routine.RoutineName, qualifiedName)
                            ? routine
                            : routine.Copy(qualifiedName, default, default);
                    })
                   | RSpec<ReplaceState>.New<SqlTableOrQueryFactor, SqlTableOrQueryFactor>(
                    tableOrQueryFactor =>
                    {
                        var qualifiedName = QualifyName(implicitDatabaseName, tableOrQueryFactor.TableOrQuery);
                        return ReferenceEquals(tableOrQueryFactor.TableOrQuery, qualifiedName)
                            ? tableOrQueryFactor
                            : tableOrQueryFactor.Copy(qualifiedName, null, default);
                    })
                   | RSpec<ReplaceState>.New<SqlUpdateTargetName, SqlUpdateTargetName>(
                        updateTarget =>
                        {
                            var qualifiedName = QualifyName(implicitDatabaseName, updateTarget.NameTarget);
                            return ReferenceEquals(updateTarget.NameTarget, qualifiedName)
                                ? updateTarget
                                : updateTarget.Copy(qualifiedName, default, default);
                        })
                   | RSpec<ReplaceState>.New<SqlMergeTargetName, SqlMergeTargetName>(
                        mergeTarget =>
                        {
                            var qualifiedName = QualifyName(implicitDatabaseName, mergeTarget.Name);
                            return ReferenceEquals(mergeTarget.Name, qualifiedName)
                                ? mergeTarget
                                : mergeTarget.Copy(qualifiedName);
                        })
                   | RSpec<ReplaceState>.New<SqlInsertionTargetName, SqlInsertionTargetName>(
                        insertionTarget => QualifyInsertionTarget(implicitDatabaseName, insertionTarget))
                   | RSpec<ReplaceState>.New<SqlTruncateTableStatement, SqlTruncateTableStatement>(
                        truncate => QualifyTruncateTargets(implicitDatabaseName, truncate))
        }.Execute(ref root);
        // Root is written back after each pass because Execute replaces the local reference, not
        // the builder's tree.
        outputBuilder.Root = root;

        // The sqlglot round-trip re-emits an EM_Sql view body's DELETE as a Transact-SQL DELETE, which the
        // converting parser leaves without a PreTests script, so its single (unstructured) argument node is
        // the target's bare name.
        new ReplaceSearcher()
        {
            Spec = RSpec<ReplaceState>.New<TSqlDelete, TSqlDelete>(
                delete =>
                {
                    // A DELETE without a table name has nothing to qualify and passes through
                    // unchanged.
                    if (!delete.TableName.HasValue) return delete;
                    var qualifiedName = QualifyReferencedName(implicitDatabaseName, delete.TableName.Value);
                    return ReferenceEquals(qualifiedName, delete.TableName.Value)
                        ? delete
                        : delete.Copy(tableName: qualifiedName);
                })
        }.Execute(ref root);
        outputBuilder.Root = root;

        return outputBuilder;
    }

    private static SqlName QualifyReferencedName(string implicitDatabaseName, SqlName name)
    {
        // A referenced-name wrapper is unwrapped so the inner name gets qualified, then rewrapped
        // so the wrapper survives.
        if (name is not SqlReferencedName referencedName)
            return QualifyName(implicitDatabaseName, name);
        var qualifiedName = QualifyName(implicitDatabaseName, referencedName.Name);
        return ReferenceEquals(qualifiedName, referencedName.Name) ? referencedName : referencedName.Copy(qualifiedName);
    }

    private static SqlInsertionTargetName QualifyInsertionTarget(string implicitDatabaseName, SqlInsertionTargetName insertionTarget)
    {
        var qualifiedName = QualifyName(implicitDatabaseName, insertionTarget.InsertionTarget);
        return ReferenceEquals(qualifiedName, insertionTarget.InsertionTarget)
            ? insertionTarget
            : insertionTarget.Copy(qualifiedName);
    }

    private static SqlTruncateTableStatement QualifyTruncateTargets(string implicitDatabaseName, SqlTruncateTableStatement truncate)
    {
        // The names are materialised once so the comparison below and the copy see the same
        // sequence.
        var originalNames = truncate.Names.ToList();
        var qualifiedNames = originalNames.Select(name => QualifyReferencedName(implicitDatabaseName, name)).ToList();
        // SequenceEqual uses the default equality of the name nodes; when no name was qualified,
        // the original statement is kept.
        if (qualifiedNames.SequenceEqual(originalNames)) return truncate;
        return truncate.Copy(names: qualifiedNames);
    }

    /// <summary>
    /// Qualifies a bare script-object name as <c>&lt;database&gt;.&lt;schema&gt;.&lt;object&gt;</c>.
    /// </summary>
    private static SqlName QualifyName(string implicitDatabaseName, SqlName name)
    {
        // For example, with implicit database DB, schema.table becomes DB.schema.table; a bare
        // table name or a name that is already three parts comes back as the same instance.
        var qualified = name;
        // A two-part reference left bare by the enriching parser gets the implicit database prepended.
        if (name is SqlDotName { Left: SqlSimpleName left, Right: SqlSimpleName } twoPartName)
            qualified = twoPartName.Copy(SqlEmit.Instance.DotName(
                SqlEmit.Instance.SimpleName(implicitDatabaseName), left));

        return qualified;
    }
}
