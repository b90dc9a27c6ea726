using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.DynamicSql;

/// <summary>
/// Recognizes DROP INDEX statements in dynamic SQL that have no Snowflake
/// counterpart and can be treated as no-ops, and collects the source facts
/// that this recognition needs.
/// </summary>
public static class TSqlDynamicSqlDropIndexRecognizer
{
    /// <summary>
    /// Determines whether a DROP INDEX statement inside a procedure's dynamic
    /// SQL is a no-op: it names every table, carries no unresolved runtime
    /// fragment, holds only a whole-variable value and is the only statement
    /// of the executed string.
    /// </summary>
    public static bool IsNoOpDropIndex(
        TSqlsStat holder,
        TSqlToSnowContext context)
    {
        // Facts recorded from the dynamic-SQL source..
        var facts = holder is null
            ? null
            : TSqlDecorations.GetDropIndexSourceProfile(
                holder,
                context.ItemInstance);

        // The holder is tested before facts are read, because facts is null whenever the holder is
        // null. Any single failed condition rejects the statement.
        if (holder is not { IsError: false }
            || holder.Statement is not TSqlDropIndex { IsError: false } dropIndex
            || facts is null
            || !NamesEveryTable(dropIndex)
            || !context.ShouldMigrateToSnowScript
            || !context.IsInsideProcedure
            || MarkerCommentFilter.HasUnresolvedMarker(holder)
            || facts.HasRuntimeFragmentPlaceholder
            || !TryGetWholeVariableValue(facts, out var executedVariable)
            || context.GetParents().HasOfType<TSqlInsertIntoExecute>(context))
            return false;

        // Structural and string-reference eligibility..
        if (context.IsInsideDynamicSqlBlock)
        {
            // It must be the entire dynamic SQL string or the only branch of
            // its dynamic SQL block.
            if (executedVariable is not null && !IsReadOnlyAsExecutedString(executedVariable, context))
                return false;
            // Inside a dynamic SQL block, either the batch holds just this statement or the
            // enclosing block has exactly one branch.
            return IsWholeString(context)
                || context.GetParents().FirstOfType<SqlDynamicSqlBlockExpr>(context) is { Branches.Count: 1 };
        }

        // This is where the lazy only-executed check is forced, and it runs only once the
        // executed-string flag is set.
        if (!context.IsStringForExecuteStatement
            || context.IsOnlyExecutedString?.Value != true)
            return false;
        return IsWholeString(context);
    }

    /// <summary>
    /// Determines whether the innermost enclosing batch records no read of the
    /// variable other than its executions.
    /// </summary>
    public static bool IsReadOnlyAsExecutedString(
        string variableName,
        TSqlToSnowContext context)
    {
        // The loop body always returns, so only the first batch of the reversed parent sequence is
        // consulted. With no enclosing batch the method falls through to false.
        foreach (var batch in context.GetParents().OfType<TSqlsBatch>().Reverse())
        {
            var nonExecutionReads = TSqlDecorations.GetNonExecutionVariableReads(
                batch,
                context.ItemInstance);
            // A batch with no recorded reads gives false rather than true, so a batch whose facts
            // were never collected is never treated as read-only. Names are compared without '@',
            // for example "@sql" matches the key "sql".
            return nonExecutionReads is not null
                && !nonExecutionReads.Contains(VariableKey(variableName));
        }

        // No enclosing batch means no facts, so the variable is not taken as read-only.
        return false;
    }

    /// <summary>
    /// Determines whether the innermost enclosing batch records no read of the
    /// variable other than its executions and the reads inside its own
    /// assignments.
    /// </summary>
    public static bool IsReadOnlyByExecutionsAndOwnAssignments(
        string variableName,
        TSqlToSnowContext context)
    {
        // As in IsReadOnlyAsExecutedString, only the first batch of the reversed parent sequence
        // is consulted, and the method returns on the first iteration.
        foreach (var batch in context.GetParents().OfType<TSqlsBatch>().Reverse())
        {
            var reads = TSqlDecorations
                .GetVariableReadsOutsideOwnAssignments(batch, context.ItemInstance);
            // Missing decoration counts as "not read-only", not as "no reads".
            return reads is not null
                && !reads.Contains(VariableKey(variableName));
        }

        return false;
    }

