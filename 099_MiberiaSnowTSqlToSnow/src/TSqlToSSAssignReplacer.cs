/*
 * Converts a T-SQL `SET @variable <op> value` statement into a Snow assignment, but only when the
 * context is migrating to Snow Script. A `@variable.Field` target becomes an OBJECT_INSERT call.
 * Other targets go to the runtime-assembled lowerer, then the CASE converter, and otherwise to
 * SetOperator, which builds the value, expands compound operators and truncates divisions. The
 * general path then layers the XML, bit-character, raw-text and character-truncation wrappers on
 * top. The steps share state on the context: StaticSpExecuteSqlTexts, the
 * IsStringForExecuteStatement flag, BackPropAssignmentIds and executed-string registrations. Where
 * a pre-rewrite statement exists (GetOriginalNode/OriginalNode), type and decoration lookups use
 * it in preference to the current node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.DynamicSql;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Convert assign statements
    /// </summary>
    /// <doc categories="Transaction Conversion,Variable Conversion,Data Type Conversion" order="27" />
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSAssignReplacer : TopLevelUnitReplaceAstDelegate<TSqlSetLocalVariableStatement, SqlStat, TSqlToSnowContext>
    {
        /// <summary>
        /// Injected services: the variable transformation provider is only stored, the lowerer is
        /// tried first in ReplaceTopLevel, and the dynamic-SQL helper records select-valued
        /// assignments.
        /// </summary>
        private readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;
        private readonly ITSqlRuntimeAssembledSqlLowerer runtimeAssembledSqlLowerer;
        private readonly IDynamicTSqlTransformationHelper dynamicSql;

        [System.ComponentModel.Composition.ImportingConstructor]
        public TSqlToSSAssignReplacer(
            ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider,
            ITSqlRuntimeAssembledSqlLowerer runtimeAssembledSqlLowerer,
            IDynamicTSqlTransformationHelper dynamicSql)
        {
            this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
            this.runtimeAssembledSqlLowerer = runtimeAssembledSqlLowerer;
            this.dynamicSql = dynamicSql;
        }

        /// <summary>
        /// Shared emitter, used here to build the T-SQL-flavoured variable name that compound
        /// operators take as their left operand.
        /// </summary>
        protected static TSqlEmit TSql => TSqlEmit.Instance;

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(TSqlSetLocalVariableStatement node, TSqlToSnowContext context)
        {
            // When the context is not migrating to Snow Script, the delegate does not apply and
            // the statement is left as it is.
            return context.ShouldMigrateToSnowScript;
        }

        protected override bool ReplaceTopLevel(TSqlSetLocalVariableStatement node, TSqlToSnowContext ctx, out SqlStat result)
        {
            // The variable is being given a new value, so any static sp_executesql text recorded
            // under its name without the `@` is removed from the context.
            ctx.StaticSpExecuteSqlTexts.Remove(NameManipulationUtils.RemoveAtCharacterFromName(node.VariableName));

            // Implode Variables:
            // SET @variable.Field = 'Value'
            if (node.VariableName is TSqlAtName v
                && v.RightName is { HasValue: true } rightName)
            {
                // For example, `SET @obj.Name = 'x'` gives variableName "obj" and propertyName
                // "Name", with the property taken in its native-definition form.
                string variableName = NameManipulationUtils.RemoveAtCharacterFromName(v);
                string propertyName = rightName.Value.GetName(NameFormat.NativeDefinition);

                // When analyzer coverage says the legacy embedded transform should be skipped, the
                // right-hand side is used untouched.
                if (node.Expr is { HasValue: true } exprOption
                    && DynamicSqlAnalyzerCoverage.ShouldSkipLegacyEmbeddedTransform(exprOption.Value, ctx))
                {
                    var skipTransformedExpression = exprOption.Value;

                    // Emits `obj = OBJECT_INSERT(obj, 'Name', value, TRUE)`, which reassigns the
                    // whole object with the property set.
                    result = Sf.AssignStat(
                        Sql.SimpleName(variableName),
                        BuildObjectInsertExpression(variableName, propertyName, skipTransformedExpression));

                    return true;
                }

                // The flag marks the expression as a string meant for execution while the embedded
                // transformer runs, and it is cleared right afterwards so that later nodes are not
                // treated the same way.
                ctx.IsStringForExecuteStatement = true;
                var transformer = new TSqlEmbeddedTransformer<TSqlToSnowContext>(ctx, node);
                DynamicTSqlTransformationHelper.TransformExecutedStringExpression(node.Expr.Value, ctx, transformer, out var transformedExpression);
                ctx.IsStringForExecuteStatement = false;

                // The value is the transformed expression, not the raw source, so embedded SQL in
                // the string has already been converted.
                var objectInsertExpression = BuildObjectInsertExpression(variableName, propertyName, transformedExpression);

                result = Sf.AssignStat(
                    Sql.SimpleName(variableName),
                    objectInsertExpression
                );

                return true;
            }

            string modifiedVariableName = NameManipulationUtils.RemoveAtCharacterFromName(node.VariableName);
            // The assignment is recorded for runtime dynamic-SQL lowering before any branch
            // chooses a conversion, so every non-property assignment is observed.
            TSqlRuntimeDynamicSqlNativeLowering.ObserveAssignment(node, modifiedVariableName, ctx);

            // A runtime-assembled value from the lowerer wins over both the CASE conversion and
            // the general operator path.
            if (runtimeAssembledSqlLowerer.TryBuildAssignedValue(node, ctx, out var runtimeAssembledValue))
            {
                result = Sf.AssignStat(
                    Sql.SimpleName(modifiedVariableName),
                    runtimeAssembledValue);
            }
            else if (node.Expr is { HasValue: true }
                && node.Expr.Value is SqlCaseExpr caseExpr)
            {
                // If this is a 'CASE' scenario then replace it here
                result = TSqlToSSAssignCaseExpressionReplacer.Instance
                    .ConvertFromCaseExpressionToCaseStatement(caseExpr, Sql.SimpleName(modifiedVariableName), ctx);
            }
            else
            {
                // The right-hand side with any compound operator expanded, for example `@x -= 1`
                // becoming `@x - 1`; the converted result is then also observed for runtime
                // lowering.
                SqlExpr expression = SetOperator(node, modifiedVariableName, ctx);
                TSqlRuntimeDynamicSqlNativeLowering.ObserveConvertedAssignment(node, modifiedVariableName, expression, ctx);
                // Stays null for compound operators, so AddExprIsSelectToContext receives a source
                // only for a plain `=`.
                SqlExpr transformedSource = null;

                // The XML, bit-character and raw-text wrappers below apply only to a plain `=`,
                // never to compound operators.
                if (node.Expr is { HasValue: true }
                    && node.Operator is { HasValue: true }
                    && node.Operator.Value.Kind == Transact.Sql.Ast.Operator.Assignment)
                {
                    var sourceExpression = node.Expr.Value;
                    var targetExpression = node.VariableName.ToNameExpr();
                    // When an original statement with an expression exists, its source and target
                    // replace the current node's, so the wrappers judge types from the pre-rewrite
                    // code.
                    var originalAssignment = ctx.GetOriginalNode() as TSqlSetLocalVariableStatement;

                    if (originalAssignment != null
                        && originalAssignment.Expr is { HasValue: true })
                    {
                        sourceExpression = originalAssignment.Expr.Value;
                        targetExpression = originalAssignment.VariableName.ToNameExpr();
                    }

                    transformedSource = sourceExpression;
                    // Order matters: the XML implicit conversion wraps first, then bit-character
                    // rendering wraps that result, and the raw-text subquery rendering applies
                    // last.
                    expression = TSqlXmlImplicitConversion.WrapTransformedValue(
                        expression,
                        sourceExpression,
                        ctx,
                        node.VariableName.GetName(NameFormat.Standard));

                    expression = TSqlBitCharacterRendering.WrapStoredValue(
                        expression,
                        sourceExpression,
                        TSqlBitCharacterRendering.ResolveType(targetExpression, ctx),
                        ctx);

                    // A subquery whose result is stored as XML raw text is rendered as text, but
                    // only when the original statement carries that decoration.
                    var originalAssignStatement = ctx.GetOriginalNode() as TSqlSetLocalVariableStatement;
                    if (originalAssignStatement != null
                        && TSqlDecorations.IsXmlRawTextSubqueryStore(originalAssignStatement, ctx.ItemInstance))
                    {
                        expression = TSqlXmlRawTextStoreRendering.RenderSubqueryAsText(expression, ctx);
                    }
                }

                dynamicSql.AddExprIsSelectToContext(modifiedVariableName, expression, transformedSource, ctx);
                var variableNameExpr = Sql.SimpleName(modifiedVariableName);
                // The name used for the type lookup comes from the original statement when one
                // exists, falling back to the current node.
                var variableTypeName = node.VariableName;
                if (ctx.GetOriginalNode() is TSqlSetLocalVariableStatement originalSetStatement)
                {
                    variableTypeName = originalSetStatement.VariableName;
                }

                string missingUserDefinedTypeName = TSqlDecorations.GetMissingUserDefinedTypeName(
                    TSqlTableTypeReferenceReporting.GetDecoratedName(variableTypeName),
                    ctx.ItemInstance);
                // A non-null name means the variable refers to a user-defined type that is
                // missing, so an EWI is reported above the emitted assignment.
                if (missingUserDefinedTypeName != null)
                {
                    TSqlTableTypeReferenceReporting.ReportUserDefinedTypeVariable(
                        variableNameExpr,
                        variableTypeName,
                        variableTypeName.GetName(NameFormat.Standard),
                        EwiProcessor,
                        ctx,
                        CommentPos.Above);
                }

                // Character-store truncation wraps the value last, outside every other wrapper.
                result = Sf.AssignStat(
                    variableNameExpr,
                    TruncateCharacterStore(expression, node, ctx));
            }

            return true;
        }

        private static SqlExpr TruncateCharacterStore(
            SqlExpr newExpr,
            TSqlSetLocalVariableStatement node,
            TSqlToSnowContext ctx)
        {
            var originalNode = node;
            if (ctx.GetOriginalNode() is TSqlSetLocalVariableStatement originalSetStatement)
            {
                originalNode = originalSetStatement;
            }

            if (originalNode.Expr is not { HasValue: true }
                || originalNode.Operator is not { HasValue: true })
            {
                return newExpr;
            }

            SqlExpr sourceExpression;
            if (originalNode.Operator.Value.Kind == Transact.Sql.Ast.Operator.Assignment)
            {
                sourceExpression = originalNode.Expr.Value;
            }
            else if (originalNode.Operator.Value.Kind == Transact.Sql.Ast.Operator.AddAssignment)
            {
                sourceExpression = Sql.Plus(
                    originalNode.VariableName.ToNameExpr(),
                    originalNode.Expr.Value);
            }
            else
            {
                return newExpr;
            }

            return TSqlCharacterStoreTruncation.WrapStoredValue(
                newExpr,
                sourceExpression,
                originalNode.VariableName.GetName(NameFormat.Standard),
                ctx);
        }

        /// <summary>
        /// Only a top-level SqlPlus is considered, and nested additions are not visited. It becomes
        /// a concatenation when TSqlPlusSemantics reports character operands. When
        /// allowNamedUnresolved is set, two plain names also qualify, as long as neither is
        /// classified NonCharacter. Classification compares each converted side with its original
        /// side; when the original is not a SqlPlus, the converted expression stands in for both.
        /// Unary plus is stripped from both operands of the concatenation.
        /// </summary>
        private static SqlExpr ConvertCharacterPlus(
            SqlExpr expression,
            SqlExpr originalExpression,
            bool allowNamedUnresolved,
            TSqlToSnowContext ctx)
        {
            if (expression is not SqlPlus addExpression)
            {
                return expression;
            }

            var originalAddExpression = originalExpression as SqlPlus ?? addExpression;
            if (TSqlPlusSemantics.IsCharacterConcatenation(
                    originalAddExpression.Left,
                    addExpression.Left,
                    originalAddExpression.Right,
                    addExpression.Right,
                    ctx)
                || (allowNamedUnresolved
                    && IsNamedOperand(addExpression.Left)
                    && IsNamedOperand(addExpression.Right)
                    && TSqlPlusSemantics.ClassifyOperand(originalAddExpression.Left, addExpression.Left, ctx)
                        != TSqlPlusOperandKind.NonCharacter
                    && TSqlPlusSemantics.ClassifyOperand(originalAddExpression.Right, addExpression.Right, ctx)
                        != TSqlPlusOperandKind.NonCharacter))
            {
                return Sql.Concatenation(
                    TSqlPlusSemantics.StripUnaryPlus(addExpression.Left),
                    TSqlPlusSemantics.StripUnaryPlus(addExpression.Right));
            }

            return expression;
        }

        private static bool IsConditionallyAssigned(TSqlSetLocalVariableStatement node, TSqlToSnowContext ctx)
        {
            // The set of conditionally assigned variables is read from decorations on the root of
            // the current item's source.
            var conditionalAssignments = TSqlDecorations.GetConditionallyAssignedStatementVariables(
                ctx.CurrentItem.SourceBuilder.Root,
                ctx.ItemInstance);

            // Names are normalized before the lookup, and a missing set means the variable is not
            // conditionally assigned.
            return conditionalAssignments != null
                && conditionalAssignments.Contains(TSqlRuntimeAssembledSqlPlanner.NormalizeName(
                    node.VariableName.GetName(NameFormat.NativeDefinition)));
        }

        private static bool IsNamedOperand(SqlExpr expr)
        {
            return expr is ISqlName;
        }

        /// <summary>
        /// Argument order is object variable, property name as a string literal, the value, and a
        /// TRUE literal.
        /// </summary>
        private static SqlExpr BuildObjectInsertExpression(string variableName, string propertyName, SqlExpr valueExpression)
        {
            var arguments = Sql.ArgumentList(
                Sql.Argument(Sql.SingleNameExpr(variableName)),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(propertyName))),
                Sql.Argument(valueExpression),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(true)))
            );

            var objectInsertName = Sql.SingleNameExpr("OBJECT_INSERT");

            return Sql.FunctionExpr(objectInsertName, arguments);
        }

        /// <summary>
        /// The back-prop id of the source is recorded only when both sides are compounds and the
        /// emitted expression carries that same id. When the same expression is passed twice, any
        /// source with an id is recorded.
        /// </summary>
        private static void RecordBackPropAssignment(SqlExpr source, SqlExpr emitted, TSqlToSnowContext context)
        {
            if (source is ICompound sourceCompound
                && emitted is ICompound emittedCompound
                && Decorations.HasBackPropId(sourceCompound, context.ItemInstance)
                && Decorations.GetBackPropId(emittedCompound, context.ItemInstance)
                    == Decorations.GetBackPropId(sourceCompound, context.ItemInstance))
            {
                context.BackPropAssignmentIds.Add(
                    Decorations.GetBackPropId(sourceCompound, context.ItemInstance));
            }
        }

        /// <summary>
        /// Builds the right-hand side. A plain assignment inside an executed string returns early
        /// after character-plus conversion. Otherwise the value is transformed and registered, an
        /// Int32-specific build is tried, the compound operator is expanded, and divisions may be
        /// wrapped for integer truncation.
        /// </summary>
        private SqlExpr SetOperator(TSqlSetLocalVariableStatement node, string modifiedVariableName, TSqlToSnowContext context)
        {
            bool isAssignmentInsideExecutedString = node.Expr is { HasValue: true }
                && DynamicSqlAnalyzerCoverage.ShouldSkipLegacyEmbeddedTransform(node.Expr.Value, context);

            // A missing operator counts as a plain assignment, as in the switch below.
            bool isPlainAssignment = node.Operator is not { HasValue: true }
                || node.Operator.Value.Kind == Transact.Sql.Ast.Operator.Assignment;

            if (isAssignmentInsideExecutedString)
            {
                // Assignments inside executed strings are registered as read-only executed-string
                // variables up front.
                DynamicSqlTransformationHelper<CollectDynamicTSqlInfoContext>
                    .RegisterExecuteVariableInContext(modifiedVariableName, context, true);
            }

            // This early return skips the Int32, compound-operator and division-truncation
            // handling.
            if (isAssignmentInsideExecutedString && isPlainAssignment)
            {
                RecordBackPropAssignment(node.Expr.Value, node.Expr.Value, context);
                return ConvertCharacterPlus(
                    node.Expr.Value,
                    node.Expr.Value,
                    IsConditionallyAssigned(node, context),
                    context);
            }

            SqlExpr expression;

            if (isAssignmentInsideExecutedString)
            {
                expression = node.Expr.Value;
            }
            else
            {
                // The overwritten-value check reads decorations from the original statement when
                // one exists.
                var originalAssignmentNode = context.OriginalNode as TSqlSetLocalVariableStatement ?? node;
                string variableNameForUnknownAssignment = null;

                // Only a value that is not later overwritten passes the variable name, which lets
                // the transform track an unknown assignment; otherwise null is passed.
                if (!TSqlDecorations.IsOverwrittenStatementValue(originalAssignmentNode, context.ItemInstance))
                {
                    variableNameForUnknownAssignment = modifiedVariableName;
                }

                // Produces the transformed expression and reports whether the variable is
                // read-only as an executed string; the read-only check is passed as a deferred
                // callback.
                bool isReadonlyAsExecutedString = TSqlDynamicSqlDropIndexRecognizer.TransformOnlyExecutedString(
                    context,
                    node.Expr.Value,
                    () => TSqlDynamicSqlDropIndexRecognizer.IsReadOnlyAsExecutedString(modifiedVariableName, context),
                    out expression,
                    node,
                    variableNameForUnknownAssignment);

                // Adds to the context the information for a specific variable whether it is readonly as executed string
                DynamicSqlTransformationHelper<CollectDynamicTSqlInfoContext>
                    .RegisterExecuteVariableInContext(modifiedVariableName, context, isReadonlyAsExecutedString);
            }

            if (node.Expr is { HasValue: true })
            {
                RecordBackPropAssignment(node.Expr.Value, expression, context);
            }

            TSqlSingleNameExpr variableNameExpr = TSql.SingleNameExpr(modifiedVariableName);
            SqlExpr assignmentSource = null;
            // Defaults to the current node. When an original statement exists its name replaces
            // this, and assignmentSource becomes its expression, or stays null if it has none.
            SqlExpr textStoreSourceExpr = node.VariableName.ToNameExpr();

            if (context.OriginalNode is TSqlSetLocalVariableStatement originalNode)
            {
                textStoreSourceExpr = originalNode.VariableName.ToNameExpr();

                if (originalNode.Expr is { HasValue: true })
                {
                    assignmentSource = originalNode.Expr.Value;
                }
            }
            else if (node.Expr is { HasValue: true })
            {
                assignmentSource = node.Expr.Value;
            }

            // When an original statement exists and the Int32 semantics build succeeds, that
            // result replaces all operator handling below.
            if (context.OriginalNode is TSqlSetLocalVariableStatement statementWithDecorations
                && TSqlInt32AssignmentSemantics.TryBuild(
                    statementWithDecorations,
                    variableNameExpr,
                    expression,
                    context,
                    out var int32Assignment))
            {
                return int32Assignment;
            }

            // A missing operator is treated as a plain assignment.
            SqlExpr assignedExpression = (node.Operator is { HasValue: true }
                ? node.Operator.Value.Kind
                : Transact.Sql.Ast.Operator.Assignment) switch
            {
                Transact.Sql.Ast.Operator.AddAssignment =>
                    TSqlPlusSemantics.BuildAddAssignment(
                        textStoreSourceExpr,
                        variableNameExpr,
                        assignmentSource,
                        expression,
                        context,
                        EwiProcessor,
                        isAssignmentInsideExecutedString),
                Transact.Sql.Ast.Operator.SubtractAssignment => Sql.Minus(variableNameExpr, expression),
                Transact.Sql.Ast.Operator.MultiplyAssignment => Sql.Mult(variableNameExpr, expression),
                Transact.Sql.Ast.Operator.DivideAssignment => Sql.Div(variableNameExpr, expression),
                Transact.Sql.Ast.Operator.ModulusAssignment => Sql.Mod(variableNameExpr, expression),
                Transact.Sql.Ast.Operator.BitwiseAndAssignment =>
                    TSqlBitwiseCallBuilder.Build("BITAND", variableNameExpr, expression, textStoreSourceExpr, assignmentSource, context),
                Transact.Sql.Ast.Operator.BitwiseOrAssignment =>
                    TSqlBitwiseCallBuilder.Build("BITOR", variableNameExpr, expression, textStoreSourceExpr, assignmentSource, context),
                Transact.Sql.Ast.Operator.BitwiseExclusiveOrAssignment =>
                    TSqlBitwiseCallBuilder.Build("BITXOR", variableNameExpr, expression, textStoreSourceExpr, assignmentSource, context),
                _ => ConvertCharacterPlus(
                    expression,
                    assignmentSource,
                    IsConditionallyAssigned(node, context),
                    context)
            };

            // Only a plain SqlDiv result is checked, as produced by `/=` here. For `SET @i /= 2`,
            // the source type is that of `@i / 2` from the original statement, and the target type
            // is that of `@i`.
            if (assignedExpression is SqlDiv)
            {
                // The original set statement is used when one exists, and the current node
                // otherwise.
                var divisionStatement = context.OriginalNode as TSqlSetLocalVariableStatement ?? node;
                if (TSqlIntegerDivisionTruncation.RequiresTruncation(ResolveSourceDivisionType(divisionStatement, context), context.Mappings)
                    || TSqlIntegerDivisionTruncation.TargetTruncatesOnStore(ResolveTargetType(divisionStatement, context), context.Mappings))
                {
                    // Truncates when either the division itself needs integer truncation or the
                    // target type truncates on store.
                    return TSqlIntegerDivisionTruncation.Truncate(assignedExpression, null, true);
                }
            }

            return assignedExpression;
        }

        /// <summary>
        /// Types the division `variable / expression` as the original statement would compute it,
        /// and returns null when the statement has no expression.
        /// </summary>
        private static SqlSymbolType ResolveSourceDivisionType(TSqlSetLocalVariableStatement originalNode, TSqlToSnowContext context)
        {
            if (originalNode.Expr is not { HasValue: true })
            {
                return null;
            }

            var compoundExpression = Sql.Div(originalNode.VariableName.ToNameExpr(), originalNode.Expr.Value);
            return TSqlTypeSolver.Instance.GetType(
                compoundExpression,
                key => context.SymbolResolver.GetSymbol(key));
        }

        private static SqlSymbolType ResolveTargetType(TSqlSetLocalVariableStatement originalNode, TSqlToSnowContext context)
        {
            var variableName = originalNode.VariableName.GetName(NameFormat.Standard);
            // Null when no local-variable symbol matches the name, or when the symbol does not
            // carry a type.
            return (context.SymbolResolver.GetSymbol<ILocalVariableSymbol>(variableName) as ISqlTypeSymbol)?.Type;
        }
    }
}
