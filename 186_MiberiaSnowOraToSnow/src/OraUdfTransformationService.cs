using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    #region UDF / procedure-form transformation service

    /// <summary>
    /// Owns the Oracle-specific decisions for the two code forms a routine can lift into:
    /// whether a user-defined function is called or lifted as a function or as a procedure,
    /// and which shapes of its body can fold into a SQL function.
    /// </summary>
    [Export]
    public partial class OraUdfTransformationService
    {
        private const string NullLiteralText = "NULL";

        private readonly IAssessmentSourceCalculator sourceCalculator;
        private readonly IEwiProcessor ewiProcessor;
        private readonly IObjectTaggingProvider objectTaggingProvider;
        private readonly ISqlDataTypeMapper dataTypeMapper;
        private readonly IdentifierConverter proceduralIdentifierConverter;

        private const string Nvl2FunctionName = "NVL2";

        [ImportingConstructor]
        public OraUdfTransformationService(
            IAssessmentSourceCalculator sourceCalculator,
            IEwiProcessor ewiProcessor,
            IObjectTaggingProvider objectTaggingProvider,
            [Import("Ora->Snow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper dataTypeMapper,
            [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            this.sourceCalculator = sourceCalculator;
            this.ewiProcessor = ewiProcessor;
            this.objectTaggingProvider = objectTaggingProvider;
            this.dataTypeMapper = dataTypeMapper;
            this.proceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        /// <summary>
        /// The key a package function definition is registered under: the package name and the function name.
        /// </summary>
        public static string GetFunctionDefinitionKey(OraPlFunctionDefinition node, string packageName)
        {
            // For example, package "PKG" with function "F" gives "PKG.F".
            return string.Concat(packageName, ".", node.Heading.Name.GetName());
        }

        /// <summary>
        /// Whether an expression node refers to a user-defined function, either through the type solver or as
        /// a complete-name call.
        /// </summary>
        public static bool IsUserDefinedFunction(SqlExprName node,
            IOraToSnowContext ctx,
            IAnsiSymbolResolver symbolResolver)
        {
            // Null and non-name expressions are never user-defined functions.
            if (node is null || !NameManipulationUtils.IsNameExpr(node))
                return false;

            var solver = OraTypeSolver.Instance;

            // The type solver is asked first. The complete-name call check is only the fallback.
            if (solver.IsUserDefinedFunction(node, key => symbolResolver.GetSymbol(key), out var _))
                return true;

            return IsCompleteNameUdfCall(node, ctx, symbolResolver);
        }
        public static bool IsUserDefinedFunction(SqlFunctionExpr node, IOraToSnowContext ctx)
        {
            if (node is null)
                return false;

            var solver = OraTypeSolver.Instance;

            return solver.IsUserDefinedFunction(node, key => ctx.SymbolResolver.GetSymbol(key), out var _);
        }

        public static bool IsUserDefinedFunctionCall(SqlFunctionExpr node, IOraToSnowContext ctx)
        {
            var registryKey = node.GetNodeName();

            // The same node name is tried as a direct registry key and then as a synonym, after
            // the type solver.
            return IsUserDefinedFunction(node, ctx)
                || UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                       ctx.UserDefinedFunctionTargetTransformation, registryKey, out _)
                || IsSynonymForCategorizedUserDefinedFunction(registryKey, ctx);
        }

        /// <summary>
        /// Whether a registry lookup key is a synonym whose real object is a categorized user-defined function.
        /// The synonym is looked up in the current schema first and then through the resolver's cross-schema
        /// lookup.
        /// </summary>
        public static bool IsSynonymForCategorizedUserDefinedFunction(string registryKey, IOraToSnowContext ctx)
        {
            // A blank key can never name a synonym, so no key is built for it.
            if (string.IsNullOrWhiteSpace(registryKey))
                return false;

            var key = SqlSymbolKeyFactory.Instance.CreateKey(registryKey);
            // The cross-schema lookup is consulted only when the current-schema symbol is missing
            // or is not a synonym.
            var synonym = ctx.SymbolResolver.GetSymbol(key) as SqlSynonymSymbol
                          ?? ctx.SymbolResolver.ResolveUniqueCrossSchemaTarget(registryKey) as SqlSynonymSymbol;

            // The registry is checked under the synonym's real object name, not under the key that
            // was passed in.
            return synonym is not null
                   && UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                          ctx.UserDefinedFunctionTargetTransformation, synonym.GetRealObjectName(), out _);
        }

        private static ISqlStatement ExtractSqlStat(ISqlStatement sqlStat)
        {
            // Only statements with a termination unwrap. Any other statement yields null, never
            // the statement itself.
            if (sqlStat is ISqlStatementWithTermination withTermination)
            {
                return withTermination.GetStatement();
            }

            return null;
        }

        private static bool TryGetAssignedVariable(ISqlStatement statement, [NotNullWhen(true)] out ISqlName target, [NotNullWhen(true)] out SqlExpr value)
        {
            switch (statement)
            {
                // An Oracle assignment counts only when its target is an expression that is a
                // name. Other targets fall through to false.
                case OraPlAssignmentStatement oraAssignment when oraAssignment.AssigmentTarget is OraPlExpressionTarget target1 && target1.Expr is ISqlName name:
                    target = name;
                    value = oraAssignment.Expression;
                    return true;
                case OraPlAssignmentStatement:
                    break;
                case SfAssignStat sfAssignment when sfAssignment.Name is ISqlName name && sfAssignment.Expr is SqlExpr expression:
                    target = name;
                    value = expression;
                    return true;
                case SfAssignStat:
                    break;
                default:
                    break;
            }

            // Both outputs are null whenever no assignment is recognized.
            target = null;
            value = null;
            return false;
        }

        internal static OraPlBody GetFunctionBody(ICompound node)
        {
            switch (node)
            {
                // Only routine bodies whose source has the declare-section shape yield a body. Any
                // other shape yields null.
                case SqlCreateFunction { Body.Value: OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody body } }:
                    return body.Body;
                case OraPlFunctionDefinition { RoutineBody.Value: OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody body } }:
                    return body.Body;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unlike GetFunctionBody, this returns the routine body whatever its shape.
        /// </summary>
        private static SqlRoutineBody GetRoutineBody(ICompound node) =>
            node switch
            {
                SqlCreateFunction { Body.Value: var body } => body,
                OraPlFunctionDefinition { RoutineBody.Value: var body } => body,
                _ => null
            };

        public static void GetProceduralContextInformation(FunctionTargetTransformation currentTransformation, out ProceduralScope.ProceduralObjectKind target, out TargetLanguages language)
        {
            switch (currentTransformation)
            {
                // The values and session-partition values forms share one mapping: a Java
                // function.
                case FunctionTargetTransformation.ToSsFunctionWithoutSchema:
                case FunctionTargetTransformation.ToSqlInlineFunction:
                    target = ProceduralScope.ProceduralObjectKind.Function;
                    language = TargetLanguages.SQL;
                    break;
                case FunctionTargetTransformation.ToJsFunction:
                case FunctionTargetTransformation.ToJsProcedure:
                    target = ProceduralScope.ProceduralObjectKind.Function;
                    language = TargetLanguages.JavaScript;
                    break;
                case FunctionTargetTransformation.ToPyFunction:
                    target = ProceduralScope.ProceduralObjectKind.Function;
                    language = TargetLanguages.Python;
                    break;
                // Any transformation not listed, including the callable procedure, maps to a
                // Snowflake Scripting procedure.
                default:
                    target = ProceduralScope.ProceduralObjectKind.Procedure;
                    language = TargetLanguages.SnowScript;
                    break;
            }
        }

        public static bool IsCallToProcedureTransformedFunction(SqlFunctionExpr functionExpr, OraToSnowContext ctx)
        {
            var name = functionExpr.GetName();

            return name != null && IsProcedureTransformedFunctionName(name, ctx);
        }

        public static bool IsBareCallToProcedureTransformedFunction(SqlExprName sourceName, OraToSnowContext ctx)
        {
            if (!IsBareUserDefinedFunctionCall(sourceName, ctx))
                return false;

            // A bare name matches either through its complete element name or through its name as
            // written.
            return IsProcedureTransformedFunctionName(sourceName, ctx)
                || (UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                        ctx.UserDefinedFunctionTargetTransformation, sourceName.GetName(), out var transform)
                    && transform == FunctionTargetTransformation.ToSsProcedure);
        }

        /// <summary>
        /// Whether a bare user-defined function reference is a call, that is, a user-defined function that is
        /// not the index variable of an enclosing numeric <c>FOR</c> loop.
        /// </summary>
        public static bool IsBareUserDefinedFunctionCall(SqlExprName name, OraToSnowContext ctx)
        {
            return IsUserDefinedFunction(name, ctx, ctx.SymbolResolver) && !IsForLoopIndexRead(name, ctx);
        }

        /// <summary>
        /// Whether a bare name read is a numeric <c>FOR</c> loop's index variable: some enclosing
        /// <c>FOR</c> loop, entered through its loop body, declares an iterator with the same name.
        /// </summary>
        private static bool IsForLoopIndexRead(SqlExprName name, OraToSnowContext ctx)
        {
            // A qualified name can never be a loop index, so only single-part names are checked.
            if (name is not SqlSingleNameExpr)
                return false;

            var declared = OraIdentifierUtils.NormalizeIdentifier(name.GetName(NameFormat.NoQuotes));

            var parents = ctx.GetParents();
            // The loop starts at 1 because each step checks the entry before it. The index is only
            // in scope when the name is reached through the loop's BasicLoop, so a name in the
            // loop's range bounds does not match.
            for (var index = 1; index < parents.Count; index++)
            {
                if (parents[index] is OraPlForLoopStatement forLoop
                    && ReferenceEquals(parents[index - 1], forLoop.BasicLoop)
                    && OraIdentifierUtils.NormalizeIdentifier(forLoop.Iterator.IterandDecl.PlsIdentifier.GetName(NameFormat.NoQuotes))
                        .Equals(declared, StringComparison.Ordinal))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsRunnableBareCallToProcedureTransformedFunction(SqlExprName sourceName, OraToSnowContext ctx)
        {
            // The context check runs first and needs no symbol resolution. Calls run only inside a
            // JavaScript procedure or a top-level anonymous block.
            return CanRunProcedureCall(ctx) && IsBareCallToProcedureTransformedFunction(sourceName, ctx);
        }

        private static bool CanRunProcedureCall(OraToSnowContext ctx)
        {
            return ctx.ProceduralContext.To(ProceduralScope.ProceduralObjectKind.Procedure,
                    TargetLanguages.JavaScript)
                || ctx.IsTopLevelAnonymousBlock();
        }

        private static bool IsProcedureTransformedFunctionName(ISqlName name, OraToSnowContext ctx)
        {
            var registryKey = OraCreatePackageTransformationUtils
                .GetCompleteElementName(name, ctx, ctx.SymbolResolver, true)
                .GetName();

            // Only the callable-procedure transformation counts. Any other registered
            // transformation returns false.
            return UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                       ctx.UserDefinedFunctionTargetTransformation, registryKey, out var transform)
                   && transform == FunctionTargetTransformation.ToSsProcedure;
        }

        #region Scalar-subtype hoist → SQL function lifting

        /// <summary>
        /// Whether a function over a hoisted scalar subtype lifts to a value-returning SQL function: either its
        /// SELECT INTO statements fold completely into a projection, or its body is a two-statement sequence
        /// that starts with a RETURN carrying a value.
        /// </summary>
        public static bool CanLiftHoistedScalarSubtypeReturnAsSqlFunction(ICompound node)
        {
            // Lifts only when every SELECT INTO folded away and a projection remains. Otherwise
            // the two-statement RETURN shape is tried.
            if (TryFoldSelectIntoBody(node, out var selects, out _, out _, out var foldedProjection, null, false, null)
                && selects.Count == 0 && foldedProjection is not null)
            {
                return true;
            }

            var body = GetFunctionBody(node);

            // A null body fails the pattern, so it returns false.
            return body?.Stats is { Count: 2 }
                   && body.Stats.First is OraStat { Stat: SqlReturnStatement { ReturnValue.HasValue: true } };
        }

        /// <summary>
        /// Whether a function's body folds into a value-returning SQL function with nested-function lifting
        /// switched on, over the given lifted captured locals.
        /// </summary>
        public static bool BodyLiftsToSqlFunctionWithLiftedNestedFunctions(ICompound node,
            IReadOnlyCollection<string> liftedCapturedLocals)
        {
            return TryFoldSelectIntoBody(node, out _, out _, out _, out var foldedProjection, null, true,
                       liftedCapturedLocals)
                   && foldedProjection is not null;
        }

        /// <summary>
        /// The captured locals the enclosing form no longer reads once its nested functions are lifted — no
        /// body statement uses them and no declaration initializer of a still-read local reads them,
        /// transitively, so it is safe to drop their declarations alongside the lifted items.
        /// </summary>
        public static HashSet<string> CapturedLocalsTheEnclosingFormNoLongerReads(ICompound node,
            IEnumerable<string> liftedCapturedLocals)
        {
            var readByBody = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            if (GetFunctionBody(node) is { } body)
            {
                // Only statements that are ICompound are walked, and every ISqlName beneath them
                // counts as a read, including assignment targets.
                foreach (var name in body.Stats
                             .OfType<ICompound>()
                             .SelectMany(statement => statement.Descendants(false).OfType<ISqlName>()))
                {
                    readByBody.Add(SnowflakeIdentifierComparer.Canonicalize(name.GetName(NameFormat.NoQuotes)));
                }
            }

            var remaining = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var local in liftedCapturedLocals)
            {
                // Names are compared in canonical form, but the result keeps each local's spelling
                // as the caller passed it in.
                if (!readByBody.Contains(SnowflakeIdentifierComparer.Canonicalize(local)))
                    remaining.Add(local);
            }

            // Each pass removes every remaining local that a yielded declaration initializer
            // reads, then repeats, because dropping one local can expose another. The set only
            // shrinks, so the loop ends when a pass removes nothing or the set is empty.
            while (remaining.Count > 0)
            {
                var readByKeptDeclarations = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var declaration in GetDeclareInitializers(node, remaining, null))
                {
                    foreach (var name in ValueNames(declaration.Item2))
                        readByKeptDeclarations.Add(SnowflakeIdentifierComparer.Canonicalize(name.GetName(NameFormat.NoQuotes)));
                }

                // RemoveWhere returns the number of locals removed. Zero means a fixed point, and
                // another pass would find the same names.
                if (remaining.RemoveWhere(local => readByKeptDeclarations.Contains(SnowflakeIdentifierComparer.Canonicalize(local))) == 0)
                    break;
            }

            return remaining;
        }

        /// <summary>
        /// Whether two overload signatures can be told apart: they differ in parameter count, or at some
        /// position both type names fall into known value categories that differ.
        /// </summary>
        public static bool SignaturesResolveApart(IReadOnlyList<string> first,
            IReadOnlyList<string> second)
        {
            // Different parameter counts always resolve apart, for example 2 against 3, without
            // looking at types.
            if (first.Count != second.Count)
                return true;

            for (var index = 0; index < first.Count; index++)
            {
                var firstCategory = CategorizeTypeName(first[index]);
                var secondCategory = CategorizeTypeName(second[index]);

                // An Unknown category on either side never proves a difference. Signatures of
                // equal length whose positions are all Unknown do not resolve apart.
                if (firstCategory != OraLiftedValueCategory.Unknown
                    && secondCategory != OraLiftedValueCategory.Unknown
                    && firstCategory != secondCategory)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The nested-function lift switches, read off the original node being converted.
        /// </summary>
        private static bool LiftsNestedFunctions(OraToSnowContext ctx) =>
            ctx.OriginalNode is ISqlCompound compound
            && OraDecorations.IsNestedFunctionLiftOwner(compound, ctx.ItemInstance);

        /// <inheritdoc cref="LiftsNestedFunctions"/>
        private static HashSet<string> DroppedCapturedLocals(OraToSnowContext ctx) =>
            ctx.OriginalNode is ISqlCompound compound
                ? OraDecorations.GetLiftedNestedFunctionDroppedLocals(compound, ctx.ItemInstance) ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase)
                : new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Whether a body must lift to <c>LANGUAGE SQL</c> rather than the procedural body shape: it is one of
        /// the recognized single-lookup shapes, or its SELECT INTO statements fold, or its folded projection
        /// returns a procedure call.
        /// </summary>
        public static bool BodyRequiresSqlFunctionLift(ICompound node, OraPreprocessContext ctx)
        {
            // A package ROUTINE's hoisted subtype is itself routine-scoped and never becomes
            // a standalone type, so a folded body reading it would emit a dangling reference
            // — route those bodies to the procedural shape, where the declare transpiler
            // hoists the subtype as a local procedure. Standalone routines keep the lift.
            Compound subtypeRoutine = null;
            // After the loop this holds the last parent GetParents yields, or null when there are
            // none. With null, the subtype check is skipped.
            foreach (var parent in ctx.GetParents())
            {
                subtypeRoutine = parent;
            }

            if (subtypeRoutine is not null
                && OraPackageScalarSubtypeAnalyzer.RoutineReferencesHoistedScalarSubtype(node,
                    subtypeRoutine, ctx.ItemInstance, ctx.GetImplicitHierarchyName(), ctx.SymbolResolver))
            {
                return false;
            }

            var body = GetFunctionBody(node);
            // A missing body or a SELECT INTO target that cannot bind keeps the procedural shape.
            if (body is null
                || HasNonBindableSelectIntoTarget(body, ctx.ItemInstance))
            {
                return false;
            }

            // Fixed shapes are tried before the general fold. A single bare SELECT only counts for
            // standalone CREATE FUNCTION, not for package function definitions.
            if (OraDecorations.HasCountExistenceFunction(node, ctx.ItemInstance)
                || HasOnlyOneSelectInto(node, body)
                || TryMatchNoDataFoundLookup(node, ctx, out _, out _)
                || TryMatchWhenOthersCountLift(node, ctx)
                || (node is SqlCreateFunction && HasOnlyOneBareSelect(body)))
            {
                return true;
            }

            if (!TryFoldSelectIntoBody(node, out var folded, out _, out _, out var projection, null, false, null))
            {
                return false;
            }

            // && binds tighter than ||. Any folded SELECT INTO is enough on its own, and otherwise
            // a non-null projection must return a procedure call.
            return folded.Count > 0
                   || projection is not null && ProjectionReturnsProcedureCall(projection, ctx);
        }

        /// <summary>
        /// Whether every recorded step folds into nothing — each one assigns a captured initialized local its
        /// own initializer, or a NULL to an uninitialized local the folded form reads — and every value read
        /// along the way, and by the projection, is live.
        /// </summary>
        private static bool StepsAreOnlyDeclareInitializers(ICompound node,
            IReadOnlyList<OraLiftedBodyStep> steps, SqlExpr projection)
        {
            // A declare section of any other shape cannot be proved to fold, so it keeps the
            // procedural form.
            if (!TryGetInitializerOnlyDeclarations(node, out var initializers))
            {
                return false;
            }

            if (steps.Count == 0)
            {
                // No assignment steps to fold: only a form without initializers whose
                // projection reads no declared local folds away.
                return initializers.Count == 0
                    && !LocalsTheValueReads(projection, GetDeclaredLocalNames(node)).Any();
            }

            // The declared locals are the names that a read must either avoid or have made live by
            // an earlier step.
            var capturedLocals = GetDeclaredLocalNames(node);
            var uninitializedReads = UninitializedLocalsTheFoldedFormReads(node, null);

            // Each step that is not a NULL placeholder consumes the next declaration
            // initializer, which must assign the same local the same value.
            var reusedLocals = new HashSet<string>(StringComparer.Ordinal);
            // Walks the initializers in declaration order. NULL placeholder steps do not advance
            // it, so steps [a := NULL, b := init(b)] against initializers [b] end with index 1 =
            // count 1.
            var index = 0;
            foreach (var step in steps)
            {
                if (step.ConditionColumn is not null)
                {
                    return false; // A conditional step reads at its position, not before.
                }

                var stepName = NormalizeVariableName(step.Variable);
                // A NULL assigned to an uninitialized local that the folded form reads consumes no
                // initializer. It still makes the local live for later reads.
                if (uninitializedReads.Contains(stepName) && ExpressionUtils.IsNullExpression(step.Value))
                {
                    if (!EveryReadIsLive(step.Value, capturedLocals, reusedLocals))
                    {
                        return false;
                    }

                    reusedLocals.Add(stepName);
                    continue;
                }

                if (index >= initializers.Count)
                {
                    return false;
                }

                var (initName, initValue) = initializers[index];
                // ReferenceEquals requires the step's value to be the very initializer node, not
                // an equal-looking expression. A rewritten value counts as an intermediate value.
                if (!stepName.Equals(NormalizeVariableName(initName), StringComparison.Ordinal)
                    || !ReferenceEquals(step.Value, initValue))
                {
                    return false; // An intermediate value would leak.
                }

                if (!EveryReadIsLive(step.Value, capturedLocals, reusedLocals))
                {
                    return false; // Folding would dangle on an undeclared local.
                }

                reusedLocals.Add(stepName);
                index++;
            }

            if (index != initializers.Count)
            {
                // Every declaration initializer must fold into its step.
                return false;
            }

            // The projection is checked last, so it may read any local that a step made live.
            return EveryReadIsLive(projection, capturedLocals, reusedLocals);
        }

        /// <summary>
        /// The declaration's initializers, when every declaration statement is a plain one-name declaration
        /// whose initializer — where present — is an expression. Statements that declare no such shape are not
        /// initializer-only, which keeps the strand guard for anything else.
        /// </summary>
        private static bool TryGetInitializerOnlyDeclarations(ICompound node,
            out List<(string Name, SqlExpr Value)> initializers)
        {
            initializers = [];

            var declareSection = GetDeclareSection(node);
            // "!= true" also covers a null declare section. The output list stays empty in that
            // case.
            if (declareSection?.DeclareSection.HasValue != true)
            {
                return true; // No declaration: nothing to strand.
            }

            if (declareSection.DeclareSection.Value is not SqlDeclareStatement
                    {
                        Value.Value: SqlDeclarationItemList items
                    })
            {
                return false;
            }

            var declarations = new List<OraPlVariableDeclaration>();
            foreach (var item in items.List)
            {
                // A multi-name declaration such as "a, b NUMBER" rejects the whole section.
                if (item.Item is not OraPlVariableDeclaration
                        { VariablesNames.Names.Count: 1 } declaration)
                {
                    return false;
                }

                declarations.Add(declaration);
            }

            foreach (var declaration in GetDeclareInitializers(node, null, null))
            {
                initializers.Add(declaration);
            }

            // Pairs declarations with the collected initializers by position. Declarations without
            // an initializer are skipped, and each one that has an initializer must name the next
            // collected initializer.
            var index = 0;
            foreach (var declaration in declarations)
            {
                if (declaration.AssignExpression.HasValue)
                {
                    if (declaration.AssignExpression.Value.Value is not SqlExpr
                        || index >= initializers.Count
                        || !NormalizeVariableName(declaration.VariablesNames.Names.First.GetName())
                            .Equals(NormalizeVariableName(initializers[index].Name), StringComparison.Ordinal))
                    {
                        return false;
                    }

                    index++;
                }
            }

            // The extra initializers that were collected but never paired make the shape not
            // initializer-only.
            return index == initializers.Count;
        }

        #endregion
    }

    #endregion
}
