namespace Miberia.Snow.TSqlToSnow.XML;

using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Resolves the T-SQL XML modify delete idiom over an XML variable.
/// </summary>
/// <remarks>
/// <para>
/// The handled shape is <c>SET @xml.modify('delete /ROOT/leaf')</c>, with or
/// without parentheses around the path and without any predicate.
/// </para>
/// <para>
/// The reassignment parses the variable, and when its root element has the
/// given name and no namespace, rebuilds its children array without the
/// children named as the leaf in no namespace; otherwise the children are
/// kept unchanged.
/// </para>
/// </remarks>
public static class TSqlXmlModifyDeleteIdiom
{
    /// <summary>
    /// The <c>XML.modify</c> method name.
    /// </summary>
    public const string ModifyMethod = "modify";

    private const string ChildrenKey = "$";
    private const string ElementNameKey = "@";
    private const string NamespaceBindingKey = "@xmlns";
    private const string NoNamespace = "";
    private const string ChildAlias = "child";
    private const string VariableSigil = "@";

    /// <summary>
    /// ExplicitCapture keeps only the named groups, and both branches reuse the names root and
    /// leaf, so one lookup serves either form. Names allow only letters, digits, underscore, dot
    /// and hyphen. A predicate, wildcard, namespace prefix or deeper path therefore fails to match.
    /// For example, "delete (/a/b)" and " delete /a/b " both give root a and leaf b.
    /// </summary>
    private static readonly Regex UnpredicatedDelete = new(
        @"^\s*delete\s+(?:\(\s*/(?<root>[A-Za-z_][A-Za-z0-9_.\-]*)/(?<leaf>[A-Za-z_][A-Za-z0-9_.\-]*)\s*\)|/(?<root>[A-Za-z_][A-Za-z0-9_.\-]*)/(?<leaf>[A-Za-z_][A-Za-z0-9_.\-]*))\s*$",
        RegexOptions.Compiled | RegexOptions.ExplicitCapture);

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    private static TSqlEmit TSql => TSqlEmit.Instance;

