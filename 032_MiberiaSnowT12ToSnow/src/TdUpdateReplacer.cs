/*
 * Converts a T12 UPDATE statement into a Snow UPDATE in which tables referenced only through
 * qualified names are moved into an explicit FROM clause. IsApplicable resets the shared
 * UpdateContextStruct. BeforeChildren then scans the SET right-hand sides and the top-level WHERE
 * qualified names for qualifiers that are not the target, a FROM entry, a local variable or a
 * for-loop record, and queues each one, renamed, in FromList. It also stores the target's position
 * in FROM, whether an alias named it there, and any view reference table. ReplaceTopLevel reads
 * those stored values to choose the target name and alias, qualify the SET columns, and rebuild
 * FROM and WHERE.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;


using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Constants;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exported through MEF as a high-priority AST delegate that replaces TdUpdateStatement nodes
    /// with SqlUpdateStatement nodes, carrying per-statement state in an UpdateContextStruct.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUpdateReplacer : TdBaseTopLevelQueryAstDelegate<TdUpdateStatement, SqlUpdateStatement, UpdateContextStruct>
    {
        /// <summary>
        /// Registers every table name this replacer adds or targets; because the import allows a
        /// default, MEF leaves it null when no implementation is exported.
        /// </summary>
        internal readonly IKnownTableNamesHelper KnownTableNamesHelper;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// MEF builds the replacer through this constructor and supplies the optional helper.
        /// </summary>
        [ImportingConstructor]
        public TdUpdateReplacer([Import(AllowDefault = true)] IKnownTableNamesHelper knownTableNamesHelper)
        {
            KnownTableNamesHelper = knownTableNamesHelper;
        }

        /// <summary>
        /// Transform Update Statement
        /// To use it the statement should satisfy the two next conditions. That means.
        /// 1. There is no From
        /// 2. There is a where that has a reference to another table
        /// Here the where clause is being analyzed and the references are being tracked
        /// The updates keyword will track the original From and Where statement in the td node
        /// </summary>
        /// <param name="node"></param>
        protected override void BeforeChildren(TdUpdateStatement node, T12ToSnowReplacerContext ctx, ref UpdateContextStruct localCtx)
        {
            // Built with the same context settings as in SetTableReferenceForView, so added FROM
            // tables and view targets get the same schema and database qualification.
            TdNameProvider tdNameProvider = new TdNameProvider(ctx.CustomSchemaName, ctx.CustomDatabaseName,
                ctx.CustomSchemaNameFromTag, ctx.UseExistingNameQualification, ctx.DisplaceDatabaseAsSchema);

            var fromClause = node.FromNode.Value;
            // Holds the alias, or else the table name, of each FROM entry, and is empty when there
            // is no FROM; IsValidReference uses it to treat those qualifiers as already joined.
            var fromList = fromClause?.Tables != null ? GetFromTableNames(fromClause) : new List<string>();

            // Only the first WHERE-or-ALL option is read, and it is null when the statement has
            // none.
            var td = node.UpdateOptions.FirstOrDefault(x => x is TdUpdateWhereOrAllOption) as TdUpdateWhereOrAllOption;
            // The qualifier that counts as the target itself: for UPDATE db.T1 AS x it is "x", and
            // for UPDATE db.T1 it is "T1".
            string updateReference = node.AsCorrelationName != null
                ? node.AsCorrelationName.CorrelationName.Value.GetName(NameFormat.Normal)
                : GetTargetTableName(node);

            // Runs before the WHERE scan, so a qualifier added here is already in NewItemsAdded
            // and is not queued a second time from the WHERE clause.
            ExtractReferencesFromSetClause(node.SetClause, fromList, ctx, tdNameProvider, updateReference, ref localCtx); // we might have something like UPDATE T1 SET A.COL1 = A2.COL2 and "A" could be a new reference
            var targetTable = GetTargetTableName(node);
            bool targetNameIsAlias;
            // For UPDATE A SET c = 1 FROM T1 A this gives position 0 with targetNameIsAlias true;
            // UPDATE T1 ... FROM T1 A gives -1, because the alias rather than the table name is
            // compared.
            var targetPosition = FindTargetTableInFromClause(node.FromNode, targetTable, out targetNameIsAlias);
            // Non-null only when the target or forward alias resolves to a view symbol;
            // ReplaceTopLevel then uses the view's reference table as the target.
            var refName = GetTableReference(node, ctx, targetNameIsAlias, targetPosition);
            // These three values are the only information ReplaceTopLevel takes from this scan
            // apart from FromList and NewItemsAdded.
            localCtx.IsForwardAlias = targetNameIsAlias;
            localCtx.TargetTablePosition = targetPosition;
            localCtx.TableReferenceName = refName;

            // Only the WHERE form is scanned; an ALL option contributes no references.
            if (td != null && td.WhereOrAll.HasValue1)
            {
                ExtractReferencesFromWhereClause(td.WhereOrAll.Value1, fromList, ctx, tdNameProvider, updateReference, ref localCtx);
            }

            base.BeforeChildren(node, ctx, ref localCtx);
        }

        /// <summary>
        /// Gives every statement fresh FromList and NewItemsAdded lists so that references from one
        /// statement never leak into another; statements flagged as errors are not converted.
        /// </summary>
        protected override bool IsApplicable(TdUpdateStatement node, T12ToSnowReplacerContext context, out UpdateContextStruct localCtx)
        {
            localCtx = default;
            localCtx.FromList = new List<SqlName>();
            localCtx.NewItemsAdded = new List<string>();

            return !node.IsError;
        }

        /// <summary>
        /// Builds the Snow UPDATE from the values BeforeChildren stored in localCtx; it always
        /// returns true once it is reached.
        /// </summary>
        protected override bool ReplaceTopLevel(TdUpdateStatement node, T12ToSnowReplacerContext ctx, ref UpdateContextStruct localCtx, out SqlUpdateStatement result)
        {
            // This is the index of the target entry in the original FROM list, or -1; it is
            // removed from the rebuilt FROM clause.
            var deleteFromPosition = localCtx.TargetTablePosition;
            // This is an empty string when there is neither a decoration nor an AS correlation
            // name, in which case the SET clause is kept as it is and no alias is emitted.
            var correlationName = ObtainCorrelationName(node, ctx);
            SqlName targetTable = null;

            // Precedence is view reference table, then the table behind a forward alias in FROM,
            // then the written target; for UPDATE A ... FROM T1 A the target becomes T1 and the
            // alias becomes A.
            if (!string.IsNullOrEmpty(localCtx.TableReferenceName))
            {
                targetTable = SetTableReferenceForView(ctx, localCtx.TableReferenceName);
            }
            else if (localCtx.IsForwardAlias)
            {
                // The index is valid here because IsForwardAlias is true only when
                // FindTargetTableInFromClause matched a SqlTableOrQueryFactor at that position.
                var fromFactor = node.FromNode.Value.Tables.ToList()[deleteFromPosition] as SqlTableOrQueryFactor;
                targetTable = fromFactor.TableOrQuery;
                correlationName = fromFactor.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName(NameFormat.Normal);
            }
            else
            {
                targetTable = (node.TargetTable.First as SqlUpdateTargetName).NameTarget;
            }

            // With an alias, every assignment's left side is re-qualified by it, so SET T1.c = 5
            // under alias A becomes SET A.c = 5.
            var setClause = !string.IsNullOrEmpty(correlationName) ?
                Sql.UpdateSetClause(TransformSetClauseList(node, correlationName, ctx))
                : node.SetClause;

            // The left-hand columns are marked DontBind only after the SET list is final, so the
            // decoration lands on the nodes that are emitted.
            DecorateColumnNames(setClause, ctx);

            var td = node.UpdateOptions.FirstOrDefault(x => x is TdUpdateWhereOrAllOption) as TdUpdateWhereOrAllOption;
            // The options come out in the order FROM then WHERE.
            var updateOptions = GetUpdateOptions(node, td, deleteFromPosition, ref localCtx);

            // preserve the comments from TdUpdKeywordStart
            if (node.UpdateStart is TdUpdKeywordStart tdUpdKeywordStart)
            {
                targetTable = CommentUtils.PreserveKeywordComments(tdUpdKeywordStart.Upd, targetTable);
            }
            // preserve the comments from SqlUpdateKeywordStart
            else if (node.UpdateStart is SqlUpdateKeywordStart sqlUpdKeywordStart)
            {
                targetTable = CommentUtils.PreserveKeywordComments(sqlUpdKeywordStart.Update, targetTable);
            }

            // BuildAliasName reuses an existing alias node when its text matches, which keeps that
            // node instead of making a new one.
            var targetName = Sql.UpdateTargetName(targetTable, !string.IsNullOrEmpty(correlationName) ? Sql.AsCorrelationName(true, BuildAliasName(node, correlationName, localCtx), null) : null);
            // A fresh UPDATE keyword is used because the comments of the original keyword were
            // already moved onto the target table above.
            result = Sql.UpdateStatement(Sql.UpdateKeywordStart(), Sequence.Create<ISqlUpdateTarget>(targetName), setClause, updateOptions);
            TdIsolatedLoadingDiagnostics.ReportDroppedModifier(this.EwiProcessor, node, result, ctx);
            return true;
        }

        /// <summary>
        /// Matches the alias case-insensitively, first against the UPDATE's own AS name and then,
        /// for a forward alias, against the target FROM entry's alias; a new simple name is built
        /// only when neither matches.
        /// </summary>
        private SqlSimpleName BuildAliasName(TdUpdateStatement node, string aliasName, UpdateContextStruct localCtx)
        {
            var asCorrelationName = node.AsCorrelationName;
            SqlSimpleName existingSqlSimpleName = asCorrelationName?.CorrelationName.Value as SqlSimpleName;

            if (existingSqlSimpleName != null && existingSqlSimpleName.GetName(NameFormat.Normal).Equals(aliasName, StringComparison.OrdinalIgnoreCase))
            {
                return existingSqlSimpleName;
            }

            if (localCtx.IsForwardAlias
                && node.FromNode is { HasValue: true } fromNodeWithAsCorrelationName)
            {
                // ElementAtOrDefault and the null-conditional casts make a missing or non-table
                // entry fall through to a new name.
                var fromFactor = fromNodeWithAsCorrelationName.Value.Tables
                    .ElementAtOrDefault(localCtx.TargetTablePosition) as SqlTableOrQueryFactor;

                if (fromFactor?.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value is SqlSimpleName fromFactorName
                    && fromFactorName.GetName(NameFormat.Normal).Equals(aliasName, StringComparison.OrdinalIgnoreCase))
                {
                    return fromFactorName;
                }
            }

            return Sql.SimpleName(aliasName);
        }

        /// <summary>
        /// A decoration set for the update wins over the written AS name; it is looked up on the
        /// context's original node when that is a TdUpdateStatement, otherwise on this node.
        /// </summary>
        private string ObtainCorrelationName(TdUpdateStatement node, T12ToSnowReplacerContext ctx)
        {
            var original = ctx.OriginalNode as TdUpdateStatement;
            var decorationName = Decorations.GetDecorationForUpdate(original ?? node, ctx.ItemInstance);
            return decorationName ==null? (node.AsCorrelationName == null ? string.Empty : node.AsCorrelationName.CorrelationName.Value.GetName(NameFormat.Normal)): decorationName.GetName(NameFormat.Normal);
        }

        /// <summary>
        /// A FROM option is always added first, even when CreateNewFrom returns null; a WHERE
        /// option follows only for the WHERE form.
        /// </summary>
        private List<SqlUpdateOption> GetUpdateOptions(TdUpdateStatement node, TdUpdateWhereOrAllOption where, int deleteFromPosition, ref UpdateContextStruct localCtx)
        {
            var fromClause = GetFromClause(node);
            var updateOptions = new List<SqlUpdateOption>();
            var newFromClause = CreateNewFrom(localCtx.FromList, fromClause, deleteFromPosition);
            updateOptions.Add(Sql.UpdateFromOption(newFromClause));

            if (where != null && where.WhereOrAll.HasValue1)
            {
                updateOptions.Add(Sql.UpdateWhereOption(where.WhereOrAll.Value1));
            }

            return updateOptions;
        }

        private SqlFromClause GetFromClause(TdUpdateStatement node)
        {
            if (!node.FromNode.HasValue)
            {
                return null;
            }

            return node.FromNode.Value;
        }

        /// <summary>
        /// Registers the qualifier as a known table and records its plain name in NewItemsAdded so
        /// later occurrences count as local. The renamed table goes into FromList, where
        /// CreateNewFrom appends it after the remaining original FROM entries.
        /// </summary>
        private void AddReferenceToLocalContext(SqlExprName referenceName, T12ToSnowReplacerContext context, SqlNameProvider nameProvider, ref UpdateContextStruct localContext)
        {
            KnownTableNamesHelper.AddKnownTableName(referenceName, context);
            string cleanName = referenceName.GetName(NameFormat.Normal);
            var newTable = nameProvider.GetNewName(referenceName);
            localContext.NewItemsAdded.Add(cleanName);
            localContext.FromList.Add(newTable);
        }

        /// <summary>
        /// Original entries minus the target come first, followed by the queued tables. Example:
        /// UPDATE T1 SET c = T2.c with no FROM yields FROM T2. UPDATE A ... FROM T1 A with nothing
        /// queued yields null, because the only entry was the target.
        /// </summary>
        private SqlFromClause CreateNewFrom(List<SqlName> list, SqlFromClause from, int deleteFromPosition)
        {
            // The copy keeps the count and order of entries, so deleteFromPosition still indexes
            // the right element.
            from = CreateNewFrom(from);

            if (list.Count > 0 || from != null)
            {
                List<SqlFromElement> fromList;
                var fromTables = GetFromTables(from, deleteFromPosition, out fromList);

                foreach (var item in list)
                {
                    fromTables.Add(Sql.TableOrQueryFactor(item));
                }

                // Null is returned only when an original FROM existed, lost its only entry to the
                // target, and nothing was queued.
                if (fromList == null || fromList.Count != 0 || fromTables.Count != 0)
                {
                    return Sql.FromClause(
                        true,
                        fromTables
                    );
                }
                else
                {
                    return null;
                }
            }

            return from;
        }

        /// <summary>
        /// Moves the FROM keyword's comments onto the first table so they survive the rebuilt
        /// clause; a clause whose keyword is absent is treated as no clause.
        /// </summary>
        private SqlFromClause CreateNewFrom(SqlFromClause from)
        {
            if (from != null && from.From.HasValue)
            {
                var byTableElems = from.Tables.ToList();
                var firstElem = byTableElems[0];
                var kwdFrom = from.From.Value;
                firstElem = CommentUtils.PreserveKeywordComments(kwdFrom, firstElem);
                byTableElems[0] = firstElem;
                var sequence = (Sequence<SqlFromElement, SqlComma>)byTableElems;

                return from.Copy(tables: sequence);
            }

            return null;
        }

        /// <summary>
        /// The out list lets the caller see whether an original FROM existed and how many entries
        /// remain after the target is removed; the returned list is a separate copy that receives
        /// the queued tables.
        /// </summary>
        private List<SqlFromElement> GetFromTables(SqlFromClause from, int deleteFromPosition, out List<SqlFromElement> fromList)
        {
            fromList = from != null ? from.Tables.ToList() : null;

            // Remove the updated table from the list, since it should not participate on the final from clause
            if (deleteFromPosition != -1 && fromList != null)
            {
                fromList.RemoveAt(deleteFromPosition);
            }

            if (fromList == null)
            {
                return new List<SqlFromElement>();
            }

            return new List<SqlFromElement>(fromList);
        }

        /// <summary>
        /// Only direct assignments of the SqlEql or TdEql form are decorated; any other set element
        /// is left untouched.
        /// </summary>
        private void DecorateColumnNames(SqlUpdateSetClause setClause, T12ToSnowReplacerContext ctx)
        {
            foreach (var item in setClause.SetClauseList)
            {
                //Obtains Left part of expression
                var expr =
                    (item as SqlUpdateSetExprElement)?.Expr;
                switch (expr)
                {
                    case SqlEql sqlEql:
                        Decorations.SetDecorationDontBind(sqlEql.Left, ctx.ItemInstance);
                        break;
                    case TdEql tdEql:
                        Decorations.SetDecorationDontBind(tdEql.Left, ctx.ItemInstance);
                        break;
                }
            }
        }

        /// <summary>
        /// Only assignments of the form col = X.y are examined, so the qualifier X of the right
        /// side is the candidate; left sides and more complex right sides add nothing.
        /// </summary>
        private void ExtractReferencesFromSetClause(
            SqlUpdateSetClause setClause,
            List<string> fromList,
            T12ToSnowReplacerContext ctx,
            SqlNameProvider nameProvider,
            string targetTableName,
            ref UpdateContextStruct localCtx
            )
        {
            foreach (var expr in setClause.SetClauseList)
            {
                if (expr is SqlUpdateSetExprElement byExpr && byExpr.Expr is SqlEql eql
                    && eql.Right is SqlQualifiedNameExpr qual && IsValidReference(qual, fromList, ctx, targetTableName, localCtx))
                {
                    AddReferenceToLocalContext(qual.Left, ctx, nameProvider, ref localCtx);
                }
            }
        }

        private void ExtractReferencesFromWhereClause(SqlWhereClause whereClause, List<string> fromList, T12ToSnowReplacerContext ctx,
            SqlNameProvider nameProvider, string targetTableName, ref UpdateContextStruct localCtx)
        {
            // Qualified names nested under another qualified name or inside a subquery are already
            // filtered out by SearchQualifiedNames.
            var qualifiedNames = SearchQualifiedNames(whereClause);

            // This search of variablenames should not cross the scope of subqueries so those ones are ignored
            foreach (var expr in qualifiedNames)
            {
                if (IsValidReference(expr, fromList, ctx, targetTableName, localCtx))
                {
                    AddReferenceToLocalContext(expr.Left, ctx, nameProvider, ref localCtx);
                }
            }
        }

        /// <summary>
        /// An alias is preferred over the table name, and derived tables count only when aliased:
        /// FROM T1 A, T2 gives ["A", "T2"]. Other element kinds are ignored.
        /// </summary>
        private List<string> GetFromTableNames(SqlFromClause from)
        {
            var fromList = new List<string>();
            foreach (var item in from.Tables)
            {
                if (item is SqlTableOrQueryFactor tableName)
                {
                    if (tableName.HasOptionType<SqlAsCorrelationName>())
                    {
                        fromList.Add(tableName.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName(NameFormat.Normal));
                        continue;
                    }

                    fromList.Add(tableName.TableOrQuery.GetName(NameFormat.Normal));
                }
                else if (item is SqlDerivedTableFactor deriveItem && deriveItem.HasOptionType<SqlAsCorrelationName>())
                {
                    fromList.Add(deriveItem.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName(NameFormat.Normal));
                }
            }

            return fromList;
        }

        /// <summary>
        /// For a forward alias the alias text is looked up; otherwise the target name is registered
        /// as known and looked up. The result is the view symbol's reference table, or null when
        /// the name is empty or no view symbol exists.
        /// </summary>
        private string GetTableReference(TdUpdateStatement update, T12ToSnowReplacerContext ctx, bool isForwardAlias, int deleteFromPosition)
        {
            string refEvaluator;

            if (update.FromNode.HasValue && isForwardAlias)
            {
                var tableFactor = update.FromNode.Value.Tables.ToList()[deleteFromPosition] as SqlTableOrQueryFactor;
                refEvaluator = tableFactor?.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName(NameFormat.Normal);
            }
            else
            {
                var tableName = (update.TargetTable.First as SqlUpdateTargetName)?.NameTarget;
                KnownTableNamesHelper.AddKnownTableName(tableName, ctx);
                refEvaluator = tableName?.GetName(NameFormat.Normal);
            }

            if (!string.IsNullOrEmpty(refEvaluator))
            {
                var symbol = ctx.GetSymbol<IViewSymbol>(refEvaluator);
                return symbol?.ReferenceTableName;
            }

            return null;
        }

        /// <summary>
        /// Returns the right part of a dotted name, the whole simple name, or an empty string for
        /// any other target, so db.T1 gives "T1".
        /// </summary>
        private string GetTargetTableName(TdUpdateStatement node)
        {
            var target = (node.TargetTable.First as SqlUpdateTargetName)?.NameTarget;
            string header = string.Empty;

            if (target is SqlDotName dName)
            {
                header = dName.Right.GetName(NameFormat.Normal);
            }
            else if (target is SqlSimpleName sName)
            {
                header = sName.GetName(NameFormat.Normal);
            }

            return header;
        }

        /// <summary>
        /// Returns the index of the first plain table entry that matches, or -1. foundAsAlias is
        /// reset to false on a miss, so it is true only for the entry that was found.
        /// </summary>
        private int FindTargetTableInFromClause(Option<SqlFromClause> fromNode, string updateReference, out bool foundAsAlias)
        {
            if (fromNode.HasValue)
            {
                var fromTables = fromNode.Value.Tables;

                for (int i = 0; i < fromTables.Count; i++)
                {
                    if (fromTables[i] is SqlTableOrQueryFactor tableFactor)
                    {
                        if (IsTargetTable(tableFactor, updateReference, out foundAsAlias))
                        {
                            return i;
                        }
                    }
                }
            }

            foundAsAlias = false;
            return -1;
        }

        /// <summary>
        /// When the entry has an alias, only the alias is compared and the table name is ignored;
        /// the comparison is case-insensitive.
        /// </summary>
        private bool IsTargetTable(SqlTableOrQueryFactor tableFactor, string targetTable, out bool targetNameIsAlias)
        {
            var alias = tableFactor.GetTableAlias();
            targetNameIsAlias = alias != null;

            var names =  !targetNameIsAlias ? tableFactor.TableOrQuery : alias;
            return names.GetName(NameFormat.Normal).Equals(targetTable, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True means the qualifier names a table that must be added to FROM. For "db.T2" the
        /// segment "T2" is also tested. With UPDATE T1 SET c = 1 WHERE T1.k = T2.k and no FROM, T1
        /// is local and T2 is valid.
        /// </summary>
        private bool IsValidReference(SqlQualifiedNameExpr nameExpr, List<string> fromList, T12ToSnowReplacerContext ctx,
            string targetTableName, UpdateContextStruct localCtx)
        {
            var name = nameExpr.Left.GetName(NameFormat.Normal);
            // Only the segment after the first dot is taken, so "a.b.c" is tested as "b".
            var tableName = name.Contains('.') ? name.Split('.')[1] : name;
            var varName = nameExpr.Right.GetName(NameFormat.Normal);
            // Here the column part, not the qualifier, is checked against local variable symbols.
            bool isVariableName = ctx.GetSymbol<ILocalVariableSymbol>(varName) != null;
            bool inFromList = fromList.Any(str => str.Equals(name, StringComparison.OrdinalIgnoreCase) || str.Equals(tableName, StringComparison.OrdinalIgnoreCase));
            // "tableName.Equals(name)" is for case "Table.Field = ...", because td perform an implicit join since tableFactor is missing
            bool isLocalRef = tableName.Equals(targetTableName, StringComparison.OrdinalIgnoreCase) || inFromList || localCtx.NewItemsAdded.Contains(name, StringComparer.OrdinalIgnoreCase);
            // A qualifier that names a for-loop record is a record field access rather than a
            // table.
            bool forLoopRecordDefined = TdForLoopRecordField.IsRecord(name, ctx.SymbolResolver);
            return !(isVariableName || isLocalRef || forLoopRecordDefined);
        }

        /// <summary>
        /// Collects, in pre-order, the qualified names in the WHERE condition that have no
        /// qualified-name or subquery ancestor, so the inner parts of a nested name and the names
        /// inside subqueries are skipped.
        /// </summary>
        private List<SqlQualifiedNameExpr> SearchQualifiedNames(SqlWhereClause where)
        {
            var result = new List<SqlQualifiedNameExpr>();
            SearchState state = new SearchState();
            var searcher = new Searcher<SearchState>();
            searcher.Spec = RSpec<ReplaceState>.New<SqlQualifiedNameExpr, SearchState>((name, localCtx) =>
            {
                bool parentIsSubQuery = false;

                foreach (var item in localCtx.GetParents())
                {
                    // here only top-level QualifiedNameExpr are acceptable, exceptions are subqueries which change context and fulfill a list of things
                    // that caused is name being pickup despite not being part of the table
                    // Examples:
                    // SELECT csn FROM Table.Invoice WHERE Invoice.csn = 3492724 AND Invoice.digt_type_cd IN ('stamp','sig')
                    if (item is SqlQualifiedNameExpr || item is SqlSubQuery)
                    {
                        parentIsSubQuery = true;
                        break;
                    }
                }

                if (!parentIsSubQuery)
                {
                    result.Add(name);
                }
            });

            // Parent tracking is enabled before Execute because the callback relies on GetParents
            // to find ancestors.
            state.EnableParentTracking();

            searcher.Execute(where.Condition, Traversal.PreOrder, state);
            return result;
        }

        /// <summary>
        /// Builds the name from the view's reference table text and qualifies it with the same
        /// context settings used in BeforeChildren.
        /// </summary>
        private SqlName SetTableReferenceForView( T12ToSnowReplacerContext ctx, string tableReferenceName)
        {
            // View is not converted yet but it has a Symbol
            var target = CommonUtils.EmitSqlName(tableReferenceName);
            var provider = new TdNameProvider(ctx.CustomSchemaName, ctx.CustomDatabaseName,
            ctx.CustomSchemaNameFromTag, ctx.UseExistingNameQualification, ctx.DisplaceDatabaseAsSchema);
            target = provider.GetNewName(target);
            return target;
        }

        /// <summary>
        /// Keeps only the column part of the left side and prefixes the alias, so T1.c with alias A
        /// becomes A.c. It returns null and adds nothing when the column or alias is empty, which
        /// leaves that assignment out of the rebuilt list.
        /// </summary>
        private SqlEql TransformEqExpr(string aliasName, SqlEmit sql, List<SqlUpdateSetElement> exprList, SqlEql eq)
        {
            var exprName = (eq.Left as SqlSingleNameExpr) ?? (eq.Left as SqlQualifiedNameExpr)?.Right;
            var leftString = exprName?.GetName(NameFormat.Normal).Trim() ?? string.Empty;

            if (string.IsNullOrEmpty(leftString) || string.IsNullOrEmpty(aliasName))
            {
                return null;
            }

            var newLeftExpr = CommonUtils.EmitSqlExprName(aliasName + "." + leftString);
            exprList.Add(sql.UpdateSetExprElement(sql.Eql(newLeftExpr, eq.Right)));
            return eq;
        }

        /// <summary>
        /// Rebuilds the SET list: SqlEql assignments are re-qualified by the alias, and any other
        /// expression is kept as it is with an issue decoration. Elements that are not
        /// SqlUpdateSetExprElement are not copied into the result.
        /// </summary>
        private List<SqlUpdateSetElement> TransformSetClauseList(TdUpdateStatement node, string aliasName, T12ToSnowReplacerContext ctx)
        {
            var result = new List<SqlUpdateSetElement>();

            foreach (var setExpr in node.SetClause.SetClauseList)
            {
                if (setExpr is SqlUpdateSetExprElement byExpr)
                {
                    if (byExpr.Expr is SqlEql eql)
                    {
                        TransformEqExpr(aliasName, Sql, result, eql);
                    }
                    else
                    {
                        //We should never reach here
                        var node2 = byExpr.Expr;
                        if (setExpr is ILocatable localizable)
                        {
                            // The location starts at its default and is filled through the ref
                            // parameter; its line number goes into the issue text, and "unknown
                            // line" is used when the element cannot report a location.
                            Location loc = default;
                            localizable.GetLocation(ctx.CurrentFileLocator, ref loc);
                            EwiProcessor.AddEwiDecoration(node2, node2, ctx, IssueName.ConvertedCodeDoNotHaveQualifiedNames, CommentPos.Before, loc.Line.ToString());
                        }
                        else
                        {
                            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ConvertedCodeDoNotHaveQualifiedNames, CommentPos.Before, "unknown line");
                        }
                        result.Add(Sql.UpdateSetExprElement(node2));
                    }
                }
            }

            return result;
        }
    }
}