    /// <summary>
    /// Converts the executed-string argument as the text of an execute
    /// statement, with <paramref name="onlyExecuted"/> deciding lazily whether
    /// it is the only executed string. A converted argument marks its
    /// originating assignment as converted.
    /// </summary>
    /// <remarks>
    /// With a <paramref name="statementVariable"/>, the parameters of that
    /// variable's statement are bound during conversion, and whether the text
    /// was emitted as a block is recorded for the variable.
    /// </remarks>
    public static bool TransformOnlyExecutedString(
        TSqlToSnowContext context,
        SqlExpr expression,
        System.Func<bool> onlyExecuted,
        out SqlExpr transformed,
        IAst? source = null,
        string? statementVariable = null)
    {
        // The caller's settings are saved here and put back in the finally block. That way nested
        // executed-string conversions, and conversions that throw, leave the context as it was.
        var wasStringForExecuteStatement = context.IsStringForExecuteStatement;
        var previousOnlyExecutedString = context.IsOnlyExecutedString;

        context.IsStringForExecuteStatement = true;
        // The Lazy runs onlyExecuted at most once, and only if a reader asks for
        // IsOnlyExecutedString.Value.
        context.IsOnlyExecutedString = new System.Lazy<bool>(onlyExecuted);

        var previousParameterBinding = context.ExecutedStringParameters;
        var statementParameters = statementVariable is null
            ? null
            : TSqlParameterizedSpExecuteSqlScope
                .FindStatementParameters(statementVariable, context);
        // This is set even when null, so an outer statement's parameter binding never leaks into
        // an unrelated executed string.
        context.ExecutedStringParameters = statementParameters;

        try
        {
            TSqlEmbeddedTransformer<TSqlToSnowContext> embeddedTransformer =
                new(context, source);

            var converted = DynamicTSqlTransformationHelper.TransformExecutedStringExpression(
                expression, context, embeddedTransformer, out transformed);
            if (converted)
                StampConvertedAssignment(expression, context);

            if (statementParameters is not null && statementVariable is not null)
            {
                // The variable is recorded as a block only when the conversion succeeded. A failed
                // conversion counts as flat for that variable.
                RecordParameterizedStatementBlock(
                    statementVariable,
                    converted && statementParameters.IsEmittedAsBlock,
                    context);
            }

            return converted;
        }
        finally
        {
            context.IsStringForExecuteStatement = wasStringForExecuteStatement;
            context.IsOnlyExecutedString = previousOnlyExecutedString;
            context.ExecutedStringParameters = previousParameterBinding;
        }
    }

    /// <summary>
    /// Records how one variable's parameterized statements were emitted,
    /// across all of its execution paths. "Block" holds only while every
    /// emitted text became a block; one text emitted flat leaves the variable
    /// flat.
    /// </summary>
    public static void RecordParameterizedStatementBlock(
        string variable,
        bool emittedAsBlock,
        TSqlToSnowContext context)
    {
        // Keys drop the leading '@' and ':' so both spellings share one entry. For example, "@sql"
        // and ":sql" both become "sql".
        var key = variable.TrimStart('@', ':');

        // The flags are ANDed across calls. True then false stores false, and a later true cannot
        // restore it.
        if (context.ParameterizedStatementBlocks.TryGetValue(
                key, out var previous))
            emittedAsBlock &= previous;

        context.ParameterizedStatementBlocks[key] = emittedAsBlock;
    }

    /// <summary>
    /// Determines whether <paramref name="root"/>, converted as an executed
    /// string, is a single DROP INDEX statement that carries a comment-out
    /// marker.
    /// </summary>
    public static bool IsCommentedOutWholeString(IAst root, TSqlToSnowContext context)
    {
        // Only a unit of exactly one batch holding exactly one terminated DROP INDEX qualifies.
        // Any extra statement or batch gives false.
        if (!context.IsStringForExecuteStatement
            || root is not TSqlsUnit { Batches.Count: 1 } unit
            || unit.Batches[0].Statements is not { Count: 1 } statements
            || statements[0] is not IScriptStatWithTermination terminated
            || terminated.GetStat() is not TSqlDropIndex dropIndex)
        {
            return false;
        }

        return Decorations.HasCommentOutMarker(dropIndex, context.ItemInstance);
    }

    /// <summary>
    /// Every dropped index names its table, either as a separate object name
    /// or as a qualifier of the index name.
    /// </summary>
    private static bool NamesEveryTable(TSqlDropIndex dropIndex) =>
        dropIndex.IndexNames.All(index =>
            index.ObjectName.HasValue ||
            index.IndexName.Names.Skip(1).Any());

