using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline
{
    /// <summary>
    /// Replaces an admitted scalar UDF call inside a recognized <c>SET @local = udf(...)</c> assignment with a read of
    /// a result variable, and queues ahead of the statement a block that copies the arguments, runs the callee's
    /// statements inside a labelled loop and stores the returned value in that variable.
    /// <para>
    /// The result variable, the loop label and the argument copies are declared in the enclosing script procedure.
    /// Their names are built from the callee name, moved past names already declared or inlined in the scope, and
    /// chosen again past the names the callee's own statements use when they clash with one of them.
    /// </para>
    /// </summary>
    public static class TSqlInlinedCalleeCall
    {
        /// <summary>
        /// Prefix of the end label of the loop the inlined statements run in; every RETURN of the callee is replaced
        /// with a break of this loop.
        /// </summary>
        public const string LoopLabelPrefix = "LBL_";
        private const string ResultSuffix = "_RESULT";
        private const string ArgumentSuffix = "_ARG";
        private const string FallbackBaseName = "CALLEE";
        private const int NamingPasses = 2;
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;
        private static TSqlEmit TSql => TSqlEmit.Instance;

        /// <summary>
        /// Replaces the call with a read of the inlined block's result. Returns <c>null</c> for every other call: a
        /// call outside a recognized statement, a callee that was not admitted, an argument that is not a plain
        /// expression, a callee that cannot be transformed, or names that still clash after the naming passes.
        /// </summary>
        public static SqlExpr TryReplace(SqlFunctionExpr call, TSqlToSnowContext ctx)
        {
            // the decorations are on the node the visit was handed, not on the rewritten copy
            var original = ctx.OriginalNode as SqlFunctionExpr;
            if (TryGetAdmittedCallee(original ?? call, ctx, out var callee) &&
                TryBuild(call, callee, ctx) is { } replaced)
            {
                // The status goes on the original node because decorations are read from it; when
                // there is none, the copy is left unmarked.
                if (original is not null)
                {
                    original.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
                }

                return replaced;
            }

            return null;
        }

        /// <summary>
        /// The read of the inlined block's result, once the block has been emitted, or <c>null</c> when the callee
        /// cannot be inlined.
        /// </summary>
        private static SqlExpr TryBuild(
            SqlFunctionExpr call,
            TSqlInlinableScalarUdf callee,
            TSqlToSnowContext ctx)
        {
            var argumentExprs = new List<SqlExpr>();
            foreach (var argument in call.ArgumentList.Arguments)
            {
                // Any argument that is not a plain expression rejects the whole call before any
                // name is reserved.
                if (FunctionArgumentUtils.ToRegularArgument(argument)?.Expr is not { } expr)
                {
                    return null;
                }

                argumentExprs.Add(expr);
            }

            // the candidates are moved past priorNames -- the callee names a clashing pass found -- and past
            // everything already declared or inlined in the scope
            var baseName = BaseName(callee.Function);
            var priorNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Two passes: when the first pass's names clash with names inside the callee, those
            // names join priorNames and the second pass picks around them; a clash on the second
            // pass gives up.
            for (var pass = 0; pass < NamingPasses; pass++)
            {
                var exit = new TSqlInlinedCalleeExit(
                    FreeName(baseName + ResultSuffix, priorNames, ctx),
                    FreeName(LoopLabelPrefix + baseName, priorNames, ctx));
                if (!TSqlInlinedCalleeTransformer.TryTransform(
                        callee,
                        exit,
                        ctx,
                        out var parameters,
                        out var returnType,
                        out var block) ||
                    block is null ||
                    returnType is null ||
                    parameters.Count != argumentExprs.Count)
                {
                    return null;
                }

                // Argument copies are numbered from 1, e.g. FOO_ARG1 and FOO_ARG2 for two
                // arguments of FOO.
                var argumentNames = argumentExprs
                    .Select((_, index) => FreeName($"{baseName}{ArgumentSuffix}{index + 1}", priorNames, ctx))
                    .ToList();
                var chosenNames = CalleeNames(parameters, block);
                // Compared case-insensitively, since CalleeNames uses OrdinalIgnoreCase; any
                // overlap would let the callee's own variables or labels shadow the result, the
                // label or an argument copy.
                if (new[] { exit.ResultVariable, exit.LoopLabel }.Concat(argumentNames).Any(chosenNames.Contains))
                {
                    priorNames.UnionWith(chosenNames);
                    continue;
                }

                // Names are only registered and declarations only queued here, after the clash
                // check, so an abandoned pass leaves the scope untouched.
                Emit(exit, returnType, parameters, argumentNames, argumentExprs, block, ctx);

                return Sql.HostParameterName(TSql.AtNameExpr(exit.ResultVariable));
            }

            // Reached only when both passes clashed, so no block was queued and nothing was
            // declared.
            return null;
        }

        /// <summary>
        /// Declares the result variable and the argument copies in the enclosing script procedure, queues the
        /// assignments of the call's arguments into the copies, and queues a block that declares the callee's
        /// parameters from those copies, together with the callee's own declarations, and runs the callee's statements
        /// in a loop labelled with the exit's loop label. The statements end with a break of that loop unless they
        /// already do, so the loop runs once.
        /// </summary>
        private static void Emit(
            TSqlInlinedCalleeExit exit,
            SqlDataType returnType,
            List<(string name, SqlDataType type)> parameters,
            List<string> argumentNames,
            List<SqlExpr> arguments,
            SfCompoundStat block,
            TSqlToSnowContext ctx)
        {
            // Declarations go to the enclosing procedure so the copies and the result exist before
            // the queued statements run.
            ctx.SnowScriptProcedureDeclarations ??= new List<SqlDeclarationItemWithSemiColon>();
            ctx.SnowScriptProcedureDeclarations.Add(Declaration(exit.ResultVariable, returnType));
            // Recording the names makes IsTaken skip them, so a second inline in the same scope
            // gets e.g. FOO_RESULT_2.
            ctx.InlinedCalleeNames.Add(exit.ResultVariable);
            ctx.InlinedCalleeNames.Add(exit.LoopLabel);
            var childDeclarations = new List<SqlDeclarationItemWithSemiColon>();
            for (var index = 0; index < parameters.Count; index++)
            {
                var argument = argumentNames[index];
                var (name, type) = parameters[index];
                ctx.SnowScriptProcedureDeclarations.Add(Declaration(argument, type));
                ctx.InlinedCalleeNames.Add(argument);
                // The copy is assigned outside the child block so the argument expression is
                // evaluated against the caller's variables, before any callee parameter can shadow
                // them.
                ctx.PendingInlinedCalleeStatements.Add(Sf.Stat(
                    Sf.AssignStat(Sql.SimpleName(argument), arguments[index]), true));
                // Each callee parameter starts from its argument copy, keeping the callee's
                // original parameter name inside the block.
                childDeclarations.Add(Declaration(name, type, Sql.HostParameterName(TSql.AtNameExpr(argument))));
            }

            if (block.DeclareSection.HasValue &&
                block.DeclareSection.Value is { Value.HasValue: true } declare &&
                declare.Value.Value is SqlDeclarationItemList declarations)
            {
                // The callee's own declarations follow the parameters in the same DECLARE section.
                childDeclarations.AddRange(declarations.List);
            }

            var statements = block.Statements.ToList();
            // An empty body or one not ending in a break of this loop gets a trailing break, so
            // the loop never repeats.
            if (statements.Count == 0 || !LeavesLoop(statements[^1], exit.LoopLabel))
            {
                statements.Add(Break(exit.LoopLabel));
            }

            var loop = Sf.Stat(Sql.Loop(
                Sql.LoopBody(
                    Sequence.Create(statements),
                    true,
                    endLabelName: Sql.SimpleName(exit.LoopLabel))), true);
            var result = Sf.CompoundStat(
                Sql.DeclareStatement(true, Sql.DeclarationItemList(childDeclarations)),
                Sequence.Create<ISqlStatement>(loop));

            ctx.PendingInlinedCalleeStatements.Add(Sf.Stat(result, true));
        }

        /// <summary>
        /// The statements a RETURN of the inlined callee is replaced with: the returned value assigned to the exit's
        /// result variable, then a break of the exit's loop.
        /// </summary>
        public static SfCompoundStat BuildReturn(SqlExpr returned, TSqlInlinedCalleeExit exit) => Sf.CompoundStat(
            null,
            Sequence.Create<ISqlStatement>(
                Sf.Stat(Sf.AssignStat(Sql.SimpleName(exit.ResultVariable), returned), true),
                Break(exit.LoopLabel)));

        /// <summary>
        /// Whether node is a call the fold admissions admitted for inlining, made inside a recognized
        /// <c>SET @local = udf(...)</c> assignment of a script migration that is not itself inlining a callee.
        /// </summary>
        private static bool TryGetAdmittedCallee(
            SqlFunctionExpr node,
            TSqlToSnowContext context,
            [NotNullWhen(true)] out TSqlInlinableScalarUdf callee)
        {
            callee = null;
            // A nested inline (InlinedCalleeExit already set) is refused, so an inlined body is
            // never expanded again.
            if (context is not { ShouldMigrateToSnowScript: true, InlinedCalleeExit: null, FunctionPattern: { } pattern } ||
                pattern.Pattern is not (FunctionTargetTransformation.ToSsFunction or FunctionTargetTransformation.ToSsFunctionWithoutSchema) ||
                context.FunctionFoldAdmissions is not { } admissions)
            {
                return false;
            }

            var calleeKey = TSqlDecorations.GetInlinedScalarUdfCallee(node, context.ItemInstance);
            if (calleeKey is null)
            {
                return false;
            }

            // Only calls inside a SET @local statement decorated as holding inlined calls qualify;
            // the block is queued ahead of that statement.
            var statement = context.GetParents().FirstOfType<TSqlSetLocalVariableStatement>(context);
            if (statement is null || !TSqlDecorations.HoldsInlinedScalarUdfCalls(statement, context.ItemInstance))
            {
                return false;
            }

            return admissions.TryGetInlinableCallee(calleeKey, out callee);
        }

        /// <summary>
        /// Every name the callee's block uses: its parameters, the variables it declares and its loop end labels, so
        /// a chosen name that equals one of them is reported as taken.
        /// </summary>
        private static HashSet<string> CalleeNames(
            List<(string name, SqlDataType type)> parameters,
            SfCompoundStat block)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (name, _) in parameters)
            {
                names.Add(name);
            }

            foreach (var declaration in block.DescendentCompounds(includeSelf: false)
                         .OfType<SqlLocalVariableDeclare>())
            {
                foreach (var name in declaration.VariablesNames.Names)
                {
                    names.Add(name.GetName());
                }
            }

            foreach (var loop in block.DescendentCompounds(includeSelf: false)
                         .OfType<SqlBaseLoopBody>()
                         .Where(loop => loop.EndLabelName.HasValue))
            {
                names.Add(loop.EndLabelName.Value.GetName());
            }

            return names;
        }

        /// <summary>
        /// The candidate, or the first of <c>candidate_2</c>, <c>candidate_3</c>, ... that is neither among the
        /// callee's names nor already taken in the scope.
        /// </summary>
        private static string FreeName(string candidate, IReadOnlySet<string> calleeNames, TSqlToSnowContext ctx)
        {
            var name = candidate;
            var counter = 1;
            // Each clash tries the next suffix, e.g. FOO_RESULT, FOO_RESULT_2, FOO_RESULT_3.
            while (calleeNames.Contains(name) || IsTaken(name, ctx))
            {
                counter += 1;
                name = $"{candidate}_{counter}";
            }

            return name;
        }

        /// <summary>
        /// Whether name was already used by an earlier inline, is a known variable symbol, or is declared in the
        /// enclosing script procedure.
        /// </summary>
        private static bool IsTaken(string name, TSqlToSnowContext ctx) =>
            ctx.InlinedCalleeNames.Contains(name) ||
            ctx.SymbolResolver.GetSymbol(ctx.SymbolResolver.KeyFactory.CreateKey("@" + name)) is not null ||
            ctx.SnowScriptProcedureDeclarations?.Any(declaration =>
                declaration.Item is SqlLocalVariableDeclare local &&
                local.VariablesNames.Names.Any(declared => string.Equals(
                    declared.GetName(),
                    name,
                    StringComparison.OrdinalIgnoreCase))) == true;

        /// <summary>
        /// The callee's own name, unqualified and uppercased, when it is a plain identifier; otherwise the fallback
        /// name.
        /// </summary>
        private static string BaseName(SqlCreateFunction function)
        {
            // Brackets and double quotes are trimmed so a quoted name like [Foo] still yields FOO.
            var unqualified = function.SchemaQualifiedRoutineName.GetName(NameFormat.Unquoted)
                .Trim('[', ']', '"');
            // Names with other characters fall back to CALLEE so every generated name stays a
            // plain identifier.
            return PlainIdentifier.IsMatch(unqualified) ? unqualified.ToUpperInvariant() : FallbackBaseName;
        }

        private static readonly Regex PlainIdentifier = new Regex("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);

        /// <summary>
        /// Whether statement, taken out of its termination wrapper when it has one, is a flow interruption naming
        /// loopLabel.
        /// </summary>
        private static bool LeavesLoop(ISqlStatement statement, string loopLabel)
        {
            // Statements are usually wrapped with a terminator, so the wrapper is opened before
            // checking for the break.
            var inner = statement is ISqlStatementWithTermination termination ? termination.GetStatement() : statement;
            return inner is SqlFlowInterruptionStatement { LabelName.HasValue: true } interruption &&
                   string.Equals(interruption.LabelName.Value.GetName(), loopLabel,
                       StringComparison.OrdinalIgnoreCase);
        }

        private static ISqlStatement Break(string loopLabel) => Sf.Stat(
            Sql.FlowInterruptionStatement(FlowInterruptionAction.Break, Sql.SimpleName(loopLabel)), true);

        /// <summary>
        /// A declaration of name, typed, with defaultValue as its starting value when one is given.
        /// </summary>
        private static SqlDeclarationItemWithSemiColon Declaration(string name, SqlDataType type, SqlExpr defaultValue = null)
        {
            SqlLocalVariableAssignExpression defaultClause = null;
            if (defaultValue is not null)
            {
                defaultClause = Sql.LocalVariableAssignExpression(Sql.AssignDefault(), defaultValue);
            }

            return Sql.DeclarationItemWithSemiColon(
                Sql.LocalVariableDeclare(
                    Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(name))),
                    Sql.DataTypeAttribute(type),
                    defaultClause));
        }
    }
}
