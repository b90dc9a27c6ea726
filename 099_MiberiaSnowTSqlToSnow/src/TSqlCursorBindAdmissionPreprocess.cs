using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decides whether a T-SQL <c>DECLARE</c> of a cursor whose query references
/// variables can be bound at the point of its open - the cursor binding admission
/// preprocess.
/// <para>
/// An admitted declaration also admits the <c>OPEN</c> statements of the cursor that
/// follow it and every <c>CLOSE</c> of the cursor in the body. A declaration that is
/// refused is marked as not supported, together with the reason.
/// </para>
/// <para>
/// When the body has a <c>GOTO</c> or a label, a declaration is admitted only when the
/// cursor is opened exactly once and that <c>OPEN</c> is the statement immediately
/// following the declaration. Otherwise a declaration is refused when the cursor is
/// opened before it.
/// </para>
/// <para>
/// When a variable of the query may change between the declaration and the open - it is
/// mentioned after the declaration and up to the open, or within a loop that encloses
/// the open but not the declaration - the declaration is given snapshot variables for
/// those variables.
/// </para>
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCursorBindAdmissionPreprocess : BaseSearchAstDelegate<TSqlRoutineBody, TSqlPreProcessContext>
{
    readonly ITSqlProcedureVariableTransformationProvider nameProvider;

    [ImportingConstructor]
    public TSqlCursorBindAdmissionPreprocess(ITSqlProcedureVariableTransformationProvider nameProvider)
    {
        this.nameProvider = nameProvider;
    }

    internal const string VariableNotBindableAtOpen =
        "CURSOR QUERY WITH A VARIABLE THAT CANNOT BE BOUND AT ITS OPEN";
    const string VariableInAssignedCursorQuery =
        "CURSOR VARIABLE ASSIGNED A QUERY WITH A VARIABLE";
    internal const string VariableMayChangeBeforeOpen =
        "CURSOR QUERY WITH A VARIABLE THAT MAY CHANGE BEFORE ITS OPEN";

    protected override void AfterChildren(TSqlRoutineBody node, TSqlPreProcessContext ctx)
    {
        var declarations = new List<(int Index, SqlCursorDeclare Declaration)>();
        var opens = new List<(int Index, string Key, TSqlOpen Open)>();
        var closes = new List<(string Key, TSqlClose Close)>();
        var declarationCounts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var loops = new List<(int Start, int End)>();
        var variableMentions = new List<(int Index, string Name)>();
        var hasJump = false;
        var index = 0;

        foreach (var descendant in node.Descendants())
        {
            // Indexes start at 1 and follow the pre-order of node.Descendants(), so a smaller
            // index means earlier in the body, and a node's subtree occupies the indexes right
            // after it.
            index++;
            // Mentions are gathered for every node, not only statements, so that a later check can
            // tell whether a variable of a cursor query is touched between the declaration and the
            // open.
            CollectVariableMentions(descendant, index, variableMentions);

            if (descendant is ISqlLoopStatement loop)
            {
                // The span runs from the loop statement's own index to the index of its last
                // descendant, assuming Descendants() walks in the same pre-order as the outer
                // loop; an open at an index inside (Start, End] lies within the loop.
                loops.Add((index, index + loop.Descendants().Count()));
            }

            if (descendant is SqlGoto or SqlBaseLabeledStat)
            {
                hasJump = true;
            }

            switch (descendant)
            {
                case SqlCursorDeclare cursorDeclaration:
                    var cursorKey = TSqlToSSCursorBindingUtils.GetCursorKey(
                        cursorDeclaration, cursorDeclaration.CursorName, ctx.ItemInstance);
                    declarations.Add((index, cursorDeclaration));
                    // TryGetValue leaves count at 0 for a first declaration, so a key declared
                    // twice ends with 2 and is later refused for not being declared exactly once.
                    declarationCounts.TryGetValue(cursorKey, out var count);
                    declarationCounts[cursorKey] = count + 1;
                    break;
                // Opens and closes that carry a GLOBAL option are left out, so they never count as
                // opens of a local cursor and are never admitted.
                case TSqlOpen open when !open.Global.HasValue:
                    opens.Add((index, TSqlToSSCursorBindingUtils.GetCursorKey(
                        open, open.CursorName, ctx.ItemInstance), open));
                    break;
                case TSqlClose close when !close.Global.HasValue:
                    closes.Add((TSqlToSSCursorBindingUtils.GetCursorKey(close, ctx.ItemInstance), close));
                    break;
                // A cursor variable set to a query with a variable is refused at once; it has no
                // declaration that could be admitted.
                case TSqlSetCursor setCursor when HasVariableInAssignedQuery(setCursor):
                    TSqlDecorations.MarkCursorBindNotSupported(setCursor, ctx.ItemInstance, VariableInAssignedCursorQuery);
                    break;
            }
        }

        // Computed once for the whole body and empty when there is no jump; it is only read on the
        // jump path.
        var adjacentlyOpened = CollectAdjacentlyOpenedCursors(node, ctx, hasJump);
        // Lazy so that the names are only collected when some admitted declaration actually needs
        // snapshot variables.
        var usedNames = new Lazy<HashSet<string>>(() =>
            CollectUsedNames(declarations, variableMentions, ctx));

        foreach (var (declarationIndex, declaration) in declarations)
        {
            // The closure captures this declaration's index, so RefuseBinding can apply the
            // position rules without being given the index itself.
            Func<string, int, string> refuseOpens = (cursorKey, openCount) => RefuseOpens(
                declarationIndex, declaration, cursorKey, openCount,
                opens, hasJump, adjacentlyOpened);

            // A refused or variable-free declaration gets no snapshot and leaves its opens and
            // closes unmarked.
            if (!Admit(declaration, declarationCounts, opens, ctx, refuseOpens))
            {
                continue;
            }

            ConfigureSnapshot(
                declarationIndex, declaration, opens, loops, variableMentions, usedNames, ctx);

            AdmitStatements(
                TSqlToSSCursorBindingUtils.GetCursorKey(declaration, declaration.CursorName, ctx.ItemInstance),
                declarationIndex, opens, closes, ctx);
        }

        base.AfterChildren(node, ctx);
    }

    /// <summary>
    /// Admits the <c>OPEN</c> statements after the declared cursor's declaration - and,
    /// in whatever position they appear, the <c>CLOSE</c> statements of the declared
    /// cursor - so that the transform keeps the whole cursor lifetime.
    /// </summary>
    internal static void AdmitStatements(
        string cursorKey,
        int declarationIndex,
        IEnumerable<(int Index, string Key, TSqlOpen Open)> opens,
        IEnumerable<(string Key, TSqlClose Close)> closes,
        TSqlPreProcessContext ctx)
    {
        foreach (var (openIndex, key, open) in opens)
        {
            // Only opens that come after the declaration are admitted; closes are admitted
            // wherever they are, because they only end the cursor's life.
            if (openIndex > declarationIndex && cursorKey.Equals(key, StringComparison.OrdinalIgnoreCase))
            {
                TSqlDecorations.MarkCursorBindAdmitted(open, ctx.ItemInstance);
            }
        }

        foreach (var (key, close) in closes)
        {
            if (cursorKey.Equals(key, StringComparison.OrdinalIgnoreCase))
            {
                TSqlDecorations.MarkCursorBindAdmitted(close, ctx.ItemInstance);
            }
        }
    }

    static bool HasVariableInAssignedQuery(TSqlSetCursor node)
    {
        // Only the query in Value1 is searched; an assignment from any other form of expression is
        // not checked here.
        return node.Expr is { HasValue1: true } expr
            && expr.Value1.Descendants().OfType<TSqlAtNameExpr>().Any();
    }

    /// <summary>
    /// The declaration references a variable.
    /// </summary>
    internal static bool HasVariableReference(SqlCursorDeclare node)
    {
        return node.Descendants().OfType<TSqlAtNameExpr>().Any();
    }

    /// <summary>
    /// The cursor has the <c>GLOBAL</c> scope option.
    /// </summary>
    internal static bool IsGlobalCursor(SqlCursorDeclare node)
    {
        return node.CursorProperties is { HasValue: true } properties
            && properties.Value is TSqlCursorProperties { CursorOptions: var options }
            && options.OfType<TSqlCursorGlobal>().Any();
    }

    /// <summary>
    /// Tests the admission criteria of the binding, and marks the declaration when it can
    /// be bound at its open, otherwise marks it as not supported.
    /// </summary>
    internal static bool Admit(
        SqlCursorDeclare declaration,
        IDictionary<string, int> declarationCounts,
        IReadOnlyCollection<(int Index, string Key, TSqlOpen Open)> opens,
        TSqlPreProcessContext ctx,
        Func<string, int, string> refuseOpens,
        bool canBeOutputParameter = true)
    {
        // A declaration without variables is neither admitted nor refused; it stays unmarked.
        if (!HasVariableReference(declaration))
        {
            return false;
        }

        var reason = RefuseBinding(
            declaration, declarationCounts, opens, ctx, refuseOpens, canBeOutputParameter);
        if (reason is null)
        {
            TSqlDecorations.MarkCursorBindAdmitted(declaration, ctx.ItemInstance);
            return true;
        }

        TSqlDecorations.MarkCursorBindNotSupported(declaration, ctx.ItemInstance, reason);
        return false;
    }

    /// <summary>
    /// <c>null</c> when the declaration is admitted, the reason it is not admitted
    /// otherwise.
    /// </summary>
    static string? RefuseBinding(
        SqlCursorDeclare declaration,
        IDictionary<string, int> declarationCounts,
        IReadOnlyCollection<(int Index, string Key, TSqlOpen Open)> opens,
        TSqlPreProcessContext ctx,
        Func<string, int, string> refuseOpens,
        bool canBeOutputParameter)
    {
        // Without a query there is nothing to bind at the open.
        if (declaration.SetQueryOrName is not { HasValue: true })
        {
            return VariableNotBindableAtOpen;
        }

        // A missing name becomes an empty string, which matches no parameter and does not start
        // with '@', so the later checks decide.
        var cursorName = declaration.CursorName.GetName() ?? string.Empty;

        // Names starting with '@' are cursor variables; cursors passed as output parameters or
        // declared GLOBAL may be opened beyond this body, so none of them is bound here.
        if (cursorName.StartsWith('@')
            || (canBeOutputParameter && ctx.CursorVariablesUsedAsOutParameters.ContainsKey(cursorName))
            || IsGlobalCursor(declaration))
        {
            return VariableNotBindableAtOpen;
        }

        var cursorKey = TSqlToSSCursorBindingUtils.GetCursorKey(
            declaration, declaration.CursorName, ctx.ItemInstance);

        // A missing key is treated like a duplicate, because the open could not be tied to exactly
        // one declaration.
        if (!declarationCounts.TryGetValue(cursorKey, out var declarationCount) || declarationCount != 1)
        {
            return VariableNotBindableAtOpen;
        }

        var openCount = opens.Count(open =>
            cursorKey.Equals(open.Key, StringComparison.OrdinalIgnoreCase));

        // A cursor that is never opened in this body has no point at which it could be bound.
        if (openCount == 0)
        {
            return VariableNotBindableAtOpen;
        }

        return refuseOpens(cursorKey, openCount);
    }

    static string? RefuseOpens(
        int declarationIndex,
        SqlCursorDeclare declaration,
        string cursorKey,
        int openCount,
        IReadOnlyCollection<(int Index, string Key, TSqlOpen Open)> opens,
        bool hasJump,
        ICollection<string> adjacentlyOpened)
    {
        // With a GOTO or a label in the body, only a sole open that immediately follows
        // the declaration is admitted; otherwise no open may precede the declaration.
        if (hasJump)
        {
            return RefuseAllButSoleFollowingOpen(
                declaration, cursorKey, openCount, adjacentlyOpened, false);
        }

        // Without jumps, an open that appears earlier than the declaration can only run on a later
        // pass, after the query's variables may have changed.
        return opens.Any(open => open.Index < declarationIndex
                && cursorKey.Equals(open.Key, StringComparison.OrdinalIgnoreCase))
            ? VariableMayChangeBeforeOpen
            : null;
    }

    /// <summary>
    /// <c>null</c> when the declaration may be bound at its sole following open,
    /// <see cref="VariableMayChangeBeforeOpen"/> otherwise.
    /// </summary>
    internal static string? RefuseAllButSoleFollowingOpen(
        SqlCursorDeclare declaration,
        string cursorKey,
        int openCount,
        ICollection<string> adjacentlyOpened,
        bool snapshotsReadOnly)
    {
        // Two or more opens, e.g. an open repeated after a GOTO target, can see different variable
        // values, so they are refused.
        if (openCount != 1)
        {
            return VariableMayChangeBeforeOpen;
        }

        // snapshotsReadOnly is false on this preprocess's own path, so there only an adjacent open
        // admits the declaration.
        return adjacentlyOpened.Contains(cursorKey)
            || (snapshotsReadOnly && IsTrailingReadOnly(declaration))
                ? null
                : VariableMayChangeBeforeOpen;
    }

    /// <summary>
    /// The declaration has a <c>FOR READ ONLY</c> updatability clause.
    /// </summary>
    internal static bool IsTrailingReadOnly(SqlCursorDeclare declaration)
    {
        // Only a FOR clause whose first value is present counts; an updatability clause without it
        // is not read-only here.
        return declaration.UpdatabilityClause
            is { HasValue: true, Value.ForValue: { HasValue1: true } };
    }

    /// <summary>
    /// Records the variables that the node mentions or assigns, at the node's position.
    /// </summary>
    static void CollectVariableMentions(IAst node, int index, List<(int Index, string Name)> mentions)
    {
        if (node is TSqlAtNameExpr variable
            && variable.GetName() is { Length: > 0 } name)
        {
            mentions.Add((index, name));
        }

        if (node is ISqlVariableAssignment assignment)
        {
            foreach (var assignedVariable in assignment.GetAssignedVariableNames())
            {
                if (assignedVariable.GetName() is { Length: > 0 } assignedName)
                {
                    mentions.Add((index, assignedName));
                }
            }
        }
    }

    void ConfigureSnapshot(
        int declarationIndex,
        SqlCursorDeclare declaration,
        IReadOnlyCollection<(int Index, string Key, TSqlOpen Open)> opens,
        IReadOnlyCollection<(int Start, int End)> loops,
        IReadOnlyCollection<(int Index, string Name)> variableMentions,
        Lazy<HashSet<string>> usedNames,
        TSqlPreProcessContext ctx)
    {
        var cursorKey = TSqlToSSCursorBindingUtils.GetCursorKey(
            declaration, declaration.CursorName, ctx.ItemInstance);
        // The declaration's own subtree ends at this index, so the query's own variable references
        // are not counted as later changes.
        var declarationEnd = declarationIndex + declaration.Descendants().Count();

        // A variable may change between the DECLARE and an open of the cursor when it is
        // mentioned after the DECLARE and up to that open, or up to the end of a loop
        // that encloses the open but not the DECLARE.
        var reach = declarationEnd;
        foreach (var (openIndex, key, open) in opens)
        {
            // Opens inside or before the declaration do not widen the reach; only later opens of
            // the same cursor do.
            if (openIndex <= declarationEnd
                || !cursorKey.Equals(key, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            reach = Math.Max(reach, openIndex);
            foreach (var (start, end) in loops)
            {
                // The loop's own start index is excluded, so a loop statement is not counted as
                // enclosing itself.
                var encloses = start < openIndex && openIndex <= end;
                var encloses2 = start < declarationIndex && declarationIndex <= end;

                // For example, with a DECLARE at 5 and a loop spanning 10 to 40 around an open at
                // 20, the reach grows to 40, since a change at 30 happens before the open runs on
                // the next pass.
                if (encloses && !encloses2)
                {
                    reach = Math.Max(reach, end);
                }
            }
        }

        // The window is (declarationEnd, reach]; with a declaration ending at 8 and a reach of 40,
        // mentions at 9 through 40 count, even mere reads, since no distinction is made between
        // reading and writing.
        var mayChange = variableMentions
            .Where(mention => mention.Index > declarationEnd && mention.Index <= reach)
            .Select(mention => mention.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Only the variables of the declaration that may change need a snapshot.
        var admissible = declaration.Descendants()
            .OfType<TSqlAtNameExpr>()
            .Select(variable => variable.GetName())
            .Where(name => !string.IsNullOrEmpty(name) && mayChange.Contains(name))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        // With no variable that may change, the declaration binds the live values at its open and
        // needs no snapshot.
        if (admissible.Count == 0)
        {
            return;
        }

        // The snapshot names are chosen to avoid every name already in use, so a new variable
        // never shadows an existing one.
        var variables = TSqlToSSCursorBindingUtils.AllocateSnapshotVariableMappings(
            admissible, usedNames.Value, nameProvider.TransformName);

        TSqlDecorations.SetCursorBindSnapshotVariables(declaration, ctx.ItemInstance, variables);
        TSqlDecorations.MarkCursorBindSnapshotInBody(declaration, ctx.ItemInstance);
    }

    HashSet<string> CollectUsedNames(
        IEnumerable<(int Index, SqlCursorDeclare Declaration)> declarations,
        IEnumerable<(int Index, string Name)> variableMentions,
        TSqlPreProcessContext ctx)
    {
        // Transformed variable names, procedure parameters and cursor keys together, compared as
        // Snowflake identifiers, form the set the new names must avoid.
        return variableMentions
            .Select(mention => nameProvider.TransformName(mention.Name))
            .Concat(GetReservedParameterNames(ctx))
            .Concat(declarations.Select(item =>
                TSqlToSSCursorBindingUtils.GetCursorKey(
                    item.Declaration, item.Declaration.CursorName, ctx.ItemInstance)))
            .ToHashSet(SnowflakeIdentifierComparer.Instance);
    }

    /// <summary>
    /// The transformed names of the parameters of the enclosing procedure.
    /// </summary>
    IReadOnlyCollection<string> GetReservedParameterNames(TSqlPreProcessContext ctx)
    {
        // Outside a procedure, for example in a function or trigger body, there are no parameters
        // to reserve.
        if (ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx) is not
            { ParameterList: { HasValue: true } parameterList })
        {
            return Array.Empty<string>();
        }

        return parameterList.Value.ParametersDeclarionList
            .OfType<TSqlProcedureParameter>()
            .Where(parameter => parameter.Name.HasValue)
            .Select(parameter => nameProvider.TransformName(parameter.Name.Value.GetName()))
            .ToList();
    }

    /// <summary>
    /// The names of the variables that the statement assigns, followed by the names of
    /// the variables it mentions.
    /// </summary>
    internal static IEnumerable<string> GetPotentiallyMutatedVariableNames(ICompound statement)
    {
        // Assignments inside the statement are included, as well as the statement itself when it
        // is an assignment, so nested SETs and SELECT assignments are also reported.
        IEnumerable<ISqlVariableAssignment> assignments = statement.Descendants().OfType<ISqlVariableAssignment>();

        if (statement is ISqlVariableAssignment ownAssignment)
        {
            assignments = assignments.Prepend(ownAssignment);
        }

        var assignedNames = assignments
            .SelectMany(assignment => assignment.GetAssignedVariableNames())
            .Select(name => name.GetName())
            .Where(name => !string.IsNullOrEmpty(name));

        var mentionedNames = statement.Descendants()
            .OfType<TSqlAtNameExpr>()
            .Select(name => name.GetName())
            .Where(name => !string.IsNullOrEmpty(name));

        // Names may repeat, and an assigned name may show up again among the mentions.
        return assignedNames.Concat(mentionedNames);
    }

    /// <summary>
    /// The statement lists of the body, in document order: the body itself, the
    /// statement blocks nested inside it, <c>CATCH</c> blocks and loop bodies.
    /// </summary>
    static IEnumerable<IList<ISqlStatement>> GetStatementLists(TSqlRoutineBody node)
    {
        // The top level comes first, and nested lists follow in the order of Descendants().
        yield return node.Statements.ToList();

        foreach (var descendant in node.Descendants())
        {
            if (descendant is ISqlStatementBlock block)
            {
                yield return block.GetStatements();
            }

            if (descendant is TSqlTryCatchStatement tryCatch)
            {
                // Only the CATCH list is yielded here; the TRY part counts only if it is reached
                // as a statement block.
                yield return tryCatch.CatchStatement.ToList();
            }

            if (descendant is SqlBaseLoopBody loopBody)
            {
                yield return loopBody.Statements.ToList();
            }
        }
    }

    /// <summary>
    /// Declared cursors whose <c>OPEN</c> is the statement immediately following their
    /// declaration in the same statement list. Only collected when the body has jump
    /// statements.
    /// </summary>
    static HashSet<string> CollectAdjacentlyOpenedCursors(
        TSqlRoutineBody node, TSqlPreProcessContext ctx, bool hasJump)
    {
        var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        if (!hasJump)
        {
            return result;
        }

        foreach (var statements in GetStatementLists(node))
        {
            // Only neighbours within one list are paired, so a declaration at the end of a block
            // never pairs with an OPEN after the block.
            for (var index = 0; index + 1 < statements.Count; index++)
            {
                if (Unwrap(statements[index]) is not SqlCursorDeclare cursorDeclaration
                    || Unwrap(statements[index + 1]) is not TSqlOpen open
                    || open.Global.HasValue)
                {
                    continue;
                }

                var cursorKey = TSqlToSSCursorBindingUtils.GetCursorKey(
                    cursorDeclaration, cursorDeclaration.CursorName, ctx.ItemInstance);

                // The keys are compared the same way the other collections compare them, ignoring
                // case.
                if (cursorKey.Equals(
                        TSqlToSSCursorBindingUtils.GetCursorKey(open, open.CursorName, ctx.ItemInstance),
                        StringComparison.OrdinalIgnoreCase))
                {
                    result.Add(cursorKey);
                }
            }
        }

        return result;
    }

    static ISqlStatement Unwrap(ISqlStatement statement)
    {
        // Wrapper statements are unwrapped until the real statement appears, so a wrapped DECLARE
        // or OPEN is still recognised as adjacent.
        while (statement is TSqlStat { Stat: var inner })
        {
            statement = inner;
        }

        return statement;
    }
}
