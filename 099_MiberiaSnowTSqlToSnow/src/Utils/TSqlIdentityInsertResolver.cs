/*
 * Works out which INSERT a later identity read in the same statement list refers to.
 * ResolveLastIdentityInsert first requires an enclosing routine body through
 * TSqlIdentityColumnHelper.FindContainingScope. TryLocateCall then finds the statement list that
 * holds the call and the call's index in it, and FindLastIdentityInsert walks backwards from
 * there, asking TryResolveIdentityInsert about each earlier statement. That method takes the
 * target table from a static INSERT or from a decorated dynamic insert, then looks up its identity
 * column, falling back to synonyms. CapturesUndefinedIdentityInsert looks forward instead, from an
 * INSERT into an unknown table. Most decisions also read decorations stored on statements through
 * ctx.ItemInstance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using global::Miberia.AnsiSql.AST;
using global::Miberia.AnsiSql.SymbolTable.Interfaces;
using global::Miberia.Common.Contracts;
using global::Miberia.Common.SymbolTable.Interfaces;
using global::Miberia.Snow.TSqlToSnow.Synonyms;
using global::Miberia.Transact.Script.Ast;
using global::Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Exported <see cref="ITSqlIdentityInsertResolver"/> implementation. Owns the
    /// synonym-manager dependency so consumer transformers do not need to instantiate
    /// the synonym manager directly: they import the resolver via MEF and the composition
    /// container provides the manager transitively.
    /// </summary>
    [Export(typeof(ITSqlIdentityInsertResolver))]
    public class TSqlIdentityInsertResolver : ITSqlIdentityInsertResolver
    {
        /// <summary>
        /// Used only by FindInsertTargetIdentityColumn, to retry a lookup through synonyms when the
        /// table symbol is missing.
        /// </summary>
        private readonly ITSqlSynonymTransformerManager synonymManager;

        [ImportingConstructor]
        public TSqlIdentityInsertResolver(ITSqlSynonymTransformerManager synonymManager)
        {
            this.synonymManager = synonymManager;
        }

        /// <summary>
        /// Resolves the insert that ran just before the SCOPE_IDENTITY read by searching backwards
        /// through the statement list enclosing the read, reached through the search parents.
        /// Fails when the read is not inside a routine body.
        /// </summary>
        public TSqlIdentityRetrievalHelper.IdentityInsertResolution ResolveLastIdentityInsert(TSqlToSnowContext ctx, bool acceptUndefinedTarget)
        {
            // The routine-body check runs first, so a read in a plain batch fails even when
            // TryLocateCall could find the batch's list. Both failures report NoInsertFound.
            if (TSqlIdentityColumnHelper.FindContainingScope(ctx, requireRoutineBody: true) is null
                || !TryLocateCall(ctx, out IList<ISqlStatement> statements, out int callIndex))
            {
                return TSqlIdentityRetrievalHelper.IdentityInsertResolution.Failed(
                    TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoInsertFound);
            }

            // callIndex points at the statement holding the read, so the backward scan starts one
            // position before it.
            return FindLastIdentityInsert(statements, callIndex, ctx, acceptUndefinedTarget);
        }

        /// <summary>
        /// Returns <see langword="true"/> when the statement at <paramref name="index"/> is an
        /// <c>INSERT ... VALUES</c> with a one- or two-part target table name that is not defined
        /// in the current scope and that is followed — with no intervening identity-generating
        /// statement — by a statement holding a SCOPE_IDENTITY read.
        /// </summary>
        public bool CapturesUndefinedIdentityInsert(IList<ISqlStatement> statements, int index, TSqlToSnowContext ctx)
        {
            // An out-of-range index returns false instead of throwing.
            if (index < 0 || index >= statements.Count || !IsUndefinedTargetValuesInsert(statements[index], ctx))
                return false;

            // Example: [0: INSERT into unknown table, 1: SET, 2: read] returns true at i = 2. If
            // statement 1 were identity-generating, the result would be false at i = 1.
            for (int i = index + 1; i < statements.Count; i++)
            {
                // The read test comes before the generating test, so a statement that is decorated
                // as both still counts as capturing.
                if (TSqlDecorations.GetHoldsScopeIdentityRead(statements[i], ctx.ItemInstance))
                    return true;

                if (TSqlDecorations.GetHoldsIdentityGeneratingStatement(statements[i], ctx.ItemInstance))
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Locates the identity column declared on the symbol of <paramref name="tableName"/>. When the table
        /// symbol is not found, synonyms are resolved so that a synonym that points to a schema-qualified table
        /// reads the identity column of its target. Returns whether the table symbol was found plus the name of
        /// the identity column, which is <see langword="null"/> when none could be found.
        /// </summary>
        public TSqlIdentityColumnHelper.FindIdentityColumnResult FindInsertTargetIdentityColumn(string tableName, TSqlToSnowContext ctx)
        {
            TSqlIdentityColumnHelper.FindIdentityColumnResult result = TSqlIdentityColumnHelper.TryFindIdentityColumn(tableName, ctx);
            // The synonym fallback runs only when no table symbol was found. A found table that
            // has no identity column is not retried.
            if (!result.TableFound && synonymManager.ResolveTableThroughSynonym(tableName, ctx.SymbolResolver) is (string key, ITableSymbol symbol))
            {
                // Only a two-part target key, such as schema.table, is accepted. The result then
                // carries the resolved key, not the synonym name. Any other key count returns the
                // original not-found result.
                if (ctx.SymbolResolver.KeyFactory.CreateKey(key) is IQualifiedSymbolKey { KeyCount: 2 })
                {
                    return new TSqlIdentityColumnHelper.FindIdentityColumnResult(
                        tableName: key,
                        tableFound: true,
                        identityColumn: TSqlIdentityColumnHelper.FindIdentityColumn(symbol));
                }
            }

            return result;
        }

        /// <summary>
        /// Classifies one statement: NoInsertFound when it has no named insert target,
        /// UnresolvableTable when neither the table nor a synonym resolves, NoIdentityColumn when
        /// the table has no identity column. info is meaningful only on a true result.
        /// </summary>
        public bool TryResolveIdentityInsert(
            ISqlStatement statement,
            TSqlToSnowContext ctx,
            bool generatedInsideTransaction,
            out TSqlIdentityRetrievalHelper.IdentityInsertInfo info,
            out TSqlIdentityRetrievalHelper.IdentityInsertFailureReason failureReason)
        {
            // Out parameters must be set on every path, so info starts as default for the failure
            // returns.
            info = default;

            string insertedTable = TryGetIdentityInsertTargetTable(statement, ctx);
            if (insertedTable is null)
            {
                failureReason = TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoInsertFound;
                return false;
            }

            TSqlIdentityColumnHelper.FindIdentityColumnResult identitySearchResult = FindInsertTargetIdentityColumn(insertedTable, ctx);

            if (identitySearchResult.IdentityColumn is null)
            {
                failureReason = identitySearchResult.TableFound
                    ? TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoIdentityColumn
                    : TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.UnresolvableTable;
                return false;
            }

            // The table name comes from the search result, which can be the synonym's resolved key
            // rather than insertedTable.
            info = new TSqlIdentityRetrievalHelper.IdentityInsertInfo(identitySearchResult.TableName, identitySearchResult.IdentityColumn, generatedInsideTransaction);
            failureReason = TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.None;
            return true;
        }

        /// <summary>
        /// Walks the parents outward. innerRef holds the child of the current parent, so the index
        /// found is that of the statement containing the call, not of the call itself.
        /// </summary>
        private static bool TryLocateCall(
            TSqlToSnowContext ctx,
            [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out IList<ISqlStatement> statements,
            out int callIndex)
        {
            callIndex = -1;
            // Starts as null, so a try/catch that is the immediate parent cannot match here,
            // because IsTryBodyMember rejects null.
            IAst innerRef = null;
            foreach (Compound current in ctx.GetParents())
            {
                // A batch's statements are copied into a new list, so the index refers to that
                // copy. A batch with a null Statements yields null, and the walk goes on outward.
                statements = current switch
                {
                    TSqlRoutineBody routine => routine.Statements,
                    SqlCompoundStat compound => compound.Statements,
                    TSqlsBatch batch => batch.Statements?.Cast<ISqlStatement>().ToList(),
                    TSqlTryCatchStatement { } tryCatch when TSqlIdentityColumnHelper.IsTryBodyMember(tryCatch, innerRef) => tryCatch.TryStatement,
                    _ => null,
                };

                if (statements is not null)
                {
                    callIndex = TSqlIdentityRetrievalHelper.IndexOfStatement(statements, innerRef);
                    // The first parent that supplies a statement list decides the result. If the
                    // child is not in that list, the method fails rather than looking further out.
                    return callIndex >= 0;
                }

                // A try/catch whose TRY body does not hold the child (the call sits in CATCH) ends
                // the search with false.
                if (current is TSqlTryCatchStatement)
                    return false;

                innerRef = current;
            }

            statements = null;
            return false;
        }

        private static string TryGetIdentityInsertTargetTable(ISqlStatement statement, TSqlToSnowContext ctx)
        {
            // Only TSqlStat wrappers can hold an insert target.
            if (statement is not TSqlStat wrapper)
                return null;

            if (wrapper.Stat is SqlInsertStatement insert)
                return TSqlIdentityColumnHelper.TryExtractTableName(insert);

            // A wrapped statement that is not an INSERT can still carry a decorated,
            // already-resolved dynamic insert table name. An empty name is treated as no insert.
            string dynamicTarget = TSqlDecorations.GetResolvedDynamicInsertTableName(wrapper, ctx.ItemInstance);
            return string.IsNullOrEmpty(dynamicTarget) ? null : dynamicTarget;
        }

        private static bool IsUndefinedTargetValuesInsert(ISqlStatement statement, TSqlToSnowContext ctx)
        {
            // Accepts only a plain INSERT ... VALUES: no TOP, no OUTPUT on either body, a named
            // target, and a values body.
            if (statement is not TSqlStat { Stat: SqlInsertStatement insert } ||
                insert.Body is not TSqlInsertBodyStatement { Top: { HasValue: false }, OutputClause: { HasValue: false } } body ||
                body.IntoBody is not TSqlInsertIntoBodyStatement { OutputClause: { HasValue: false }, InsertionTarget: SqlInsertionTargetName { InsertionTarget: { } target }, InsertBody: { HasValue: true, Value: var into } } ||
                into is not (TSqlInsertIntoValues or SqlInsertValuesConstructor))
            {
                return false;
            }

            List<string> nameParts = target.Names.ToList();
            // Example: "[dbo].t1" passes. A name with a part such as "#t" or "@tv" is rejected,
            // and so is a name with three parts.
            if (nameParts.Count is < 1 or > 2 || !nameParts.All(IsPermanentNamePart))
                return false;

            // "Undefined" means the resolver has no symbol for the schema-qualified key of the
            // target.
            return ctx.SymbolResolver.GetSymbol(ctx.SymbolResolver.KeyFactory.CreateKey(target.GetName(NameFormat.WithSchemaPart))) is null;
        }

        private static bool IsPermanentNamePart(string part)
        {
            // Only leading quote characters are stripped, since only the first remaining character
            // is checked.
            string unquoted = part.TrimStart('[', '"');
            return unquoted.Length > 0 && (char.IsLetter(unquoted[0]) || unquoted[0] == '_');
        }

        private TSqlIdentityRetrievalHelper.IdentityInsertResolution FindLastIdentityInsert(
            IList<ISqlStatement> statements,
            int callIndex,
            TSqlToSnowContext ctx,
            bool acceptUndefinedTarget)
        {
            ISqlStatement callStatement = statements[callIndex];

            // When the read's own statement is not an insert but holds a nested insert into an
            // identity table, resolution fails at once, without looking at earlier statements.
            if (TryGetIdentityInsertTargetTable(callStatement, ctx) is null && HoldsNestedIdentityInsert(callStatement, ctx))
                return TSqlIdentityRetrievalHelper.IdentityInsertResolution.Failed(TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoInsertFound);

            // Keeps the strongest failure seen: UnresolvableTable outranks NoIdentityColumn, which
            // outranks the default NoInsertFound.
            TSqlIdentityRetrievalHelper.IdentityInsertFailureReason? failureReason = null;
            // Becomes true once the scan passes an insert that failed to resolve or an
            // identity-generating statement. From then on, undefined targets are no longer
            // accepted.
            bool barrierWithoutInsert = false;
            // The first success wins, so the result is the nearest resolvable insert before the
            // call.
            for (int index = callIndex - 1; index >= 0; index--)
            {
                if (TryResolveIdentityInsert(
                        statements[index],
                        ctx,
                        generatedInsideTransaction: TSqlIdentityRetrievalHelper.RunsInsideOpenTransaction(statements, index),
                        out TSqlIdentityRetrievalHelper.IdentityInsertInfo info,
                        out TSqlIdentityRetrievalHelper.IdentityInsertFailureReason insertFailureReason))
                {
                    return TSqlIdentityRetrievalHelper.IdentityInsertResolution.Success(info);
                }

                // Example: [0: INSERT into unknown table, decorated as captured at run time; 1:
                // SELECT; 2: read] with acceptUndefinedTarget. Index 1 is NoInsertFound and leaves
                // the barrier false, so index 0 succeeds with a null identity column.
                if (acceptUndefinedTarget
                    && insertFailureReason is TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.UnresolvableTable
                    && !barrierWithoutInsert
                    && TSqlDecorations.GetIdentityCapturedAtRunTime(statements[index], ctx.ItemInstance)
                    && TryGetIdentityInsertTargetTable(statements[index], ctx) is { } undefinedTarget)
                {
                    return TSqlIdentityRetrievalHelper.IdentityInsertResolution.Success(new TSqlIdentityRetrievalHelper.IdentityInsertInfo(
                        tableName: undefinedTarget,
                        identityColumn: null,
                        generatedInsideTransaction: TSqlIdentityRetrievalHelper.RunsInsideOpenTransaction(statements, index)));
                }

                // The barrier is updated after the acceptance check, so a statement can still
                // qualify itself before it counts as a barrier.
                barrierWithoutInsert |= insertFailureReason is not TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoInsertFound
                    || TSqlDecorations.GetHoldsIdentityGeneratingStatement(statements[index], ctx.ItemInstance);

                if (insertFailureReason is TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoInsertFound)
                {
                    // A statement holding a nested identity insert stops the scan. The failure
                    // reason gathered so far is then returned.
                    if (HoldsNestedIdentityInsert(statements[index], ctx))
                        break;

                    continue;
                }

                if (insertFailureReason is TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.UnresolvableTable)
                    failureReason = TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.UnresolvableTable;
                else if (failureReason != TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.UnresolvableTable)
                    failureReason = TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoIdentityColumn;
            }

            // When nothing precedes the call (callIndex 0), the result is NoInsertFound.
            return TSqlIdentityRetrievalHelper.IdentityInsertResolution.Failed(
                failureReason ?? TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoInsertFound);
        }

        private bool HoldsNestedIdentityInsert(ISqlStatement statement, TSqlToSnowContext ctx)
        {
            // The nested target names come from a decoration. Any one with an identity column
            // counts, including one reached through a synonym.
            return TSqlDecorations.GetNestedInsertTargetTables(statement, ctx.ItemInstance)
                .Any(tableName => FindInsertTargetIdentityColumn(tableName, ctx).IdentityColumn is not null);
        }
    }
}
