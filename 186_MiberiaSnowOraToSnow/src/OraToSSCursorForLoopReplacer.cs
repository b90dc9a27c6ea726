/*
 * Rewrites Oracle cursor statements into Snowflake scripting as an exported Ora->Snow AST
 * delegate. IsApplicable admits these statements: cursor FOR loops that are not directly under a
 * label, statements carrying a drop-table bind decoration, and OPEN or FETCH on cursors that are
 * qualified or known to belong to the current package. BeforeChildren and AfterChildren set and
 * clear per-loop state in the shared context, which is the iterator name and a stack of loop
 * frames. ReplaceNode then picks a rewrite by statement kind. Package cursors become
 * PACKAGE_CURSOR calls, and per-cursor counters in ctx.PackageCursorState keep the generated
 * identifiers unique. Implicit loops get a temporary cursor, and explicit loops become OPEN, FOR …
 * IN and CLOSE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.OraToSnow.PreProcessRules;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces Oracle cursor FOR loops with Snowflake cursor declarations and <c>FOR … IN</c> loops, and
    /// package cursor OPEN/FETCH statements and FOR loops with <c>PACKAGE_CURSOR</c> calls.
    /// </summary>
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToSSCursorForLoopReplacer : OraToSSMultiReplaceAstDelegate<OraStat, SqlStat, OraToSnowContext, OraCursorOpenLocalContext>
    {
        /// <summary>
        /// Injected identifier converter; it turns Oracle names into Snowflake procedural
        /// identifiers both when resolving package cursor keys and when building the drop-table
        /// bind name.
        /// </summary>
        private readonly IdentifierConverter proceduralIdentifierConverter;

        /// <summary>
        /// MEF builds the delegate through this constructor and supplies the converter exported
        /// under the contract name "ProceduralIdentifierConverter".
        /// </summary>
        [ImportingConstructor]
        public OraToSSCursorForLoopReplacer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            this.proceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool IsApplicable(OraStat node, OraToSnowContext context, out OraCursorOpenLocalContext localCtx)
        {
            // The local context starts at its default value, so DropTableIfBind stays empty unless
            // the decoration check below fills it.
            localCtx = default(OraCursorOpenLocalContext);
            // No statement inside a pipelined table function is admitted, whatever its kind.
            if (context.IsInsidePipelinedTableFunction)
            {
                return false;
            }

            // A cursor FOR loop whose parent is a labeled statement is not taken here. It can
            // still be admitted by the drop-table bind check further down.
            if (node.Stat is OraPlCursorForLoop forLoop &&
                context.Parent is not OraLabeledStat)
            {
                // Value1 is a named cursor reference and Value2 is an inline query; ReplaceNode
                // sends loops without Value1 to the implicit rewrite.
                if (forLoop.CursorOrSelect.HasValue1 || forLoop.CursorOrSelect.HasValue2)
                {
                    return true;
                }
            }

            // This check runs for any statement kind. The bind name is carried to ReplaceNode in
            // localCtx, where only an IF statement uses it.
            var dropTableIfBind = OraDecorations.GetDropTableIfBind(node, context.ItemInstance);
            if (!string.IsNullOrEmpty(dropTableIfBind))
            {
                localCtx.DropTableIfBind = dropTableIfBind;
                return true;
            }

            if (node.Stat is OraPlOpenStatement openStat)
            {
                // A referenced name is unwrapped so that the qualification and package lookups see
                // the underlying cursor name.
                ISqlName cursorName = openStat.CursorName is SqlReferencedName refName
                    ? refName.Name
                    : openStat.CursorName;
                // Only package cursors are admitted for OPEN. An unqualified cursor counts only
                // when the package state knows it, so plain local OPEN statements are left to
                // other delegates.
                if (NameManipulationUtils.IsQualifiedName(cursorName) ||
                    IsKnownIntraPackageCursor(cursorName, context))
                {
                    return true;
                }
            }

            // FETCH is admitted only when its target is a cursor name, and that name must be
            // qualified or a known intra-package cursor.
            if (node.Stat is SqlFetchStatement fetchStat &&
                fetchStat.FetchTarget is SqlFetchName fetchName &&
                (NameManipulationUtils.IsQualifiedName(fetchName.Name) ||
                 IsKnownIntraPackageCursor(fetchName.Name, context)))
            {
                return true;
            }

            return false;
        }

        protected override void BeforeChildren(OraStat node, OraToSnowContext ctx, ref OraCursorOpenLocalContext localCtx)
        {
            // Only explicit loops over a local named cursor need pre-child state. Implicit loops
            // and package-cursor loops return early.
            if (node.Stat is not OraPlCursorForLoop forLoop)
            {
                return;
            }

            if (!forLoop.CursorOrSelect.HasValue1)
            {
                return;
            }

            if (NameManipulationUtils.IsQualifiedName(forLoop.CursorOrSelect.Value1.CursorName) ||
                IsKnownIntraPackageCursor(forLoop.CursorOrSelect.Value1.CursorName, ctx))
            {
                return;
            }

            // Records the cursor call's arguments in the context and local state; ReplaceExplicit
            // later uses them to build the OPEN … USING list.
            OraCursorArgumentsUtils.InitializeLocalContext(
                forLoop.CursorOrSelect.Value1.ArgumentList.Value?.Arguments,
                ctx,
                ref localCtx);

            // The record name is published so that child rewrites inside the loop body can
            // recognise references to the loop record.
            ctx.ForLoopIteratorName = forLoop.CursorName.GetName(NameFormat.UpperCaseFull);

            var cursorName = forLoop.CursorOrSelect.Value1.CursorName.GetName(NameFormat.UpperCaseFull);
            var recordName = forLoop.CursorName.GetName(NameFormat.UpperCaseFull);
            // A frame is created and pushed only when both the cursor and record names are regular
            // identifiers. Otherwise LoopFrame stays null and ReplaceExplicit adds no record
            // object or row counter.
            if (OraCursorForLoopIdentifierUtils.IsRegularIdentifier(cursorName) &&
                OraCursorForLoopIdentifierUtils.IsRegularIdentifier(recordName))
            {
                // The third frame argument is true only when the enclosing routine has parameter
                // symbols.
                localCtx.LoopFrame = new OraCursorForLoopFrame(cursorName, recordName, ctx.ParameterSymbols?.Count > 0);
                ctx.CursorForLoopFrames.Push(localCtx.LoopFrame);
            }
        }

        protected override void AfterChildren(OraStat node, OraToSnowContext ctx, ref OraCursorOpenLocalContext localCtx)
        {
            if (node.Stat is not OraPlCursorForLoop forLoop)
            {
                return;
            }

            // The iterator name is cleared under exactly the conditions that set it in
            // BeforeChildren, so implicit and package-cursor loops leave it untouched.
            if (forLoop.CursorOrSelect.HasValue1 &&
                !NameManipulationUtils.IsQualifiedName(forLoop.CursorOrSelect.Value1.CursorName) &&
                !IsKnownIntraPackageCursor(forLoop.CursorOrSelect.Value1.CursorName, ctx))
            {
                ctx.ForLoopIteratorName = string.Empty;
            }

            // The frame is popped only if the top of the stack is this loop's own frame instance.
            // This stops a loop that never pushed a frame from removing an enclosing loop's frame.
            if (localCtx.LoopFrame != null &&
                ctx.CursorForLoopFrames.TryPeek(out var frame) &&
                ReferenceEquals(frame, localCtx.LoopFrame))
            {
                ctx.CursorForLoopFrames.Pop();
            }
        }

        protected override bool ReplaceNode(OraStat node, OraToSnowContext ctx, ref OraCursorOpenLocalContext localCtx, out SqlStat[] result)
        {
            // OPEN and FETCH reach ReplaceNode only for package cursors, so both go straight to
            // the PACKAGE_CURSOR rewrites.
            if (node.Stat is OraPlOpenStatement openStat)
            {
                return ReplacePackageCursorOpen(openStat, ctx, out result);
            }

            if (node.Stat is SqlFetchStatement fetchStat)
            {
                return ReplacePackageCursorFetch(fetchStat, ctx, out result);
            }

            if (node.Stat is SqlIfStatement ifStat)
            {
                // The IF is rewritten only when IsApplicable stored a drop-table bind. Without
                // one, false is returned and the node is left as it is.
                if (!string.IsNullOrEmpty(localCtx.DropTableIfBind))
                {
                    // The converted bind name is wrapped as IDENTIFIER(:name), so the dropped
                    // table is taken from the bind variable's value at run time.
                    var tableName = proceduralIdentifierConverter.TransformIdentifierName(localCtx.DropTableIfBind, out _);
                    // The copy keeps the IF condition. Its body becomes a single DROP TABLE IF
                    // EXISTS, and any ELSIF and ELSE branches are removed.
                    var dropLoop = ifStat.Copy(
                        statements: Sequence.Create<ISqlStatement>(CreateDropTableIfExists("IDENTIFIER(:" + tableName + ")")),
                        elseIf: Sequence<SqlElseIf>.Empty,
                        @else: Option<SqlElse>.Empty,
                        trackerTokenSource: ctx);

                    result = new SqlStat[] { Sf.Stat(dropLoop, semicolon: true) };
                    return true;
                }

                result = Array.Empty<SqlStat>();
                return false;
            }

            // Every remaining node is handled as a cursor FOR loop.
            var forLoop = (OraPlCursorForLoop)node.Stat;

            // Loops over package cursors are checked first, because they also have Value1 and
            // would otherwise take the explicit path.
            if (forLoop.CursorOrSelect.HasValue1 &&
                (NameManipulationUtils.IsQualifiedName(forLoop.CursorOrSelect.Value1.CursorName) ||
                 IsKnownIntraPackageCursor(forLoop.CursorOrSelect.Value1.CursorName, ctx)))
            {
                return ReplacePackageCursor(forLoop, ctx, out result);
            }

            if (!forLoop.CursorOrSelect.HasValue1)
            {
                return ReplaceImplicit(forLoop, ctx, out result);
            }

            return ReplaceExplicit(node, ctx, ref localCtx, out result);
        }

        // Replaces package cursor OPEN statements with the native PACKAGE_CURSOR open API and a row-object
        // constructor literal emitted inline as OBJECT_CONSTRUCT('a', V1, 'b', V2).
        private bool ReplacePackageCursorOpen(
            OraPlOpenStatement openStat,
            OraToSnowContext ctx,
            out SqlStat[] result)
        {
            // The name is unwrapped the same way as in IsApplicable, so key resolution matches the
            // admission check.
            ISqlName cursorName = openStat.CursorName is SqlReferencedName refName
                ? refName.Name
                : openStat.CursorName;

            string cursorQualifiedName;
            string cursorKey;
            // An unqualified name is resolved against the implicit package hierarchy, and a
            // qualified one against the current implicit schema. The database part of the tuple is
            // not needed for OPEN.
            if (!NameManipulationUtils.IsQualifiedName(cursorName))
            {
                (_, cursorQualifiedName, cursorKey) = OraPackageVariablesTransformationUtils
                    .ResolveCursorKeyIntraPackage(cursorName, ctx.GetImplicitHierarchyName(), proceduralIdentifierConverter);
            }
            else
            {
                (_, cursorQualifiedName, cursorKey) = OraPackageVariablesTransformationUtils
                    .ResolveCursorKey(cursorName, ctx.CurrentImplicitSchema, proceduralIdentifierConverter);
            }

            // The argument sequence is used directly when it already is a read-only list;
            // otherwise it is copied so that it can be indexed by position.
            var argList = openStat.ArgumentList.Value?.Arguments as IReadOnlyList<SqlArgumentBase> ??
                          openStat.ArgumentList.Value?.Arguments?.ToList();

            // OBJECT_CONSTRUCT with explicit (name, value) pairs — supports parameterized cursors.
            // If argument count does not match formal parameter count (defaults or overloads), fall back to 1-arg call.
            SqlExpr argsExpr = null;
            // An OPEN with no arguments never raises the parameter warning and always becomes a
            // one-argument call.
            var hasArgs = argList != null && argList.Count > 0;
            var argMismatch = false;
            if (hasArgs)
            {
                // The object is built only when formal parameter names were recorded for this
                // cursor key and their count equals the argument count. BuildObjectConstruct
                // returns null if any argument cannot be mapped, and that also counts as a
                // mismatch.
                if (ctx.PackageCursorState.FormalParameters.TryGetValue(cursorKey, out var formalNames) &&
                    formalNames.Count == argList.Count)
                {
                    argsExpr = BuildObjectConstruct(formalNames, argList);
                    argMismatch = argsExpr == null;
                }
                else
                {
                    argMismatch = true;
                }
            }

            // The cursor key literal is always the first argument; the parameter object is added
            // only when it was built.
            var callArgs = new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(cursorKey))
            };
            if (argsExpr != null)
            {
                callArgs.Add(Sql.Argument(argsExpr));
            }

            var replacement = Sf.Stat(Sql.Call(routineInvocation: Sql.RoutineInvocation(
                routineName: Sql.SimpleName("PACKAGE_CURSOR.OPEN_CURSOR"),
                argumentList: Sql.ArgumentList(callArgs.ToArray()))),
                semicolon: true);

            // Every rewritten package OPEN carries this warning. The parameters-not-found warning
            // is added below only on a mismatch.
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.PackageLevelCursorOpenCursor, CommentPos.Leading);

            if (argMismatch)
            {
                EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.PackageLevelCursorParametersNotFound, CommentPos.Leading, cursorQualifiedName);
            }

            result = new SqlStat[] { replacement };
            return true;
        }

        // Replaces package cursor FETCH statements with an explicit fetch-result snowflake materialization.
        private bool ReplacePackageCursorFetch(
            SqlFetchStatement fetchStat,
            OraToSnowContext ctx,
            out SqlStat[] result)
        {
            // IsApplicable admits FETCH statements only with a SqlFetchName target, so this cast
            // relies on that check.
            var fetchName = (SqlFetchName)fetchStat.FetchTarget;

            string cursorDatabaseName;
            string cursorQualifiedName;
            string cursorKey;
            if (!NameManipulationUtils.IsQualifiedName(fetchName.Name))
            {
                (cursorDatabaseName, cursorQualifiedName, cursorKey) = OraPackageVariablesTransformationUtils
                    .ResolveCursorKeyIntraPackage(fetchName.Name, ctx.GetImplicitHierarchyName(), proceduralIdentifierConverter);
            }
            else
            {
                (cursorDatabaseName, cursorQualifiedName, cursorKey) = OraPackageVariablesTransformationUtils
                    .ResolveCursorKey(fetchName.Name, ctx.CurrentImplicitSchema, proceduralIdentifierConverter);
            }

            // The per-cursor counter makes generated names unique. For example, the first FETCH on
            // a key stores 1 and uses suffix _1, and the second stores 2 and uses _2.
            var fetchCounter = ctx.PackageCursorState.FetchCounter.TryGetValue(cursorKey, out var currentFetchCounter)
                ? currentFetchCounter
                : 0;
            ctx.PackageCursorState.FetchCounter[cursorKey] = fetchCounter + 1;

            // The names are wrapped in double quotes, so the dots inside them belong to one
            // identifier rather than qualifying it.
            var fetchedResultsetIdent = $"\"{cursorDatabaseName}.{cursorQualifiedName}.fetch_result_{fetchCounter + 1}\"";
            var simpleOracleResultsetIdent = $"\"{cursorDatabaseName}.{cursorQualifiedName}.batch_cursor_{fetchCounter + 1}\"";

            var materializedResultsetDeclaration = Sf.ResultsetDeclaration(
                Sql.SimpleName(fetchedResultsetIdent));

            var declareResultsetStat = Sf.Stat(
                Sf.InlineDeclaration(materializedResultsetDeclaration),
                semicolon: true);

            var fetchArgs = Sql.ArgumentList(
                Sql.Argument(Sql.LiteralExpr(cursorKey)));

            // The FETCH_CURSOR call is wrapped in parentheses as a subquery so that its result can
            // be assigned to the declared resultset.
            var materializationSelect = Sql.SubQuery(
                queryExpression: Sql.Call(Sql.RoutineInvocation(
                    Sql.SimpleName("PACKAGE_CURSOR.FETCH_CURSOR"),
                    fetchArgs)),
                lpar: true,
                rpar: true);

            var selectMaterializedResult = Sf.Stat(
                Sf.AssignStat(
                    name: Sql.SimpleName(fetchedResultsetIdent),
                    expr: materializationSelect),
                semicolon: true);

            var declareOracleResultsetStat = Sf.Stat(
                Sf.InlineDeclaration(
                    declaration: Sf.CursorDeclaration(
                        Sql.SimpleName(simpleOracleResultsetIdent),
                        Sql.CursorSetQueryOrName(Sql.SimpleName(fetchedResultsetIdent)))),
                semicolon: true);

            var materializeToOracleCursorStat = Sf.Stat(
                Sql.OpenStatement(Sql.SimpleName(simpleOracleResultsetIdent)),
                semicolon: true);

            // The original fetch action is kept, if there is one, so the rows land in the same
            // targets as in the Oracle FETCH.
            var fetchStatement = Sf.Stat(
                Sql.FetchStatement(
                    fetchTarget: Sql.FetchName(Sql.SimpleName(simpleOracleResultsetIdent)),
                    action: fetchStat.Action.HasValue ? fetchStat.Action.Value : null),
                semicolon: true);

            var closeStatement = Sf.Stat(
                Sql.CloseStatement(
                    value: Sql.CloseStatementName(
                        name: Sql.SimpleName(simpleOracleResultsetIdent))),
                semicolon: true);

            EwiProcessor.AddEwiDecoration(declareResultsetStat, ctx, IssueName.PackageLevelCursorFetchCursor, CommentPos.Leading);

            // The order matters: declare the resultset, fill it from FETCH_CURSOR, declare a
            // cursor over it, open it, fetch with the original action, and close it. A fresh
            // cursor is built for every FETCH.
            result = new SqlStat[]
            {
                declareResultsetStat, selectMaterializedResult, declareOracleResultsetStat,
                materializeToOracleCursorStat, fetchStatement, closeStatement
            };

            return true;
        }

        // Replaces package cursor FOR loops with explicit fetch-loop materialization.
        private bool ReplacePackageCursor(
            OraPlCursorForLoop forLoop,
            OraToSnowContext ctx,
            out SqlStat[] result)
        {
            // The key is resolved the same way as for OPEN and FETCH, so a loop and explicit
            // OPEN/FETCH calls on one cursor share the same key.
            var cursorReferenceName = forLoop.CursorOrSelect.Value1.CursorName;

            string cursorDatabaseName;
            string cursorQualifiedName;
            string cursorKey;
            if (!NameManipulationUtils.IsQualifiedName(cursorReferenceName))
            {
                (cursorDatabaseName, cursorQualifiedName, cursorKey) = OraPackageVariablesTransformationUtils
                    .ResolveCursorKeyIntraPackage(cursorReferenceName, ctx.GetImplicitHierarchyName(), proceduralIdentifierConverter);
            }
            else
            {
                (cursorDatabaseName, cursorQualifiedName, cursorKey) = OraPackageVariablesTransformationUtils
                    .ResolveCursorKey(cursorReferenceName, ctx.CurrentImplicitSchema, proceduralIdentifierConverter);
            }

            // For-loop numbering is kept separately from FETCH numbering. The first loop over a
            // key yields the suffix for_1.
            var counter = ctx.PackageCursorState.ForLoopCounter.TryGetValue(cursorKey, out var current) ? current : 0;
            ctx.PackageCursorState.ForLoopCounter[cursorKey] = counter + 1;

            var temporaryCursorName = $"\"{cursorDatabaseName}.{cursorQualifiedName}.for_{counter + 1}\"";

            var originalArgList = forLoop.CursorOrSelect.Value1.ArgumentList.Value?.Arguments;
            bool forLoopArgMismatch = false;

            SqlExpr getDefinitionCall;
            // A cursor call with arguments tries the parametrized definition call. The tuple's
            // second element is true when that call was built, so the mismatch flag is its
            // negation.
            if (originalArgList != null && originalArgList.Any())
            {
                var (innerCall, didMismatch) = BuildParametrizedGetDefCall(cursorKey, originalArgList.ToList(), ctx);
                getDefinitionCall = innerCall;
                forLoopArgMismatch = !didMismatch;
            }
            else
            {
                getDefinitionCall = BuildSimpleGetDefCall(cursorKey);
            }

            // The cursor definition returned by GET_CURSOR_DEFINITION is run with EXECUTE
            // IMMEDIATE inside a subquery. That result is assigned to the temporary resultset, and
            // the loop then iterates over it.
            var executeBody = Sql.ExecuteBodyExpr(getDefinitionCall);

            var selectQuery = Sql.SubQuery(
                queryExpression: Sql.Execute(
                    Sql.ExecuteImmediate(),
                    executeBody),
                lpar: true,
                rpar: true);

            var declareCursorStat = Sf.Stat(
                Sf.InlineDeclaration(Sf.ResultsetDeclaration(Sql.SimpleName(temporaryCursorName))),
                semicolon: true);

            var assignQueryStat = Sf.Stat(
                Sf.AssignStat(Sql.SimpleName(temporaryCursorName), selectQuery),
                semicolon: true);

            // The loop keeps the Oracle record name as its loop variable. The body statements are
            // passed through the bind-hoisting and capture helper before being placed in the loop.
            var forStatement = Sql.ForStatement(
                asIn: AsInKeyword.In,
                forBody: Sf.ForCursorBody(Sql.SimpleName(temporaryCursorName)),
                loopBody: Sql.ForDoLoopBody(
                    statements: Sequence.Create<ISqlStatement>(OraProcedureCallCaptureHelper.WithHoistedBindsAndCaptures(forLoop.Loop.Statements, ctx.ItemInstance)), end_: true),
                nameList: Sql.NameList(Sequence.Create<SqlName, SqlComma>(forLoop.CursorName))
            );

            EwiProcessor.AddEwiDecoration(forStatement, ctx, IssueName.PackageLevelCursorForLoop, CommentPos.Leading, cursorQualifiedName);

            if (forLoopArgMismatch)
            {
                EwiProcessor.AddEwiDecoration(forStatement, ctx, IssueName.PackageLevelCursorParametersNotFound, CommentPos.Leading, cursorQualifiedName);
            }

            // The declaration must come before the assignment, and the assignment before the loop
            // that reads the resultset.
            result = new SqlStat[] { declareCursorStat, assignQueryStat, Sf.Stat(forStatement, semicolon: true) };
            return true;
        }

        /// <summary>
        /// Thin wrapper that passes this delegate's identifier converter to the shared
        /// package-cursor lookup.
        /// </summary>
        private bool IsKnownIntraPackageCursor(ISqlName name, OraToSnowContext ctx)
        {
            return OraPackageVariablesTransformationUtils.IsKnownIntraPackageCursor(name, ctx, proceduralIdentifierConverter);
        }

        /// <summary>
        /// Builds GET_CURSOR_DEFINITION(key, OBJECT_CONSTRUCT(...)) when the arguments map onto
        /// recorded formal names. It falls back to the one-argument form, flagged false, when no
        /// formal names are recorded, when the counts differ, or when an argument cannot be mapped.
        /// </summary>
        private (SqlExpr result, bool didMismatch) BuildParametrizedGetDefCall(
            string cursorKey,
            List<SqlArgumentBase> argList,
            OraToSnowContext ctx)
        {
            if (!ctx.PackageCursorState.FormalParameters.TryGetValue(cursorKey, out var formalNames) ||
                formalNames.Count != argList.Count)
            {
                return (BuildSimpleGetDefCall(cursorKey), false);
            }

            var argsList = TryBuildObjectConstructArgs(formalNames, argList);
            if (argsList == null)
            {
                return (BuildSimpleGetDefCall(cursorKey), false);
            }

            var objConstruct = Sql.FunctionExpr(
                Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                Sql.ArgumentList(argsList.ToArray()));

            return (Sql.FunctionExpr(
                Sql.SingleNameExpr("PACKAGE_CURSOR.GET_CURSOR_DEFINITION"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.LiteralExpr(cursorKey)),
                    Sql.Argument(objConstruct))), true);
        }

        /// <summary>
        /// Returns null when TryBuildObjectConstructArgs cannot map every formal parameter.
        /// ReplacePackageCursorOpen treats that null as a mismatch.
        /// </summary>
        private static SqlExpr BuildObjectConstruct(IReadOnlyList<string> formalNames, IReadOnlyList<SqlArgumentBase> argList)
        {
            var argsList = TryBuildObjectConstructArgs(formalNames, argList);
            if (argsList == null)
            {
                return null;
            }

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                Sql.ArgumentList(argsList.ToArray()));
        }

        /// <summary>
        /// Pairs each formal name with a value, in formal order, and returns null if any formal
        /// cannot be filled. A named argument matched case-insensitively wins; otherwise a plain
        /// positional argument at the same index is used. For formals (p_a, p_b) and arguments (1,
        /// p_b =&gt; 2), the result is 'p_a', 1, 'p_b', 2. ToDictionary throws if two named
        /// arguments differ only in case.
        /// </summary>
        private static List<SqlArgumentBase> TryBuildObjectConstructArgs(
            IReadOnlyList<string> formalNames,
            IReadOnlyList<SqlArgumentBase> argList)
        {
            var paramValues = argList.OfType<SqlNamedArgument>()
                .ToDictionary(a => a.GetParameterName(), StringComparer.OrdinalIgnoreCase);

            var argsList = new List<SqlArgumentBase>();
            for (int i = 0; i < formalNames.Count; i++)
            {
                SqlExpr value;
                if (paramValues.TryGetValue(formalNames[i], out var namedArg))
                {
                    value = namedArg.GetExpr();
                }
                else if (argList[i] is SqlArgument posArg)
                {
                    value = posArg.Expr;
                }
                else
                {
                    return null;
                }

                argsList.Add(Sql.Argument(Sql.LiteralExpr(formalNames[i])));
                argsList.Add(Sql.Argument(value));
            }
            return argsList;
        }

        /// <summary>
        /// One-argument form used when there are no arguments or they cannot be mapped; only the
        /// cursor key is passed.
        /// </summary>
        private static SqlExpr BuildSimpleGetDefCall(string cursorKey)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("PACKAGE_CURSOR.GET_CURSOR_DEFINITION"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.LiteralExpr(cursorKey))));
        }

        // Replaces an implicit cursor for loop with:
        //  - a block of DROP TABLE IF EXISTS statements when the loop only drops known tables, or
        //  - a cursor declared over the loop's query and a FOR … IN loop over that cursor that runs
        //    the original loop body.
        private bool ReplaceImplicit(
            OraPlCursorForLoop forLoop,
            OraToSnowContext ctx,
            out SqlStat[] result)
        {
            // A loop that is recognised as only dropping tables is replaced entirely by DROP
            // statements, and no cursor is created.
            if (TryBuildStaticDropOnlyLoop(forLoop, ctx, out result))
            {
                return true;
            }

            // The post-increment gives names such as temporary_for_cursor_0 and then
            // temporary_for_cursor_1 within the same context.
            var temporaryCursorName = "temporary_for_cursor_" + ctx.TemporaryCursorCounter++;
            var loopBodyStatements = new List<ISqlStatement>();

            // Value2 is the loop's inline query, and it becomes the temporary cursor's query.
            var temporaryCursorDeclaration = Sf.CursorDeclaration(
                Sql.SimpleName(temporaryCursorName),
                Sql.CursorSetQueryOrName(new Choice<ISqlQuery, SqlName>(forLoop.CursorOrSelect.Value2)));

            // When a ROWID key rewrite plan exists, one variable per key column is declared at the
            // top of the loop body. They come before the original statements so that those
            // statements can use them.
            var rowIdKeyPlan = OraRowIdPrimaryKeyRewritePlan.Read(forLoop, ctx.ItemInstance);
            if (rowIdKeyPlan != null)
            {
                for (var i = 0; i < rowIdKeyPlan.KeyColumns.Count; i++)
                {
                    loopBodyStatements.Add(BuildRowIdKeyBinding(forLoop, ctx, forLoop.CursorName, rowIdKeyPlan.KeyColumns[i], i));
                }
            }

            var locatorBind = OraRowIdCursorLocatorBind.TryBuildLoopBindingDeclaration(forLoop, ctx);
            if (locatorBind != null)
            {
                loopBodyStatements.Add(Sf.Stat(Sf.InlineDeclaration(locatorBind), semicolon: true));
            }
            // The original body follows every generated binding declaration.
            loopBodyStatements.AddRange(forLoop.Loop.Statements);

            var forStat = Sql.ForStatement(asIn: AsInKeyword.In,
                forBody: Sf.ForCursorBody(Sql.SimpleName(temporaryCursorName)),
                loopBody: Sql.ForDoLoopBody(
                    statements: Sequence.Create<ISqlStatement>(OraProcedureCallCaptureHelper.WithHoistedBindsAndCaptures(loopBodyStatements, ctx.ItemInstance)), end_: true),
                nameList: Sql.NameList(Sequence.Create<SqlName, SqlComma>(forLoop.CursorName))
            );

            // Every implicit loop rewrite carries the cursor-for-loop usage warning; the
            // nested-cursor warning is added only when the loop is decorated as nested.
            EwiProcessor.AddEwiDecoration(forStat, ctx, IssueName.IsCursorForLoopUsage, CommentPos.Leading);

            if (Decorations.GetNestedCursor(forLoop, ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(forStat, ctx, IssueName.NestedCursorConversionNotSupported, CommentPos.Leading);
            }

            // The cursor declaration must come before the loop that iterates over it.
            result = new SqlStat[]
            {
                Sf.Stat(Sf.InlineDeclaration(temporaryCursorDeclaration), semicolon: true),
                Sf.Stat(forStat, semicolon: true),
            };
            return true;
        }

        /// <summary>
        /// Reports success only when a list of table names is found, and leaves result empty
        /// otherwise. Decorated names are used first, and the loop's shape is analysed only when
        /// the decoration is missing or empty.
        /// </summary>
        private static bool TryBuildStaticDropOnlyLoop(OraPlCursorForLoop loop, OraToSnowContext ctx, out SqlStat[] result)
        {
            result = Array.Empty<SqlStat>();
            var tableNames = OraDecorations.GetStaticDropTableNames(loop, ctx.ItemInstance);
            if (tableNames == null || tableNames.Count == 0)
            {
                if (!OraDynamicDropShape.TryGetStaticDropTableNames(loop, out tableNames))
                {
                    return false;
                }
            }

            // Every name becomes its own DROP statement. All of them are grouped in one compound
            // block that replaces the loop.
            var dropTableStats = tableNames.Select(CreateDropTableIfExists).ToArray();
            result = new SqlStat[]
            {
                Sf.Stat(Sf.CompoundStat(
                        statements: Sequence.Create<ISqlStatement>(dropTableStats)),
                        semicolon: true),
            };
            return true;
        }

        /// <summary>
        /// Builds one DROP TABLE statement for the given text. It serves both drop-only loops and
        /// the IF rewrite, where the text is an IDENTIFIER(:…) expression.
        /// </summary>
        private static SqlStat CreateDropTableIfExists(string tableName)
        {
            return Sf.Stat(Sql.DropTableStatement(
                    ifNotExists: Sql.IfNotExists(false),
                    tableNames: Sequence.Create<SqlName, SqlComma>(
                        Sql.SimpleName(tableName))),
                semicolon: true);
        }

        /// <summary>
        /// Declares the index-numbered bind variable, typed from the key column and initialised
        /// with := from the loop record's field. The record is referenced by the last part of its
        /// name in upper case.
        /// </summary>
        private static ISqlStatement BuildRowIdKeyBinding(
            OraPlCursorForLoop forLoop,
            OraToSnowContext ctx,
            SqlName cursorName,
            string keyColumn,
            int index)
        {
            var right = Sql.MemberAccessExpr(
                Sql.SingleNameExpr(cursorName.GetName(NameFormat.UpperCaseLast)),
                Sql.SimpleName(keyColumn));

            var assign = Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)),
                right);

            return Sf.Stat(
                Sf.InlineDeclaration(Sql.LocalVariableDeclare(
                    Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(OraRowIdPrimaryKeyRewritePlan.GetBindVariableName(index)))),
                    Sql.DataTypeAttribute(ResolveKeyColumnDataType(forLoop, ctx, keyColumn)),
                    assign)),
                semicolon: true);
        }

        private static SqlDataType ResolveKeyColumnDataType(OraPlCursorForLoop forLoop, OraToSnowContext ctx, string keyColumn)
        {
            // Resolve the cursor query's single table source, when the cursor is a plain
            // `SELECT ... FROM <schema>.<table>`.
            var tableName = OraRowIdTransformationUtils.GetSingleTableName(
                OraRowIdTransformationUtils.FindSelect(forLoop.CursorOrSelect.Value2)?.SelectBody.FromClause);

            // Without a single source table, the column type cannot be looked up, so VARCHAR is
            // used.
            if (tableName == null)
            {
                return OraDataTypesConversionUtils.GetOraTypeCast(SqlType.Varchar);
            }

            // Symbol-table path: resolve the table symbol, then read the column symbol from that table's scope.
            var tableSymbol = ResolveTableSymbol(tableName, ctx);
            if (tableSymbol != null)
            {
                var columnType = GetColumnSymbolType(tableSymbol, keyColumn);
                if (columnType != null)
                {
                    return OraDataTypesConversionUtils.GetOraTypeCast(columnType.Value);
                }
            }

            // CREATE TABLE fallback.
            var createTable = OraRowIdCreateTableIndex.Find(ctx.ItemInstance, tableName);
            if (createTable != null)
            {
                var fallback = OraRowIdCreateTableIndex.GetColumnDataType(createTable, keyColumn);
                if (fallback != null)
                {
                    return fallback;
                }
            }

            // VARCHAR is the final default when neither the symbol table nor a CREATE TABLE gives
            // a type.
            return OraDataTypesConversionUtils.GetOraTypeCast(SqlType.Varchar);
        }

        private static SqlSymbolType GetColumnSymbolType(
            ITableSymbol tableSymbol,
            string keyColumn)
        {
            // Tries an exact lookup through the symbol key factory first. A column without a type
            // is treated as not found.
            var key = SqlSymbolKeyFactory.Instance.CreateKey(keyColumn);
            if (tableSymbol.GetSymbol(key) is IColumnSymbol column && column.Type != null)
            {
                return column.Type;
            }

            // Case-insensitive fallback in case key canonicalization/casing differs.
            foreach (var candidate in tableSymbol.Symbols.OfType<IColumnSymbol>())
            {
                if (candidate.Name.Equals(keyColumn, StringComparison.OrdinalIgnoreCase) &&
                    candidate.Type != null)
                {
                    return candidate.Type;
                }
            }

            return null;
        }

        // Resolves the table symbol for a cursor source table name through the context's symbol resolver.
        // Tried by name, then qualified, unqualified, under the current implicit schema and under PUBLIC.
        private static ITableSymbol ResolveTableSymbol(SqlName tableName, OraToSnowContext ctx)
        {
            var symbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName);
            if (symbol != null)
            {
                return symbol;
            }

            var qualified = tableName.GetName(NameFormat.UpperCaseFull);
            var unqualified = tableName.GetName(NameFormat.UpperCaseLast);

            // The first lookup that returns a symbol wins. If every attempt fails, null is
            // returned and the caller moves on to the CREATE TABLE fallback.
            symbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(qualified)
                     ?? ctx.SymbolResolver.GetSymbol<ITableSymbol>(unqualified)
                     ?? ctx.SymbolResolver.GetSymbol<ITableSymbol>(ctx.CurrentImplicitSchema + "." + unqualified)
                     ?? ctx.SymbolResolver.GetSymbol<ITableSymbol>("PUBLIC." + unqualified);

            return symbol;
        }

        // Replaces an explicit cursor for loop with OPEN, a FOR … IN loop over the cursor and CLOSE.
        private bool ReplaceExplicit(OraStat node, OraToSnowContext ctx, ref OraCursorOpenLocalContext localCtx,
            out SqlStat[] result)
        {
            var forLoop = (OraPlCursorForLoop)node.Stat;
            // Keeps the node as it was before comments were cut, because CutNodeComments takes the
            // loop by ref and GetRoutineValueBinds is given this earlier reference.
            var originalForLoop = forLoop;

            // The cut comments are reattached to the generated FOR statement below, so they stay
            // in the output.
            var commentsDict = CommentUtils.CutNodeComments(ref forLoop, EmbeddedCommentsBehavior.All, false, null);

            var statements = new List<ISqlStatement>();
            SqlUsing argumentList = null;

            // When the frame names a record object, that object is built first in the loop body,
            // so later statements see it on every iteration.
            if (localCtx.LoopFrame is { RecordObjectName: { } recName } frame)
            {
                statements.Add(BuildRecordObject(recName, frame));
            }

            // In a routine with parameters, the cursor arguments are rebuilt into a USING list for
            // OPEN, and the loop record is redeclared from the cursor record. Without parameters,
            // placeholder binds are tried instead.
            if (ctx.ParameterSymbols?.Count > 0)
            {
                var args = forLoop.CursorOrSelect.Value1.ArgumentList;
                argumentList = OraCursorArgumentsUtils.BuildUsingArgumentsList(
                    OraCursorArgumentsUtils.BuildNewArgumentList(args.Value?.Arguments, ctx, localCtx));

                statements.Add(BuildRecordCursorVariable(forLoop.CursorName));
            }
            else
            {
                var bindedParams = GetRoutineValueBinds(originalForLoop, ctx);
                if (bindedParams != null)
                {
                    argumentList = OraCursorArgumentsUtils.BuildUsingArgumentsList(bindedParams);
                }
            }

            var locatorBind = OraRowIdCursorLocatorBind.TryBuildLoopBindingDeclaration(forLoop, ctx);
            if (locatorBind != null)
            {
                statements.Add(Sf.Stat(Sf.InlineDeclaration(locatorBind), semicolon: true));
            }

            // The row counter exists only for loops with a frame whose counter name is set. It is
            // declared before OPEN and incremented at the start of every iteration.
            var rowCountName = localCtx.LoopFrame?.CounterName;
            if (rowCountName != null)
            {
                statements.Add(BuildRowCountIncrement(rowCountName));
            }

            // The original body goes after all generated declarations and the counter increment.
            statements.AddRange(OraProcedureCallCaptureHelper.WithHoistedBindsAndCaptures(forLoop.Loop.Statements, ctx.ItemInstance));
            var cursorName = forLoop.CursorOrSelect.Value1.CursorName;
            var replaced = Miberia.Snow.Common.NodeCommentsUtils.AddOriginalComments<SqlForStatement>(
                Sql.ForStatement(asIn: AsInKeyword.In,
                    forBody: Sf.ForCursorBody(cursorName),
                    loopBody: Sql.ForDoLoopBody(
                        statements: Sequence.Create<ISqlStatement>(statements), end_: true),
                    nameList: Sql.NameList(Sequence.Create<SqlName, SqlComma>(forLoop.CursorName))
                ), commentsDict, null);

            EwiProcessor.AddEwiDecoration(replaced, ctx, IssueName.IsCursorForLoopUsage, CommentPos.Leading);

            if (Decorations.GetNestedCursor(node.Stat, ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(replaced, ctx,
                    IssueName.NestedCursorConversionNotSupported, CommentPos.Leading);
            }

            // The output order is: the optional counter declaration, OPEN with the optional USING
            // list, the FOR loop, and CLOSE on the same cursor.
            var replacedStatements = new List<SqlStat>();
            if (rowCountName != null)
            {
                replacedStatements.Add(BuildRowCountDeclaration(rowCountName));
            }

            replacedStatements.Add(Sf.Stat(Sql.OpenStatement(cursorName, argumentList), semicolon: true));
            replacedStatements.Add(Sf.Stat(replaced, semicolon: true));
            replacedStatements.Add(Sf.Stat(Sql.CloseStatement(Sql.CloseStatementName(cursorName)), semicolon: true));

            result = replacedStatements.ToArray();
            return true;
        }

        /// <summary>
        /// All or nothing: the list is returned only if every placeholder of the cursor maps to a
        /// simple name reference. For placeholders defaulting to V_ID and V_DT, the result is USING
        /// (V_ID, V_DT).
        /// </summary>
        private static List<SqlArgumentBase> GetRoutineValueBinds(OraPlCursorForLoop forLoop, OraToSnowContext ctx)
        {
            var declarationSite = OraDecorations.GetCursorDeclarationSite(forLoop, ctx.ItemInstance);
            if (declarationSite == null ||
                !ctx.CursorBindLists.TryGetValue(declarationSite.Value, out var bindList))
            {
                return null;
            }

            // Cursors that declare their own parameters, and cursors without placeholders, get no
            // bound values from this path.
            if (bindList.CursorParameters.Count > 0 || bindList.Placeholders.Count == 0)
            {
                return null;
            }

            var declaredReferences = OraDecorations.GetNamesDeclaredSinceCursor(forLoop, ctx.ItemInstance);
            if (declaredReferences == null)
            {
                return null;
            }

            var arguments = new List<SqlArgumentBase>();
            foreach (var placeholder in bindList.Placeholders)
            {
                // Any default that is not a plain name, or a name declared again after the
                // cursor's declaration, cancels the whole list.
                if (placeholder.DefaultValue is not SqlSingleNameExpr reference ||
                    OraCursorDeclarationLocator.IsDeclaredSince(declaredReferences, reference.GetName(NameFormat.UpperCaseFull)))
                {
                    return null;
                }

                arguments.Add(Sql.Argument(reference));
            }

            return arguments;
        }

        /// <summary>
        /// Declares the row counter as a NUMBER initialised to 0 with :=.
        /// </summary>
        private static SfStat BuildRowCountDeclaration(string counterName)
        {
            return Sf.Stat(Sf.InlineDeclaration(
                    Sql.LocalVariableDeclare(
                        Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(counterName))),
                        Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Number))),
                        Sql.LocalVariableAssignExpression(
                            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)),
                            Sql.SignedNumericLiteral(0)))),
                semicolon: true);
        }

        /// <summary>
        /// Builds counter := counter + 1. The right-hand side reads the counter as a host
        /// parameter.
        /// </summary>
        private static SfStat BuildRowCountIncrement(string counterName)
        {
            var increment = Sql.Plus(Sql.HostParameterName(Sql.SingleNameExpr(counterName)),
                Sql.SignedNumericLiteral(1));

            return Sf.Stat(Sf.AssignStat(Sql.SimpleName(counterName), increment), semicolon: true);
        }

        /// <summary>
        /// Declares an OBJECT built from the record fields. For record R with fields ID and NAME,
        /// it builds OBJECT_CONSTRUCT('ID', R.ID, 'NAME', R.NAME). With no fields, OBJECT_CONSTRUCT
        /// is called with no arguments.
        /// </summary>
        private static SfStat BuildRecordObject(string recordObjectName, OraCursorForLoopFrame frame)
        {
            var argList = new List<SqlArgumentBase>();
            foreach (string recordField in frame.RecordFields)
            {
                argList.Add(Sql.Argument(Sql.LiteralExpr(recordField)));
                argList.Add(Sql.Argument(Sql.MemberAccessExpr(
                    Sql.SingleNameExpr(frame.RecordName),
                    Sql.SimpleName(recordField))));
            }

            var constructFunction = Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_CONSTRUCT"), Sql.ArgumentList(argList));
            var assignment = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign));
            var local = Sql.LocalVariableAssignExpression(assignment, constructFunction);
            var declaration = Sql.LocalVariableDeclare(Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(recordObjectName))),
                Sql.DataTypeAttribute(Sf.ObjectType()), local);
            return Sf.Stat(Sf.InlineDeclaration(declaration), semicolon: true);
        }

        /// <summary>
        /// Declares an OBJECT variable under the loop record's own name, initialised from a single
        /// name formed as the upper-case record name followed by ".sc_cursor_record".
        /// </summary>
        private SfStat BuildRecordCursorVariable(SqlName cursorName)
        {
            var cursorRecord = "sc_cursor_record";
            var cursorField = Sql.SingleNameExpr(cursorName.GetName(NameFormat.UpperCaseFull) + "." + cursorRecord);
            var assignment = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign));
            var local = Sql.LocalVariableAssignExpression(assignment, cursorField);
            var objectType = Sf.ObjectType();
            var varNames = new List<SqlName>() { cursorName };
            var declaration = Sql.LocalVariableDeclare(Sql.NameList(varNames), Sql.DataTypeAttribute(objectType), local);
            return Sf.Stat(Sf.InlineDeclaration(declaration), semicolon: true);
        }
    }
}