    /// <summary>
    /// Records the source profile of every DROP INDEX statement holder in
    /// <paramref name="root"/>, including the root itself.
    /// </summary>
    public static void RecordSourceFacts(
        IAst root,
        IDecorable instance)
    {
        if (root is not ICompound compound)
            return;

        // The root is recorded explicitly. Duplicate visits are harmless because RecordSourceFacts
        // skips holders that already have a profile.
        if (compound is TSqlsStat holder)
            RecordSourceFacts(holder, instance);

        foreach (var descendant in compound.Descendants(false))
        {
            if (descendant is not TSqlsStat candidate)
                continue;

            RecordSourceFacts(candidate, instance);
        }
    }

    public static void RecordSourceFacts(
        TSqlsStat holder,
        IDecorable instance)
    {
        // Recording is idempotent: the first profile stored for a holder is kept.
        if (holder.Statement is not TSqlDropIndex
            || TSqlDecorations.GetDropIndexSourceProfile(holder, instance) is not null)
            return;

        var layout =
            GetGraftedValueLayout(holder);

        TSqlDecorations.SetDropIndexSourceProfile(
            holder,
            instance,
            new TSqlDropIndexSourceProfile
            {
                HasRuntimeFragmentPlaceholder = HasRuntimeFragmentPlaceholder(holder),
                HoldsOnlyWholeVariableValue = HoldsOnlyWholeVariableValue(layout),
                BareVariable = layout.BareVariable,
            });
    }

    private static void StampConvertedAssignment(
        SqlExpr expression,
        TSqlToSnowContext context)
    {
        var holderId =
            Decorations.GetBackPropId(expression, context.ItemInstance);

        ICompound? holder;
        // An id of 0 means the expression has no back-propagation link, so nothing is stamped.
        if (holderId != 0
            && Decorations.TryGetBackPropNode(
                context.ItemInstance,
                holderId,
                out holder)
            && holder is not null)
            Decorations.SetEmbeddedSqlConverted(holder, context.ItemInstance);
    }

    private static bool HasRuntimeFragmentPlaceholder(TSqlsStat holder) =>
        holder.Descendants(false)
            .OfType<Atom>()
            .Any(atom => ProcedureConstants.DynamicSqlPlaceholderPattern.IsMatch(atom.Text));

    private static bool TryGetWholeVariableValue(
        TSqlDropIndexSourceProfile facts,
        out string? executedVariable)
    {
        executedVariable = facts.BareVariable;
        return facts.HoldsOnlyWholeVariableValue;
    }

    /// <summary>
    /// A graft region may repeat the whole-variable value's own variable; any
    /// other region or an unresolved region rejects the statement profile.
    /// </summary>
    private static bool HoldsOnlyWholeVariableValue(GraftedValueLayout layout) =>
        layout.Regions.Count == 0 ||
        (layout.Regions.Count == 1 &&
         !layout.Regions[0].IsUnresolved &&
         string.Equals(
             layout.Regions[0].Variable,
             layout.BareVariable,
             System.StringComparison.OrdinalIgnoreCase));

    private static IEnumerable<string> GraftedDataReads(
        SqlDynamicSqlBlockExpr block)
    {
        var layout = GetGraftedValueLayout(block);
        return layout.Regions
            .Select(region => VariableKey(region.Variable))
            .Where(variable =>
                layout.BareVariable is null ||
                !IsVariable(layout.BareVariable, variable));
    }

    private static GraftedValueLayout GetGraftedValueLayout(ICompound node)
    {
        string? bareVariable = null;
        var regions = new List<GraftedRegion>();

        foreach (var body in OpenMarkerBodies(node))
        {
            // Branch markers describe structure, not grafted values, so they add neither a region
            // nor a bare variable.
            if (body.StartsWith(
                    "BRANCH:",
                    System.StringComparison.Ordinal))
            {
                continue;
            }

            if (body.StartsWith(
                    "BARE:",
                    System.StringComparison.Ordinal))
            {
                // When several BARE markers appear, the last one wins.
                bareVariable = MarkerVariableName(
                    body["BARE:".Length..]);
                continue;
            }

            var isUnresolved = body.StartsWith(
                "UNRESOLVED:",
                System.StringComparison.Ordinal);
            var markerBody = isUnresolved
                ? body["UNRESOLVED:".Length..]
                : body;
            // Any body that is neither BRANCH nor BARE becomes a region. An UNRESOLVED: prefix is
            // stripped and remembered as a flag.
            regions.Add(new(MarkerVariableName(markerBody), isUnresolved));
        }

        return new(bareVariable, regions);
    }