    /// <summary>
    /// Determines whether the invocation is the delete idiom: a <c>.modify(...)</c>
    /// invocation over an at-variable receiver whose single literal argument is
    /// <c>delete /ROOT/leaf</c>.
    /// </summary>
    public static bool TryMatch(
        TSqlSetVariableMethod node,
        [NotNullWhen(true)] out string? variableName,
        [NotNullWhen(true)] out string? rootName,
        [NotNullWhen(true)] out string? leafName)
    {
        variableName = null;
        rootName = null;
        leafName = null;

        SqlDirectInvocation invocation = node.Value;
        // The method name is compared ordinally and case-insensitively, so MODIFY and Modify also
        // match.
        if (!invocation.MethodName.GetName().Equals(ModifyMethod, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        string? receiverName = GetVariableName(invocation.ValueExpressionPrimary);
        if (receiverName is null)
        {
            return false;
        }

        // Only a single plain literal argument is accepted. A variable or concatenated path fails
        // here.
        if (invocation.ArgumentList is not { HasValue: true, Value.Arguments.Count: 1 }
            || invocation.ArgumentList.Value.Arguments.First is not SqlArgument { Expr: SqlLiteralExpr literal })
        {
            return false;
        }

        Match match = UnpredicatedDelete.Match(literal.GetLiteral());
        if (!match.Success)
        {
            return false;
        }

        variableName = receiverName;
        rootName = match.Groups["root"].Value;
        leafName = match.Groups["leaf"].Value;
        return true;
    }

    /// <summary>
    /// Gets the bare variable name of an at-variable expression.
    /// </summary>
    public static string? GetVariableName(SqlExpr expr)
        => expr is TSqlAtNameExpr atName ? atName.Name.Text.TrimStart('@') : null;

    /// <summary>
    /// Determines whether two variable names denote the same variable; at-variable names are
    /// case-insensitive and their leading sigils are insignificant.
    /// </summary>
    public static bool IsSameVariable(string? left, string? right)
        => left is not null && right is not null
            && left.TrimStart('@').Equals(right.TrimStart('@'), StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Builds the delete reassignment, <c>SET destination = TO_VARCHAR(OBJECT_INSERT(PARSE_XML(source), '$', filtered))</c>.
    /// </summary>
    public static SqlStat BuildReassignment(string bindName, string rootName, string leafName)
    {
        // These are local functions, not cached values, so every use builds a fresh expression
        // tree. No node is then shared between two places in the output, and the emitted SQL
        // repeats PARSE_XML for each use.
        SqlExpr ParsedValue()
            => TSqlFunctionCallBuilder.Call("PARSE_XML", Sql.HostParameterName(TSql.AtNameExpr(bindName)));

        SqlExpr ChildNodes() => TSqlFunctionCallBuilder.Call(
            "GET",
            ParsedValue(),
            TSqlXmlExpressionBuilder.Text(ChildrenKey));

        // EQUAL_NULL is null-safe, so a parsed value with no "@" element name gives false rather
        // than NULL. IFF then takes the else branch and keeps the children unchanged.
        SqlAnd single = Sql.And(
            TSqlFunctionCallBuilder.Call(
                "EQUAL_NULL",
                TSqlFunctionCallBuilder.Call("GET", ParsedValue(), TSqlXmlExpressionBuilder.Text(VariableSigil)),
                TSqlXmlExpressionBuilder.Text(rootName)),
            IsInNoNamespace(ParsedValue()));

        SqlFunctionExpr filtered = TSqlFunctionCallBuilder.Call(
            "IFF",
            single,
            RemainingChildren(ChildNodes, leafName),
            ChildNodes());

        // The trailing true lets OBJECT_INSERT replace the existing "$" key instead of failing
        // because the key is already present.
        SqlFunctionExpr inserted = TSqlFunctionCallBuilder.Call(
            "OBJECT_INSERT",
            ParsedValue(),
            TSqlXmlExpressionBuilder.Text(ChildrenKey),
            filtered,
            Sql.LiteralExpr(Sql.Literal(true)));

        SqlFunctionExpr xml = TSqlFunctionCallBuilder.Call("TO_VARCHAR", inserted);

        // The whole expression is wrapped as a scalar subquery because the filtered children come
        // from a SELECT over FLATTEN.
        return Sf.AssignStat(Sql.SimpleName(bindName), TSqlXmlExpressionBuilder.ScalarSubQuery(xml));
    }

    private static SqlExpr IsInNoNamespace(SqlExpr element)
        => TSqlFunctionCallBuilder.Call(
            "EQUAL_NULL",
            TSqlFunctionCallBuilder.Call(
                "NVL",
                TSqlFunctionCallBuilder.Call(
                    "TO_VARCHAR",
                    TSqlFunctionCallBuilder.Call(
                        "GET",
                        element,
                        TSqlXmlExpressionBuilder.Text(NamespaceBindingKey))),
                TSqlXmlExpressionBuilder.Text(NoNamespace)),
            TSqlXmlExpressionBuilder.Text(NoNamespace));

    private static SqlExpr RemainingChildren(Func<SqlExpr> children, string leafName)
    {
        // A lone child is parsed as a single object rather than an array. Wrapping it with
        // ARRAY_CONSTRUCT lets FLATTEN iterate it like the multi-child case instead of iterating
        // that object's keys.
        SqlFunctionExpr array = TSqlFunctionCallBuilder.Call(
            "IFF",
            TSqlFunctionCallBuilder.Call("IS_ARRAY", children()),
            children(),
            TSqlFunctionCallBuilder.Call("ARRAY_CONSTRUCT", children()));

        SqlArgumentList arguments = Sql.ArgumentList([Sql.Argument(FlattenCall(array))]);

        SqlTableValuedFunctionCall flatten = Sql.TableValuedFunctionCall(
            Sql.SimpleName("TABLE"),
            arguments,
            [Sql.AsCorrelationName(correlationName: Sql.SimpleName(ChildAlias))]);

        // A child is dropped only when its name equals the leaf and it has no namespace. Text
        // nodes have no "@" key, so EQUAL_NULL is false for them and they are always kept.
        SqlExpr keep = Sql.Or(
            Sql.Not(
                TSqlFunctionCallBuilder.Call(
                    "EQUAL_NULL",
                    TSqlFunctionCallBuilder.Call("GET", ChildColumn("VALUE"), TSqlXmlExpressionBuilder.Text(VariableSigil)),
                    TSqlXmlExpressionBuilder.Text(leafName))),
            Sql.Not(IsInNoNamespace(ChildColumn("VALUE"))));

        // Ordering by the FLATTEN INDEX keeps the surviving children in their original document
        // order.
        SqlWithinGroup arrayAgg = Sql.WithinGroup(
            true,
            true,
            Sql.OrderBy([Sql.OrderDirection(ChildColumn("INDEX"), direc: null, nullsDirec: null)]));

        SqlCompositeFunction aggregate = Sql.CompositeFunction(
            Sql.SingleNameExpr("ARRAY_AGG"),
            Sql.ArgumentList([Sql.Argument(ChildColumn("VALUE"))]),
            [arrayAgg]);

        return TSqlXmlExpressionBuilder.ScalarSubQuery(Sql.Select(Sql.SelectBody(
            null,
            [aggregate],
            [Sql.FromClause(true, [flatten]), Sql.WhereClause(keep)])));
    }

    /// <summary>
    /// Determines whether the variable is used within the scope in a way that blocks
    /// treating it as raw text, collecting the declarations and the subquery and
    /// select stores that qualify.
    /// </summary>
    public static bool HasOtherReference(
        Compound scope,
        string variableName,
        TSqlPreProcessContext ctx,
        List<TSqlLocalVariableDeclare> declarations,
        List<TSqlSetLocalVariableStatement> subqueryStores,
        List<TSqlLocalVariableAssignExpression> selectStores)
    {
        // An explicit stack replaces recursion, so deep trees do not grow the call stack. A node's
        // children are pushed only after the node's own case has run.
        Stack<Compound> pending = new();
        PushChildren(scope, pending);

        while (pending.Count > 0)
        {
            Compound current = pending.Pop();

            switch (current)
            {
                // A nested routine body is not searched.
                case TSqlRoutineBody:
                    // The continue skips the PushChildren call below, so nothing inside a nested
                    // routine body is inspected or collected.
                    continue;

                // A delete or attribute insert over this variable is the handled
                // write itself; its children are not searched.
                case TSqlSetVariableMethod method
                    when TryMatch(method, out string? methodName, out _, out _) && IsSameVariable(methodName, variableName):
                    continue;

                case TSqlSetVariableMethod method when TSqlXmlModifyInsertAttributeIdiom.TryMatch(method, out TSqlXmlInsertAttributeMutation mutation):
                    if (IsSameVariable(mutation.VariableName, variableName))
                    {
                        continue;
                    }

                    // An attribute insert over a different variable falls through, and its
                    // children are still searched.
                    break;

                // A subquery store of this variable qualifies only when it projects
                // one text-sourced value.
                case TSqlSetLocalVariableStatement { Expr: { HasValue: true } store } subqueryStore
                    when store.Value is SqlSubQuery subquery && IsSameVariable(subqueryStore.VariableName.GetName(), variableName):
                    if (!ProjectsOneTextRenderableValue(subquery, ctx))
                    {
                        return true;
                    }

                    subqueryStores.Add(subqueryStore);
                    // After a qualifying subquery store is recorded, its children are still
                    // searched, so a later case can still block.
                    break;

                // Any other store of this variable that contains a subquery blocks the lowering.
                case TSqlSetLocalVariableStatement { Expr.HasValue: true } otherStore
                    when IsSameVariable(otherStore.VariableName.GetName(), variableName)
                    && ContainsSubQuery(otherStore.Expr.Value):
                    return true;

                case SqlWithCte query
                    when TSqlXmlRawTextStoreAdmission.DefinesCommonTableExpression(query)
                    && AssignsVariable(query, variableName):
                    return true;

                // Select-bodied stores of this variable are qualified in place.
                case TSqlSelectBody body:
                    // The select body is popped before its column assignments, since children are
                    // pushed only after this case. This ordering lets the assignment case below
                    // recognise the assignments already collected here.
                    if (!CollectSelectStores(body, variableName, ctx, selectStores))
                    {
                        return true;
                    }

                    break;

                // An assignment to this variable that was not qualified blocks the lowering.
                case TSqlLocalVariableAssignExpression { Variable: TSqlAtNameExpr target } assignment
                    when IsSameVariable(GetVariableName(target), variableName)
                    && !selectStores.Exists(collected => ReferenceEquals(collected, assignment)):
                    return true;

                // Fetches, output arguments, update targets, method invocations and
                // member targets over this variable block the lowering.
                case SqlFetchStatementInto fetch when WritesVariable(fetch.Into, variableName):
                    return true;

                case TSqlExecuteProcedureArg { Output.HasValue: true, Value: var output } when IsSameVariable(GetVariableName(output), variableName):
                    return true;

                // The "@" prefix check limits this to variable targets, so a column that happens
                // to share the bare name does not block.
                case TSqlUpdateSetExprElement updateSet
                    when updateSet.Name.GetName() is { } setName
                    && setName.StartsWith("@", StringComparison.Ordinal)
                    && IsSameVariable(setName, variableName):
                    return true;

                case SqlDirectInvocation direct when IsSameVariable(GetVariableName(direct.ValueExpressionPrimary), variableName):
                    return true;

                // An at-name with a right-hand name is a member access on the variable, which
                // cannot be kept as text.
                case TSqlVariableFactor { Variable: TSqlAtName { RightName.HasValue: true } assignmentTarget }
                    when IsSameVariable(assignmentTarget.Name.Text, variableName):
                    return true;

                case TSqlAtName { RightName.HasValue: true } assignmentTarget when IsSameVariable(assignmentTarget.Name.Text, variableName):
                    return true;

                case TSqlLocalVariableDeclare declaration when DeclaresVariable(declaration, variableName):
                    // A declaration without an initializer, or with one free of subqueries, is
                    // collected and its children are still searched.
                    if (declaration.AssignExpression is { HasValue: true, Value.Value: Compound initializer }
                        && ContainsSubQuery(initializer))
                    {
                        // An initializer containing a subquery blocks the lowering.
                        return true;
                    }

                    declarations.Add(declaration);
                    break;
            }

            PushChildren(current, pending);
        }

        return false;
    }

    private static bool CollectSelectStores(
        TSqlSelectBody body,
        string variableName,
        TSqlPreProcessContext ctx,
        List<TSqlLocalVariableAssignExpression> selectStores)
    {
        foreach (SqlExpr column in body.Columns)
        {
            if (column is not TSqlLocalVariableAssignExpression { Variable: TSqlAtNameExpr target } assignment
                || !IsSameVariable(GetVariableName(target), variableName))
            {
                continue;
            }

            // A compound assignment such as += combines with the prior value, so it is rejected
            // rather than collected.
            if (assignment.Operator.Kind != Miberia.Transact.Sql.Ast.Operator.Assignment)
            {
                return false;
            }

            // The select must read named tables only.
            if (!TSqlXmlRawTextStoreAdmission.ReadsNamedTablesOnly(body))
            {
                return false;
            }

            // A subquery store must project one text-sourced value.
            if (assignment.Expression is SqlSubQuery subquery && !ProjectsOneTextRenderableValue(subquery, ctx))
            {
                return false;
            }

            // Any other store must be free of subqueries and yield a text-sourced value.
            if (assignment.Expression is not SqlSubQuery
                && (ContainsSubQuery(assignment.Expression)
                    || !TSqlXmlRawTextStoreAdmission.YieldsTextSourcedValue(assignment.Expression, body, ctx)))
            {
                return false;
            }

            selectStores.Add(assignment);
        }

        return true;
    }

    private static bool AssignsVariable(Compound query, string variableName)
        => AnyDescendant(query, current => current is TSqlLocalVariableAssignExpression
        {
            Variable: TSqlAtNameExpr reference
        } && IsSameVariable(GetVariableName(reference), variableName));

    private static bool WritesVariable(SqlInto into, string variableName)
    {
        foreach (SqlArgumentBase argument in into.Arguments)
        {
            if (argument is SqlArgument { Expr: var writeTarget }
                && IsSameVariable(GetVariableName(writeTarget), variableName))
            {
                return true;
            }
        }

        return false;
    }

    private static bool DeclaresVariable(TSqlLocalVariableDeclare declaration, string variableName)
    {
        foreach (SqlName name in declaration.VariablesNames.Names)
        {
            if (IsSameVariable(name.GetName(), variableName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Determines whether the variable can be treated as raw text within its enclosing
    /// routine body, batch or unit; every declaration found must declare a single variable.
    /// </summary>
    public static bool IsLowerable(
        string variableName,
        ArrayList<Compound>.Array parents,
        TSqlPreProcessContext ctx,
        List<TSqlLocalVariableDeclare> declarations,
        List<TSqlSetLocalVariableStatement> subqueryStores,
        List<TSqlLocalVariableAssignExpression> selectStores)
    {
        // The nearest enclosing routine body, batch or unit bounds the search.
        Compound? scope = parents.FirstOrDefault(ctx, (_, parent) => parent is SqlRoutineBody or TSqlsBatch or TSqlsUnit);
        if (scope is null)
        {
            // With no enclosing scope there is nothing to search. The result is true with all
            // three lists empty, so nothing is marked.
            return true;
        }

        if (HasOtherReference(scope, variableName, ctx, declarations, subqueryStores, selectStores))
        {
            return false;
        }

        foreach (TSqlLocalVariableDeclare declaration in declarations)
        {
            // A declaration naming several variables cannot be marked for this one variable alone,
            // so it blocks the lowering.
            if (declaration.VariablesNames.Names.Count != 1)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Marks the declarations and the qualified subquery and select stores of the
    /// variable as raw text when the variable can be lowered; otherwise nothing is marked.
    /// </summary>
    public static bool AdmitRawTextLowering(string variableName, TSqlPreProcessContext ctx)
    {
        List<TSqlLocalVariableDeclare> declarations = [];
        List<TSqlSetLocalVariableStatement> subqueryStores = [];
        List<TSqlLocalVariableAssignExpression> selectStores = [];
        // Marking happens only after the whole scope has passed. A failure therefore leaves no
        // declaration or store partly marked, though the lists may hold entries that are
        // discarded.
        if (!IsLowerable(variableName, ctx.GetParents(), ctx, declarations, subqueryStores, selectStores))
        {
            return false;
        }

        foreach (TSqlLocalVariableDeclare declaration in declarations)
        {
            TSqlDecorations.MarkXmlVariableAsRawText(declaration, ctx.ItemInstance);
        }

        foreach (TSqlSetLocalVariableStatement subqueryStore in subqueryStores)
        {
            TSqlDecorations.MarkXmlRawTextSubqueryStore(subqueryStore, ctx.ItemInstance);
        }

        foreach (TSqlLocalVariableAssignExpression selectStore in selectStores)
        {
            TSqlDecorations.MarkXmlRawTextSelectStore(selectStore, ctx.ItemInstance);
        }

        return true;
    }

    private static bool ProjectsOneTextRenderableValue(SqlSubQuery subquery, TSqlPreProcessContext ctx)
        => subquery.QueryExpression is SqlSelect
        {
            // Exactly one projected column, itself free of nested subqueries, is required.
            SelectBody.Columns: { Count: 1 } } select
            && !ContainsSubQuery(select.SelectBody.Columns.First)
            && TSqlXmlRawTextStoreAdmission.YieldsTextSourcedSubquery(subquery, select.SelectBody, ctx);

    /// <summary>
    /// AnyDescendant tests the root too, so a value that is itself a subquery returns true.
    /// </summary>
    private static bool ContainsSubQuery(Compound value)
        => AnyDescendant(value, current => current is SqlSubQuery);

    private static bool AnyDescendant(Compound root, Func<Compound, bool> predicate)
    {
        Stack<Compound> pending = new();
        pending.Push(root);

        while (pending.Count > 0)
        {
            Compound current = pending.Pop();
            if (predicate(current))
            {
                return true;
            }

            PushChildren(current, pending);
        }

        return false;
    }

    private static void PushChildren(Compound node, Stack<Compound> pending)
    {
        foreach (Compound child in node.Children(false))
        {
            pending.Push(child);
        }
    }

    /// <summary>
    /// Builds a <c>FLATTEN(INPUT => input)</c> call.
    /// </summary>
    private static SqlExpr FlattenCall(SqlExpr input)
        => Sql.FunctionExpr(Sql.SingleNameExpr("FLATTEN"),
            Sql.ArgumentList([Sql.NamedArgument(Sql.SimpleName("INPUT"), input)]));

    private static SqlExpr ChildColumn(string column)
        => Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(ChildAlias),
            Sql.SingleNameExpr(column));
}
