/*
 * Converts an EXECUTE of dynamic SQL into a Snowflake EXECUTE IMMEDIATE and decides how any COPY
 * statement inside the dynamic SQL is handled. CreateExecuteImmediate asks DecideCopyExecute for a
 * CopyExecuteDecision. That walk goes through the resolved dynamic SQL branch, or the IF/ELSEIF
 * block, with TryFindRuntimeCopy and TryFindUntranslatableCopy, which share one PlannedCopy list
 * so each COPY node's plan is built once per conversion. The decision either falls back to the
 * base conversion, sometimes with an issue decoration, or supplies runtime target and location
 * expressions that BuildUsing turns into a USING clause. LiftUsingExpressionToLet then moves the
 * first non-name USING argument into a declared local variable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.Issues;
using Miberia.Snow.RSToSnow.Copy;
using ISqlVariableValue = Miberia.AnsiSql.AST.ISqlVariableValue;
using Miberia.SnowFlake.Sql.Ast;
using SqlAssignOperators = Miberia.AnsiSql.AST.AssignOperators;
using SqlTypeAlias = Miberia.AnsiSql.AST.SqlTypeAlias;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// RS DynamicSqlExecute -> so we keep control of COPY conversion.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDynamicSqlExecuteReplacer : DynamicSqlExecuteReplacer
    {
     
        /// <summary>
        /// Bind name used when a converted Redshift COPY needs a runtime location expression.
        /// </summary>
        private const string CopyFromLocationBindName = "ssc_copy_from_location";

        /// <summary>
        /// MEF picks this constructor; with AllowDefault the issue service is null when none is
        /// exported, and it is handed to the base unchanged.
        /// </summary>
        [ImportingConstructor]
        public RSDynamicSqlExecuteReplacer([Import(AllowDefault = true)] IEwiInformationService ewiInformation = null)
            : base(ewiInformation)
        {
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Self-gate to the same context where base's analyzer-dependent checks pass.
        /// </summary>
        protected override bool IsApplicable(ISqlDynamicSqlExecution node, ToSnowContext context)
        {
            // All three must hold: the node must be a SqlExecute, it must carry a dynamic SQL
            // expression, and the analyzer must have run for this context; otherwise the base
            // replacer's handling is not overridden here.
            return node is SqlExecute
                && node.GetDynamicSqlExpression() is not null
                && DynamicSqlExecuteReplacer.DidAnalyzerRun(context);
        }

        protected override Compound CreateExecuteImmediate(ISqlDynamicSqlExecution node, SqlExpr bodyExpr, ToSnowContext ctx)
        {
            try
            {
                
                // One plan cache per call, passed through every walk below so a COPY reached by
                // several searches is planned only once.
                var plans = new List<PlannedCopy>();
                var decision = DecideCopyExecute(node.GetDynamicSqlExpression(), ctx, plans);
               

                // Bind failure is checked first: a multi-branch IF/ELSEIF block with a runtime
                // COPY in any branch keeps the base output and gets the bind-failure issue.
                if (decision.BindFailure)
                {
                    var decline = base.CreateExecuteImmediate(node, bodyExpr, ctx);
                    this.EwiProcessor.AddEwiDecoration(decline, ctx, IssueName.CopyIntoUntranslatableExecuteUsingBindFailure);
                    return decline;
                }

                if (decision.Decline)
                {
                    var decline = base.CreateExecuteImmediate(node, bodyExpr, ctx);
                    // Only the declines made for a COPY into the execute's own host parameter set
                    // AttachOnExecute; plain untranslatable declines return the base output with
                    // no decoration added here.
                    if (decision.AttachOnExecute)
                    {
                        this.EwiProcessor.AddEwiDecoration(decline, ctx, IssueName.CopyIntoUntranslated, CommentPos.Left, RSCopyIntoConstants.FormatUntranslatedCopyIntoReason(decision.Reason));
                    }

                    return decline;
                }

                // Nothing needs binding at run time, so the base conversion is used unchanged.
                if (decision.RuntimeLocation is null && decision.RuntimeTarget is null)
                {
                    return base.CreateExecuteImmediate(node, bodyExpr, ctx);
                }

                // When the target is bound at run time and the body is a larger expression, the
                // body is replaced by the already converted COPY printed as a literal if that
                // works; otherwise the original body expression stays.
                if (decision.RuntimeTarget is not null && !IsBareExecuteArgument(bodyExpr))
                {
                    var literalCopy = TryLiteralConvertedCopy(node.GetDynamicSqlExpression(), ctx);
                    if (literalCopy is not null)
                    {
                        bodyExpr = literalCopy;
                    }
                }

                var bodyOptions = new List<SqlExecuteBodyOption>();
                // Options already on the SqlExecute body are kept ahead of the new USING option.
                if (node is SqlExecute sqlExecute && sqlExecute.ExecuteBody is { } executeBody && executeBody.ExecuteOptions is { } existingOptions)
                {
                    bodyOptions.AddRange(existingOptions);
                }

                bodyOptions.AddRange(BuildUsing(decision));
                var body = Sql.ExecuteBodyExpr(bodyExpr, Sequence.Create(bodyOptions.ToArray()));
                // An existing SqlExecute is copied with the new keyword and body via Copy;
                // otherwise a fresh Execute node is built.
                var execute = node as SqlExecute is { } existingExecute
                    ? existingExecute.Copy(Sql.ExecuteImmediate(), body, ctx)
                    : Sql.Execute(Sql.ExecuteImmediate(), body);
                return LiftUsingExpressionToLet(execute, ctx);
            }
            catch (Exception ex)
            {
                // Any exception anywhere above, including a failing cast in
                // LiftUsingExpressionToLet, is logged and the base conversion is returned.
                ctx.Logger?.LogWarning(ex, "Walking the dynamic COPY markers failed; the COPY conversion was declined.");
                return base.CreateExecuteImmediate(node, bodyExpr, ctx);
            }
        }

        /// <summary>
        /// Lifts the first non-bare USING argument into a local variable declared before the
        /// EXECUTE and binds that variable in the USING clause instead.
        /// </summary>
        private static Compound LiftUsingExpressionToLet(SqlExecute execute, ToSnowContext ctx)
        {
            // If there is a USING clause, get its arguments.
            if (execute.ExecuteBody is not SqlExecuteBodyExpr { UsingClause.UsingClause: { } sqlUsing } executeBody)
            {
                // No USING clause means nothing to lift; the execute is returned as it is, not
                // wrapped in a compound.
                return execute;
            }

            // Retrieve the first argument that is not a single name.
            SqlUsingItem? nonBareArgument = null;
            // Only arguments that are SqlUsingItem with a non-name argument qualify; later
            // non-name arguments are left in place.
            foreach (var argument in sqlUsing.Arguments)
            {
                if (argument is SqlUsingItem { Argument: not SqlSingleNameExpr } usingItem)
                {
                    nonBareArgument = usingItem;
                    break;
                }
            }

            // If there is no non bare argument, there's nothing to lift. Use only one for now.
            var argumentToLift = nonBareArgument?.Argument;
            if (argumentToLift is null)
            {
                // With USING (tbl, loc) where both are plain names, nothing is lifted.
                return execute;
            }

            // Build: local declare @X; set @X = <argument>;
            var bindName = Sql.SimpleName(CopyFromLocationBindName);
            var nameList = new List<SqlName>() { bindName };
            // The cast throws when the argument is not an ISqlVariableValue; the caller's catch
            // turns that into the base conversion.
            var assignment = Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(SqlAssignOperators.Equal)), (ISqlVariableValue)argumentToLift);
            // The variable is declared as NVARCHAR and initialised with the lifted expression in
            // one declaration.
            var declare = Sql.LocalVariableDeclare(Sql.NameList(nameList), Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.NVarchar))), assignment);
            var declareAndAssignment = SfEmit.Instance.Stat(SfEmit.Instance.InlineDeclaration(declare));

            // USING clause now reference the variable
            var replacedUsingItemsArguments = new List<ISqlUsingItem>();
            foreach (var item in sqlUsing.Arguments)
            {
                // Reference equality picks the exact item found above, so an equal-looking
                // duplicate elsewhere is not replaced.
                if (ReferenceEquals(item, nonBareArgument))
                {
                    replacedUsingItemsArguments.Add(Sql.UsingItem(Sql.SingleNameExpr(CopyFromLocationBindName)));
                }
                else
                {
                    replacedUsingItemsArguments.Add(item);
                }
            }

            // Return with all the modified arguments, as a "USING item argument"
            var sqlUsingWithLocalVariable = Sql.Using(arguments: replacedUsingItemsArguments);

            // Update ExeBodyOptions
            var executeBodyOptions = new List<SqlExecuteBodyOption>();
            foreach (var option in executeBody.ExecuteOptions)
            {
                // Every USING option in the list is replaced by the rewritten one; all other
                // options keep their order.
                executeBodyOptions.Add(option is SqlExecuteBodyUsing
                    ? Sql.ExecuteBodyUsing(sqlUsingWithLocalVariable)
                    : option);
            }

            // Passing null for the first Copy argument alongside the new options leaves that part
            // of the node to Copy.
            var bodyExpr = executeBody.Copy(null, Sequence.Create(executeBodyOptions.ToArray()), ctx);
            var liftedExecute = execute.Copy(null, bodyExpr, ctx);

            // Build: declare @X; set @X = <argument>, then execute using @X
            var statements = new List<ISqlStatement>() { declareAndAssignment, SfEmit.Instance.Stat(liftedExecute) };
            // The declaration must come first so the variable exists when the EXECUTE binds it.
            var replacedCompound = Sql.CompoundStat(Sequence.Create(statements.ToArray()));
            return replacedCompound;
        }

        /// <summary>
        /// A lone @param/col reference is safe as a USING bind; a bigger one isn't.
        /// </summary>
        private static bool IsBareExecuteArgument(SqlExpr expr)
            => expr is SqlSingleNameExpr or SqlHostParameterName;

        /// <summary>
        /// Snowflake does not allow COPY INTO to be dynamically bound; inline the converted
        /// statement as a quoted literal when it is safe to do so.
        /// </summary>
        /// <returns>
        /// The literal expression, or null when inlining is unsafe.
        /// </returns>
        private static SqlExpr? TryLiteralConvertedCopy(ISqlDynamicSqlExpr dynamicSql, ToSnowContext ctx)
        {
            // The dynamic SQL is resolved to its executable branch through a decoration; an
            // unresolved branch means there is no converted text to inline.
            var execNode = dynamicSql is not null ? Miberia.Snow.Common.Decorations.GetResolvedDynamicSqlBranch(dynamicSql, ctx.ItemInstance) : null;
            if (execNode is null)
            {
                return null;
            }

            // Only an already converted SfCopyInto can be printed as Snowflake text; a first COPY
            // still in RS form gives null.
            if (FindCopyStatement(execNode) is not SfCopyInto converted)
            {
                return null;
            }

            string text;
            try
            {
                // The printed statement carries marker comments; strip them.
                text = Miberia.Snow.Common.DynamicSql.Markers.MarkerCommentFilter.StripMarkerSubstrings(Miberia.Snow.Common.NodePrinter.PrettyPrint(converted, ctx.ItemInstance, ctx.CurrentFileLocator)).Trim();
            }
            catch (Exception ex)
            {
                // A print failure is logged and yields null, so the caller keeps its original body
                // expression.
                ctx.Logger?.LogWarning(ex, "Pretty-printing the converted COPY INTO failed; the original dynamic SQL text was kept.");
                return null;
            }

            // The printed text must still mention COPY INTO (case-insensitive); anything else,
            // including empty or whitespace-only text, is not inlined.
            if (string.IsNullOrWhiteSpace(text) ||
                !text.Contains("COPY INTO", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // Double the single quotes so the literal stays valid.
            return Sql.LiteralExpr(Sql.NlString(text.Replace("'", "''", StringComparison.Ordinal)));
        }

        /// <summary>
        /// Builds the Snowflake USING clause option list from the runtime expressions.
        /// </summary>
        private static List<SqlExecuteBodyOption> BuildUsing(CopyExecuteDecision decision)
        {
            // Target goes before location, so the USING order matches that fixed order; the caller
            // has already ensured at least one of them is set.
            var args = new List<ISqlUsingItem>();
            if (decision.RuntimeTarget is not null)
            {
                args.Add(Sql.UsingItem(ToUsingBind(decision.RuntimeTarget)));
            }

            if (decision.RuntimeLocation is not null)
            {
                args.Add(Sql.UsingItem(ToUsingBind(decision.RuntimeLocation)));
            }

            // The result always holds exactly one USING option, even when a single argument is
            // present.
            return new List<SqlExecuteBodyOption> { Sql.ExecuteBodyUsing(Sql.Using(arguments: args)) };
        }

        /// <summary>
        /// Host parameters become plain name expressions built from their simple-qualified name,
        /// concatenations are rewritten on both sides recursively, and all other expressions pass
        /// through; for example, a concatenation of a literal and a host parameter keeps the
        /// literal and swaps the parameter for a name.
        /// </summary>
        private static SqlExpr ToUsingBind(SqlExpr expr)
            => expr switch
        {
            SqlHostParameterName parameter => Sql.SingleNameExpr(parameter.GetName(NameFormat.SimpleQualified)),
            SqlConcatenation concat => Sql.Concatenation(ToUsingBind(concat.Left), ToUsingBind(concat.Right)),
            _ => expr,
        };

        /// <summary>
        /// Cache entry pairing a COPY node with its plan; PlanFor matches entries by node
        /// reference, not by content.
        /// </summary>
        private readonly struct PlannedCopy
        {
            public RSCopyFromLocation Node { get; init; }

            public RSCopyIntoPlan Plan { get; init; }
        }

        private readonly struct CopyExecuteDecision
        {
            /// <summary>
            /// The default value has every flag false and every expression null, which
            /// CreateExecuteImmediate treats as "no COPY handling needed".
            /// </summary>
            public static CopyExecuteDecision Allow => default;

            public bool Decline { get; init; }

            /// <summary>
            /// Set only for a multi-branch dynamic SQL block that contains a runtime-bound COPY;
            /// checked before Decline.
            /// </summary>
            public bool BindFailure { get; init; }

            public bool AttachOnExecute { get; init; }

            public string? Reason { get; init; }

            /// <summary>
            /// Expression for a COPY target known only at run time; turned into the first USING
            /// bind.
            /// </summary>
            public SqlExpr? RuntimeTarget { get; init; }

            /// <summary>
            /// Expression for a COPY source location known only at run time; turned into the USING
            /// bind after any target.
            /// </summary>
            public SqlExpr? RuntimeLocation { get; init; }
        }

        private static CopyExecuteDecision DecideCopyExecute(ISqlDynamicSqlExpr? dynamicSql, ToSnowContext ctx, List<PlannedCopy> plans)
        {
            // Dynamic SQL with IF/ELSEIF branches produces a SqlDynamicSqlBlockExpr after preprocessing.
            // Locate it even when base could not resolve an executable SQL string.
            var dynamicBlock = FindDynamicSqlBlock(dynamicSql, ctx);
            // The Any call stops at the first matching branch, but each branch it visits also
            // fills the plan cache. A block with one branch skips this test.
            if (dynamicBlock is { Branches.Count: > 1 } &&
                dynamicBlock.Branches.Any(branch => TryFindRuntimeCopy(branch, ctx, plans, out _, out _)))
            {
                return new CopyExecuteDecision { BindFailure = true };
            }

            if (dynamicSql is null)
            {
                // Without a dynamic SQL expression nothing further can be inspected.
                return CopyExecuteDecision.Allow;
            }

            var execNode = Miberia.Snow.Common.Decorations.GetResolvedDynamicSqlBranch(dynamicSql, ctx.ItemInstance);
            if (execNode is not null)
            {
                // A COPY into the execute's host parameter without a runtime target plan is declined on the EXECUTE.
                if (FindCopyStatement(execNode) is RSCopyFromLocation runtimeCopy
                    && CopyTargetMatchesExecuteHostParameter(runtimeCopy, ctx)
                    && PlanFor(runtimeCopy, ctx, plans).RuntimeTarget is null)
                {
                    // The COPY loads into a table named by one of the execute's own host
                    // parameters, but its plan found no runtime target, so the whole EXECUTE is
                    // declined and decorated.
                    return new CopyExecuteDecision
                    {
                        Decline = true,
                        AttachOnExecute = true,
                        Reason = RSCopyIntoMapper.RuntimeTargetReason(runtimeCopy),
                    };
                }
   
                // Untranslatable COPY statements are checked before runtime ones, so a COPY that
                // is both is declined rather than bound.
                if (TryFindUntranslatableCopy(execNode, ctx, plans, out var untranslatableReason))
                {
                    return new CopyExecuteDecision { Decline = true, Reason = untranslatableReason };
                }
   
                // COPY plans runtime expressions, captured now so the replacement binds.
                if (TryFindRuntimeCopy(execNode, ctx, plans, out var runtimeTarget, out var runtimeLocation))
                {
                    // Either expression may be null; the caller only binds when at least one is
                    // set.
                    return new CopyExecuteDecision { RuntimeTarget = runtimeTarget, RuntimeLocation = runtimeLocation };
                }
            }
            else
            {
                // No executable SQL
                var block = FindDynamicSqlBlock(dynamicSql, ctx);
                // Only untranslatable COPY statements are searched across the branches here;
                // runtime ones were already handled by the bind-failure test above.
                if (block is not null)
                {
                    foreach (var branch in block.Branches)
                    {
                        if (TryFindUntranslatableCopy(branch, ctx, plans, out var reason))
                        {
                            return new CopyExecuteDecision { Decline = true, Reason = reason };
                        }
                    }
                }
            }

            return CopyExecuteDecision.Allow;
        }

        /// <summary>
        /// Returns the copy's translation plan, building it once per execution.
        /// </summary>
        private static RSCopyIntoPlan PlanFor(RSCopyFromLocation copy, ToSnowContext ctx, List<PlannedCopy> plans)
        {
            foreach (var planned in plans)
            {
                // Reference equality means two identical COPY nodes at different places get
                // separate plans.
                if (ReferenceEquals(planned.Node, copy))
                {
                    return planned.Plan;
                }
            }

            // Only a cache miss calls BuildPlan, and the new plan is stored for later lookups in
            // the same conversion.
            var plan = RSCopyIntoMapper.BuildPlan(copy, ctx);
            plans.Add(new PlannedCopy { Node = copy, Plan = plan });
            return plan;
        }

       
        private static SqlDynamicSqlBlockExpr? FindDynamicSqlBlock(ISqlDynamicSqlExpr? dynamicSql, ToSnowContext ctx)
        {
            // Three sources are tried in order: the expression itself, the original node's dynamic
            // SQL, and finally the first descendant block with more than one branch.
            if (dynamicSql is SqlDynamicSqlBlockExpr block)
            {
                return block;
            }

            if (ctx.OriginalNode is ISqlDynamicSqlExecution execution
                && execution.GetDynamicSqlExpression() is SqlDynamicSqlBlockExpr viaExecute)
            {
                return viaExecute;
            }

            if (ctx.OriginalNode is ICompound statement)
            {
                // Unlike the first two sources, this search ignores single-branch blocks, and it
                // returns null when none is found.
                return statement.Descendants().OfType<SqlDynamicSqlBlockExpr>().FirstOrDefault(static block => block.Branches.Count > 1);
            }

            return null;
        }

        /// <summary>
        /// Finds the first COPY under the node that cannot be translated and reports why.
        /// </summary>
        private static bool TryFindUntranslatableCopy(ICompound? node, ToSnowContext ctx, List<PlannedCopy> plans, out string? reason)
        {
            // The reason starts as an empty string and is overwritten by each recursive call, so a
            // false result leaves it empty rather than null.
            reason = string.Empty;
            if (node is null)
            {    
                return false; 
            }

            if (node is RSCopyFromLocation copy)
            {
                // Building the plan here also caches it for TryFindRuntimeCopy, which the caller
                // may run next.
                var plan = PlanFor(copy, ctx, plans);
                // A COPY targeting the execute's host parameter with no runtime target in its plan
                // counts as untranslatable even if the plan itself says it is translatable.
                if (CopyTargetMatchesExecuteHostParameter(copy, ctx) && plan.RuntimeTarget is null)
                {
                    reason = RSCopyIntoMapper.RuntimeTargetReason(copy);
                    return true;
                }

                // A plan flagged untranslatable but with no reason is not reported, and the search
                // continues into its children.
                if (!plan.IsTranslatable && plan.UntranslatableReason is { } copyReason)
                {
                    reason = copyReason;
                    return true;
                }
            }

            // Depth-first, pre-order search that stops at the first hit.
            foreach (var child in node.Children().OfType<ICompound>())
            {
                if (TryFindUntranslatableCopy(child, ctx, plans, out reason))
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Finds the first COPY under the node whose target or location is only known at run time.
        /// </summary>
        private static bool TryFindRuntimeCopy(ICompound? node, ToSnowContext ctx, List<PlannedCopy> plans, out SqlExpr? runtimeTarget, out SqlExpr? runtimeLocation)
        {
            // Both outputs are reset on entry, so any false return leaves them null.
            runtimeTarget = null;
            runtimeLocation = null;
            if (node is null)
            {
                return false;
            }

            // Runtime decorations on the node are checked before the copy plan.
            var viaType = Miberia.Snow.RSToSnow.RSDecorations.GetDynamicCopyRuntimeTarget(node, ctx.ItemInstance);
            var viaTypeLocation = Miberia.Snow.RSToSnow.RSDecorations.GetDynamicCopyRuntimeLocation(node, ctx.ItemInstance);
            // Decorations are checked on any node, not only on COPY nodes. For a non-COPY node the
            // host-parameter test is always false, so such a decoration is accepted. For a COPY
            // whose target is a host parameter of the execute, the decoration is skipped and the
            // plan below decides.
            if ((viaType is not null || viaTypeLocation is not null)
                && !CopyTargetMatchesExecuteHostParameter(node, ctx))
            {
                runtimeTarget = viaType;
                runtimeLocation = viaTypeLocation;
                return true;
            }

            if (node is RSCopyFromLocation copy)
            {
                var plan = PlanFor(copy, ctx, plans);
                // The plan must be translatable and carry a runtime target or location. A COPY
                // into an execute host parameter is accepted only when the plan found a runtime
                // target, so a location-only plan for such a COPY does not bind.
                if (plan.IsTranslatable && (plan.RuntimeTarget is not null || plan.RuntimeLocation is not null)
                    && (plan.RuntimeTarget is not null || !CopyTargetMatchesExecuteHostParameter(copy, ctx)))
                {
                    // Shared copies should only bind the host parameter they truly target.
                    runtimeTarget = plan.RuntimeTarget;
                    runtimeLocation = plan.RuntimeLocation;
                    return true;
                }
            }

            // Children are searched in order and the first hit wins; its outputs overwrite the
            // reset values.
            foreach (var child in node.Children().OfType<ICompound>())
            {
                if (TryFindRuntimeCopy(child, ctx, plans, out runtimeTarget, out runtimeLocation))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first Redshift or Snowflake COPY statement in the subtree.
        /// </summary>
        private static ICompound? FindCopyStatement(ICompound? node)
        {
            if (node is null)
            {
                return null;
            }

            // The node itself is tested before its children, so an outer COPY wins over any nested
            // one.
            if (node is RSCopyFromLocation || node is SfCopyInto)
            {
                return node;
            }

            foreach (var child in node.Children().OfType<ICompound>())
            {
                if (FindCopyStatement(child) is { } found)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// True when the COPY's INTO target matches a host parameter name of the dynamic
        /// execution being converted.
        /// </summary>
        private static bool CopyTargetMatchesExecuteHostParameter(ICompound node, ToSnowContext ctx)
        {
            if (node is null)
            {
                return false;
            }

            string? targetName;
            if (node is RSCopyFromLocation rsCopy)
            {
                // For both COPY forms the target name is taken in simple-qualified form; any other
                // node has no target.
                targetName = rsCopy.TargetName?.GetName(NameFormat.SimpleQualified);
            }
            else if (node is SfCopyInto sfCopy)
            {
                targetName = sfCopy.TargetName?.GetName(NameFormat.SimpleQualified);
            }
            else
            {
                targetName = null;
            }

            // A missing or empty target name never matches.
            if (string.IsNullOrEmpty(targetName))
            {
                return false;
            }

            ISqlDynamicSqlExpr? dynamicSql = null;
            // Host parameters are read from the original node being converted, not from the COPY's
            // own subtree.
            if (ctx.OriginalNode is ISqlDynamicSqlExecution execution)
            {
                dynamicSql = execution.GetDynamicSqlExpression();
            }

            // The match ignores case: a target named tbl matches a host parameter whose
            // simple-qualified name is TBL.
            return HostParameterNames(dynamicSql).Any(
                name => string.Equals(name, targetName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Lazily yields the simple-qualified name of every host parameter below the expression,
        /// duplicates included; a null expression yields nothing.
        /// </summary>
        private static IEnumerable<string> HostParameterNames(ICompound? executeExpr)
        {
            if (executeExpr is null)
            {
                yield break;
            }

            foreach (var parameter in executeExpr.Descendants().OfType<SqlHostParameterName>())
            {
                yield return parameter.GetName(NameFormat.SimpleQualified);
            }
        }
    }
}