    private static IEnumerable<string> OpenMarkerBodies(ICompound node)
    {
        var comments = new List<IComment>();
        Zenletia.Common.Tools.CommentsManager.ExtractComments(
            node,
            ExtractOptions.All,
            ref comments);

        // Only lines starting with "<<" after leading whitespace are marker bodies, and the "<<"
        // itself is removed.
        return comments
            .Where(MarkerCommentFilter.IsAnalyzerMarker)
            .OfType<BlockComment>()
            .SelectMany(block => block.Lines)
            .Select(line => line.TrimStart())
            .Where(line => line.StartsWith("<<", System.StringComparison.Ordinal))
            .Select(line => line["<<".Length..])
            // Inline comments are Atom fragments, not block comments, so their
            // marker bodies are read from the atoms' text.
            .Concat(node.Descendants(false)
                .OfType<Atom>()
                .SelectMany(atom => LiteralMarkerBodies(atom.Text)));
    }

    private static IEnumerable<string> LiteralMarkerBodies(string text)
    {
        if (string.IsNullOrEmpty(text))
            yield break;

        const string opener = "/*<<";
        const string closer = "*/";

        var start = text.IndexOf(opener, System.StringComparison.Ordinal);
        while (start >= 0)
        {
            var bodyStart = start + opener.Length;
            var end = text.IndexOf(closer, bodyStart, System.StringComparison.Ordinal);
            if (end < 0)
            {
                yield return text[bodyStart..];
                yield break;
            }

            yield return text[bodyStart..end];
            start = text.IndexOf(opener, end, System.StringComparison.Ordinal);
        }
    }

