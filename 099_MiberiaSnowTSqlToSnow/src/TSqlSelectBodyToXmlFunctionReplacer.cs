using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Declarations;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Rewrites a query that carries a T-SQL FOR XML PATH clause, or a flat FOR XML EXPLICIT form, for SnowFlake.
    /// 
    /// FOR XML PATH can't be translated with a SQL keyword. The clause is replaced by a call to the FOR_XML_UDF user
    /// defined function, a concatenated XML element document, or a LISTAGG aggregation depending on the
    /// clause shape.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectBodyToXmlFunctionReplacer : TSqlSingleReplaceAstDelegate<TSqlSelectBody, TSqlSelectBody, TSqlToSnowContext>
    {
        /// <summary>
        /// The FOR_XML_UDF user defined function registered with the UDF manager.
        /// </summary>
        const string ForXmlUdf = "FOR_XML_UDF";

        const string EmptyPath = "''";

        const string PathWithUnresolvedAsterisk = "PATH OVER AN ASTERISK WHOSE COLUMNS COULD NOT BE RESOLVED";

        readonly ITSqlSupersededDeclarationCensus census;

        [ImportingConstructor]
        public TSqlSelectBodyToXmlFunctionReplacer(ITSqlSupersededDeclarationCensus census)
        {
            this.census = census;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Primary;

        protected override bool IsApplicable(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            if (TSqlForXmlExplicitFlatLowering.IsLowered(node, ctx, census))
            {
                return true;
            }
            // Applies either to the flat EXPLICIT form or to a node decorated with a FOR XML PATH
            // element name.
            return !string.IsNullOrEmpty(TSqlDecorations.GetElementForXMLClause(node, ctx.ItemInstance));
        }

        protected override TSqlSelectBody NewNode(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            //  FOR XML EXPLICIT flat form lowers to concatenation branches before FOR XML PATH decoration decisions.
            if (TSqlForXmlExplicitFlatLowering.IsLowered(node, ctx, census))
            {
                var loweredNode = TSqlForXmlExplicitFlatSelectBodyRewrite.Lower(node, ctx);
                if (loweredNode is null)
                {
                    // When the flat EXPLICIT form cannot be lowered, the node is kept unchanged
                    // and flagged.
                    EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnknownExpressionType, default(CommentPos), "EXPLICIT");
                    return node;
                }
                return loweredNode;
            }

            var decoratedNode = GetDecoratedNode(node, ctx);
            var elementName = TSqlDecorations.GetElementForXMLClause(decoratedNode, ctx.ItemInstance);
            var rootName = TSqlDecorations.GetElementForXMLWithRootClause(decoratedNode, ctx.ItemInstance);

            if (string.IsNullOrEmpty(elementName))
            {
                //  FOR XML AUTO is not FOR XML PATH. Never apply the PATH rewrite unless the PATH decoration was set.
                return node;
            }
            if (IsEmptyPath(elementName) && string.IsNullOrEmpty(rootName))
            {
                //  FOR XML PATH('') emits the concatenated string values unchanged.
                return TransformEmptyPathToListagg(node, decoratedNode, ctx);
            }

            //  FOR XML PATH('row') over named element columns with value renderings lowers to an XML document
            //  string built from the rendered element values.
            var elementDocument = TSqlDecorations.GetForXmlPathElementDocument(decoratedNode, ctx.ItemInstance);
            var valueRenderings = TSqlDecorations.GetForXmlValueRenderings(decoratedNode, ctx.ItemInstance);
            var unresolvedAsteriskColumns = TSqlDecorations.GetForXmlPathAsteriskColumns(decoratedNode, ctx.ItemInstance);
            if (!string.IsNullOrEmpty(elementDocument) && !string.IsNullOrEmpty(valueRenderings))
            {
                var elementColumns = TryReadElementColumns(node, ctx, unresolvedAsteriskColumns);
                // The element document is built only when every projected column maps to exactly
                // one value rendering; a count mismatch falls through to the FOR_XML_UDF path
                // rather than pairing values with the wrong renderings.
                if (elementColumns is not null && valueRenderings.Length == elementColumns.Count)
                {
                    var elementDocumentRoot = TSqlDecorations.GetForXmlPathElementDocumentRoot(decoratedNode, ctx.ItemInstance);
                    EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ForXmlPathElementDocument);
                    return TransformToElementDocument(node, ctx, elementColumns, valueRenderings, elementDocument, elementDocumentRoot);
                }
            }

            var argumentBaseList = ConvertColumnsToObjectConstructArguments(node, ctx);
            if (argumentBaseList is null)
            {
                // An asterisk that cannot be expanded leaves the query unconverted and flagged,
                // rather than emitting a partial OBJECT_CONSTRUCT.
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnknownExpressionType, default(CommentPos), PathWithUnresolvedAsterisk);
                return node;
            }
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ForXmlPathElementDocument);
            return TransformToForXmlUdf(node, ctx, argumentBaseList, elementName, rootName);
        }

        /// <summary>
        /// Returns the original node when it carries the FOR XML decoration, or the visited node otherwise.
        /// </summary>
        static TSqlSelectBody GetDecoratedNode(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            // The FOR XML decoration may sit on the original node rather than on the visited copy,
            // so it is read from whichever one carries it.
            if (ctx.OriginalNode is TSqlSelectBody originalBody
                && !string.IsNullOrEmpty(TSqlDecorations.GetElementForXMLClause(originalBody, ctx.ItemInstance)))
            {
                return originalBody;
            }
            return node;
        }

        static bool IsEmptyPath(string elementName)
        {
            return elementName == EmptyPath;
        }

        /// <summary>
        /// Folds the selected values into one LISTAGG string aggregate.
        /// 
        /// SQL Server concatenates FOR XML PATH('') rows in the row order of the query. When that order is known it is
        /// moved to LISTAGG's WITHIN GROUP (ORDER BY ...) clause.
        /// </summary>
        TSqlSelectBody TransformEmptyPathToListagg(TSqlSelectBody node, TSqlSelectBody decorated, TSqlToSnowContext ctx)
        {
            //  When the decoration asks for it, the column is split into its value and its separator, and the
            //  separator becomes the LISTAGG delimiter.
            var listaggSeparator = (SqlExpr)Sql.LiteralExpr(Sql.Literal((LiteralValue)string.Empty));
            SqlExpr column;
            SqlExpr separator;
            // The separator split is tried only when the decoration asks for it; if the split
            // fails, the single or multi column branches below take over.
            if (TSqlDecorations.GetHoistForXmlListaggSeparator(decorated, ctx.ItemInstance)
                && TSqlForXmlStringAggMatcher.TrySplitSeparatedColumn(node, out separator, out column))
            {
                listaggSeparator = separator;
            }
            else if (node.Columns.Count == 1)
            {
                column = GetColumnExpression(node.Columns.First());
            }
            else
            {
                //  LISTAGG accepts exactly one argument. PATH('') with several columns concatenates the column values R1C1,
                //  R1C2, ... row major, so those values are folded into a CONCAT call.
                var concatenated = new List<SqlArgumentBase>();
                foreach (var projected in node.Columns)
                {
                    concatenated.Add(Sql.Argument(GetColumnExpression(projected)));
                }
                var concatenatedArguments = Sql.ArgumentList(concatenated);
                column = Sql.FunctionExpr(Sql.SingleNameExpr("CONCAT"), concatenatedArguments);
            }

            SqlWithinGroup? withinGroup = null;
            var selectBodyClauses = node.SelectBodyClauses;
            //  LISTAGG(...) WITHIN GROUP (ORDER BY ...) replaces the FOR XML PATH('') row order when declared.
            if (TSqlForXmlEmptyPathAggregate.TryReadRowOrder(decorated, out _)
                && TSqlForXmlEmptyPathAggregate.TryReadRowOrder(node, out var loweredSourceOrder) && loweredSourceOrder is not null)
            {
                //  The source row order moves into LISTAGG's WITHIN GROUP clause and leaves the SELECT.
                withinGroup = Sql.WithinGroup(true, true,
                    TSqlForXmlElementOrder.AsSourceOrders(loweredSourceOrder));
                // The ORDER BY is removed only after its keys were copied into WITHIN GROUP;
                // leaving it would sort the single aggregated row and keep keys that may no longer
                // be projected.
                selectBodyClauses = CommonUtils.RemoveElementsFromSequence<SqlSelectBodyClause, SqlOrderBy>(selectBodyClauses, null);
            }
            else if (TSqlForXmlEmptyPathAggregate.StatesRowOrderOrLimit(decorated)
                     || TSqlForXmlEmptyPathAggregate.StatesRowOrderOrLimit(node))
            {
                //  An ORDER BY or TOP keeps row order or a row limit in effect and LISTAGG's WITHIN GROUP has
                //  no order key to adopt.
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SemanticError);
            }

            var listagg = Sql.ListaggFunction(
                column,
                node.StartOptions.OfType<SqlSetQuantifierDistinct>().FirstOrDefault(),
                true,
                listaggSeparator,
                null,
                withinGroup);

            var selectColumns = new List<SqlExpr> { listagg };

            //  DISTINCT moves into LISTAGG, so it is removed from the select start options.
            var startOptions = CommonUtils.RemoveElementsFromSequence<ISqlSelectBodyStartOption, SqlSetQuantifierDistinct>(node.StartOptions, null);
            return node.Copy(startOptions, selectColumns, selectBodyClauses, ctx);
        }

        /// <summary>
        /// Removes the projection alias wrapper while the replacement is built.
        /// </summary>
        static SqlExpr GetColumnExpression(SqlExpr column)
        {
            return column is SqlExprAlias alias ? alias.Expr : column;
        }

        /// <summary>
        /// Reads the projection as a list of element name and value pairs.
        /// 
        /// Returns null when a column can't be read as an element or when no element is found.
        /// </summary>
        static List<KeyValuePair<string, SqlExpr>>? TryReadElementColumns(TSqlSelectBody node, TSqlToSnowContext ctx, string asteriskColumnNames)
        {
            var elementColumns = new List<KeyValuePair<string, SqlExpr>>();
            
            foreach (var column in node.Columns)
            {
                if (IsProjectedAsterisk(column))
                {
                    var expandedColumns = ExpandAsteriskColumns(column, node, asteriskColumnNames);
                    if (expandedColumns is null || !expandedColumns.All(pair => TSqlForXmlPathElementsMatcher.TryGetElementName(pair.Key, out _)))
                    {
                        return null;
                    }
                    elementColumns.AddRange(expandedColumns);
                }
                else if (TSqlForXmlFlatVariantMatcher.TryGetKeyAndValue(column, out var elementNameExpression, out var elementValue)
                    && TSqlForXmlPathElementsMatcher.TryGetElementName(elementNameExpression, out var elementName))
                {
                    elementColumns.Add(new KeyValuePair<string, SqlExpr>(elementName, elementValue));
                }
                else
                {
                    return null;
                }
            }

            return elementColumns.Count == 0 ? null : elementColumns;
        }

        /// <summary>
        /// Lowers a FOR XML PATH('row') projection over named element columns to an XML document string.
        ///
        /// Each row becomes a row element holding one child element per column, with the column value rendered as
        /// text and escaped. The row elements are aggregated with LISTAGG, in the query's row order when it has one.
        /// An empty aggregate becomes NULL. When the clause carries a root name, the row elements are wrapped in
        /// a root element.
        /// </summary>
        static TSqlSelectBody TransformToElementDocument(TSqlSelectBody node, TSqlToSnowContext ctx, List<KeyValuePair<string, SqlExpr>> elements, string renderings, string rowElement, string rootElement)
        {
            SqlWithinGroup? withinGroup = null;
            if (node.OrderByClause is not null)
            {
                //  LISTAGG(...) WITHIN GROUP (ORDER BY ...) takes the row order, with references to projected
                //  columns replaced by their values.
                withinGroup = Sql.WithinGroup(true, true, BuildRowOrder(node.OrderByClause, elements));
            }
            var listagg = Sql.ListaggFunction(BuildRowElement(elements, renderings, rowElement), null, true, Sql.LiteralExpr(string.Empty), null, withinGroup);
            //  An empty aggregate becomes NULL.
            SqlExpr rows = TSqlForXmlValueText.Call("NULLIF", listagg, Sql.LiteralExpr(string.Empty));
            if (!string.IsNullOrEmpty(rootElement))
            {
                //  The root name wraps the row elements.
                rows = Sql.Concatenation(Sql.Concatenation(Sql.LiteralExpr("<" + rootElement + ">"), rows), Sql.LiteralExpr("</" + rootElement + ">"));
            }

            var selectBodyClauses = CommonUtils.RemoveElementsFromSequence<SqlSelectBodyClause, SqlOrderBy>(
                CommonUtils.RemoveElementsFromSequence<SqlSelectBodyClause, TSqlForClause>(node.SelectBodyClauses, null),
                null);

            var selectColumns = new List<SqlExpr> { rows };
            // The start options are cleared, so DISTINCT and TOP on the source query don't carry
            // over to the document query.
            return node.Copy(null, selectColumns, selectBodyClauses, ctx);
        }

        /// <summary>
        /// Builds one row element, '<row' + COALESCE('>' + NULLIF(children, '') + '</row>', '/>'), that LISTAGG
        /// aggregates over the selected rows.
        /// </summary>
        static SqlExpr BuildRowElement(List<KeyValuePair<string, SqlExpr>> elements, string renderings, string rowElement)
        {
            // elements always holds at least one pair here, because TryReadElementColumns returns
            // null for an empty list.
            var rowText = BuildChildElement(elements[0], TSqlForXmlValueText.Decode(renderings, 0));
            for (var elementIndex = 1; elementIndex < elements.Count; elementIndex++)
            {
                rowText = Sql.Concatenation(rowText, BuildChildElement(elements[elementIndex], TSqlForXmlValueText.Decode(renderings, elementIndex)));
            }
            // NULLIF turns an empty child run into NULL, so the '>' + ... + '</row>' body becomes
            // NULL and COALESCE picks '/>'. A row whose children are all NULL therefore renders as
            // <row/> rather than <row></row>.
            var rowBody = Sql.Concatenation(Sql.Concatenation(Sql.LiteralExpr(">"), TSqlForXmlValueText
                .Call("NULLIF", rowText, Sql.LiteralExpr(string.Empty))), Sql.LiteralExpr("</" + rowElement + ">"));
            return Sql.Concatenation(Sql.LiteralExpr("<" + rowElement),
                TSqlForXmlValueText.Call("COALESCE", rowBody, Sql.LiteralExpr("/>")));
        }

        /// <summary>
        /// Builds one child element, COALESCE('<Name>' + escaped value + '</Name>', ''), with the value rendered as
        /// text by its rendering.
        /// </summary>
        static SqlExpr BuildChildElement(KeyValuePair<string, SqlExpr> element, TSqlForXmlValueRendering rendering)
        {
            var childText = Sql.Concatenation(Sql.Concatenation(Sql.LiteralExpr("<" + element.Key + ">"), TSqlForXmlEscapedText.AsElementText(TSqlForXmlValueText.AsDocumentText(element.Value, rendering))), Sql.LiteralExpr("</" + element.Key + ">"));
            // Concatenation with a NULL value yields NULL, so COALESCE drops the whole child
            // element for a NULL column instead of emitting an empty element.
            return TSqlForXmlValueText.Call("COALESCE", childText, Sql.LiteralExpr(string.Empty));
        }

        /// <summary>
        /// Replaces SELECT-list references in the FOR XML PATH row order by the values of the element projection.
        /// </summary>
        static SqlOrderBy BuildRowOrder(SqlOrderBy orderBy, List<KeyValuePair<string, SqlExpr>> elements)
        {
            var orders = new List<SqlOrderByValue>();
            foreach (var order in orderBy.Columns)
            {
                if (order is SqlOrderDirection direction
                    && direction.Expr is SqlExprName name
                    && name.Names.Count() == 1
                    && TryGetProjectedValue(name.Names.First(), elements, out var projectedValue))
                {
                    SqlDirection? sqlDirection = null;
                    if (direction.Direc.HasValue)
                    {
                        sqlDirection = direction.Direc.Value;
                    }
                    // A projected alias in the row order is replaced by its value, because aliases
                    // are not visible inside WITHIN GROUP; any other order item is kept as it
                    // stands.
                    orders.Add(Sql.OrderDirection(projectedValue, sqlDirection, null));
                }
                else
                {
                    orders.Add(order);
                }
            }

            return TSqlForXmlElementOrder.AsSourceOrders(Sql.OrderBy(orders));
        }

        static bool TryGetProjectedValue(string name, List<KeyValuePair<string, SqlExpr>> elements, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlExpr? value)
        {
            var elementName = TSqlForXmlDocumentTextMatcher.WrittenName(name);
            foreach (var element in elements)
            {
                // The element name is matched case insensitively after WrittenName normalizes the
                // order reference.
                if (string.Equals(element.Key, elementName, StringComparison.OrdinalIgnoreCase))
                {
                    value = element.Value;
                    return true;
                }
            }
            value = null;
            return false;
        }

        TSqlSelectBody TransformToForXmlUdf(TSqlSelectBody node, TSqlToSnowContext ctx, List<SqlArgumentBase> argumentBaseList, string elementName, string rootName)
        {
            // The UDF is registered with the UDF manager so that PUBLIC.FOR_XML_UDF is emitted
            // along with the converted code; when there is no UDF manager, the call is still
            // produced.
            ctx.UdfManager?.AddUDF(ForXmlUdf, ctx);
            //  The projected columns become OBJECT_CONSTRUCT arguments, passed to PUBLIC.FOR_XML_UDF with the
            //  element name and the optional root name.
            var forXmlArguments = Sql.ArgumentList(argumentBaseList);
            var objectConstruct = Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_CONSTRUCT"), forXmlArguments);

            argumentBaseList = [
                Sql.Argument(objectConstruct),
                Sql.Argument(Sql.SingleNameExpr(elementName)),
            ];
            if (!string.IsNullOrEmpty(rootName))
            {
                argumentBaseList.Add(Sql.Argument(Sql.SingleNameExpr(rootName)));
            }
            forXmlArguments = Sql.ArgumentList(argumentBaseList);
            var forXmlCall = Sql.FunctionExpr(Sql.SingleNameExpr("PUBLIC.FOR_XML_UDF"), forXmlArguments);

            var columns = new List<SqlExpr> { forXmlCall };
            // The FOR clause and every other select body clause are dropped, and the start options
            // are cleared.
            return node.Copy(null, columns, null, ctx);
        }

        static List<SqlArgumentBase>? ConvertColumnsToObjectConstructArguments(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            var columns = node.Columns;
            var argumentList = new List<SqlArgumentBase>();

            // Only a lone asterisk whose qualifier binds a FROM table factor, or an unqualified
            // one, is emitted unexpanded; any mix with other columns needs explicit name/value
            // pairs, so it goes through the loop.
            if (columns.Count == 1
                && IsProjectedAsterisk(columns.First()) && CanEmitAsteriskAsSoleArgument(columns.First(), node))
            {
                //  A lone asterisk bound to the FROM clause is passed to OBJECT_CONSTRUCT as it stands.
                argumentList.Add(Sql.Argument(columns.FirstOrDefault()));
                return argumentList;
            }

            var columnIndex = 0;
            foreach (var column in columns)
            {
                // columnIndex is 1 based and counts every projected column, asterisks included, so
                // a computed third column falls back to Column3.
                columnIndex++;
                if (IsProjectedAsterisk(column))
                {
                    // This overload expands from the table symbol in the symbol resolver, while
                    // the element document path expands from decorated column names.
                    var expandedColumns = ExpandAsteriskColumns(column, node, ctx);
                    //  An unexpandable asterisk aborts the whole rewrite: appending OBJECT_CONSTRUCT(Name, Value) pairs
                    //  for the resolved columns while the asterisk still sits unexpanded would build a malformed
                    //  construct.
                    if (expandedColumns is null)
                    {
                        return null;
                    }
                    foreach (var expandedColumn in expandedColumns)
                    {
                        argumentList.Add(Sql.Argument(Sql.LiteralExpr(expandedColumn.Key)));
                        argumentList.Add(Sql.Argument(expandedColumn.Value));
                    }
                    continue;
                }

                //  Each column adds its element name followed by its value.
                switch (column)
                {
                    case SqlExprAlias alias:
                        // The alias text in Snowflake spelling becomes the object key, and
                        // therefore the element name.
                        argumentList.Add(Sql.Argument(Sql.LiteralExpr(alias.Alias.Value.Name.GetName(NameFormat.SnowFlakeFormat))));
                        argumentList.Add(Sql.Argument(alias.Expr));
                        break;
                    case TSqlQualifiedNameExpr qualifiedNameExpr:
                        argumentList.Add(Sql.Argument(Sql.LiteralExpr(qualifiedNameExpr.GetName(NameFormat.SnowFlakeFormat))));
                        argumentList.Add(Sql.Argument(qualifiedNameExpr));
                        break;
                    case TSqlSingleNameExpr cell:
                        argumentList.Add(Sql.Argument(Sql.LiteralExpr(cell.Name.Text)));
                        argumentList.Add(Sql.Argument(cell));
                        break;
                    default:
                        argumentList.Add(Sql.Argument(Sql.LiteralExpr(BuildComputedColumnElementName(column, columnIndex, ctx))));
                        argumentList.Add(Sql.Argument(column));
                        break;
                }
            }
            return argumentList;
        }

        static bool IsProjectedAsterisk(SqlExpr column)
        {
            return column is SqlQualifiedAsterisk || column is ISqlSelectAllColumns { HasAsterisk: true };
        }

        /// <summary>
        /// Returns true when an unqualified asterisk is read, or when the asterisk qualifier binds a FROM clause
        /// table factor.
        /// </summary>
        static bool CanEmitAsteriskAsSoleArgument(SqlExpr column, TSqlSelectBody node)
        {
            if (!TryGetAsteriskQualifierChain(column, out var qualifierChain))
            {
                return false;
            }
            if (qualifierChain.Count == 0)
            {
                return true;
            }
            return FindAsteriskTableFactor(qualifierChain, node) is not null;
        }

        /// <summary>
        /// Expands an asterisk column into name and column expression pairs from the decorated column names.
        /// </summary>
        /// <returns>
        /// The pairs, or <see langword="null" /> when the asterisk couldn't be expanded.
        /// </returns>
        static List<KeyValuePair<string, SqlExpr>>? ExpandAsteriskColumns(SqlExpr column, TSqlSelectBody node, string asteriskColumnNames)
        {
            // An asterisk with an ignored column list, a qualifier that isn't one bare name, or a
            // qualifier that binds no FROM factor cannot be expanded.
            if (column is ISqlSelectAllColumns selectAll && selectAll.IgnoredColumns is { Count: > 0 }
                || !TryGetAsteriskQualifier(column, out var qualifier, out var qualifierChain)
                || FindAsteriskTableFactor(qualifierChain, node) is null)
            {
                return null;
            }
            var qualifierPrefix = string.Empty;
            if (!string.IsNullOrEmpty(qualifier))
            {
                qualifierPrefix = qualifier + ".";
            }
            var expandedColumns = new List<KeyValuePair<string, SqlExpr>>();
            // The decorated names arrive as one string separated by the unit separator character
            // U+001F, one name per column of the asterisk. An empty string splits into one empty
            // name, which fails IsBareIdentifier and aborts the expansion.
            foreach (var columnName in asteriskColumnNames.Split('\u001F'))
            {
                if (!IsBareIdentifier(columnName))
                {
                    return null;
                }
                expandedColumns.Add(new KeyValuePair<string, SqlExpr>(columnName, Sql.SingleNameExpr(qualifierPrefix + columnName)));
            }
            return expandedColumns.Count == 0 ? null : expandedColumns;
        }

        /// <summary>
        /// Expands an asterisk column into name and column expression pairs from the columns of the table symbol the
        /// asterisk binds in the context's symbol resolver.
        /// </summary>
        /// <returns>
        /// The pairs, or <see langword="null" /> when the asterisk couldn't be expanded.
        /// </returns>
        static List<KeyValuePair<string, SqlExpr>>? ExpandAsteriskColumns(SqlExpr column, TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            if (column is ISqlSelectAllColumns selectAll && selectAll.IgnoredColumns is { Count: > 0 }
                || !TryGetAsteriskQualifier(column, out var qualifier, out var qualifierChain))
            {
                return null;
            }
            //  The qualifier must bind a FROM clause table factor whose table symbol is known.
            if (FindAsteriskTableFactor(qualifierChain, node) is not { } asteriskFactor
                || ctx.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol>(asteriskFactor.TableOrQuery.GetName(NameFormat.FullNameFormat)) is not { } symbol)
            {
                return null;
            }
            var qualifierPrefix = string.Empty;
            if (!string.IsNullOrEmpty(qualifier))
            {
                qualifierPrefix = qualifier + ".";
            }
            var expandedColumns = new List<KeyValuePair<string, SqlExpr>>();
            foreach (var symbolMember in symbol.Symbols)
            {
                if (symbolMember is Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol columnSymbol)
                {
                    // A column name Snowflake would read back differently unquoted aborts the
                    // expansion, since the name is emitted bare both as the key and in the column
                    // reference.
                    if (!IsBareIdentifier(columnSymbol.Name))
                    {
                        return null;
                    }
                    expandedColumns.Add(new KeyValuePair<string, SqlExpr>(columnSymbol.Name, Sql.SingleNameExpr(qualifierPrefix + columnSymbol.Name)));
                }
            }
            return expandedColumns.Count == 0 ? null : expandedColumns;
        }

        /// <summary>
        /// Reads the qualifier of an asterisk column. Returns true with an empty qualifier for an unqualified
        /// asterisk, and true with the qualifier for a single bare name, e.g. f in f.* but not
        /// reporting.dbo.person in reporting.dbo.person.*.
        /// </summary>
        static bool TryGetAsteriskQualifier(SqlExpr column, out string qualifier, out List<string> qualifierChain)
        {
            qualifier = string.Empty;
            if (!TryGetAsteriskQualifierChain(column, out qualifierChain))
            {
                return false;
            }
            if (qualifierChain.Count == 0)
            {
                return true;
            }
            // A multi-part qualifier such as a.b is rejected here even when it binds a factor,
            // because the expansion prefixes columns with one bare name only.
            if (qualifierChain.Count > 1 || !IsBareIdentifier(qualifierChain[0]))
            {
                return false;
            }
            qualifier = qualifierChain[0];
            return true;
        }

        /// <summary>
        /// Reads the names that qualify an asterisk column, in their dotted order. A column that isn't a
        /// SqlQualifiedAsterisk yields an empty chain. Returns false for a qualified asterisk whose qualifier
        /// can't be read as a name chain.
        /// </summary>
        static bool TryGetAsteriskQualifierChain(SqlExpr column, out List<string> qualifierChain)
        {
            qualifierChain = [];
            if (column is not SqlQualifiedAsterisk asterisk)
            {
                return true;
            }
            var identifierPeriodAsterisk = asterisk.QualifiedAsterisk.Value1;
            if (identifierPeriodAsterisk is not null)
            {
                var asteriskedIdentifierChain = identifierPeriodAsterisk.AsteriskedIdent;
                qualifierChain.Add(asteriskedIdentifierChain.AsteristkedIdentifier.Ident.Text);
                foreach (var periodIdentifier in asteriskedIdentifierChain.PeriodAsterisked)
                {
                    qualifierChain.Add(periodIdentifier.AsteriskedIdenfitier.Ident.Text);
                }
                return true;
            }

            var allFields = asterisk.QualifiedAsterisk.Value2;
            if (allFields is not null
                && allFields.ValueExpressionPrimary is SqlExprName qualifierName
                && !allFields.AsAllFieldColumn.HasValue)
            {
                qualifierChain.AddRange(qualifierName.Names);
                // A name chain that reads as empty counts as unreadable, so it is never mistaken
                // for an unqualified asterisk.
                return qualifierChain.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// Returns true for bare spellings Snowflake reads back as the same identifier, letter or underscore first,
        /// then letters, digits, underscores, and dollar signs.
        /// </summary>
        static bool IsBareIdentifier(string name)
        {
            // For example, "_id$2" passes, while "2id" and "first name" fail.
            if (name.Length == 0 || !char.IsLetter(name[0]) && name[0] != '_')
            {
                return false;
            }

            return name.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '$');
        }

        /// <summary>
        /// Reads the Snowflake identity of a spelling. Unquoted spellings fold to uppercase, double quoted spellings
        /// keep their case, and bracketed spellings fold when they are bare identifiers and keep their case otherwise.
        /// </summary>
        static bool TryGetSnowflakeIdentity(string spelling, out string identity)
        {
            identity = string.Empty;
            var delimitedSpelling = spelling.Trim();
            // A spelling of zero or one character cannot be delimited, so it is read only as a
            // bare name.
            if (delimitedSpelling.Length < 2)
            {
                return IsBareIdentifier(delimitedSpelling) && TrySetFoldedIdentity(delimitedSpelling, out identity);
            }

            if (delimitedSpelling[0] == '"')
            {
                if (delimitedSpelling[^1] != '"')
                {
                    return false;
                }
                var undelimited = delimitedSpelling[1..^1];
                identity = undelimited;
                // A quoted identity that still holds a double quote is rejected rather than
                // compared; escaped quotes are not undone here.
                return identity.Length > 0 && identity.Contains('"') is false;
            }

            if (delimitedSpelling[0] == '[')
            {
                if (delimitedSpelling[^1] != ']')
                {
                    return false;
                }
                var undelimited = delimitedSpelling[1..^1];
                if (undelimited.Length == 0 || undelimited.Contains(']') || undelimited.Contains('"'))
                {
                    return false;
                }
                // A bracketed name that isn't a bare identifier must be quoted in Snowflake and
                // keeps its case, for example [my col] stays "my col" while [Person] folds to
                // PERSON.
                if (!IsBareIdentifier(undelimited))
                {
                    identity = undelimited;
                    return true;
                }
                return TrySetFoldedIdentity(undelimited, out identity);
            }

            return IsBareIdentifier(delimitedSpelling) && TrySetFoldedIdentity(delimitedSpelling, out identity);
        }

        /// <summary>
        /// Folds an unquoted String to Snowflake's unquoted identifier spelling.
        /// </summary>
        /// <param name="undelimited">The undelimited String to fold.</param>
        /// <param name="identity">The folded identity.</param>
        /// <returns><see langword="true" /> when the String isn't empty.</returns>
        static bool TrySetFoldedIdentity(string undelimited, out string identity)
        {
            identity = undelimited.ToUpperInvariant();
            return identity.Length > 0;
        }

        /// <summary>
        /// Returns whether two Snowflake identifier spellings name the same Snowflake identity.
        /// </summary>
        static bool HaveSameSnowflakeIdentity(string left, string right)
        {
            return TryGetSnowflakeIdentity(left, out var leftIdentity)
                && TryGetSnowflakeIdentity(right, out var rightIdentity)
                && string.Equals(leftIdentity, rightIdentity, StringComparison.Ordinal);
        }

        /// <summary>
        /// Finds the FROM clause table factor an asterisk qualifier chain binds. An empty chain binds the only
        /// FROM element when there is exactly one.
        /// </summary>
        static SqlTableOrQueryFactor? FindAsteriskTableFactor(IReadOnlyList<string> qualifierChain, TSqlSelectBody node)
        {
            var tables = node.FromClause?.Tables;
            if (tables is null)
            {
                return null;
            }
            if (qualifierChain.Count == 0)
            {
                // An unqualified asterisk over a join or several tables has no single factor to
                // bind, so it is treated as unbindable.
                if (tables.Count != 1)
                {
                    return null;
                }
                return tables.First as SqlTableOrQueryFactor;
            }
            return tables.OfType<SqlTableOrQueryFactor>().FirstOrDefault(factor => IsBoundBy(factor, qualifierChain));
        }

        /// <summary>
        /// Returns true when the asterisk qualifier chain binds the table factor.
        /// 
        /// An aliased factor binds through its correlation name, which must match a single qualifier name. An
        /// unaliased factor binds when the qualifier names match the trailing names of the factor name.
        /// </summary>
        /// <param name="factor">
        /// The FROM clause table factor under test.
        /// </param>
        /// <param name="qualifierChain">
        /// The asterisk qualifier names.
        /// </param>
        static bool IsBoundBy(SqlTableOrQueryFactor factor, IReadOnlyList<string> qualifierChain)
        {
            var correlationName = factor.GetOption<SqlAsCorrelationName>()?.CorrelationName;
            // Once a factor has an alias, its table name no longer binds; only that alias, given
            // as a single qualifier, does.
            if (correlationName is { HasValue: true } correlationOption)
            {
                SqlName alias = correlationOption.Value;
                return qualifierChain.Count == 1 && HaveSameSnowflakeIdentity(alias.GetName(NameFormat.SnowFlakeFormat), qualifierChain[0]);
            }

            var factorNames = factor.TableOrQuery.Names.ToList();
            if (qualifierChain.Count > factorNames.Count)
            {
                return false;
            }
            // Qualifier names are matched against the trailing factor names: for dbo.person, the
            // qualifier person or dbo.person binds, while sales.person does not.
            var factorNameOffset = factorNames.Count - qualifierChain.Count;
            for (var nameIndex = 0; nameIndex < qualifierChain.Count; nameIndex++)
            {
                if (!HaveSameSnowflakeIdentity(factorNames[factorNameOffset + nameIndex], qualifierChain[nameIndex]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the element name of a computed column from the leading letters, digits and underscores of its
        /// leading name. When that run is empty or doesn't start with a letter or underscore, the name is ColumnN,
        /// where N is the column ordinal.
        /// </summary>
        static string BuildComputedColumnElementName(SqlExpr column, int columnIndex, TSqlToSnowContext ctx)
        {
            var leadingName = GetLeadingName(column, ctx);
            var elementName = new System.Text.StringBuilder();
            foreach (var currentChar in leadingName)
            {
                // For example, the leading name of LEN(x) + 1 is LEN; for 1 + x the run is 1,
                // which doesn't start with a letter, so ColumnN is used.
                if (!char.IsLetterOrDigit(currentChar) && currentChar != '_')
                {
                    break;
                }
                elementName.Append(currentChar);
            }
            var printedElementName = elementName.ToString();
            if (printedElementName.Length == 0 || !char.IsLetter(printedElementName[0]) && printedElementName[0] != '_')
            {
                return $"Column{columnIndex}";
            }
            return printedElementName;
        }

        static string GetLeadingName(SqlExpr column, TSqlToSnowContext ctx)
        {
            if (column is SqlFunctionExpr functionCall && functionCall.GetName() is { } functionName && IsSchemaQualifiedCall(functionName, ctx))
            {
                // A resolved schema qualified call gives its dotted name with brackets and quotes
                // trimmed, so the run stops at the first period and keeps only the leading name
                // part.
                return functionName.GetName(NameFormat.SnowFlakeFormat).Trim('[', ']', '"');
            }
            return NodePrinter.PrettyPrint(column).Trim();
        }

        /// <summary>
        /// Returns true for a dotted function name that resolves to a function overload in the symbol resolver.
        /// </summary>
        static bool IsSchemaQualifiedCall(ISqlName functionName, TSqlToSnowContext ctx)
        {
            var dottedName = functionName.GetName(NameFormat.FullNameFormat);
            return dottedName.Contains('.') && ctx.SymbolResolver?.GetAnyOverload<Miberia.AnsiSql.SymbolTable.Interfaces.IFunctionSymbol>(dottedName) is not null;
        }
    }
}
