/*
 * Finds T-SQL SELECT bodies that CROSS APPLY sys.dm_exec_sql_text to the sql_handle of a
 * sys.dm_exec_requests source, and marks those apply clauses as query-history lookups when the
 * body reads only the function's text column. For each body, EnterNodeLogic collects its cross
 * applies and passes each one to TryRecognize. TryRecognize checks the function, its alias, its
 * single argument and the requests source through the symbol resolver and the injected catalog
 * mapper. ReadsOnlyText then scans every name in the body, nested bodies included.
 * SetExecSqlTextQueryHistoryLookup is called only when both checks pass, and other shapes are left
 * as they were.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Marks the one proven query-text access pattern for execution-history
    /// lookup.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlExecSqlTextApplyPreprocess
        : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
    {
        private const string SystemSchema = "sys";
        private const string ExecSqlTextFunction = "dm_exec_sql_text";
        private const string ExecRequestsView = "dm_exec_requests";
        private const string SqlHandleColumn = "sql_handle";
        private const string TextColumn = "text";

        /// <summary>
        /// Output column names of dm_exec_sql_text, matched ignoring case. An unqualified reference
        /// to any of them makes ReadsOnlyText reject the body, because a bare name cannot be tied
        /// to the apply alias.
        /// </summary>
        private static readonly FrozenSet<string> ExecSqlTextColumns =
            new[] { "dbid", "objectid", "number", "encrypted", TextColumn }
                .ToFrozenSet(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Confirms that resolved symbols are built-in catalog objects and supplies the mapping
        /// whose target object becomes the query-history view name.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        /// <summary>
        /// MEF builds the delegate through this constructor and supplies the exported mapper.
        /// </summary>
        [ImportingConstructor]
        public TSqlExecSqlTextApplyPreprocess(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override void EnterNodeLogic(TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            // Each apply is judged on its own, so several applies in one body can be marked.
            foreach (var apply in CrossApplies(node))
            {
                // The && short-circuits, so ReadsOnlyText runs only after recognition has filled
                // textAlias.
                if (TryRecognize(
                        node,
                        apply,
                        ctx,
                        out var requestsAlias,
                        out var textAlias,
                        out var queryHistoryView) &&
                    ReadsOnlyText(node, textAlias))
                {
                    apply.SetExecSqlTextQueryHistoryLookup(
                        ctx.ItemInstance,
                        requestsAlias,
                        textAlias,
                        queryHistoryView);
                }
            }

            // The base logic runs only after this body's applies have been marked.
            base.EnterNodeLogic(node, ctx);
        }

        /// <summary>
        /// Returns the CROSS APPLY clauses reachable through joins and parentheses in this body's
        /// FROM clause, left side before right. A missing FROM clause gives an empty list.
        /// Derived-table queries are not entered, because factors fall to the default case.
        /// </summary>
        private static List<TSqlCrossOuterApplyClause> CrossApplies(
            TSqlSelectBody selectBody)
        {
            var applies = new List<TSqlCrossOuterApplyClause>();
            var tables = selectBody.FromClause?.Tables;
            if (tables is null)
            {
                return applies;
            }

            foreach (var tableReference in tables.OfType<SqlTableReference>())
            {
                CollectCrossApplies(tableReference, applies);
            }

            return applies;
        }

        private static void CollectCrossApplies(
            SqlTableReference tableReference,
            List<TSqlCrossOuterApplyClause> applies)
        {
            switch (tableReference)
            {
                case SqlParenthesizedJoinedTable parenthesized:
                    CollectCrossApplies(parenthesized.Element, applies);
                    return;
                case SqlJoinedTable joined:
                    CollectCrossApplies(joined.TableReference, applies);
                    // OUTER APPLY uses the same clause type, so only the "Cross" keyword is kept.
                    if (joined.Join is TSqlCrossOuterApplyClause apply &&
                        string.Equals(
                            apply.CrossOuter.Text,
                            "Cross",
                            System.StringComparison.OrdinalIgnoreCase))
                    {
                        applies.Add(apply);
                    }

                    // The right operand is walked as well, so applies inside a parenthesized or
                    // joined right side are found.
                    if (joined.Join?.TableReference2 is { HasValue: true } nestedReference)
                    {
                        CollectCrossApplies(nestedReference.Value, applies);
                    }

                    return;
                default:
                    return;
            }
        }

        private bool TryRecognize(
            TSqlSelectBody selectBody,
            TSqlCrossOuterApplyClause apply,
            TSqlPreProcessContext ctx,
            out string requestsAlias,
            out string textAlias,
            out string queryHistoryView)
        {
            // The outputs are cleared first, so every false return leaves them as empty strings.
            requestsAlias = string.Empty;
            textAlias = string.Empty;
            queryHistoryView = string.Empty;

            // The right side must be a table-valued function call with no table hints that
            // resolves to sys.dm_exec_sql_text and has a one-part plain alias. For example, CROSS
            // APPLY sys.dm_exec_sql_text(r.sql_handle) AS t yields textAlias "t".
            if (apply.TableReference2 is not { HasValue: true } rightValue ||
                rightValue.Value is not SqlTableValuedFunctionCall call ||
                call.GetOption<TSqlWithTableHintClause>() is not null ||
                !IsExecSqlText(call, ctx) ||
                call.GetOption<SqlAsCorrelationName>() is not { CorrelationName.HasValue: true } textName ||
                !TryGetRegularIdentifier(textName.CorrelationName.Value, out textAlias))
            {
                return false;
            }

            // There must be exactly one argument, a qualified name whose column is sql_handle and
            // whose left part is a plain one-part identifier. For example, r.sql_handle yields
            // requestsAlias "r", and any other argument shape fails.
            var arguments = call.ArgumentList?.Arguments;
            if (arguments is null || arguments.Count != 1 ||
                FunctionArgumentUtils.ToRegularArgument(arguments[0])?.Expr is not SqlQualifiedNameExprBase handle ||
                !string.Equals(
                    handle.GetName(NameFormat.Regular),
                    SqlHandleColumn,
                    System.StringComparison.OrdinalIgnoreCase) ||
                !TryGetRegularIdentifier(handle.GetLeftPart(), out requestsAlias))
            {
                return false;
            }

            // Resolve the qualified request column rather than the public
            // alias: T-SQL derived tables can shadow catalog view names.
            if (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(handle.GetName(NameFormat.CleanButQualify)) is not
                { Parent: IDdlSymbol symbol } ||
                !systemCatalogMapper.IsBuiltinViewOrTable(symbol) ||
                !SystemSchema.Equals(symbol.SchemaName, System.StringComparison.OrdinalIgnoreCase) ||
                !ExecRequestsView.Equals(symbol.ObjectName, System.StringComparison.OrdinalIgnoreCase) ||
                !systemCatalogMapper.TryGetMapping(symbol, out var mapping) ||
                mapping is null ||
                !NamesRequestFactor(selectBody, requestsAlias, ctx))
            {
                return false;
            }

            // The mapped target object becomes the view name, and an empty one rejects the match.
            queryHistoryView = mapping.TargetObject;
            return !string.IsNullOrEmpty(queryHistoryView);
        }

        /// <summary>
        /// Confirms that the argument's alias belongs to a FROM factor of this same body and that
        /// the factor resolves to built-in sys.dm_exec_requests. The first factor whose alias
        /// matches decides the result. Factors without an alias are passed over, and finding no
        /// match gives false.
        /// </summary>
        private bool NamesRequestFactor(
            TSqlSelectBody selectBody,
            string requestsAlias,
            TSqlPreProcessContext ctx)
        {
            foreach (var factor in DirectFactors(selectBody))
            {
                if (factor.GetTableAlias() is { } alias &&
                    string.Equals(
                        alias.GetName(NameFormat.CleanButQualify),
                        requestsAlias,
                        System.StringComparison.OrdinalIgnoreCase))
                {
                    var symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(
                        factor.TableOrQuery.GetName(NameFormat.CleanButQualify));
                    // A table name that does not resolve gives a null symbol and therefore false.
                    return symbol is not null &&
                        systemCatalogMapper.IsBuiltinViewOrTable(symbol) &&
                        SystemSchema.Equals(symbol.SchemaName, System.StringComparison.OrdinalIgnoreCase) &&
                        ExecRequestsView.Equals(symbol.ObjectName, System.StringComparison.OrdinalIgnoreCase);
                }
            }

            return false;
        }

        /// <summary>
        /// Flattens the FROM tree into its table-or-query factors, including operands inside
        /// parentheses and join right sides.
        /// </summary>
        private static List<SqlTableOrQueryFactor> DirectFactors(TSqlSelectBody selectBody)
        {
            var factors = new List<SqlTableOrQueryFactor>();
            var tables = selectBody.FromClause?.Tables;
            if (tables is null)
            {
                return factors;
            }

            foreach (var tableReference in tables.OfType<SqlTableReference>())
            {
                CollectFactors(tableReference, factors);
            }

            return factors;
        }

        private static void CollectFactors(
            SqlTableReference tableReference,
            List<SqlTableOrQueryFactor> factors)
        {
            switch (tableReference)
            {
                // A factor is a leaf, and its own contents, such as a derived table's query, are
                // not walked.
                case SqlTableOrQueryFactor factor:
                    factors.Add(factor);
                    return;
                case SqlParenthesizedJoinedTable parenthesized:
                    CollectFactors(parenthesized.Element, factors);
                    return;
                case SqlJoinedTable joined:
                    CollectFactors(joined.TableReference, factors);
                    if (joined.Join?.TableReference2 is { HasValue: true } nestedReference)
                    {
                        CollectFactors(nestedReference.Value, factors);
                    }

                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Resolves the call instead of reading its written name, so only the built-in function in
        /// schema sys passes, matched ignoring case.
        /// </summary>
        private static bool IsExecSqlText(
            SqlTableValuedFunctionCall call,
            TSqlPreProcessContext ctx)
        {
            var symbol = ctx.SymbolResolver.GetSymbol<ITableValuedFunction>(call);
            return symbol is not null &&
                symbol.IsBuiltInElement &&
                SystemSchema.Equals(symbol.SchemaName, System.StringComparison.OrdinalIgnoreCase) &&
                ExecSqlTextFunction.Equals(symbol.ObjectName, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Accepts only a one-part name that starts with a letter or underscore and continues with
        /// letters, digits or underscores. For example, "r" and "_req" pass, while "dbo.r", "1r"
        /// and "my alias" fail. char.IsLetter also accepts non-ASCII letters.
        /// </summary>
        private static bool TryGetRegularIdentifier(ISqlName name, out string identifier)
        {
            identifier = string.Empty;
            // Names counts the name's parts, so any dotted name is refused here.
            if (name.Names.Count() != 1)
            {
                return false;
            }

            var value = name.GetName(NameFormat.CleanButQualify);
            if (string.IsNullOrEmpty(value) ||
                !(char.IsLetter(value[0]) || value[0] == '_') ||
                !value.All(character => char.IsLetterOrDigit(character) || character == '_'))
            {
                return false;
            }

            identifier = value;
            return true;
        }

        /// <summary>
        /// Returns true only when the body uses the apply alias solely for its text column and
        /// never mentions a dm_exec_sql_text column name unqualified.
        /// </summary>
        private static bool ReadsOnlyText(
            TSqlSelectBody selectBody,
            string textAlias)
        {
            // Wildcards expand source columns; they are not resolver columns.
            if (selectBody.HasWildcardProjection() ||
                selectBody.DescendentCompounds(false)
                    .OfType<TSqlSelectBody>()
                    .Any(nested => nested.HasWildcardProjection()))
            {
                return false;
            }

            // Names in dm_exec_sql_text's own function and apply alias are not
            // resolver columns. Unqualified text could also be another derived
            // table's output, so leave that shape in the generic pipeline.
            var skippedCompounds = NamesThatAreNotColumnReferences(selectBody);
            // The walk covers nested compounds too, so a subquery reading t.dbid also blocks the
            // mark.
            foreach (var compound in selectBody.DescendentCompounds(false))
            {
                if (skippedCompounds.Contains(compound))
                {
                    continue;
                }

                // For example, t.text passes, while t.dbid or t.objectid rejects the body.
                // Qualified names with another left part, such as r.sql_handle, are allowed.
                if (compound is SqlQualifiedNameExprBase qualifiedName)
                {
                    // Delimiters are stripped before comparing, so [t].[text] counts the same as
                    // t.text.
                    if (string.Equals(
                            qualifiedName.GetLeftPart().GetName(NameFormat.CleanButQualify).StripIdentifierDelimiters(),
                            textAlias,
                            System.StringComparison.OrdinalIgnoreCase) &&
                        !string.Equals(
                            qualifiedName.GetName(NameFormat.Regular).StripIdentifierDelimiters(),
                            TextColumn,
                            System.StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }

                    // The qualified name and its parts go into the skip set, so any of its parts
                    // visited later in the walk is not judged again as an unqualified name.
                    AddCompoundAndDescendants(skippedCompounds, qualifiedName);
                }
                else if (compound is SqlExprName nameExpression &&
                    ExecSqlTextColumns.Contains(nameExpression.GetName(NameFormat.Regular).StripIdentifierDelimiters()))
                {
                    // Unqualified dbid/text may be another source such as
                    // dm_exec_sql_text(sql_handle).dbid. Do not rewrite it.
                    return false;
                }
            }

            // Reached only when no wildcard, no non-text column of the alias and no bare
            // dm_exec_sql_text column name appears anywhere in the body.
            return true;
        }

        /// <summary>
        /// Collects nodes that are written as names but are not column references: the table names
        /// of factors, table-valued and scalar function names, AS aliases and correlation names,
        /// each with its descendants. A variable name is added alone. For example, in
        /// sys.dm_exec_sql_text(r.sql_handle) AS t, the function name and the alias t are skipped,
        /// while the argument r.sql_handle is still checked, because only tvf.Name is added.
        /// </summary>
        private static HashSet<ICompound> NamesThatAreNotColumnReferences(
            TSqlSelectBody selectBody)
        {
            var skipped = new HashSet<ICompound>();
            foreach (var compound in selectBody.DescendentCompounds(false))
            {
                switch (compound)
                {
                    case SqlTableOrQueryFactor factor:
                        AddCompoundAndDescendants(skipped, factor.TableOrQuery);
                        break;
                    case SqlTableValuedFunctionCall tvf:
                        AddCompoundAndDescendants(skipped, tvf.Name);
                        break;
                    case SqlFunctionExpr function:
                        AddCompoundAndDescendants(skipped, function.Name);
                        break;
                    case SqlAsClause alias:
                        AddCompoundAndDescendants(skipped, alias);
                        break;
                    case SqlAsCorrelationName alias:
                        AddCompoundAndDescendants(skipped, alias);
                        break;
                    case TSqlAtNameExpr variableName:
                        skipped.Add(variableName);
                        break;
                }
            }

            return skipped;
        }

        /// <summary>
        /// Adds the node itself together with every compound below it.
        /// </summary>
        private static void AddCompoundAndDescendants(
            HashSet<ICompound> skipped,
            ICompound compound)
        {
            skipped.Add(compound);
            foreach (var nested in compound.DescendentCompounds(false))
            {
                skipped.Add(nested);
            }
        }
    }

    /// <summary>
    /// Used by ReadsOnlyText on the outer body and on each nested select body.
    /// </summary>
    internal static class TSqlSelectBodyWildcardExtensions
    {
        /// <summary>True when the select list holds a * or a qualified t.* column.</summary>
        public static bool HasWildcardProjection(this TSqlSelectBody selectBody) =>
            selectBody.Columns.Any(column => column is ISqlSelectAllColumns { HasAsterisk: true });
    }
}