    private static bool IsVariable(string variable, string name) =>
        variable.TrimStart('@').Equals(name, System.StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Null maps to an empty key. Only leading '@' characters are removed.
    /// </summary>
    private static string VariableKey(string? variable) =>
        (variable ?? string.Empty).TrimStart('@');

    // A marker body may follow the variable name with '#' or '~' fragments;
    // the name ends before the first of them.
    private static string MarkerVariableName(string body)
    {
        // For example, "@v#2" and "@v~x" both give "@v".
        var suffix = body.IndexOfAny(['#', '~']);
        return suffix < 0 ? body : body[..suffix];
    }

    private static IEnumerable<string> ExecutionReads(SqlExecute execute)
    {
        foreach (var descendant in execute.Descendants(false))
        {
            if (descendant is SqlIdent read)
            {
                // Every identifier inside an INSERT ... EXECUTE counts as a read, including the
                // executed variable itself.
                yield return VariableKey(read.Text);
                continue;
            }

            if (descendant is not SqlDynamicSqlBlockExpr block)
                continue;

            var layout = GetGraftedValueLayout(block);
            // The block's bare variable is also a read here, unlike in GraftedDataReads.
            if (layout.BareVariable is { } bareVariable)
                yield return VariableKey(bareVariable);
            foreach (var region in layout.Regions)
                yield return VariableKey(region.Variable);
        }
    }

    /// <summary>Reports whether a statement-level executed-string argument names one variable.</summary>
    /// <param name="argument">The executed-string argument expression.</param>
    /// <param name="variable">The bare variable name, without its T-SQL sigil.</param>
    public static bool TryGetExecutedVariable(
        SqlExpr argument,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out string? variable)
    {
        variable = null;
        if (BareVariable(argument) is { } atName)
        {
            // The name is stored without '@'. For example, "@cmd" gives "cmd".
            variable = VariableKey(atName.Name.Text);
            return true;
        }

        if (argument is SqlDynamicSqlBlockExpr block
            && GetGraftedValueLayout(block).BareVariable is { } bareVariable)
        {
            variable = VariableKey(bareVariable);
            return true;
        }

        return false;
    }

    private static TSqlAtNameExpr? BareVariable(SqlExpr argument)
    {
        // Nested single-expression parentheses are unwrapped, so "((@sql))" is treated as "@sql".
        while (argument is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            argument = parenthesized.Expr.First;

        return argument as TSqlAtNameExpr;
    }

    private static bool IsWholeString(TSqlToSnowContext context) =>
        context.GetParents()
            .FirstOfType<TSqlsBatch>(context) is { Statements.Count: 1 };

    /// <summary>
    /// Collects the variables a batch reads other than as the executed text of
    /// their own executions, and, separately, those read outside their own
    /// assignments.
    /// </summary>
    public sealed class NonExecutionReadCollector
    {
        public void Observe(IAst node)
        {
            if (node is SqlIdent ident)
            {
                this.idents.Add(ident);
                return;
            }

            if (node is SqlLocalVariableDeclare { VariablesNames.Names: { } names })
            {
                // Declared names are identity-tracked as assignments, so they are never counted as
                // reads in Finish.
                this.assignedOrExecuted.UnionWith(
                    names.OfType<TSqlAtName>().Select(variable => variable.Name));
                return;
            }

            if (node is TSqlSetLocalVariableStatement
                {
                    VariableName: TSqlAtName { RightName: { } } target
                })
            {
                // A target with a right-hand name part in place is not treated as a plain variable
                // assignment and is skipped entirely.
                if (target.RightName.HasValue)
                    return;

                var set = (TSqlSetLocalVariableStatement)node;
                // A compound operator such as "+=" reads its target. Its identifier is therefore
                // an own-assignment read, not a plain assignment.
                if (set.Operator.HasValue && set.Operator.Value.Kind != Operator.Assignment)
                    this.ownAssignmentReads.Add(target.Name);
                else
                    this.assignedOrExecuted.Add(target.Name);
                this.ObserveOwnAssignmentReads(set, target);
                return;
            }

            // Every variable of an INSERT ... EXECUTE execution is a read.
            if (node is TSqlInsertIntoExecute { Execute: { } execute })
            {
                this.reads.UnionWith(ExecutionReads(execute));
                return;
            }

            if (node is TSqlExecuteStringBody { Argument: { } arguments } &&
                arguments.Count == 1 &&
                BareVariable(arguments[0].GetExpr()) is { } bare)
            {
                // The identifier that is itself the executed text of EXEC(@v) is an execution, not
                // a read.
                this.assignedOrExecuted.Add(bare.Name);
                return;
            }

            if (node is TSqlExecuteSpExecSqlBody { Parameters.Count: > 0 } spExecSql &&
                BareVariable(spExecSql.Parameters[0].GetExpr()) is { } commandText)
            {
                // Only the first sp_executesql parameter, the command text, is exempt. Other
                // parameters stay reads.
                this.assignedOrExecuted.Add(commandText.Name);
                return;
            }

            // Only the block's grafted value regions other than its whole
            // variable value are reads.
            if (node is SqlDynamicSqlBlockExpr block)
                this.reads.UnionWith(GraftedDataReads(block));
        }

        public HashSet<string> Finish(out HashSet<string>
            readsOutsideOwnAssignments)
        {
            var readAtNames = this.idents
                .Where(ident => !this.assignedOrExecuted.Contains(ident))
                .ToList();
            // This set is copied from reads before the line below extends reads. Swapping the two
            // steps would put own-assignment reads into both results.
            readsOutsideOwnAssignments = new HashSet<string>(
                this.reads,
                System.StringComparer.OrdinalIgnoreCase);
            // This result omits identifiers found inside their own SET expression. The returned
            // set keeps them.
            readsOutsideOwnAssignments.UnionWith(readAtNames
                .Where(ident => !this.ownAssignmentReads.Contains(ident))
                .Select(ident => VariableKey(ident.Text)));

            this.reads.UnionWith(readAtNames.Select(ident => VariableKey(ident.Text)));
            return this.reads;
        }

        /// <summary>
        /// Records the references to a SET's own target inside its assigned
        /// expression. A SET without an expression contributes nothing.
        /// </summary>
        private void ObserveOwnAssignmentReads(
            TSqlSetLocalVariableStatement set,
            TSqlAtName target)
        {
            if (!set.Expr.HasValue ||
                set.Expr.Value is not ICompound expression)
            {
                return;
            }

            var targetKey = VariableKey(target.Name.Text);
            // The expression itself is prepended so that a SET whose whole value is one
            // identifier, for example "SET @a = @a", is also matched.
            this.ownAssignmentReads.UnionWith(expression.Descendants(false)
                .Prepend(expression)
                .OfType<SqlIdent>()
                .Where(ident => IsVariable(ident.Text, targetKey)));
        }

        private readonly HashSet<string> reads = new(System.StringComparer.OrdinalIgnoreCase);
        /// <summary>Reference identities, never variable-name strings.</summary>
        private readonly HashSet<SqlIdent> assignedOrExecuted =
            new(System.Collections.Generic.ReferenceEqualityComparer.Instance);
        private readonly List<SqlIdent> idents = [];
        /// <summary>References to a SET's own target inside its expression.</summary>
        private readonly HashSet<SqlIdent> ownAssignmentReads =
            new(System.Collections.Generic.ReferenceEqualityComparer.Instance);
    }

    private sealed record GraftedValueLayout(
        string? BareVariable,
        IReadOnlyList<GraftedRegion> Regions);

    private sealed record GraftedRegion(
        string? Variable,
        bool IsUnresolved);
}
