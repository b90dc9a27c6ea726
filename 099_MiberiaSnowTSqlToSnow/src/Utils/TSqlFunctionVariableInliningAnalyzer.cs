/*
 * Decides whether the local-variable assignments of a T-SQL function body can be folded into its
 * return expression, and records what the conversion needs to do so. Analyze walks the top-level
 * statements of the function pattern in order and turns each declaration initializer, `set`,
 * assignment-select and if/else into a TSqlFunctionVariableWrite; branch writes hold nested lists
 * for their arms. Each write's read shape is judged against the writes already in the list, so
 * statement order decides whether a read sees a preceding assignment or the value on entry.
 * Several passes then examine the finished list: ANY_VALUE admission, return reads, CTE
 * projections, parameter chaining and fold size. Their results are packed into one
 * TSqlFunctionVariableInlining.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Summarises how a T-SQL function body assigns and reads its variables, so the
/// conversion can decide whether those assignments can be inlined.
/// </summary>
[Export(typeof(ITSqlFunctionVariableInliningAnalyzer))]
public class TSqlFunctionVariableInliningAnalyzer : ITSqlFunctionVariableInliningAnalyzer
{
    /// <summary>
    /// Created through MEF composition. The injected provider turns every variable name into its
    /// converted form, and all name comparisons in this class are made on those converted names.
    /// </summary>
    [ImportingConstructor]
    public TSqlFunctionVariableInliningAnalyzer(
        IProcedureVariableTransformationProvider variableNameProvider)
    {
        this.variableNameProvider = variableNameProvider;
    }

    /// <summary>
    /// Returns null when the context lacks a function pattern, a main return statement or a CTE
    /// name manager; otherwise the verdict sits in the result's supported flag. Classification
    /// builds the write list, ANY_VALUE admission may replace it, and only then are the read,
    /// retention, CTE, chaining and folding checks computed from the final list.
    /// </summary>
    public TSqlFunctionVariableInlining Analyze(
        TSqlRoutineBody body,
        TSqlFunctionToSqlContext context)
    {
        var pattern = context.FunctionPattern;
        if (pattern == null ||
            pattern.MainReturnStatement is null ||
            pattern.CteNameManager == null)
        {
            return null;
        }

        // Locals come from declarations at any depth, including those inside if arms.
        var locals = CollectDeclaredLocals(body, context);
        var localNames = new HashSet<string>(locals.Keys, StringComparer.OrdinalIgnoreCase);
        // Any non-empty assigned name that is not a declared local counts here; these and the
        // declared locals are the only names ClassifyReads tracks.
        var reassignedParameters = CollectReassignedParameters(body, localNames, context);

        // Writes guarded by an `if` arm are recorded on the branch that holds them, so
        // only the body's own statements are offered to the classifier.
        var nested = CollectNestedStatements(pattern.SqlFunctionBodyPatterns);
        var writes = new List<TSqlFunctionVariableWrite>();
        // Only accumulates: one unsupported statement keeps the whole body unsupported, but
        // classification continues so every remaining write is still recorded in order.
        bool supported = true;
        foreach (var statement in pattern.SqlFunctionBodyPatterns)
        {
            // RETURN statements produce no write; the main return is inspected separately through
            // CollectReadVariables.
            if (nested.Contains(statement) || statement is SqlReturnStatement)
            {
                continue;
            }

            supported &= Classify(statement, writes, localNames, reassignedParameters,
                admitsOrderedReads: true, context: context);
        }

        // Must run before the later checks, because IsSingleRowWhenQuery and the fold decision
        // read ReadsThroughAnyValue from the list this returns.
        writes = AdmitAnyValueLookups(writes, body, context);

        var readVariables = CollectReadVariables(context, localNames);

        // Every local the RETURN reads must be targeted by one of the body's own writes.
        supported &= readVariables.All(variable => writes.Any(write => write.Targets(variable)));

        // Set when any local the return reads still needs its value retained, as RetentionMatters
        // judges it.
        var hasReturnAssignments = readVariables.Any(
            variable => RetentionMatters(variable, writes));

        var lastCteResolves = LastCteResolvesReads(
            body,
            readVariables,
            writes,
            localNames,
            context);

        // Non-empty only when a write reads a parameter, or a parameter-dependent local, after it
        // was written, and the return reads a variable reached from that write.
        var chainedVariables = ChainedVariables(writes, localNames, context);
        var chainsInvocationInputs = chainedVariables.Count > 0;

        // Short-circuits: SelfReadIsAdmitted is evaluated only while the body is still supported.
        var invocationInputUnchanged = supported && SelfReadIsAdmitted(writes, context);

        // Without chaining or an unchanged invocation input, no write may read a local at all;
        // with local @a, `set @b = @a + 1` makes the body unsupported in that case.
        supported &= chainsInvocationInputs
            || invocationInputUnchanged
            || !ReadsLocal(writes, localNames, context);

        // Likewise rejects a top-level write that reads the entry value of a non-local, such as
        // `set @p = @p + 1` as the first write to parameter @p, unless one of the first two
        // conditions holds.
        supported &= chainsInvocationInputs
            || invocationInputUnchanged
            || !Flatten(writes).Any(write => write.ReadsItsEntryValue
                && !localNames.Contains(write.Variable));

        // Folding needs all of the following: chaining, a supported body, and either an unchanged
        // invocation input or no top-level write that reads its entry value. Every query write
        // must also yield a single row, and the fold weight, starting from empty weights, must
        // stay bounded.
        var foldsAfterInline =
            chainsInvocationInputs
            && supported
            && (invocationInputUnchanged || !writes.Any(write => write.ReadsItsEntryValue))
            && Flatten(writes).All(IsSingleRowWhenQuery)
            && FoldStaysBounded(
                writes,
                new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase),
                context);

        // Chaining alone also counts as a correlated query read.
        var hasCorrelatedQueryRead =
            pattern.HasCorrelatedQueryRead || chainsInvocationInputs;

        return new TSqlFunctionVariableInlining(
            writes,
            readVariables,
            supported,
            hasReturnAssignments,
            lastCteResolves,
            hasCorrelatedQueryRead,
            localNames,
            chainedVariables,
            foldsAfterInline,
            invocationInputUnchanged,
            new TSqlFunctionVariableEntryValues(locals),
            context);
    }

    // Lookups read through ANY_VALUE are kept only when their values stay scalar;
    // otherwise each write drops its ANY_VALUE read.
    private List<TSqlFunctionVariableWrite> AdmitAnyValueLookups(
        List<TSqlFunctionVariableWrite> writes,
        TSqlRoutineBody body,
        TSqlFunctionToSqlContext context)
    {
        // Only top-level writes are inspected. The replacement is all-or-nothing: when lookup
        // values do not stay scalar, every top-level ANY_VALUE write goes through
        // WithoutAnyValueRead, and the other writes are returned as they are.
        if (!writes.Any(write => write.ReadsThroughAnyValue)
            || LookupValuesStayScalar(writes, body, context))
        {
            return writes;
        }

        return writes.Select(WithoutAdmittedAnyValueRead).ToList();
    }

    /// <summary>
    /// Writes without the flag are returned as the same instance.
    /// </summary>
    private static TSqlFunctionVariableWrite WithoutAdmittedAnyValueRead(
        TSqlFunctionVariableWrite write)
        => write.ReadsThroughAnyValue ? write.WithoutAnyValueRead() : write;

    // True when every value derived from a lookup is only passed to built-ins, and the
    // return value passes it the same way without reading it inside a subquery.
    private bool LookupValuesStayScalar(
        List<TSqlFunctionVariableWrite> writes,
        TSqlRoutineBody body,
        TSqlFunctionToSqlContext context)
    {
        // A branch write at any depth, or a CTE anywhere in the body, rules out admission
        // outright.
        if (Flatten(writes).Any(write => write.Kind == TSqlFunctionVariableWriteKind.Branch)
            || body.DescendentCompounds(false).OfType<SqlWithCte>().Any())
        {
            return false;
        }

        // Carriers start as the targets of top-level ANY_VALUE writes and grow to every variable
        // whose value is computed from a carrier.
        var carriers = new HashSet<string>(
            writes.Where(write => write.ReadsThroughAnyValue).Select(write => write.Variable),
            StringComparer.OrdinalIgnoreCase);
        var grew = true;
        // Repeats until a pass adds no carrier. A write that reads a carrier must be a value
        // assignment with no query inside and with its carrier reads only in native built-ins;
        // otherwise the whole admission fails. With @c from a lookup, `set @d = UPPER(@c)` makes
        // @d a carrier, while `set @d = SOUNDEX(@c)` returns false.
        while (grew)
        {
            grew = false;
            foreach (var write in writes.Where(write =>
                !write.ReadsThroughAnyValue
                && ReadNames(write, context).Any(carriers.Contains)))
            {
                var value = write.Kind == TSqlFunctionVariableWriteKind.Value
                    ? write.ValueExpression
                    : null;
                if (value is null
                    || HoldsQuery(value)
                    || !PassesOnlyToBuiltIns(value, carriers, context))
                {
                    return false;
                }

                // Adding an existing carrier leaves `grew` false. The set can only grow up to the
                // number of written names, so the loop ends.
                grew |= carriers.Add(write.Variable);
            }
        }

        var returnStatement = context.FunctionPattern?.MainReturnStatement;
        // The return value must be a single expression; a missing or non-expression return value
        // refuses admission.
        if (returnStatement is null
            || !returnStatement.ReturnValue.HasValue
            || returnStatement.ReturnValue.Value is not SqlExpr returned)
        {
            return false;
        }

        // No subquery in the returned expression, the expression itself included, may read a
        // carrier, and every function call in it that reads a carrier must be a native built-in.
        return !returned.DescendentCompounds(false)
                .Prepend(returned)
                .OfType<SqlSubQuery>()
                .Any(query => VariableReads(query).Any(
                    read => carriers.Contains(NameOf(read, context))))
            && PassesOnlyToBuiltIns(returned, carriers, context);
    }

    private bool PassesOnlyToBuiltIns(
        SqlExpr value,
        HashSet<string> carriers,
        TSqlFunctionToSqlContext context)
        => value.DescendentCompounds(false)
            .Prepend(value)
            .OfType<SqlFunctionExpr>()
            .Where(call => VariableReads(call).Any(read => carriers.Contains(NameOf(read, context))))
            .All(call => call.Name is not SqlQualifiedNameExprBase
                && NativeBuiltIns.Contains(call.GetNodeName()));

    /// <summary>
    /// A value holds a query when it is a subquery itself or contains a select body at any depth.
    /// </summary>
    private static bool HoldsQuery(SqlExpr value) =>
        value is SqlSubQuery
        || value.DescendentCompounds(false).OfType<SqlSelectBody>().Any();

    /// <summary>
    /// Built-ins implemented natively under the same name in both T-SQL and Snowflake.
    /// </summary>
    private static readonly HashSet<string> NativeBuiltIns = new(StringComparer.OrdinalIgnoreCase)
    {
        "ISNULL", "COALESCE", "NULLIF", "IIF",
        "UPPER", "LOWER", "LTRIM", "RTRIM", "TRIM",
        "LEN", "CONCAT", "LEFT", "RIGHT", "SUBSTRING",
        "REPLACE", "REPLICATE", "REVERSE", "CHARINDEX",
        "ABS", "SIGN",
    };

    /// <summary>
    /// True only when at least one top-level write reads its own entry value and every write at any
    /// depth resolves against its preceding writes. Every value write at any depth must also store
    /// its value unchanged per TSqlFunctionVariableStoreConversion; a value write with no
    /// expression fails that last test.
    /// </summary>
    private static bool SelfReadIsAdmitted(
        List<TSqlFunctionVariableWrite> writes,
        TSqlFunctionToSqlContext context)
    {
        if (!writes.Any(write => write.ReadsItsEntryValue)
            || !Flatten(writes).All(write => write.ResolvesAgainstPrecedingWrites))
        {
            return false;
        }

        return Flatten(writes).All(write =>
            write.Kind != TSqlFunctionVariableWriteKind.Value
            || StoresUnchanged(write, context));
    }

    /// <summary>
    /// Needs both the expression and the target name recorded on the write; AddValueWrite sets
    /// both.
    /// </summary>
    private static bool StoresUnchanged(
        TSqlFunctionVariableWrite write,
        TSqlFunctionToSqlContext context)
        => write.ValueExpression is { } value
            && TSqlFunctionVariableStoreConversion.StoresUnchanged(
                write.TargetName,
                value,
                context);

    private HashSet<string> ChainedVariables(
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        TSqlFunctionToSqlContext context)
    {
        var dependent = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // MarkParameterDependent reports growth, so it is rerun until a pass adds nothing; a
        // dependency on a variable marked later in the list is picked up on the next pass.
        while (MarkParameterDependent(writes, false, locals, dependent, context)) { }

        var carriers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // writtenBefore starts empty, so a read counts only if its name was written by an earlier
        // write in statement order.
        MarkChainedReads(
            writes,
            writtenBefore: new HashSet<string>(StringComparer.OrdinalIgnoreCase),
            locals,
            dependent,
            carriers,
            context);

        // Branch writes are left out, so a condition that reads a carrier adds nothing; the writes
        // inside the arms are still included through Flatten.
        var flat = Flatten(writes)
            .Where(write => write.Kind != TSqlFunctionVariableWriteKind.Branch)
            .ToList();
        // Repeats until a pass adds nothing, so carriers spread along chains of any length
        // regardless of write order.
        var grew = true;
        while (grew)
        {
            grew = false;

            foreach (var write in flat.Where(write =>
                ReadNames(write, context).Any(carriers.Contains)))
            {
                grew |= carriers.Add(write.Variable);
            }
        }

        // Carriers that never reach the return do not matter, so the set is cleared and the caller
        // sees no chaining.
        if (!ReturnedNames(context).Overlaps(carriers))
        {
            carriers.Clear();
        }

        return carriers;
    }

    /// <summary>
    /// A branch body reads the write order before and inside its own arm, then
    /// continues from every outcome.
    /// </summary>
    private void MarkChainedReads(
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> writtenBefore,
        HashSet<string> locals,
        HashSet<string> dependent,
        HashSet<string> carriers,
        TSqlFunctionToSqlContext context)
    {
        foreach (var write in writes)
        {
            if (write.Kind == TSqlFunctionVariableWriteKind.Branch)
            {
                // Each arm starts from its own copy of the names written so far. Afterwards the
                // union of both arms becomes the state for the following writes, so a variable
                // written in either arm counts as written before later statements.
                var thenWritten = new HashSet<string>(writtenBefore, StringComparer.OrdinalIgnoreCase);
                var elseWritten = new HashSet<string>(writtenBefore, StringComparer.OrdinalIgnoreCase);
                MarkChainedReads(write.ThenWrites, thenWritten, locals, dependent, carriers, context);
                MarkChainedReads(write.ElseWrites, elseWritten, locals, dependent, carriers, context);
                writtenBefore.UnionWith(thenWritten);
                writtenBefore.UnionWith(elseWritten);
                continue;
            }

            // A write becomes a carrier when it reads an earlier-written name that is a non-local
            // or a parameter-dependent local; reading an earlier-written independent local does
            // not count.
            if (ReadNames(write, context).Any(read =>
                    writtenBefore.Contains(read) && (!locals.Contains(read) || dependent.Contains(read))))
            {
                carriers.Add(write.Variable);
            }

            // Recorded after the check, so a write that reads its own variable does not see itself
            // as written before.
            writtenBefore.Add(write.Variable);
        }
    }

    /// <summary>
    /// The variables the main return statement reads.
    /// </summary>
    private HashSet<string> ReturnedNames(TSqlFunctionToSqlContext context)
    {
        // Unlike CollectReadVariables, this includes non-local names and keeps no order.
        var returned = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var returnStatement = context.FunctionPattern?.MainReturnStatement;
        if (returnStatement != null
            && returnStatement.ReturnValue.HasValue
            && returnStatement.ReturnValue.Value is ICompound returnValue)
        {
            returned.UnionWith(VariableReads(returnValue).Select(read => NameOf(read, context)));
        }

        return returned;
    }

    private bool ReadsLocal(
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        TSqlFunctionToSqlContext context)
        => Flatten(writes)
            .Where(write => write.Kind != TSqlFunctionVariableWriteKind.Branch)
            .Any(write => ReadNames(write, context).Any(locals.Contains));

    /// <summary>
    /// Marks every written variable whose value reads a parameter or a marked
    /// variable, directly or through an enclosing condition. Returns whether any
    /// variable was added.
    /// </summary>
    private bool MarkParameterDependent(
        List<TSqlFunctionVariableWrite> writes,
        bool guardedByDependentCondition,
        HashSet<string> locals,
        HashSet<string> dependent,
        TSqlFunctionToSqlContext context)
    {
        var grew = false;
        foreach (var write in writes)
        {
            // A branch write's ReadNames are its condition's reads, so a dependent condition marks
            // every write in both arms, even when their values read only independent locals.
            var dependsHere = guardedByDependentCondition || ReadNames(write, context).Any(read =>
                !locals.Contains(read) || dependent.Contains(read));

            if (write.Kind == TSqlFunctionVariableWriteKind.Branch)
            {
                // Arm results are combined with |=, so growth inside an arm is reported even when
                // the branch itself adds nothing.
                grew |= MarkParameterDependent(write.ThenWrites, dependsHere, locals, dependent, context);
                grew |= MarkParameterDependent(write.ElseWrites, dependsHere, locals, dependent, context);
            }
            else if (dependsHere && dependent.Add(write.Variable))
            {
                grew = true;
            }
        }

        return grew;
    }

    private static IEnumerable<TSqlFunctionVariableWrite> Flatten(
        IEnumerable<TSqlFunctionVariableWrite> writes)
    {
        // Yields writes depth-first in pre-order: each write, then its then-arm writes, then its
        // else-arm writes. ThenWrites and ElseWrites are concatenated on every write, so they must
        // be non-null on non-branch writes too.
        foreach (var write in writes)
        {
            yield return write;
            foreach (var nested in Flatten(write.ThenWrites.Concat(write.ElseWrites)))
            {
                yield return nested;
            }
        }
    }

    /// <summary>
    /// Non-query writes always pass. A query write passes when it is read through ANY_VALUE or when
    /// TSqlSingleRowAssignmentQuery judges its select single-row.
    /// </summary>
    private static bool IsSingleRowWhenQuery(TSqlFunctionVariableWrite write)
        => write.Kind != TSqlFunctionVariableWriteKind.Query
            || write.ReadsThroughAnyValue
            || (write.ValueQuery is { } query && TSqlSingleRowAssignmentQuery.IsSingleRow(query));

    /// <summary>
    /// Used by NameOf and ProjectedVariables to map source names to converted names before any
    /// comparison.
    /// </summary>
    private readonly IProcedureVariableTransformationProvider variableNameProvider;

    /// <summary>
    /// Reads the names of the variables a write reads. The target of an
    /// assignment-select is not one of its reads.
    /// </summary>
    private IEnumerable<string> ReadNames(TSqlFunctionVariableWrite write, TSqlFunctionToSqlContext context)
    {
        // Value writes read their expression, query writes their whole select and branch writes
        // their condition. A write of any other kind, or one with no recorded node, reads nothing.
        ICompound statement = write.Kind switch
        {
            TSqlFunctionVariableWriteKind.Value => write.ValueExpression,
            TSqlFunctionVariableWriteKind.Query => write.ValueQuery,
            TSqlFunctionVariableWriteKind.Branch => write.Condition,
            _ => null,
        };
        if (statement is null)
        {
            return Array.Empty<string>();
        }

        ICompound target = null;
        // Only a select whose first column is an assignment has a target to exclude, and only that
        // one node is excluded; another mention of the same variable in the query still counts as
        // a read.
        if (statement is SqlSelect { SelectBody: { Columns: { } columns } }
            && columns.First is TSqlLocalVariableAssignExpression assignment)
        {
            target = assignment.Variable;
        }

        // Names are not deduplicated: a variable read twice yields its name twice, and
        // FoldStaysBounded counts it twice.
        return VariableReads(statement)
            .Where(read => read != target)
            .Select(read => NameOf(read, context));
    }

    /// <summary>
    /// Measures the weight each variable's folded value would grow into. The weight
    /// saturates one past the limit so the sums never overflow.
    /// </summary>
    private bool FoldStaysBounded(
        List<TSqlFunctionVariableWrite> writes,
        Dictionary<string, int> weights,
        TSqlFunctionToSqlContext context)
    {
        foreach (var write in writes)
        {
            // A write's weight is one plus the weight of every name it reads, counting repeats,
            // with unknown names weighing 1. `set @a = @p` gives @a 1 + 1 = 2, then `set @b = @a +
            // @a` gives @b 1 + 2 + 2 = 5. A chain of such doublings reaches 383 on its eighth
            // variable, past 256.
            var readWeight = 1;
            foreach (var name in ReadNames(write, context))
            {
                // Clamping to MaxFoldWeight + 1 at every addition keeps each sum at most 257 + 257
                // = 514, and the branch sum below at most 771, while still marking the limit as
                // exceeded.
                readWeight = Math.Min(
                    MaxFoldWeight + 1,
                    readWeight + weights.GetValueOrDefault(name, 1));
            }

            if (write.Kind != TSqlFunctionVariableWriteKind.Branch)
            {
                weights[write.Variable] = readWeight;
            }
            else
            {
                // For a branch, readWeight is the condition's weight, and each arm is folded on
                // its own copy so neither arm sees the other's weights.
                var thenWeights = new Dictionary<string, int>(weights, StringComparer.OrdinalIgnoreCase);
                var elseWeights = new Dictionary<string, int>(weights, StringComparer.OrdinalIgnoreCase);
                if (!FoldStaysBounded(write.ThenWrites, thenWeights, context)
                    || !FoldStaysBounded(write.ElseWrites, elseWeights, context))
                {
                    return false;
                }

                foreach (var assigned in Flatten(write.ThenWrites.Concat(write.ElseWrites))
                    .Select(inner => inner.Variable)
                    .Where(name => name.Length > 0)
                    .Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    // A variable assigned in either arm weighs the condition weight plus its
                    // then-weight plus its else-weight, with 1 for an arm that leaves it
                    // unassigned. With condition weight 2, then-arm weight 3 and a silent else
                    // arm, the variable becomes 2 + 3 + 1 = 6.
                    weights[assigned] = Math.Min(
                        MaxFoldWeight + 1,
                        readWeight + thenWeights.GetValueOrDefault(assigned, 1) + elseWeights.GetValueOrDefault(assigned, 1));
                }
            }

            // Checked after every write across all weights, so one over-limit variable fails the
            // fold at once.
            if (weights.Values.Any(weight => weight > MaxFoldWeight))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>The heaviest fold a definition may reach.</summary>
    private const int MaxFoldWeight = 256;

    private Dictionary<string, SqlDataType> CollectDeclaredLocals(
        TSqlRoutineBody body,
        TSqlFunctionToSqlContext context)
    {
        var locals = new Dictionary<string, SqlDataType>(StringComparer.OrdinalIgnoreCase);
        // Keys are converted names compared case-insensitively, so a name declared twice keeps the
        // data type of its last declaration.
        foreach (var declare in body.Descendants(false).OfType<SqlLocalVariableDeclare>())
        {
            SqlDataType dataType = null;
            // A declaration without a data-type attribute maps its names to null.
            if (declare.DataType.HasValue
                && declare.DataType.Value is SqlDataTypeAttribute typeAttribute)
            {
                dataType = typeAttribute.DataType;
            }

            foreach (var name in declare.VariablesNames.Names)
            {
                locals[NameOf(name, context)] = dataType;
            }
        }

        return locals;
    }

    private HashSet<string> CollectReassignedParameters(
        TSqlRoutineBody body,
        HashSet<string> locals,
        TSqlFunctionToSqlContext context)
        => AssignedVariables(body, context)
            .Where(name => !string.IsNullOrEmpty(name) && !locals.Contains(name))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Every statement held by the arms of the body's `if` statements, including
    /// nested ones, together with their `else` and `else if` parts.
    /// </summary>
    private static HashSet<ISqlCompound> CollectNestedStatements(List<ISqlCompound> patterns)
    {
        var nested = new HashSet<ISqlCompound>();
        // Only if statements at the top of the list are walked, but BranchStatements descends into
        // nested ifs, so arm statements at any depth are collected. The else and else-if nodes
        // themselves are added as well as their statements.
        foreach (var ifStatement in patterns.OfType<SqlBaseIf>())
        {
            if (ifStatement.Else.HasValue)
            {
                nested.Add(ifStatement.Else.Value);
            }

            foreach (var elseIf in ifStatement.ElseIf)
            {
                nested.Add(elseIf);
            }

            foreach (var statement in BranchStatements(ifStatement))
            {
                nested.Add(statement);
            }
        }

        return nested;
    }

    private static IEnumerable<ISqlCompound> BranchStatements(SqlBaseIf if_)
    {
        // Yields the then-statements, then each else-if's statements, then the else statements,
        // each unwrapped.
        foreach (var statement in Unwrap(if_.Statements))
        {
            yield return statement;
        }

        foreach (var elseIf in if_.ElseIf)
        {
            foreach (var statement in Unwrap(elseIf.Statements))
            {
                yield return statement;
            }
        }

        if (if_.Else.HasValue)
        {
            foreach (var statement in Unwrap(if_.Else.Value.Statements))
            {
                yield return statement;
            }
        }
    }

    private static IEnumerable<ISqlCompound> Unwrap(IEnumerable<ISqlStatement> statements)
    {
        foreach (var statement in statements)
        {
            // A TSqlStat wrapper is replaced by the statement it holds. A compound statement is
            // replaced by its unwrapped contents and is not yielded itself.
            var inner = statement is TSqlStat stat ? stat.Stat : statement;

            if (inner is SqlCompoundStat compound)
            {
                foreach (var nested in Unwrap(compound.Statements))
                {
                    yield return nested;
                }

                continue;
            }

            if (inner is ISqlCompound unwrapped)
            {
                yield return unwrapped;
            }

            // An if is yielded itself and then followed by all its branch statements.
            // ArmStatements, by contrast, leaves nested ifs to ClassifyIf.
            if (inner is SqlBaseIf nestedIf)
            {
                foreach (var branchStatement in BranchStatements(nestedIf))
                {
                    yield return branchStatement;
                }
            }
        }
    }

    private bool Classify(
        ISqlCompound statement,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        HashSet<string> reassignedParameters,
        bool admitsOrderedReads,
        TSqlFunctionToSqlContext context)
    {
        switch (statement)
        {
            case SqlDeclareStatement declare:
                return ClassifyDeclare(declare, writes, locals, reassignedParameters, context);

            // A `set` without an expression falls to the default case and is unsupported.
            case TSqlSetLocalVariableStatement set when set.Expr.HasValue:
                // The stored value comes from context.CompoundAssignments, not directly from
                // set.Expr; a null result makes the statement unsupported.
                var storedValue = context.CompoundAssignments.StoredValue(set);
                return storedValue != null
                    && AddValueWrite(
                        NameOf(set.VariableName, context),
                        set.VariableName,
                        storedValue,
                        writes,
                        locals,
                        reassignedParameters,
                        admitsOrderedReads,
                        context);

            case SqlSelect select:
                return ClassifySelect(select, writes, locals, reassignedParameters, admitsOrderedReads, context);

            case SqlBaseIf ifStatement:
                return ClassifyIf(ifStatement, writes, locals, reassignedParameters, context);

            // Any other statement kind makes the body unsupported.
            default:
                return false;
        }
    }

    /// <summary>
    /// The variables a projection contributes: the assigned locals of a declaration,
    /// the target of a `set`, or the single variable an `if` is decorated with when
    /// nothing outside it assigns that variable. Null when the statement has none.
    /// </summary>
    private HashSet<string> ProjectedVariables(
        ICompound statement,
        Dictionary<string, int> assignedInSource,
        TSqlFunctionToSqlContext context)
    {
        var projected = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        switch (statement)
        {
            case SqlDeclareStatement declare:
                // A declaration with no assigned locals returns an empty set, not null.
                AddDeclaredProjections(declare, projected, context);
                return projected;

            case TSqlSetLocalVariableStatement set when set.Expr.HasValue:
                projected.Add(NameOf(set.VariableName, context));
                return projected;

            case SqlBaseIf statementIf:
                var names = TSqlDecorations.GetVariableName(statementIf, context.ItemInstance);
                // Requires exactly one decorated name, stored under key 0.
                if (names.Count != 1 || !names.TryGetValue(0, out var written))
                {
                    return null;
                }

                var variable = variableNameProvider.TransformName(
                    SqlEmit.Instance.SimpleName(written), context);
                // A variable that is also assigned elsewhere in the body cannot be projected by
                // this if alone.
                if (IsAssignedOutside(variable, statementIf, assignedInSource, context))
                {
                    return null;
                }

                projected.Add(variable);
                return projected;
        }

        return null;
    }

    /// <summary>
    /// The projections of a declaration: every local it declares with an assignment.
    /// </summary>
    private void AddDeclaredProjections(
        SqlDeclareStatement declare,
        HashSet<string> projected,
        TSqlFunctionToSqlContext context)
    {
        if (!declare.Value.HasValue)
        {
            return;
        }

        foreach (var item in declare.Value.Value.GetDeclarationItems())
        {
            var statement = item is SqlDeclarationItemWithSemiColon withSemi ? withSemi.Item : item;
            if (statement is SqlLocalVariableDeclare itemDeclare
                && itemDeclare.AssignExpression.HasValue)
            {
                foreach (var name in itemDeclare.VariablesNames.Names)
                {
                    projected.Add(NameOf(name, context));
                }
            }
        }
    }

    /// <summary>
    /// True when the body assigns the variable more often than the owner's own
    /// subtree does.
    /// </summary>
    private bool IsAssignedOutside(
        string variable,
        ICompound owner,
        Dictionary<string, int> assignedInSource,
        TSqlFunctionToSqlContext context)
    {
        // If the body assigns @v three times and two of those assignments sit inside the owner, 3
        // > 2 and the variable counts as assigned outside.
        var assignmentsInsideOwner = AssignedVariables(owner, context)
            .Count(assigned => Same(assigned, variable));
        return AssignmentCount(assignedInSource, variable) > assignmentsInsideOwner;
    }

    /// <summary>
    /// The names of every variable the scope assigns, at any depth: `set`
    /// targets, declarations with an assignment and assignment-select targets.
    /// </summary>
    private IEnumerable<string> AssignedVariables(
        ICompound scope,
        TSqlFunctionToSqlContext context)
    {
        // The scope node itself is visited too. A name is yielded once per assignment, which is
        // what CountSourceAssignments counts, and a declaration assigning several names yields
        // each of them.
        foreach (var node in Descendants(scope))
        {
            switch (node)
            {
                case TSqlSetLocalVariableStatement set:
                    yield return NameOf(set.VariableName, context);
                    break;

                case SqlLocalVariableDeclare declare when declare.AssignExpression.HasValue:
                    foreach (var name in declare.VariablesNames.Names)
                    {
                        yield return NameOf(name, context);
                    }

                    break;

                // A select that projects an assignment (`select @x = column`), at any
                // depth of the body, target included.
                case TSqlLocalVariableAssignExpression assignment:
                    yield return NameOf(assignment.Variable, context);
                    break;
            }
        }
    }

    private static IEnumerable<IAst> Descendants(ICompound node)
    {
        // Unlike node.Descendants(false), this yields the node itself first.
        yield return node;
        foreach (var descendant in node.Descendants(false))
        {
            yield return descendant;
        }
    }

    /// <summary>
    /// Ordinal and case-insensitive, matching the comparers of the name sets used here.
    /// </summary>
    private static bool Same(string left, string right)
        => left.Equals(right, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The locals the main return statement reads, in order of first read.
    /// </summary>
    private List<string> CollectReadVariables(
        TSqlFunctionToSqlContext context,
        HashSet<string> locals)
    {
        var readVariables = new List<string>();
        var returnStatement = context.FunctionPattern?.MainReturnStatement;
        if (returnStatement is null
            || !returnStatement.ReturnValue.HasValue
            || returnStatement.ReturnValue.Value is not ICompound returnValue)
        {
            // With no return value the list is empty, which makes LastCteResolvesReads return
            // false.
            return readVariables;
        }

        // Non-local reads are skipped; each local is listed once, at its first read.
        foreach (var read in VariableReads(returnValue))
        {
            var name = NameOf(read, context);
            if (locals.Contains(name) && !readVariables.Contains(name))
            {
                readVariables.Add(name);
            }
        }

        return readVariables;
    }

    /// <summary>
    /// True when the statement behind the return statement's CTE projects every
    /// variable the return reads, and every local it reads exposes its prior value
    /// faithfully.
    /// </summary>
    private bool LastCteResolvesReads(
        TSqlRoutineBody body,
        List<string> readVariables,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        TSqlFunctionToSqlContext context)
    {
        // A return that reads no locals has nothing to resolve, so the answer is false.
        if (readVariables.Count == 0)
        {
            return false;
        }

        var cteNames = context.CteNameManager;
        var lastCte = cteNames?.ReturnStatementCte;

        if (cteNames == null || string.IsNullOrEmpty(lastCte))
        {
            return false;
        }

        // The anchor is the statement keyed to the return CTE's name. No match, several matches,
        // or a key that is not a compound all give false.
        var anchors = cteNames.FunctionObjectNames
            .Where(pair => string.Equals(pair.Value.Name, lastCte, StringComparison.OrdinalIgnoreCase))
            .Select(pair => pair.Key)
            .ToList();

        if (anchors.Count != 1 || anchors[0] is not ICompound anchor)
        {
            return false;
        }

        var sourceAssignmentCounts = CountSourceAssignments(body, context);
        var anchorProjections = ProjectedVariables(
            anchor,
            sourceAssignmentCounts,
            context);
        // Null projections fail, whether from an unsupported anchor kind or from an if whose
        // variable is also assigned elsewhere. So does any return-read local that the anchor does
        // not project.
        if (anchorProjections == null
            || !readVariables.All(anchorProjections.Contains))
        {
            return false;
        }

        // Every local the anchor itself reads must then have its whole assignment history
        // represented by plain top-level writes.
        return VariableReads(anchor)
            .Select(read => NameOf(read, context))
            .Where(locals.Contains)
            .All(variable => ReadsPriorValueFaithfully(
                variable,
                writes,
                sourceAssignmentCounts));
    }

    private Dictionary<string, int> CountSourceAssignments(
        TSqlRoutineBody body,
        TSqlFunctionToSqlContext context)
    {
        var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        // Counts every assignment per converted name anywhere in the body, inside if arms
        // included.
        foreach (var assigned in AssignedVariables(body, context))
        {
            // A new name leaves count at 0, so its first assignment stores 1.
            counts.TryGetValue(assigned, out var count);
            counts[assigned] = count + 1;
        }

        return counts;
    }

    private static int AssignmentCount(
        Dictionary<string, int> counts,
        string variable)
        => counts.TryGetValue(variable, out var count) ? count : 0;

    private static bool ReadsPriorValueFaithfully(
        string variable,
        List<TSqlFunctionVariableWrite> writes,
        Dictionary<string, int> assignedInSource)
    {
        // Walks only the top-level writes that target the variable. `declare @v int = 1` followed
        // by `set @v = @v + 1` surfaces 2 writes, which holds when the body assigns @v exactly
        // twice.
        var surfaced = 0;
        foreach (var write in writes.Where(write => write.Targets(variable)))
        {
            if (write.Kind == TSqlFunctionVariableWriteKind.Branch)
            {
                // A branch write stands for a different prior value on each arm
                // path, so no single value is exposed.
                return false;
            }

            // A query write is accepted only as the variable's first write; `set @v = 0` followed
            // by `select @v = col from t` fails here.
            if (write.Kind == TSqlFunctionVariableWriteKind.Query && surfaced > 0)
            {
                return false;
            }

            surfaced++;
        }

        // Every assignment in the source must be one of the writes counted here.
        return surfaced > 0
            && surfaced == AssignmentCount(assignedInSource, variable);
    }

    /// <summary>
    /// True when a write other than a plain value assignment targets the variable,
    /// or the body's last write does not target it.
    /// </summary>
    private static bool RetentionMatters(
        string variable,
        List<TSqlFunctionVariableWrite> writes)
    {
        // A query or branch write that targets the variable always makes retention matter.
        if (writes.Any(write => write.Kind != TSqlFunctionVariableWriteKind.Value
            && write.Targets(variable)))
        {
            return true;
        }

        // With no writes at all retention matters. With plain writes for @a and then @b, retention
        // matters for @a but not for @b.
        var lastWrite = writes.LastOrDefault();
        return lastWrite is null || !lastWrite.Targets(variable);
    }

    /// <summary>
    /// Outcome of ClassifyReads for one write. None reads no tracked name, and ReassignedParameters
    /// and WholeHistoryOnly read only reassigned parameters, in order or not. PrecedingWrites reads
    /// locals that all resolve in order. EntryValue reads the target's own entry value, with any
    /// other reads resolving in order. Unsupported reads locals that do not resolve in order.
    /// </summary>
    private enum VariableReadShape
    {
        None,
        ReassignedParameters,
        WholeHistoryOnly,
        PrecedingWrites,
        EntryValue,
        Unsupported,
    }

    /// <summary>
    /// Only WholeHistoryOnly and Unsupported fail to resolve against preceding writes.
    /// </summary>
    private static bool ResolvesAgainstPrecedingWrites(VariableReadShape reads)
        => reads is VariableReadShape.None
            or VariableReadShape.ReassignedParameters
            or VariableReadShape.PrecedingWrites
            or VariableReadShape.EntryValue;

    /// <summary>
    /// Collects every at-name terminal under a node; includes the node itself when
    /// it is one.
    /// </summary>
    private static IEnumerable<Miberia.Transact.Sql.Ast.TSqlAtNameExpr> VariableReads(
        ICompound node)
    {
        if (node is Miberia.Transact.Sql.Ast.TSqlAtNameExpr leaf)
        {
            yield return leaf;
        }

        foreach (var descendant in node.Descendants(false)
                     .OfType<Miberia.Transact.Sql.Ast.TSqlAtNameExpr>())
        {
            yield return descendant;
        }
    }

    private string NameOf(ICompound variable, TSqlFunctionToSqlContext context)
    {
        switch (variable)
        {
            // An at-name node is converted from its raw text through a simple name, and other
            // names go straight to the provider. Anything else yields an empty string, which
            // callers treat as no variable.
            case Miberia.Transact.Sql.Ast.TSqlAtNameExpr atName:
                return variableNameProvider.TransformName(
                    SqlEmit.Instance.SimpleName(atName.Name.Text), context);

            case ISqlName name:
                return variableNameProvider.TransformName(name, context);

            default:
                return string.Empty;
        }
    }

    private VariableReadShape ClassifyReads(
        ICompound value,
        ICompound target,
        string variable,
        bool mayReadEntryValue,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        HashSet<string> reassignedParameters,
        bool admitsOrderedReads,
        TSqlFunctionToSqlContext context)
    {
        // Only tracked names count, deduplicated: declared locals and reassigned parameters.
        // Parameters the body never assigns are ignored, so a value reading only those gets None.
        var reads = VariableReads(value)
            .Where(read => read != target)
            .Select(read => NameOf(read, context))
            .Where(name => locals.Contains(name) || reassignedParameters.Contains(name))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        if (reads.Count == 0)
        {
            return VariableReadShape.None;
        }

        var readsLocal = reads.Any(locals.Contains);
        var readsAccumulator = reads.Any(read => Same(read, variable));

        // The entry-value case is a top-level value assignment that reads its own variable before
        // any earlier write in the list targets it, such as `set @total = @total + 1` as the first
        // write to @total. Select assignments and declaration initializers pass false for one of
        // the flags and never qualify.
        var builtInReadsZeroParameter = admitsOrderedReads
            && mayReadEntryValue
            && readsAccumulator
            && !writes.Any(write => write.Targets(variable));

        // Reads are ordered only at top level. The variable's own read is allowed only in the
        // entry-value case, and every other tracked read must pass ResolvesInOrder against the
        // writes listed so far.
        var everyReadIsOrdered = admitsOrderedReads
            && (!readsAccumulator || builtInReadsZeroParameter)
            && reads.Where(read => !Same(read, variable))
                .All(read => ResolvesInOrder(read, writes, locals));

        // Inside an if arm admitsOrderedReads is false, so a value reading only reassigned
        // parameters yields WholeHistoryOnly, and any read of a local yields Unsupported below.
        if (!readsLocal && !builtInReadsZeroParameter)
        {
            return everyReadIsOrdered
                ? VariableReadShape.ReassignedParameters
                : VariableReadShape.WholeHistoryOnly;
        }

        if (!everyReadIsOrdered)
        {
            return VariableReadShape.Unsupported;
        }

        return builtInReadsZeroParameter
            ? VariableReadShape.EntryValue
            : VariableReadShape.PrecedingWrites;
    }

    private static bool ResolvesInOrder(
        string read,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals)
    {
        // Only writes already in the list are seen, so a later write in the body does not help an
        // earlier read.
        var readWrites = writes.Where(write => write.Targets(read)).ToList();
        if (readWrites.Count == 0)
        {
            // An unwritten name resolves in order only when it is not a local.
            return !locals.Contains(read);
        }

        // Every write must itself be a value assignment that resolves against the
        // writes before it.
        return readWrites.All(write =>
            write.Kind == TSqlFunctionVariableWriteKind.Value
            && write.ResolvesAgainstPrecedingWrites);
    }

    private bool ClassifyDeclare(
        SqlDeclareStatement declare,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        HashSet<string> reassignedParameters,
        TSqlFunctionToSqlContext context)
    {
        // A declare statement without a value part is unsupported outright.
        if (!declare.Value.HasValue)
        {
            return false;
        }

        var supported = true;
        foreach (var item in declare.Value.Value.GetDeclarationItems())
        {
            var statement = item is SqlDeclarationItemWithSemiColon withSemi
                ? withSemi.Item
                : item;
            // An item of another node kind marks the statement unsupported, but the remaining
            // items are still classified.
            if (statement is not SqlLocalVariableDeclare itemDeclare)
            {
                supported = false;
                continue;
            }

            // A declaration without an initializer adds no write and stays supported.
            if (!itemDeclare.AssignExpression.HasValue)
            {
                continue;
            }

            var names = itemDeclare.VariablesNames.Names.ToList();
            // Items with several names, and initializers that are not expressions, are
            // unsupported.
            if (itemDeclare.AssignExpression.Value.Value is not SqlExpr assignmentValue
                || names.Count != 1)
            {
                supported = false;
                continue;
            }

            // Initializers are classified with ordered reads off, so reading another local gives
            // Unsupported. AddValueWrite still records the write and returns true, leaving that
            // verdict in ResolvesAgainstPrecedingWrites.
            supported &= AddValueWrite(
                NameOf(names[0], context),
                names[0],
                assignmentValue,
                writes,
                locals,
                reassignedParameters,
                admitsOrderedReads: false,
                context);
        }

        return supported;
    }

    private bool ClassifySelect(
        SqlSelect select,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        HashSet<string> reassignedParameters,
        bool admitsOrderedReads,
        TSqlFunctionToSqlContext context)
    {
        var columns = select.SelectBody.Columns.ToList();
        // Only a select whose sole column is a variable assignment is accepted; `select @a = x, @b
        // = y` is unsupported.
        if (columns is not [TSqlLocalVariableAssignExpression assignment])
        {
            return false;
        }

        var variable = NameOf(assignment.Variable, context);
        if (string.IsNullOrEmpty(variable))
        {
            return false;
        }

        // The assigned variable node is excluded from the reads, and mayReadEntryValue is false,
        // so a query reading its own target never counts as the entry-value case.
        var reads = ClassifyReads(
            select,
            assignment.Variable,
            variable,
            mayReadEntryValue: false,
            writes,
            locals,
            reassignedParameters,
            admitsOrderedReads,
            context);

        // ReadsThroughAnyValue is set only at top level, for a lookup that reads no tracked
        // variable and that TSqlSingleRowAssignmentQuery recognises as an ANY_VALUE lookup.
        // AdmitAnyValueLookups may clear it later.
        writes.Add(new TSqlFunctionVariableWrite
        {
            Kind = TSqlFunctionVariableWriteKind.Query,
            Variable = variable,
            ValueQuery = select,
            ResolvesAgainstPrecedingWrites = ResolvesAgainstPrecedingWrites(reads),
            ReadsThroughAnyValue = admitsOrderedReads
                && reads == VariableReadShape.None
                && TSqlSingleRowAssignmentQuery.IsAnyValueLookup(select),
        });
        return true;
    }

    private bool ClassifyIf(
        SqlBaseIf if_,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        HashSet<string> reassignedParameters,
        TSqlFunctionToSqlContext context)
    {
        // Else-if chains are unsupported, and each local the condition reads must already be
        // targeted by a write in the enclosing list.
        if (if_.ElseIf.Count > 0 || !ConditionReadsResolve(if_.ConditionalExpression, writes, locals, context))
        {
            return false;
        }

        // Arms collect into their own lists, so when arm reads are classified they never see the
        // enclosing writes.
        var thenWrites = new List<TSqlFunctionVariableWrite>();
        var elseWrites = new List<TSqlFunctionVariableWrite>();

        var supported = ClassifyArm(if_.Statements, thenWrites, locals, reassignedParameters, context);
        if (if_.Else.HasValue)
        {
            supported &= ClassifyArm(if_.Else.Value.Statements, elseWrites, locals, reassignedParameters, context);
        }

        // The branch write is added even when an arm is unsupported; the returned flag carries
        // that verdict.
        writes.Add(new TSqlFunctionVariableWrite
        {
            Kind = TSqlFunctionVariableWriteKind.Branch,
            Condition = if_.ConditionalExpression,
            ThenWrites = thenWrites,
            ElseWrites = elseWrites,
            ResolvesAgainstPrecedingWrites = true,
        });

        return supported;
    }

    private bool ConditionReadsResolve(
        ICompound condition,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        TSqlFunctionToSqlContext context)
        => VariableReads(condition)
            .Select(read => NameOf(read, context))
            .Where(locals.Contains)
            .All(variable => writes.Any(write => write.Targets(variable)));

    private bool ClassifyArm(
        IEnumerable<ISqlStatement> statements,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        HashSet<string> reassignedParameters,
        TSqlFunctionToSqlContext context)
    {
        var supported = true;
        // Arm statements are classified with ordered reads off.
        foreach (var statement in ArmStatements(statements))
        {
            supported &= Classify(statement, writes, locals, reassignedParameters,
                admitsOrderedReads: false, context);
        }

        return supported;
    }

    private static IEnumerable<ISqlCompound> ArmStatements(IEnumerable<ISqlStatement> statements)
    {
        // Flattens wrappers and compound statements like Unwrap, but yields a nested if as one
        // statement and leaves its arms to a recursive ClassifyIf.
        foreach (var statement in statements)
        {
            var inner = statement is TSqlStat stat ? stat.Stat : statement;

            if (inner is SqlCompoundStat compound)
            {
                foreach (var nested in ArmStatements(compound.Statements))
                {
                    yield return nested;
                }

                continue;
            }

            if (inner is ISqlCompound supported)
            {
                yield return supported;
            }
        }
    }

    private bool AddValueWrite(
        string name,
        ISqlName targetName,
        SqlExpr value,
        List<TSqlFunctionVariableWrite> writes,
        HashSet<string> locals,
        HashSet<string> reassignedParameters,
        bool admitsOrderedReads,
        TSqlFunctionToSqlContext context)
    {
        // An empty name marks the statement unsupported.
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        // The target node is null because the target name is not part of the value expression.
        var reads = ClassifyReads(
            value,
            null,
            name,
            mayReadEntryValue: true,
            writes,
            locals,
            reassignedParameters,
            admitsOrderedReads,
            context);

        // ClassifyReads and ReadsItsEntryValue both see the list before this write is added.
        // Adding it first would make the write target its own variable and hide its entry-value
        // read.
        writes.Add(new TSqlFunctionVariableWrite
        {
            Kind = TSqlFunctionVariableWriteKind.Value,
            Variable = name,
            ValueExpression = value,
            ReadsItsEntryValue = admitsOrderedReads && ReadsItsEntryValue(value, name, writes, context),
            ResolvesAgainstPrecedingWrites = ResolvesAgainstPrecedingWrites(reads),
            TargetName = targetName,
        });
        return true;
    }

    /// <summary>
    /// True when the value reads the variable itself and no earlier write in the same list targets
    /// it.
    /// </summary>
    private bool ReadsItsEntryValue(
        SqlExpr value,
        string variable,
        List<TSqlFunctionVariableWrite> writes,
        TSqlFunctionToSqlContext context)
        => VariableReads(value).Any(read => Same(NameOf(read, context), variable))
            && !writes.Any(write => write.Targets(variable));
}
