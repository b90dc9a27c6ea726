using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Recognizes xml nodes shredding in from elements (a <see cref="TSqlVariableFactor"/> or a
    /// cross/outer apply over a nodes call) and builds its lowering to FLATTEN tables.
    /// </summary>
    [Export(typeof(TSqlXmlNodesShredEmitter))]
    [Export(typeof(ITSqlXmlNodesShredRecognizer))]
    public class TSqlXmlNodesShredEmitter : ITSqlXmlNodesShredRecognizer
    {
        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>Builds <c>predicate AND filter</c>, elides the absent part.</summary>
        public static SqlExpr Conjoin(SqlExpr predicate, SqlExpr filter) => predicate is null
            ? filter
            : Sql.And(predicate, filter);

        /// <summary>
        /// The named argument of FLATTEN that holds its input.
        /// </summary>
        private const string InputArgument = "input";
        /// <summary>
        /// The named argument of FLATTEN prepended for outer applies.
        /// </summary>
        private const string OuterArgument = "OUTER";

        /// <summary>
        /// Detects whether a from element is an xml nodes shredding that qualifies for conversion and
        /// returns its shredding metadata, or <c>null</c> when it does not qualify.
        /// Recognises a variable factor (<c>@xml.nodes('/a/b') L(C)</c>) and a cross/outer apply whose
        /// joined table is either a table-valued function call (<c>a.Col.nodes('/a/b') L(C)</c>) or
        /// a variable factor.
        /// </summary>
        /// <param name="element">The from element.</param>
        /// <param name="reservedNames">Aliases that must not be reused by the generated chain.</param>
        /// <returns>The shredding metadata, or <c>null</c> when the node must be left untranslated.</returns>
        public TSqlXmlNodesShred TryRecognize(SqlFromElement element, ISet<string> reservedNames)
        {
            if (element is TSqlVariableFactor variableFactor)
            {
                return TryRecognizeVariableFactor(variableFactor, false, reservedNames);
            }
            // An apply whose left side is itself a joined table, as in chained applies, is left
            // untranslated.
            if (element is SqlJoinedTable jt &&
                jt.Join is TSqlCrossOuterApplyClause apply &&
                apply.TableReference2.HasValue &&
                jt.TableReference is not SqlJoinedTable)
            {
                var isOuter = IsOuterApply(apply);
                var tableReference = apply.TableReference2.Value;
                return tableReference switch
                {
                    SqlTableValuedFunctionCall call => TryRecognizeCall(call, isOuter, reservedNames),
                    TSqlVariableFactor variable => TryRecognizeVariableFactor(variable, isOuter, reservedNames),
                    _ => null
                };
            }
            return null;
        }

        /// <summary>
        /// The table-valued function surface: <c>Xml.nodes('literal') [[AS] L(alias)]</c>.
        /// The call must be named <c>nodes</c>, take a single literal path, declare a single column,
        /// and the path must be expressible.
        /// </summary>
        /// <param name="call">The table valued function call.</param>
        /// <param name="isOuter">Whether the apply is an outer apply.</param>
        /// <param name="reservedNames">Aliases that must not be reused by the generated chain.</param>
        /// <returns>The shredding metadata, or <c>null</c> when the node must be left untranslated.</returns>
        public TSqlXmlNodesShred TryRecognizeCall(SqlTableValuedFunctionCall call, bool isOuter, ISet<string> reservedNames)
        {
            if (call.Name is not SqlDotName qualifiedName ||
                !qualifiedName.Right.GetName(NameFormat.AsSource).Equals("nodes", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            if (call.ArgumentList.Arguments.Count != 1 ||
                call.ArgumentList.Arguments.First is not SqlArgument { Expr: SqlLiteralExpr pathLiteral })
            {
                return null;
            }

            var column = GetShreddedColumnName(call);
            if (column is null)
            {
                return null;
            }

            // A literal path that cannot be decomposed into an absolute root tag and
            // downward steps leaves the node verbatim.
            if (!TryGetExpressibleTags(pathLiteral.Literal.Text, false,
                    out var rootTag, out var tags, out var leafInstanceFilter, out var hasTextTerminal))
            {
                return null;
            }

            var receiverName = qualifiedName.Left.ToNameExpr();
            // The dotted receiver text is rebuilt into a qualified column expression by
            // ContextExpr when no receiver expression is set.
            var receiverPath = string.Join(".", qualifiedName.Left.Names);

            var shred = new TSqlXmlNodesShred(receiverName, receiverPath, rootTag, tags,
                column, GetCorrelationName(call), isOuter, leafInstanceFilter, hasTextTerminal, null, false);
            return AdmitShred(shred, isOuter, reservedNames);
        }

        /// <summary>
        /// The variable factor surface: <c>@xml.nodes('literal') [[AS] L(alias)]</c>.
        /// The at-name must end in <c>nodes</c>, take a single literal path, declare a single column,
        /// and the path must be expressible; a relative path keeps the <c>r.value</c> receiver.
        /// </summary>
        /// <param name="factor">The variable factor.</param>
        /// <param name="isOuter">Whether the apply is an outer apply.</param>
        /// <param name="reservedNames">Aliases that must not be reused by the generated chain.</param>
        /// <returns>The shredding metadata, or <c>null</c> when the node must be left untranslated.</returns>
        public TSqlXmlNodesShred TryRecognizeVariableFactor(TSqlVariableFactor factor, bool isOuter, ISet<string> reservedNames)
        {
            // The XML-method name is the last name of the at-name; any other method is left untouched.
            if (factor.Variable is not TSqlAtName atName ||
                !atName.RightName.HasValue ||
                !atName.RightName.Value.GetName(NameFormat.AsSource).Equals("nodes", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            if (!factor.ArgumentList.HasValue ||
                factor.ArgumentList.Value.Arguments.Count != 1 ||
                factor.ArgumentList.Value.Arguments.First is not SqlArgument { Expr: SqlLiteralExpr pathLiteral })
            {
                return null;
            }

            var column = GetShreddedColumnName(factor);
            if (column is null)
            {
                return null;
            }

            // Admission: an undecomposable literal path leaves the node verbatim.
            if (!TryGetExpressibleTags(pathLiteral.Literal.Text, true,
                    out var rootTag, out var tags, out var leafInstanceFilter, out var hasTextTerminal))
            {
                return null;
            }

            var parsedPath = TSqlXmlPathParser.Parse(pathLiteral.Literal.Text);
            // A relative path can only reach here for the variable surface, because
            // TryGetExpressibleTags was called with receiverIsDocument true.
            var hasRelativeReceiver = parsedPath != null && !parsedPath.IsAbsolute;
            // "r.value" names the column of the materialized value that BuildTables creates with
            // alias "r" and column "value".
            var shred = new TSqlXmlNodesShred(null, "r.value", rootTag, tags,
                column, GetCorrelationName(factor), isOuter, leafInstanceFilter, hasTextTerminal,
                atName, hasRelativeReceiver);
            return AdmitShred(shred, isOuter, reservedNames);
        }

        /// <summary>
        /// The feature-independent half of admission: the outer apply shape check and
        /// the reserved-name scan, shared by the table-valued and the variable factor form.
        /// </summary>
        /// <param name="shred">The candidate metadata.</param>
        /// <param name="isOuter">Whether the apply is an outer apply.</param>
        /// <param name="reservedNames">Aliases that must not be reused by the generated chain.</param>
        /// <returns>The shredding metadata, or <c>null</c> when the shape must be left untranslated.</returns>
        private TSqlXmlNodesShred AdmitShred(TSqlXmlNodesShred shred, bool isOuter, ISet<string> reservedNames)
        {
            // An outer apply with intermediate tags or a text terminal is left verbatim.
            if (isOuter && (shred.IntermediateTags.Count > 0 || shred.HasTextTerminal))
            {
                return null;
            }

            if (!AliasesAreFree(shred, reservedNames))
            {
                return null;
            }

            return shred;
        }

        /// <summary>
        /// Gets the original xml nodes node, to get its decorations.
        /// </summary>
        /// <param name="element">The table valued function<see cref="SqlFromElement"/>.</param>
        /// <returns>The original element.</returns>
        public ICompound GetShredNode(SqlFromElement element)
        {
            if (element is TSqlVariableFactor { } variable)
            {
                return variable;
            }
            // This returns the joined table of any apply, without checking for nodes; callers rely
            // on decorations to qualify it.
            if (element is SqlJoinedTable { Join: TSqlCrossOuterApplyClause apply } &&
                apply.TableReference2.HasValue)
            {
                return apply.TableReference2.Value;
            }
            return null;
        }

        /// <summary>
        /// Whether a from element is the lowered half of a converted XML shred node.
        /// </summary>
        /// <param name="element">The table valued function <see cref="SqlFromElement"/>.</param>
        /// <param name="instance">The sql compound in the scope.</param>
        /// <returns>True if the from element is a lowered xml shred node.</returns>
        public bool IsLoweredShredElement(SqlFromElement element, IDecorable instance)
        {
            var shredNode = GetShredNode(element);
            return shredNode is not null && TSqlXmlShredDecorations.IsLoweredXmlNodesShred(shredNode, instance);
        }

        /// <summary>
        /// Detects if an apply is an outer apply.
        /// </summary>
        /// <param name="apply">The TSqlApply element.</param>
        /// <returns>True if the apply is an outer apply.</returns>
        public bool IsOuterApply(TSqlCrossOuterApplyClause apply)
        {
            // Any apply keyword other than OUTER, in any letter case, is treated as CROSS.
            return string.Equals("Outer", apply.CrossOuter.Text, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        ///  Builds Table SqlFromElement elements that represent the xml nodes lowering.
        /// </summary>
        /// <param name="shred">Metadata from the original node.</param>
        /// <param name="leftSide">The original table reference.</param>
        /// <param name="variableReference">The original variable reference.</param>
        /// <returns>A list with the tables that represent the lowering.</returns>
        public List<SqlFromElement> BuildTables(TSqlXmlNodesShred shred, SqlTableReference leftSide, SqlExpr variableReference)
        {
            var tables = new List<SqlFromElement>();

            // The receiver input for the first flatten: the receiver expression, or the
            // receiver path as a dotted column expression.
            var receiverInput = shred.Receiver ?? ContextExpr(shred.ReceiverPath);
            // The variable surface materializes the value once as "r". The legs then read
            // "r.value" instead of the variable itself.
            SqlTableReference variableTable = null;
            if (variableReference is not null)
            {
                variableTable = BuildMaterializedValue(variableReference, "r");
                tables.Add(variableTable);
            }

            // The first intermediate leg is guarded by the root tag.
            var firstLegIndex = tables.Count;
            foreach (var interTag in shred.IntermediateTags)
            {
                var children = TSqlXmlNodeEmit.ChildrenArray(receiverInput);
                if (tables.Count == firstLegIndex)
                {
                    children = TSqlXmlNodeEmit.GuardChildrenByRoot(receiverInput, shred.RootTag, children);
                }
                var inputChild = BuildChildrenFlattenFromInput(children, TSqlXmlNodesShred.IndexAliasFor(interTag), false);
                tables.Add(inputChild);
                // The selected node for the next leg is this tag's flatten row.
                receiverInput = MemberAccess(TSqlXmlNodesShred.IndexAliasFor(interTag), "value");
            }

            var leafChildren = TSqlXmlNodeEmit.ChildrenArray(receiverInput);
            // With no intermediate legs, the root guard goes on the leaf children instead. Either
            // way the root tag is checked exactly once per chain.
            if (shred.IntermediateTags.Count == 0)
            {
                leafChildren = TSqlXmlNodeEmit.GuardChildrenByRoot(receiverInput, shred.RootTag, leafChildren);
            }

            SqlExpr flattenInput;
            // A terminal [i] predicate narrows the input to one instance of the leaf tag. This
            // takes precedence over the outer tag filter.
            if (shred.LeafInstanceFilter is { } instanceFilter)
            {
                var leafTag = shred.Tags[^1];
                flattenInput = BuildPositionalFlattenInput(leafChildren, leafTag, instanceFilter);
            }
            else if (shred.IsOuter)
            {
                // For outer applies the leaf tag is filtered inside the flatten input. The OUTER
                // flatten then yields one null row when no child carries the tag, instead of rows
                // for other tags.
                flattenInput = TSqlXmlNodeEmit.FilterByElementTag(leafChildren, shred.LeafTag);
            }
            else
            {
                // Inner shreds flatten every child. The tag test is applied afterwards through
                // BuildElementTagFilters.
                flattenInput = leafChildren;
            }
            var fTable = BuildChildrenFlattenFromInput(flattenInput, "f", shred.IsOuter);

            // Admission refuses outer applies that have intermediate tags or a text terminal. So
            // on this path "tables" holds at most the materialized value, and no "g" flatten is
            // ever needed.
            if (shred.IsOuter && leftSide is not null)
            {
                // The flatten is joined with a left outer join to the materialized value,
                // or to the original table reference.
                var leftJoinType = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), false);
                var join = Sql.NaturalQualifiedJoin(null, null, leftJoinType, fTable, null, null);
                if (variableTable is not null)
                {
                    // Result for a variable: the original table first, then the materialized value
                    // left-outer-joined to the OUTER flatten "f".
                    return
                    [
                        leftSide,
                        Sql.JoinedTable(variableTable, join)
                    ];
                }
                // "tables" is empty here, because there are no intermediate legs and no variable.
                // The result is a single left join of the original table with "f".
                tables.Add(Sql.JoinedTable(leftSide, join));
                return tables;
            }

            if (leftSide is not null)
            {
                // The original table goes first so that every lateral flatten after it can
                // reference its columns.
                tables.Insert(0, leftSide);
            }
            tables.Add(fTable);

            if (shred.HasTextTerminal)
            {
                // Text terminal: the children of each shredded element are flattened as g.
                var fRows = TSqlXmlNodeEmit.ChildrenArray(MemberAccess("f", "value"));
                tables.Add(BuildChildrenFlattenFromInput(fRows, "g", false));
            }

            return tables;
        }

        /// <summary>
        /// Builds a table for a child flatten, where the input is given.
        /// </summary>
        /// <param name="selectedElements">The flatten input.</param>
        /// <returns>A table, converted from a xml function to a specified column name.</returns>
        public SqlTableReference BuildNamespacedShredTable(SqlExpr selectedElements)
        {
            return BuildChildrenFlattenFromInput(selectedElements, "f", false);
        }

        /// <summary>
        /// Builds the column reference for the last shredded node.
        /// </summary>
        /// <param name="leafTag">The tag of the last step in the path.</param>
        /// <returns>
        /// A reference with name f or g (depending on if it's a tagged element, or
        /// a shredded "#text").
        /// </returns>
        public SqlExpr BuildShreddedNode(string leafTag)
        {
            // A "#text" leaf means the shredded rows come from the children flatten "g"; element
            // leaves come from "f".
            var col = leafTag == "#text" ? "g" : "f";
            return MemberAccess(col, "value");
        }

        /// <summary>
        /// Obtains the input of the xml function.
        /// </summary>
        /// <param name="originalCall">Original xml call.</param>
        /// <param name="ownReceiver">The receiver used when the call is not a shredded receiver.</param>
        /// <param name="instance">The child of the original (may hold the decoration)</param>
        /// <returns>The shredded node reference, or <paramref name="ownReceiver"/>.</returns>
        public SqlExpr GetReadReceiver(IAst originalCall, SqlExpr ownReceiver, IDecorable instance)
        {
            if (originalCall is SqlFunctionExpr funcExpr &&
                    TSqlXmlShredDecorations.TryGetXmlShreddedReceiver(funcExpr, instance,
                    out _, out string leafTag))
            {
                return BuildShreddedNode(leafTag);
            }
            return ownReceiver;
        }

        /// <summary>
        /// Builds the filter for the tag that corresponds to each element in a shredded node set.
        /// </summary>
        /// <param name="filters">Metadata.</param>
        /// <returns>A list with the filters.</returns>
        public List<SqlExpr> BuildElementTagFilters(TSqlXmlNodesShredTagFilters filters)
        {
            var filterList = new List<SqlExpr>();
            for (var index = 0; index < filters.Tags.Count; ++index)
            {
                filterList.Add(BuildElementTagFilter(filters.FlattenAliases[index], filters.Tags[index]));
            }
            if (filters.FiltersTextLeaf)
            {
                // The text-leaf filter keeps only "g" rows whose "@" key is not null.
                var element = MemberAccess("g", "value");
                var elementGet = TSqlXmlNodeEmit.Function("GET", [element, Sql.LiteralExpr("@")]);
                filterList.Add(Sql.NullPredicate(elementGet, Sql.NullPredicateIsNotNull()));
            }
            return filterList;
        }

        /// <summary>
        /// Builds a Tag Filter Predicate.
        /// </summary>
        /// <param name="filters">Metadata.</param>
        /// <returns>The Tag Filter Predicate.</returns>
        public SqlExpr BuildTagFilterPredicate(TSqlXmlNodesShredTagFilters filters)
        {
            // This starts as null: with no tags and no text leaf the result is null. Conjoin then
            // returns the restriction unchanged in ConjoinTagFilters.
            SqlExpr predicate = null;
            foreach (var filter in BuildElementTagFilters(filters))
            {
                predicate = Conjoin(predicate, filter);
            }
            return predicate;
        }

        /// <summary>
        /// Joins the tag filters with the corresponding restriction predicate.
        /// </summary>
        /// <param name="filters">Metadata with filters.</param>
        /// <param name="restriction">Restriction to be appended.</param>
        /// <returns>Full restriction for tag filter.</returns>
        public SqlExpr ConjoinTagFilters(TSqlXmlNodesShredTagFilters filters, SqlExpr restriction)
        {
            return Conjoin(BuildTagFilterPredicate(filters), restriction);
        }


        /// <summary>
        /// Builds an expression for the tag filter.
        /// </summary>
        /// <param name="flattenAlias">Alias of flatten result set.</param>
        /// <param name="tag">Tag to filter against.</param>
        /// <returns>An expression with the idiomatic form of the tag filter.</returns>
        public SqlExpr BuildElementTagFilter(string flattenAlias, string tag)
        {
            var value = MemberAccess(flattenAlias, "value");
            var tagGet = TSqlXmlNodeEmit.KeyAccess(value, "@");
            return TSqlXmlNodeEmit.TagMatches(tagGet, tag);
        }

        /// <summary>
        /// Collects every simple name in a from clause — the names a shred's generated
        /// aliases must not reuse.
        /// </summary>
        /// <param name="clause">The from clause.</param>
        /// <returns>The collected names.</returns>
        public HashSet<string> CollectNames(SqlFromClause clause)
        {
            // Names are gathered case-insensitively, in line with the alias checks in
            // AliasesAreFree.
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var simpleName in clause.DescendentCompounds(false).OfType<SqlSimpleName>())
            {
                names.Add(simpleName.GetName(NameFormat.AsSource));
            }
            return names;
        }

        /// <summary>
        /// Checks that the shred's own aliases are distinct and not reserved.
        /// </summary>
        /// <param name="shred">The shred metadata.</param>
        /// <param name="reservedNames">Aliases defined in the enclosing select.</param>
        /// <returns>
        /// True when none of the shred's aliases collides with the others or with an
        /// enclosing alias.
        /// </returns>
        private bool AliasesAreFree(TSqlXmlNodesShred shred, ISet<string> reservedNames)
        {
            var aliases = shred.Aliases();
            // Comparing the distinct count with the full count detects repeats case-insensitively.
            // Membership in reservedNames follows that set's own comparer, and CollectNames builds
            // it case-insensitive.
            return aliases.Distinct(StringComparer.OrdinalIgnoreCase).Count() == aliases.Count &&
                !aliases.Any(reservedNames.Contains);
        }

        /// <summary>
        /// Selects one element instance from a set of children: the children filtered to
        /// the instance's tag, then <c>ARRAY_SLICE</c> at the instance index.
        /// </summary>
        private SqlExpr BuildPositionalFlattenInput(SqlExpr children, string tag, int instanceIndex)
        {
            // The input is first filtered to the tag, then sliced to [i, i + 1), which gives at
            // most one element. For i = 2 the call is ARRAY_SLICE(filtered, 2, 3), and an index
            // past the end yields an empty array.
            var filtered = TSqlXmlNodeEmit.FilterByElementTag(children, tag);
            return TSqlXmlNodeEmit.Function("ARRAY_SLICE",
                [filtered, Sql.LiteralExpr(instanceIndex), Sql.LiteralExpr(instanceIndex + 1)]);
        }

        /// <summary>
        /// Builds a table for a child flatten, where the input is given.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="alias">The alias of the lateral flatten.</param>
        /// <param name="isOuter">Whether the flatten is an outer flatten.</param>
        /// <returns>A table, converted from a xml function to a specified column name.</returns>
        private SqlTableReference BuildChildrenFlattenFromInput(SqlExpr input, string alias, bool isOuter)
        {
            // The initial capacity is 1 for the input argument; OUTER => TRUE is appended only for
            // outer flattens.
            var arguments = new List<SqlArgumentBase>(1)
            {
                Sql.NamedArgument(Sql.SimpleName(InputArgument), input)
            };
            if (isOuter)
            {
                arguments.Add(Sql.NamedArgument(Sql.SimpleName(OuterArgument), Sql.SingleNameExpr("TRUE")));
            }
            var options = new List<ISqlTableFactorOption>();
            var call = Sql.TableValuedFunctionCall(Sql.SimpleName("FLATTEN"), Sql.ArgumentList(arguments), options);

            return Lateral(call, alias);
        }

        /// <summary>
        /// Builds a template table that represents a materialization of a certain expression.
        /// </summary>
        /// <param name="value">The expression (usually an xml column or variable).</param>
        /// <param name="alias"> The alias of the table.</param>
        /// <param name="lateral">True if the table is lateral.</param>
        /// <returns>A table.</returns>
        private SqlTableReference BuildMaterializedValue(SqlExpr value, string alias, bool lateral = false)
        {
            var valueAlias = Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName("value"), true));
            var selectList = new List<SqlExpr> { valueAlias };
            var query = Sql.Select(Sql.SelectBody(null, selectList, null));
            // The materialized value is a plain derived table by default, not a lateral one.
            return Lateral(Sql.SubQuery(query, true, true), alias, lateral);
        }

        /// <summary>
        /// Makes a table lateral, if requested.
        /// </summary>
        /// <param name="item">A derived table item (subquery or a table).</param>
        /// <param name="alias">The alias used for the lateral table.</param>
        /// <param name="lateral">True if the table is lateral.</param>
        /// <returns>A derived table.</returns>
        private SqlTableReference Lateral(ISqlDerivedTableItem item, string alias, bool lateral = true)
        {
            var correlation = Sql.AsCorrelationName(false, Sql.SimpleName(alias));
            return Sql.LateralTableFactor(item, lateral, TableFactorOptionEmitter.CreateSequence([correlation]));
        }

        /// <summary>
        /// Builds a qualified member access, <c>qualifier.member</c>.
        /// </summary>
        private SqlExpr MemberAccess(string qualifier, string member)
        {
            return Sql.QualifiedNameExpr(Sql.SingleNameExpr(qualifier), Sql.SingleNameExpr(member));
        }

        /// <summary>
        /// Builds a (possibly multi-part) dotted column expression from its textual representation.
        /// </summary>
        private SqlExpr ContextExpr(string dotted)
        {
            var parts = dotted.Split('.');
            SqlExprName expr = Sql.SingleNameExpr(parts[0]);
            for (var index = 1; index < parts.Length; index++)
            {
                expr = Sql.QualifiedNameExpr(expr, Sql.SingleNameExpr(parts[index]));
            }
            return expr;
        }

        /// <summary>
        /// Obtains the column name declared in <c>AS L(column)</c>.
        /// </summary>
        private string GetShreddedColumnName(SqlTableFactor factor)
        {
            // Exactly one declared column is required; none or several return null and reject the
            // node.
            return factor.GetOption<SqlColumnNameList>() is { ColumnNames.Count: 1 } columnNameList
                ? columnNameList.ColumnNames.First.GetName(NameFormat.AsSource)
                : null;
        }

        /// <summary>
        /// Obtains the correlation name declared in <c>AS L(column)</c>.
        /// </summary>
        private string GetCorrelationName(SqlTableFactor factor)
        {
            var option = factor.GetOption<SqlAsCorrelationName>();
            // A missing correlation name yields an empty string, not null.
            return option is not null && option.CorrelationName.HasValue
                ? option.CorrelationName.Value.GetName(NameFormat.AsSource)
                : string.Empty;
        }

        /// <summary>
        /// Shared path check for both surfaces (variable factor and table-valued function):
        /// decomposes the literal path into a root tag plus downward steps.
        /// </summary>
        /// <remarks>
        /// Rejects unparseable paths, descendant axes, context items, attribute targets, paths
        /// without downward steps, and predicates on any step but the last; a predicate on the
        /// last step becomes the leaf instance filter.
        /// </remarks>
        /// <param name="pathLiteral">The path literal text.</param>
        /// <param name="receiverIsDocument">
        /// True for the variable factor surface, where a non-absolute path is admitted.
        /// </param>
        /// <param name="rootTag">The root tag of the path.</param>
        /// <param name="tags">Downward steps after the root.</param>
        /// <param name="leafInstanceFilter">Terminal <c>[i]</c> filter, if present.</param>
        /// <param name="hasTextTerminal">True when the path ends in <c>text()</c>.</param>
        /// <returns>True if the literal path is fully expressible.</returns>
        private bool TryGetExpressibleTags(string pathLiteral, bool receiverIsDocument,
            out string rootTag, out List<string> tags, out int? leafInstanceFilter, out bool hasTextTerminal)
        {
            rootTag = string.Empty;
            tags = [];
            leafInstanceFilter = null;
            hasTextTerminal = false;
            var path = TSqlXmlPathParser.Parse(pathLiteral);
            // Descendant axes, context items and attribute targets have no chain of child flattens
            // to express them.
            if (path is null || path.IsDescendantAxis || path.IsContextItem || path.AttributeName is not null)
            {
                return false;
            }
            // The table-valued surface needs an absolute path, since its receiver is a column, not
            // the document variable.
            if (!path.IsAbsolute && !receiverIsDocument)
            {
                return false;
            }
            // A predicate on the root step has no slot in the chain, because the root is only
            // checked by the guard, never sliced.
            if (path.Steps.Count == 0 || path.Steps[0].HasExplicitPredicate)
            {
                return false;
            }
            rootTag = path.Steps[0].Name;
            hasTextTerminal = path.HasTextTerminal;

            // Line 596 guarantees at least one step, so the range is never negative. A path like
            // '/a' leaves no downward step and is rejected below, because there is no child level
            // to flatten.
            var downward = path.Steps.GetRange(1, path.Steps.Count - 1);
            if (downward.Count == 0)
            {
                return false;
            }

            // A predicate on an intermediate step is rejected; a predicate on the
            // terminal step is admitted as the instance filter only.
            for (var i = 0; i < downward.Count - 1; i++)
            {
                if (downward[i].HasExplicitPredicate)
                {
                    return false;
                }
            }
            var terminalStep = downward[^1];
            if (terminalStep.HasExplicitPredicate)
            {
                // Only the terminal step may carry a predicate; its Instance becomes the slice
                // index used in BuildPositionalFlattenInput.
                leafInstanceFilter = terminalStep.Instance;
            }
            tags = [.. downward.Select(step => step.Name)];
            return true;
        }
    }
}
