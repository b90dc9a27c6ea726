/*
 * Turns the handler of an Oracle FORALL ... SAVE EXCEPTIONS into Snowflake statements that read
 * the rejected rows back from the target table's error table, filtered by the query id of the
 * failed statement. Build first works out the reject query's columns from what the handler reads,
 * through BuildProjection. It then finds the handler's logging loop with FindRejectLoopSite and
 * passes every handler statement through the caller's transform and the ForAll markings. If the
 * loop can be flattened, one audit INSERT over the error table replaces it. Otherwise the rejects
 * are declared as a resultset and the handler's statements run in a cursor loop over it. In every
 * path the query id declaration is yielded first, because the reject query reads that variable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using StatementAlias = System.Collections.Generic.IEnumerable<Miberia.AnsiSql.AST.ISqlStatement>;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Builds the reject-logging statements for a FORALL ... SAVE EXCEPTIONS
    /// handler: the rejected rows are read from the error table, filtered by the
    /// query id of the failed statement, and logged by the handler's statements.
    /// </summary>
    /// <remarks>
    /// When the handler's logging loop can be flattened, a single audit INSERT is
    /// emitted instead of the per-row cursor loop.
    /// </remarks>
    [Export(typeof(IForAllErrorLoggingBuilder))]
    public class ForAllErrorLoggingBuilder : IForAllErrorLoggingBuilder
    {
        /// <summary>
        /// Read as a host parameter in the reject query's WHERE clause, so its declaration must
        /// come before any reject query.
        /// </summary>
        private const string QueryIdVariable = "LV_FORALL_QUERY_ID";
        /// <summary>
        /// Resultset that the cursor loop iterates when the logging loop is not flattened.
        /// </summary>
        private const string RejectsVariable = "LV_FORALL_REJECTS";
        /// <summary>
        /// Correlation name of the error table; the projection reads and the QUERY_ID filter both
        /// refer to it, so they must use the same name.
        /// </summary>
        private const string ErrorAlias = "E";
        /// <summary>
        /// Only prefix assignments whose sole value is this bare name let an unguarded loop be
        /// flattened.
        /// </summary>
        private const string RowCountName = "SQLROWCOUNT";

        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;
        private static readonly OraEmit Ora = OraEmit.Instance;

        /// <summary>
        /// The handler's logging loop: either a loop directly in the statement list,
        /// or a loop that is the only statement of an IF with no ELSIF or ELSE.
        /// The statements before and after it are kept as they are.
        /// </summary>
        private sealed record RejectLoopSite(
            OraPlForLoopStatement Loop,
            SqlBaseIf? Guard,
            IReadOnlyList<ISqlStatement> Before,
            IReadOnlyList<ISqlStatement> After);

        /// <summary>
        /// One column of the reject query. Created lazily; a column with a field
        /// name gets that field's record key as its alias.
        /// </summary>
        private sealed record RejectColumn(string? Field, Func<SqlExpr> CreateRead)
        {
            /// <summary>
            /// An unnamed column is returned bare; this is the literal 1 fallback from
            /// BuildProjection. A named column is aliased with its record key as a quoted
            /// identifier.
            /// </summary>
            public SqlExpr CreateColumn()
            {
                var value = CreateRead();
                if (Field == null)
                {
                    return value;
                }

                // Embedded double quotes are doubled so the alias stays one quoted identifier,
                // e.g. a key a"b becomes "a""b".
                var key = OraCollectionHelper.RecordObjectKey(Field).Replace("\"", "\"\"");
                return Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName("\"" + key + "\""), null, null));
            }
        }

        /// <summary>
        /// An iterator method: nothing runs, including the transform and decoration callbacks,
        /// until the result is enumerated, and each enumeration builds fresh statements.
        /// </summary>
        public IEnumerable<ISqlStatement> Build(
            string targetTable,
            string collectionName,
            SqlExceptionHandler handler,
            ForAllPattern? pattern,
            ISqlDml sourceDml,
            IDecorable decorable,
            Func<ISqlStatement, ISqlStatement>? transformHandlerStatement,
            Action<ICompound>? decorateRejectLoop)
        {
            // Without a detected pattern, a minimal one is made from the collection name with SAVE
            // EXCEPTIONS set, so every marked statement carries a pattern.
            var handlerPattern = pattern ?? new ForAllPattern
            {
                CollectionName = collectionName,
                HasSaveExceptions = true,
            };

            // Computed before the null check: with no handler the projection is just the literal 1
            // column.
            var errValue = BuildProjection(collectionName, handler, Sql.SimpleName(ErrorAlias), sourceDml);

            // With no handler there is nothing to log, so only the two declarations are produced.
            if (handler == null)
            {
                yield return BuildQueryIdDeclaration();
                yield return BuildRejectsDeclaration(targetTable, errValue);
                yield break;
            }

            // A null site means no loop was found; all handler statements then become the body of
            // an unguarded cursor loop.
            var rejectSite = FindRejectLoopSite(handler.Statements);
            SqlExpr? rejectCondition = null;
            if (rejectSite?.Guard != null)
            {
                // The guard passes through the same transform and marking as the other statements,
                // so its condition is mapped consistently with them.
                rejectCondition = MapGuardCondition(rejectSite.Guard,
                    statement => MarkHandlerStatement(transformHandlerStatement?.Invoke(statement) ?? statement, handlerPattern, decorable));
                if (rejectCondition == null)
                {
                    // If mapping no longer yields an IF, the site is dropped and the whole handler
                    // becomes the unguarded cursor loop body.
                    rejectSite = null;
                }
            }

            // Before and After lists exist only with a site; without one, the prefix and suffix
            // are empty.
            var mappedPrefix = (rejectSite?.Before ?? []).Select(statement =>
                MarkHandlerStatement(transformHandlerStatement?.Invoke(statement) ?? statement, handlerPattern, decorable)).ToList();
            IEnumerable<ISqlStatement>? loopStatements = rejectSite?.Loop.BasicLoop.Statements;
            loopStatements ??= handler.Statements;
            // ToList forces the transform to run exactly once per statement; later steps reuse the
            // mapped lists.
            var mappedStatements = loopStatements.Select(statement =>
                MarkHandlerStatement(transformHandlerStatement?.Invoke(statement) ?? statement, handlerPattern, decorable)).ToList();
            var mappedSuffix = (rejectSite?.After ?? []).Select(statement =>
                MarkHandlerStatement(transformHandlerStatement?.Invoke(statement) ?? statement, handlerPattern, decorable)).ToList();
            SqlInsertStatement? auditInsert = null;
            // Flattening is tried only when the statements before the loop allow it, see
            // CanFlattenAround.
            if (rejectSite != null && CanFlattenAround(rejectSite, mappedPrefix))
            {
                // The flattener gets lazy reads keyed by field variable name, the loop iterator as
                // a name it must not see, and a callback that builds the reject SELECT over
                // whatever columns it needs.
                auditInsert = ForAllRejectLoopFlattener.TryFlattenAuditInsert(
                    mappedStatements, BuildRejectReads(errValue), BlockedNames(rejectSite.Loop),
                    columns => BuildRejectSelect(targetTable, columns));
            }
            // Starts as the mapped guard; a successful TryRewrite replaces it with the guard
            // rewritten over the reject reads and count.
            var rejectAppendCondition = rejectCondition;
            if (auditInsert != null && rejectCondition != null
                && !ForAllRejectLoopFlattener.TryRewrite(rejectCondition,
                    BuildRejectReads(errValue), BuildRejectCount(targetTable),
                    BlockedNames(rejectSite!.Loop), true, out rejectAppendCondition))
            {
                // The guard cannot be rewritten over the reject table, so the
                // original cursor loop is kept.
                auditInsert = null;
            }

            // The flattened path declares no rejects resultset, because the INSERT selects from
            // the error table itself through BuildRejectSelect.
            if (auditInsert != null)
            {
                yield return BuildQueryIdDeclaration();
                // Marking works in place, so the returned value is not needed.
                MarkHandlerStatement(auditInsert, handlerPattern, decorable);
                // A guarded site reaches here only with an empty prefix (CanFlattenAround), so no
                // prefix statements are emitted in this branch.
                if (rejectCondition != null)
                {
                    yield return Sf.Stat(
                        Sf.IfStatement(rejectAppendCondition!,
                            Sequence.Create<ISqlStatement>(Sf.Stat(auditInsert, semicolon: true)),
                            null, null),
                        semicolon: true);
                }
                else
                {
                    // The prefix, here only SQLROWCOUNT assignments, is emitted after the INSERT.
                    yield return Sf.Stat(auditInsert, semicolon: true);
                    foreach (var statement in mappedPrefix)
                    {
                        yield return statement;
                    }
                }
                foreach (var statement in mappedSuffix)
                {
                    yield return statement;
                }
                yield break;
            }

            // Cursor path: both declarations, then the prefix, then the loop over the rejects.
            yield return BuildQueryIdDeclaration();
            yield return BuildRejectsDeclaration(targetTable, errValue);

            foreach (var statement in mappedPrefix)
            {
                yield return statement;
            }

            // Each field the loop body reads gets its own declaration at the top
            // of the loop body.
            var loopBody = errValue.Select(column => column.Field).OfType<string>()
                .Where(field => ReadsField(mappedStatements, field))
                .Select(ForAllRejectFields.Declaration)
                .Concat(mappedStatements)
                .ToList();
            // The body holds the field declarations followed by the mapped handler loop
            // statements.
            var doBody = Sql.ForDoLoopBody(loopBody, true, null);
            // Iterates the rejects resultset with REC as the loop variable.
            var rejectLoop = Sql.ForStatement(
                AsInKeyword.In,
                Sf.ForCursorBody(Sql.SimpleName(RejectsVariable)),
                doBody,
                Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName("REC"))));
            // The caller may decorate the loop before it is wrapped in a statement or guard.
            decorateRejectLoop?.Invoke(rejectLoop);
            var rejectLoopStatement = Sf.Stat(rejectLoop, semicolon: true);

            // A surviving guard wraps the whole cursor loop, so the loop runs only when the mapped
            // condition holds.
            if (rejectCondition == null)
            {
                yield return rejectLoopStatement;
            }
            else
            {
                yield return Sf.Stat(
                    Sf.IfStatement(rejectCondition, Sequence.Create<ISqlStatement>(rejectLoopStatement), null, null),
                    semicolon: true);
            }

            foreach (var statement in mappedSuffix)
            {
                yield return statement;
            }
        }

        /// <summary>
        /// A guarded loop can be flattened only when nothing precedes it and its
        /// guard is evaluated once; an unguarded loop only when everything before
        /// it is a row-count assignment.
        /// </summary>
        private static bool CanFlattenAround(RejectLoopSite site, StatementAlias statementsBefore) =>
            site.Guard != null
                ? !statementsBefore.Any() && IsOnceEvaluated(site.Guard, site.Loop)
                : statementsBefore.All(IsRejectCountAssignment);

        /// <summary>
        /// The guard must not read an indexed BULK_EXCEPTIONS element nor the
        /// loop's iterator.
        /// </summary>
        private static bool IsOnceEvaluated(SqlBaseIf guard, OraPlForLoopStatement loop)
        {
            // An indexed BULK_EXCEPTIONS element depends on the current row, so the guard cannot
            // be evaluated once ahead of the loop.
            if (guard.ConditionalExpression.Descendants(includeSelf: false)
                .OfType<OraPlSqlBulkExceptions>()
                .Any(read => read.FinalPart is OraPlSqlBulkExceptionsIndex))
            {
                return false;
            }

            var blocked = BlockedNames(loop);

            // Any name in the guard equal to the loop iterator, ignoring case and decorations,
            // also means per-row evaluation.
            return !guard.ConditionalExpression.Descendants(includeSelf: false)
                .OfType<ISqlName>()
                .Any(name => blocked.Contains(name.GetName(NameFormat.ExcludeDecorations), StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Matches an assignment, after unwrapping, whose single assigned value is a bare
        /// SQLROWCOUNT name.
        /// </summary>
        private static bool IsRejectCountAssignment(ISqlStatement statement) =>
            ForAllRejectLoopFlattener.Unwrap(statement) is ISqlVariableAssignment assignment &&
            assignment.GetAssignedValues().SingleOrDefault() is SqlSingleNameExpr value &&
            string.Equals(value.GetName(NameFormat.ExcludeDecorations), RowCountName, StringComparison.OrdinalIgnoreCase);

        private static IReadOnlyCollection<string> BlockedNames(OraPlForLoopStatement loop)
        {
            // The result is empty when the loop's iterator has no identifier, so nothing is
            // blocked.
            var iterator = loop.Iterator.IterandDecl.PlsIdentifier?.GetName(NameFormat.ExcludeDecorations);
            return string.IsNullOrEmpty(iterator) ? [] : [iterator];
        }

        /// <summary>
        /// Keys are the host variable names of the named columns, compared ordinally as in
        /// ReadsField. The unnamed fallback column is skipped, and reads stay lazy so each use
        /// builds new nodes.
        /// </summary>
        private static IReadOnlyDictionary<string, Func<SqlExpr>> BuildRejectReads(
            IList<RejectColumn> projection) =>
            projection.Where(column => column.Field != null)
                .ToDictionary(column => ForAllRejectFields.VariableName(column.Field!), column => column.CreateRead,
                    StringComparer.Ordinal);

        /// <summary>
        /// Maps the guard's condition by wrapping it in an IF statement, mapping
        /// that statement and taking the condition back out.
        /// </summary>
        private static SqlExpr? MapGuardCondition(SqlBaseIf guard, Func<ISqlStatement, ISqlStatement> map)
        {
            // The condition is placed in an IF with a NULL body so the statement transform
            // receives a whole statement it can map.
            var root = Ora.Stat(
                Sql.IfStatement(guard.ConditionalExpression, Sequence.Create<ISqlStatement>(Ora.Stat(Sql.NullStatement(), semicolon: true)), null, null),
                semicolon: true);
            // Any mapped result other than an IF yields null, which makes Build drop the reject
            // site.
            return ForAllRejectLoopFlattener.Unwrap(map(root)) is SqlBaseIf { } mapped
                ? mapped.ConditionalExpression.GetExpr()
                : null;
        }

        /// <summary>
        /// Declares the query id variable, initialized from SQLID.
        /// </summary>
        private static ISqlStatement BuildQueryIdDeclaration()
        {
            // The initializer is the SQLID name, assigned with an equals sign.
            var rightValue = Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)), Sql.SingleNameExpr("SQLID"));
            // Declares one name with a string type and that initializer.
            var declareQuery = Sql.LocalVariableDeclare(Sql.NameList(Sequence.Create<SqlName, SqlComma>(new List<SqlName> { Sql.SimpleName(QueryIdVariable) }, null, false)), Sql.DataTypeAttribute(Sf.StringType()), rightValue);
            return Sf.Stat(Sf.InlineDeclaration(declareQuery), semicolon: true);
        }

        private static ISqlStatement BuildRejectsDeclaration(string targetTable, IList<RejectColumn> projection)
        {
            // Columns are created fresh from the projection on each call.
            var reject = BuildRejectSelect(targetTable, projection.Select(column => column.CreateColumn()).ToList());
            // Declares the rejects resultset, assigned with a colon-assign from the nested reject
            // query.
            var decl = Sf.ResultsetDeclaration(
                Sql.SimpleName(RejectsVariable),
                Sf.ColonAssign(),
                Sql.NestedQuery(select: reject));
            return Sf.Stat(Sf.InlineDeclaration(decl), semicolon: true);
        }

        private static SqlSelect BuildRejectSelect(string targetTable, IList<SqlExpr> columns)
        {
            var errorAlias = Sql.SimpleName(ErrorAlias);
            var errorCorrelation = Sql.AsCorrelationName(correlationName: errorAlias);
            // The error-table source for the target table, aliased with the shared correlation
            // name.
            var errorTable = ErrorTableSelectUtils.BuildErrorTableFunction(targetTable, errorCorrelation);

            // Keeps only the rows rejected by this query: E.QUERY_ID must equal the query id host
            // variable.
            var filter = Sql.WhereClause(
                Sql.Eql(
                    Sql.MemberAccessExpr(Sql.SingleNameExpr(ErrorAlias), Sql.SimpleName("QUERY_ID")),
                    Sql.HostParameterName(Sql.SingleNameExpr(QueryIdVariable))));

            var from = Sql.FromClause(true, new SqlFromElement[] { errorTable });

            // Has no select quantifier; the caller's columns go over the single error table source
            // with the filter.
            var body = Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(columns),
                Sql.SelectBodySequence(from, filter));

            return Sql.Select(body);
        }

        /// <summary>
        /// Scalar subquery counting the rejected rows of the reject query.
        /// </summary>
        private static SqlExpr BuildRejectCount(string targetTable)
        {
            // COUNT(*) over the same filtered reject query, so the count matches the rows the loop
            // would see.
            var count = Sql.FunctionExpr(Sql.SingleNameExpr("COUNT"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.SingleNameExpr("*"))
                }));
            return Sql.SubQuery(BuildRejectSelect(targetTable, new List<SqlExpr> { count }), true, true);
        }

        /// <summary>
        /// Columns of the reject query: one per collection element field the handler
        /// reads, plus the error code, error index and error message when the handler
        /// uses them. A query with no such column selects the literal 1.
        /// </summary>
        private static IList<RejectColumn> BuildProjection(string collectionName, SqlExceptionHandler? handler,
            SqlName alias, ISqlDml sourceDml)
        {
            var projection = new List<RejectColumn>();
            // A null handler gives an empty list, which leads to the literal 1 fallback below.
            var all = handler?.Descendants(includeSelf: false).OfType<ICompound>().ToList() ?? [];

            // Fields are collected from member accesses on collection_name(i). Duplicates are
            // removed ignoring case and the first spelling is kept, e.g. ID and id give one column
            // ID.
            foreach (var field in all.OfType<SqlMemberAccessExpr>()
                .Where(member => IsCollectionElement(member.Owner, collectionName))
                .Select(member => member.Member.GetName(NameFormat.AbsoluteBracketsOtherwiseIncludedDecorators))
                .Where(name => !string.IsNullOrEmpty(name))
                .Distinct(StringComparer.OrdinalIgnoreCase))
            {
                // The error data key is resolved now, once per field; only building the expression
                // is deferred.
                var errorDataKey = ForAllErrorDataKeyMapper.Resolve(field, sourceDml);
                projection.Add(new RejectColumn(field, () =>
                    ErrorTableSelectUtils.BuildErrColumnPayload(errorDataKey, Sql.SingleNameExpr(ErrorAlias))));
            }

            var bulkReads = all.OfType<OraPlSqlBulkExceptions>().ToList();

            // Columns are ordered as element fields, then ERROR_CODE, ERROR_INDEX and
            // ERROR_MESSAGE, each added only when the handler uses it.
            if (bulkReads.Any(read => IsBulkField(read, "ERROR_CODE")))
            {
                projection.Add(new RejectColumn("ERROR_CODE", () => BuildMetadataRead(alias, "error_code")));
            }

            if (bulkReads.Any(read => IsBulkField(read, "ERROR_INDEX")))
            {
                // The error index is selected as a NULL literal.
                projection.Add(new RejectColumn("ERROR_INDEX", () => Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))));
            }

            if (all.OfType<SqlFunctionExpr>().Any(IsSqlErrm))
            {
                projection.Add(new RejectColumn("ERROR_MESSAGE", () => BuildMetadataRead(alias, "error_message")));
            }

            // Ensures the SELECT always has at least one column when the handler reads nothing
            // from the rejects.
            if (projection.Count == 0)
            {
                projection.Add(new RejectColumn(null, () => Sql.LiteralExpr(1)));
            }

            return projection;
        }

        /// <summary>
        /// Whether any of the statements reads the host variable of the given field.
        /// </summary>
        private static bool ReadsField(StatementAlias statements, string field)
        {
            // Only host parameters count, and the name must match the field's variable name
            // exactly, case included.
            var variable = ForAllRejectFields.VariableName(field);
            return statements
                .OfType<ICompound>()
                .SelectMany(statement => statement.Descendants(includeSelf: false))
                .OfType<SqlHostParameterName>()
                .Any(host => host.Identifier is ISqlName name
                    && string.Equals(name.GetName(NameFormat.ExcludeDecorations), variable, StringComparison.Ordinal));
        }

        /// <summary>
        /// Reads a field of the alias's ERROR_METADATA through a semi-structured access.
        /// </summary>
        private static SqlExpr BuildMetadataRead(SqlName alias, string field)
        {
            // Builds the alias's ERROR_METADATA column as a member access, e.g. E.ERROR_METADATA.
            var member = Sql.MemberAccessExpr(
                Sql.SingleNameExpr(alias.GetName(NameFormat.AbsoluteBracketsOtherwiseIncludedDecorators)),
                Sql.SimpleName("ERROR_METADATA"));

            // Semi-structured access to the named key of that metadata, e.g. error_code.
            return Sf.SemiStructuredAccessExpression(member, Sql.SimpleName(field));
        }

        /// <summary>
        /// True for an indexed BULK_EXCEPTIONS read whose keyword is the field, ignoring case.
        /// </summary>
        private static bool IsBulkField(OraPlSqlBulkExceptions read, string field) =>
            read.FinalPart is OraPlSqlBulkExceptionsIndex index &&
            string.Equals(index.Keyword.Text, field, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Matches a call to SQLERRM.
        /// </summary>
        private static bool IsSqlErrm(SqlFunctionExpr function) =>
            function.Name is ISqlName name &&
            string.Equals(name.GetName(NameFormat.AbsoluteBracketsOtherwiseIncludedDecorators),
                "SQLERRM", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// <c>collection_name(i)</c>.
        /// </summary>
        private static bool IsCollectionElement(SqlExpr expression, string collectionName) =>
            expression is SqlFunctionExpr function &&
            string.Equals(FunctionArgumentUtils.GetFunctionName(function), collectionName,
                StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The first loop in the handler's statements, either directly or as the
        /// only statement of an IF with no ELSIF or ELSE.
        /// </summary>
        private static RejectLoopSite? FindRejectLoopSite(StatementAlias enclosingStatements)
        {
            // Statements are scanned in order and the first match wins; Before and After are
            // copied per index so the site owns its own lists.
            var statements = enclosingStatements.ToList();

            for (var index = 0; index < statements.Count; index++)
            {
                var before = statements.Take(index).ToList();
                var after = statements.Skip(index + 1).ToList();
                var statement = statements[index];

                if (GetForLoop(statement) is { } loop)
                {
                    return new RejectLoopSite(loop, null, before, after);
                }

                // Only an IF with no ELSIF, no ELSE and exactly one statement, that statement
                // being the loop, counts as a guard.
                if (GetGuard(statement) is
                    {
                        ElseIf.Count: 0,
                        Else:
                        {
                            HasValue: false
                        },
                        Statements.Count: 1
                    } guard && GetForLoop(guard.Statements.First) is { } wrapped)
                {
                    return new RejectLoopSite(wrapped, guard, before, after);
                }
            }

            // No loop was found directly or under a qualifying IF.
            return null;
        }

        /// <summary>
        /// Wrappers are removed first, so a loop inside a statement wrapper is still found.
        /// </summary>
        private static OraPlForLoopStatement? GetForLoop(ISqlStatement statement) =>
            ForAllRejectLoopFlattener.Unwrap(statement) as OraPlForLoopStatement;

        private static SqlBaseIf? GetGuard(ISqlStatement statement) =>
            ForAllRejectLoopFlattener.Unwrap(statement) as SqlBaseIf;

        private static ISqlStatement MarkHandlerStatement(ISqlStatement statement, ForAllPattern pattern, IDecorable decorable)
        {
            // Decorations are set on the given instance, and the same instance is returned so the
            // helper fits inside Select.
            OraDecorations.MarkForAllErrorLoggingStatement(statement, decorable);
            OraDecorations.SetForAllPattern(statement, decorable, pattern);
            return statement;
        }
    }
}
