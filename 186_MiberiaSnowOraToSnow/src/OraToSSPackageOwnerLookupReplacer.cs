/*
 * Replaces a PL/SQL SELECT INTO that reads the enclosing package's owner from USER_OBJECTS joined
 * to ALL_OBJECTS with a direct assignment of the package's schema name as a string literal.
 * IsApplicable runs a strict structural matcher (TryMatchOwnerLookupPremise and its helpers), and
 * any unexpected clause, join form, predicate or shadowing symbol makes the match fail. NewNode
 * then emits either a plain assignment or, for package variables, a scratch-variable assignment
 * plus a write-back call to a per-package state helper. The internal static entry points reuse the
 * same matcher to classify whole functions and procedures as owner lookups, through a MatchContext
 * snapshot built from either the transform or the preprocess context. Identifiers are compared
 * after DictionaryName normalization: unquoted names are upper-cased and quoted names keep their
 * case.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Recognizes Oracle's bootstrap lookup for the identity of the enclosing package and emits the
    /// package's own Snowflake schema.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSPackageOwnerLookupReplacer : OraSingleReplaceAstDelegate<SqlSelect, SqlStat, OraToSnowContext, OraToSSPackageOwnerLookupReplacer.LocalContext>
    {
        /// <summary>
        /// Numbered scratch-variable prefix; BuildPackageVariableAssignment appends the count of
        /// statements already queued for the PL body plus one.
        /// </summary>
        private const string TempVariablePrefix = "SELECT_INTO_TEMP_";
        /// <summary>
        /// Routine name appended to the package-qualified prefix of a package variable to form the
        /// helper that persists the variable's new value.
        /// </summary>
        private const string UpdatePackageVariableState = "UPDATE_PACKAGE_VARIABLE_STATE_UDP";

        /// <summary>
        /// Dictionary names and values below are compared ordinally against DictionaryName output,
        /// so they are written in the upper-case form that unquoted identifiers normalize to.
        /// </summary>
        internal const string UserObjectsView = "USER_OBJECTS";
        private const string AllObjectsView = "ALL_OBJECTS";
        private const string DictionarySchema = "SYS";
        private const string OwnerColumn = "OWNER";
        private const string ObjectIdColumn = "OBJECT_ID";
        private const string ObjectNameColumn = "OBJECT_NAME";
        private const string ObjectTypeColumn = "OBJECT_TYPE";
        private const string PackageObjectType = "PACKAGE";

        /// <summary>
        /// Used only to resolve the fixed, fully qualified name of a package variable target, both
        /// in IsApplicable and when building the write-back.
        /// </summary>
        private readonly IdentifierConverter proceduralIdentifierConverter;

        /// <summary>
        /// Which of the two data-dictionary views a FROM reference or column qualifier denotes;
        /// None marks an unrecognized source or an unqualified column.
        /// </summary>
        private enum DictionaryView
        {
            None,
            UserObjects,
            AllObjects
        }

        [ImportingConstructor]
        public OraToSSPackageOwnerLookupReplacer(
            [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            this.proceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        /// <summary>
        /// Overrides the base class priority level; no other member reads it.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override bool IsApplicable(SqlSelect node, OraToSnowContext context, out LocalContext localCtx)
        {
            // Every field of localCtx stays default on a failed match; the base class is expected
            // to ignore it when this returns false.
            localCtx = default;
            if (!context.IsSnowScriptTarget() ||
                !TryMatchOwnerLookup(node, context, out string assignmentTarget, out string ownerSchema, out SqlExpr target, out bool isPackageVariable))
            {
                return false;
            }

            // Rejects IN OUT parameter targets other than the one recorded as the context's
            // owner-lookup parameter, and package-variable targets whose fixed name cannot be
            // resolved, because NewNode could not build the write-back for them.
            if (!IsSupportedInOutTarget(target, context) ||
                (isPackageVariable &&
                 (target == null || !OraPackageVariablesTransformationUtils.TryGetFixedPackageVariableName(
                     target,
                     context.ItemInstance,
                     proceduralIdentifierConverter,
                     out _))))
            {
                return false;
            }

            localCtx.AssignmentTarget = assignmentTarget;
            localCtx.OwnerSchema = ownerSchema;
            localCtx.Target = target;
            localCtx.IsPackageVariable = isPackageVariable;
            return true;
        }

        protected override void BeforeChildren(SqlSelect node, OraToSnowContext ctx, ref LocalContext localCtx)
        {
            // The assignment target is an identity output, not an input descendant of the lookup.
            if (ctx.UsePackageOwnerLookupInOutInput &&
                SameIdentifier(localCtx.AssignmentTarget, ctx.PackageOwnerLookupInOutParameterName))
            {
                ctx.UsePackageOwnerLookupInOutInput = false;
            }

            // The whole SELECT is replaced by a single assignment, so its FROM, WHERE and INTO
            // children need no translation of their own.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx, ref localCtx);
        }

        protected override SqlStat NewNode(SqlSelect node, OraToSnowContext ctx, ref LocalContext localCtx)
        {
            // Status is recorded on the original node before building, so it is marked even when
            // the package-variable path falls back to returning the SELECT unchanged.
            ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Migrated);
            if (localCtx.IsPackageVariable && localCtx.Target != null)
            {
                // A null from the builder (fixed name unresolved, or no package prefix before the
                // last dot) leaves the SELECT as it was instead of dropping it.
                return BuildPackageVariableAssignment(localCtx.Target, localCtx.OwnerSchema, ctx) ?? node;
            }

            // Example: for target v_owner in a package stored in schema HR, this yields the
            // assignment v_owner := 'HR' (literal escaped by BuildSnowflakeStringLiteral).
            return Sf.AssignStat(
                Sql.SimpleName(localCtx.AssignmentTarget),
                BuildSnowflakeStringLiteral(localCtx.OwnerSchema));
        }

        /// <summary>
        /// Statement-level matcher: unlike the routine-level entry points, it requires the SELECT
        /// to be an entire terminated statement and always checks that the INTO target is
        /// assignable.
        /// </summary>
        private static bool TryMatchOwnerLookup(
            SqlSelect node,
            OraToSnowContext ctx,
            out string assignmentTarget,
            out string ownerSchema,
            out SqlExpr target,
            out bool isPackageVariable)
        {
            if (!IsWholeStatement(node, ctx))
            {
                assignmentTarget = string.Empty;
                ownerSchema = string.Empty;
                target = null;
                isPackageVariable = false;
                return false;
            }

            return TryMatchOwnerLookupPremise(
                node,
                CreateMatchContext(ctx),
                requireAssignableTarget: true,
                out assignmentTarget,
                out ownerSchema,
                out _,
                out target,
                out isPackageVariable);
        }

        /// <summary>
        /// Treats a function as a pure owner lookup when it has no OUT or IN OUT parameters, a body
        /// without an exception handler, and exactly one top-level SELECT INTO that matches the
        /// owner-lookup shape.
        /// </summary>
        internal static bool IsOwnerLookupFunction(OraPlFunctionDefinition node, OraToSnowContext ctx)
        {
            if (!HasOnlyInputParameters(node))
            {
                return false;
            }

            OraPlBody body = OraUdfTransformationService.GetFunctionBody(node);
            // A null body makes the comparison null != false, i.e. true, so a missing body is
            // rejected just like a body with a handler.
            if (body?.ExceptionHandlerClause.HasValue != false)
            {
                return false;
            }

            return TryGetSingleDirectOwnerLookup(
                body,
                CreateMatchContext(ctx),
                requireAssignableTarget: false,
                out _,
                out _,
                out bool targetRequiresCallerWriteBack) &&
                !targetRequiresCallerWriteBack;
        }

        /// <summary>
        /// Requires both the local structural match and the symbol resolver's record for the
        /// procedure to name the same IN OUT parameter, so transformation agrees with what
        /// preprocessing registered.
        /// </summary>
        internal static bool TryGetOwnerLookupInOutParameter(
            OraPlProcedureDefinition node,
            OraToSnowContext ctx,
            out string parameterName)
        {
            if (TryGetOwnerLookupInOutParameter(node, CreateMatchContext(ctx), out parameterName) &&
                ctx.SymbolResolver is IOraSymbolResolver resolver &&
                ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(node.Heading.Name, true) is IProcedureSymbol routine &&
                resolver.TryGetPackageOwnerLookupInOutParameter(
                    routine,
                    out _,
                    out string declaredParameterName) &&
                SameIdentifier(parameterName, declaredParameterName))
            {
                return true;
            }

            parameterName = string.Empty;
            return false;
        }

        /// <summary>
        /// Preprocessing variant: it fixes IsPackageBody and HasDefinerRights to true, since those
        /// facts are not taken from the preprocess context, and only reports a candidate for later
        /// confirmation.
        /// </summary>
        internal static bool TryGetOwnerLookupInOutParameterCandidate(
            OraPlProcedureDefinition node,
            OraPreprocessContext ctx,
            out string parameterName)
        {
            var context = new MatchContext(
                ctx.CurrentPackageName,
                ctx.CurrentImplicitSchema,
                IsPackageBody: true,
                HasDefinerRights: true,
                ctx.SymbolResolver,
                ctx.ItemInstance);
            return TryGetOwnerLookupInOutParameter(node, context, out parameterName);
        }

        /// <summary>
        /// Matches a procedure whose declare-section body holds exactly one owner lookup writing
        /// into its single parameter, which must be IN OUT, unquoted and not clash with the
        /// generated _input name.
        /// </summary>
        private static bool TryGetOwnerLookupInOutParameter(
            OraPlProcedureDefinition node,
            MatchContext ctx,
            out string parameterName)
        {
            parameterName = string.Empty;
            if (!(node.RoutineBody is { HasValue: true, Value: OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody declareBody } } body) ||
                !TryGetSingleDirectOwnerLookup(
                    declareBody.Body,
                    ctx,
                    requireAssignableTarget: true,
                    out string assignmentTarget,
                    out _,
                    out bool targetRequiresCallerWriteBack) ||
                !targetRequiresCallerWriteBack ||
                node.Heading.ParametersList is not { HasValue: true } parameters ||
                parameters.Value.ParametersDeclarionList.Count != 1)
            {
                return false;
            }

            SqlParameterDeclaration parameter = node.Heading.ParametersList.Value.ParametersDeclarionList
                .FirstOrDefault(candidate =>
                    candidate.GetParameterMode() == ParameterModeKind.InOut &&
                    SameIdentifier(candidate.GetParameterName(), assignmentTarget));
            // Quoted parameter names are excluded, so GetInOutInputParameterName is only reached
            // for unquoted names here.
            if (parameter == null || CommonUtils.StartsAndEndsWithDoubleQuotes(parameter.GetParameterName()))
            {
                return false;
            }

            // Example: parameter P_SCHEMA gives P_SCHEMA_input; if a parameter with that name
            // already exists, the rename would collide and the procedure is rejected.
            string inputParameterName = GetInOutInputParameterName(parameter.GetParameterName());
            if (parameters.Value.ParametersDeclarionList.Any(candidate =>
                    SameIdentifier(candidate.GetParameterName(), inputParameterName)))
            {
                return false;
            }

            parameterName = assignmentTarget;
            return true;
        }

        /// <summary>
        /// Only top-level terminated SELECT statements with INTO are counted; other statements are
        /// not inspected, and any counted SELECT that fails to match aborts at once.
        /// </summary>
        private static bool TryGetSingleDirectOwnerLookup(
            OraPlBody body,
            MatchContext ctx,
            bool requireAssignableTarget,
            out string assignmentTarget,
            out bool isPackageVariable,
            out bool targetRequiresCallerWriteBack)
        {
            assignmentTarget = string.Empty;
            isPackageVariable = false;
            targetRequiresCallerWriteBack = false;

            int matches = 0;
            foreach (ISqlStatement statement in body.Stats)
            {
                if (statement is ISqlStatementWithTermination termination &&
                    termination.GetStatement() is SqlSelect select &&
                    select.SelectBody.IntoClause != null)
                {
                    matches++;
                    if (!TryMatchOwnerLookupPremise(
                            select,
                            ctx,
                            requireAssignableTarget,
                            out assignmentTarget,
                            out _,
                            out targetRequiresCallerWriteBack,
                            out _,
                            out isPackageVariable))
                    {
                        // The out values reflect the last attempted match, which is the only one
                        // when the method returns true.
                        return false;
                    }
                }
            }

            // Zero lookups, or two matching lookups, both give false.
            return matches == 1;
        }

        private static bool HasOnlyInputParameters(OraPlFunctionDefinition node)
        {
            // A function without a parameter list counts as having only input parameters.
            return node.Heading.ParametersList is not { HasValue: true } parameters ||
                   parameters.Value.ParametersDeclarionList.All(parameter =>
                   {
                       ParameterModeKind mode = parameter.GetParameterMode();
                       return mode != ParameterModeKind.Out && mode != ParameterModeKind.InOut;
                   });
        }

        /// <summary>
        /// Core matcher shared by every entry point: envelope, enclosing package, clause set,
        /// joined views, projection, INTO target and WHERE predicates must all pass in that order,
        /// and each step only narrows the shape.
        /// </summary>
        private static bool TryMatchOwnerLookupPremise(
            SqlSelect node,
            MatchContext ctx,
            bool requireAssignableTarget,
            out string assignmentTarget,
            out string ownerSchema,
            out bool targetRequiresCallerWriteBack,
            out SqlExpr target,
            out bool isPackageVariable)
        {
            assignmentTarget = string.Empty;
            ownerSchema = string.Empty;
            targetRequiresCallerWriteBack = false;
            target = null;
            isPackageVariable = false;

            // Out values stay empty unless every check passes, so callers never see a partially
            // filled result.
            if (!HasOnlySupportedQueryEnvelope(node) ||
                !TryGetEnclosingPackage(ctx, out string packageName, out string packageSchema) ||
                !TryGetLookupClauses(node.SelectBody, out SqlFromClause fromClause, out SqlInto intoClause, out SqlWhereClause whereClause) ||
                !TryGetJoinedViews(fromClause, ctx, out Dictionary<string, DictionaryView> views, out List<SqlExpr> joinPredicates) ||
                !IsSingleOwnerProjection(node.SelectBody, views) ||
                !TryGetAssignmentTarget(intoClause, ctx, requireAssignableTarget, out SqlExpr targetExpression, out string targetName, out bool requiresCallerWriteBack, out bool usesPackageVariable) ||
                !MatchesOwnerPredicates(whereClause, views, packageName, joinPredicates))
            {
                return false;
            }

            assignmentTarget = targetName;
            ownerSchema = packageSchema;
            targetRequiresCallerWriteBack = requiresCallerWriteBack;
            target = targetExpression;
            isPackageVariable = usesPackageVariable;
            return true;
        }

        private static bool HasOnlySupportedQueryEnvelope(SqlSelect node)
        {
            // ORDER BY, OFFSET and FETCH FIRST would change which row the lookup returns, so their
            // presence disqualifies the query.
            if (node.OrderBy.HasValue || node.ResultOffset.HasValue || node.FetchFirstClause.HasValue)
            {
                return false;
            }

            Type nodeType = node.GetType();
            // An exact type check: subclasses of SqlSelect other than OraSelect carry syntax this
            // matcher does not inspect.
            if (nodeType == typeof(SqlSelect))
            {
                return true;
            }

            return nodeType == typeof(OraSelect) &&
                   node is OraSelect { ForUpdateClause.HasValue: false };
        }

        private static bool IsWholeStatement(SqlSelect node, OraToSnowContext ctx)
        {
            // True only when the SELECT is the statement itself, not a subquery or an expression
            // inside another statement.
            return ctx.Parent is ISqlStatementWithTermination termination && termination.GetStatement() == node;
        }

        /// <summary>
        /// Yields the normalized package name and schema and succeeds only in a definer-rights
        /// package body, where the USER_OBJECTS lookup resolves against the schema that owns the
        /// package.
        /// </summary>
        private static bool TryGetEnclosingPackage(MatchContext ctx, out string packageName, out string packageSchema)
        {
            packageName = string.Empty;
            packageSchema = string.Empty;
            // A quoted name containing an inner quote cannot be normalized to a single dictionary
            // spelling, so the match is abandoned.
            if (!HasDirectDictionarySpelling(ctx.CurrentPackageName) ||
                !HasDirectDictionarySpelling(ctx.CurrentImplicitSchema))
            {
                return false;
            }

            packageName = DictionaryName(ctx.CurrentPackageName);
            packageSchema = DictionaryName(ctx.CurrentImplicitSchema);
            return ctx.IsPackageBody &&
                   !string.IsNullOrEmpty(packageName) &&
                   !string.IsNullOrEmpty(packageSchema) &&
                   ctx.HasDefinerRights;
        }

        private static bool TryGetLookupClauses(
            SqlSelectBody body,
            out SqlFromClause fromClause,
            out SqlInto intoClause,
            out SqlWhereClause whereClause)
        {
            fromClause = body.FromClause;
            intoClause = body.IntoClause;
            whereClause = body.WhereClause;
            if (fromClause == null || intoClause == null)
            {
                return false;
            }

            // INTO is the only start option allowed; GROUP BY, HAVING and any other body clause
            // fall outside the recognized lookup.
            if (body.StartOptions.Any(option => option is not SqlInto) ||
                body.SelectBodyClauses.Any(clause =>
                    clause is not SqlFromClause and not SqlInto and not SqlWhereClause))
            {
                return false;
            }

            // Exactly one FROM and one INTO, with WHERE optional, since every join predicate may
            // sit in an ON condition instead.
            return body.SelectBodyClauses.Count(clause => clause is SqlFromClause) == 1 &&
                   body.SelectBodyClauses.Count(clause => clause is SqlInto) == 1 &&
                   body.SelectBodyClauses.Count(clause => clause is SqlWhereClause) <= 1;
        }

        private static bool TryGetJoinedViews(
            SqlFromClause fromClause,
            MatchContext ctx,
            out Dictionary<string, DictionaryView> views,
            out List<SqlExpr> joinPredicates)
        {
            // Maps each qualifier (view name and alias, normalized) to its view; join ON
            // conditions are appended to joinPredicates for later checking with the WHERE
            // predicates.
            views = new Dictionary<string, DictionaryView>(StringComparer.Ordinal);
            joinPredicates = new List<SqlExpr>();
            if (!TryGetJoinedSources(fromClause, joinPredicates, out List<OraNameObjectReference> references))
            {
                return false;
            }

            DictionaryView joinedView = DictionaryView.None;
            foreach (OraNameObjectReference reference in references)
            {
                // Any table option other than a correlation name (e.g. a partition or sample
                // clause) rejects the match.
                if (reference.Options.Any(option => option is not SqlAsCorrelationName))
                {
                    return false;
                }

                DictionaryView view = ClassifyView(reference.Name);
                // Comparing with the previous view forces the two references to be different
                // views; IsDictionaryView rejects names that resolve to user-defined objects.
                if (view == DictionaryView.None || view == joinedView || !IsDictionaryView(reference.Name, ctx))
                {
                    return false;
                }

                joinedView = view;
                if (!TryAddViewQualifier(views, reference.Name.GetName(NameFormat.Short), view))
                {
                    return false;
                }

                ISqlName alias = reference.GetTableAlias();
                // An alias is registered alongside the view name, so columns may be qualified with
                // either; a qualifier already mapped to the other view fails.
                if (alias != null && !TryAddViewQualifier(views, alias.GetName(NameFormat.Short), view))
                {
                    return false;
                }
            }

            // Both views must appear, which with exactly two references means one of each.
            return views.Values.Contains(DictionaryView.UserObjects) &&
                   views.Values.Contains(DictionaryView.AllObjects);
        }

        private static bool TryAddViewQualifier(
            Dictionary<string, DictionaryView> views,
            string qualifier,
            DictionaryView view)
        {
            // Normalizing keeps lookups consistent with TryGetColumn, which normalizes qualifiers
            // the same way before querying the map.
            string key = DictionaryName(qualifier);
            if (views.TryGetValue(key, out DictionaryView existing))
            {
                // Re-adding the same qualifier for the same view is allowed; mapping it to the
                // other view is ambiguous and rejected.
                return existing == view;
            }

            views.Add(key, view);
            return true;
        }

        private static bool TryGetJoinedSources(
            SqlFromClause fromClause,
            List<SqlExpr> joinPredicates,
            out List<OraNameObjectReference> references)
        {
            references = new List<OraNameObjectReference>();
            // Comma-separated form: exactly two plain named references, with all join conditions
            // expected in WHERE.
            if (fromClause.Tables.Count == 2)
            {
                foreach (SqlFromElement element in fromClause.Tables)
                {
                    if (element is not OraNameObjectReference reference)
                    {
                        return false;
                    }

                    references.Add(reference);
                }

                return true;
            }

            // Otherwise the FROM must be a single ANSI join between two plain named references.
            if (fromClause.Tables.Count != 1 ||
                fromClause.Tables.First is not SqlJoinedTable joinedTable ||
                joinedTable.TableReference is not OraNameObjectReference first ||
                joinedTable.Join.TableReference2 is not { HasValue: true } second ||
                second.Value is not OraNameObjectReference secondReference)
            {
                return false;
            }

            references.Add(first);
            references.Add(secondReference);
            if (joinedTable.Join is SqlCrossJoin crossJoin)
            {
                // A cross join contributes no predicates; the Oracle variant is refused if it
                // carries NATURAL or INNER markers.
                return crossJoin is not OraCrossJoin oraCrossJoin ||
                       (!oraCrossJoin.Natural.HasValue &&
                        !oraCrossJoin.Natural2.HasValue &&
                        !oraCrossJoin.Inner.HasValue);
            }

            // Only a non-natural, unpartitioned inner (or untyped) join with an ON condition is
            // accepted; USING or outer joins fail.
            if (joinedTable.Join is not SqlNaturalQualifiedJoin
                {
                    Natural: { HasValue: false },
                    PartitionBy: { HasValue: false },
                    PartitionBy2: { HasValue: false },
                    Type: { HasValue: false } or { Value: SqlInner },
                    Specification: { HasValue: true, Value: SqlOnCondition condition }
                })
            {
                return false;
            }

            // The ON conjuncts join the WHERE conjuncts so MatchesOwnerPredicates sees them as one
            // set.
            return TryFlattenConjunction(condition.Condition, joinPredicates);
        }

        /// <summary>
        /// Accepts USER_OBJECTS or ALL_OBJECTS either unqualified or qualified by SYS; any other
        /// schema qualifier or name shape gives None.
        /// </summary>
        private static DictionaryView ClassifyView(SqlName name)
        {
            if (name is SqlDotName dotName)
            {
                string schema = DictionaryName(dotName.Left.GetName(NameFormat.CaseInsensitiveOnly));
                if (!DictionarySchema.Equals(schema, StringComparison.Ordinal))
                {
                    return DictionaryView.None;
                }
            }
            else if (name is not SqlSimpleName)
            {
                return DictionaryView.None;
            }

            string view = DictionaryName(name.GetName(NameFormat.Short));
            if (UserObjectsView.Equals(view, StringComparison.Ordinal))
            {
                return DictionaryView.UserObjects;
            }

            return AllObjectsView.Equals(view, StringComparison.Ordinal)
                ? DictionaryView.AllObjects
                : DictionaryView.None;
        }

        /// <summary>
        /// Returns false when the full name, the name qualified with the current schema, or the
        /// bare short name resolves to any symbol that is not a built-in DDL element, so a user
        /// table or view shadowing the dictionary view blocks the rewrite.
        /// </summary>
        private static bool IsDictionaryView(SqlName name, MatchContext ctx)
        {
            string shortName = name.GetName(NameFormat.Short);
            foreach (string lookup in new[] { name.GetName(NameFormat.CaseInsensitiveOnly), ctx.CurrentImplicitSchema + "." + shortName, shortName })
            {
                if (ctx.SymbolResolver.GetSymbol<ISymbol>(lookup) is ISymbol symbol &&
                    (symbol is not IDdlSymbol { IsBuiltInElement: true }))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The single select column must be OWNER, either unqualified (TryGetColumn reports view
        /// None) or qualified by an ALL_OBJECTS qualifier; a USER_OBJECTS qualifier is refused.
        /// </summary>
        private static bool IsSingleOwnerProjection(
            SqlSelectBody body,
            Dictionary<string, DictionaryView> views)
        {
            return body.Columns.Count == 1 &&
                   TryGetColumn(body.Columns.First, views, out DictionaryView view, out string column) &&
                   view != DictionaryView.UserObjects &&
                   OwnerColumn.Equals(column, StringComparison.Ordinal);
        }

        private static bool TryGetAssignmentTarget(
            SqlInto intoClause,
            MatchContext ctx,
            bool requireAssignableTarget,
            out SqlExpr target,
            out string assignmentTarget,
            out bool requiresCallerWriteBack,
            out bool isPackageVariable)
        {
            target = null;
            assignmentTarget = string.Empty;
            requiresCallerWriteBack = false;
            isPackageVariable = false;
            // Exactly one INTO argument, without a colon host-variable marker, naming a single
            // identifier; record fields, collections and multiple targets fail.
            if (intoClause.Arguments.Count != 1 ||
                intoClause.Arguments.First is not SqlArgument { Colon.HasValue: false } intoArgument ||
                intoArgument.Expr.GetExpr() is not SqlSingleNameExpr argument)
            {
                return false;
            }

            // Routine-level classification passes requireAssignableTarget false and skips this
            // check, so every flag it returns stays false.
            if (requireAssignableTarget &&
                !TryClassifyAssignableTextVariable(argument, ctx, out requiresCallerWriteBack, out isPackageVariable))
            {
                return false;
            }

            target = argument;
            assignmentTarget = NameManipulationUtils.GetNodeName(argument);
            return !string.IsNullOrEmpty(assignmentTarget);
        }

        /// <summary>
        /// Classifies the INTO target: a package text variable first, then a string-typed symbol
        /// that is an OUT or IN OUT parameter, a variable in a package, or a local variable;
        /// anything else fails.
        /// </summary>
        private static bool TryClassifyAssignableTextVariable(
            SqlSingleNameExpr target,
            MatchContext ctx,
            out bool requiresCallerWriteBack,
            out bool isPackageVariable)
        {
            requiresCallerWriteBack = false;
            isPackageVariable = false;
            string owningPackage = OraDecorations.GetDecorationParentPackage(target, ctx.ItemInstance);
            // A resolver-confirmed package text variable is accepted before any type lookup, since
            // its symbol may not resolve through the plain key below.
            if (!string.IsNullOrEmpty(owningPackage) &&
                ctx.SymbolResolver is IOraSymbolResolver resolver &&
                resolver.IsPackageTextVariable(
                    owningPackage,
                    target.GetName(NameFormat.CaseInsensitiveOnly)))
            {
                isPackageVariable = true;
                return true;
            }

            ISymbol symbol = ctx.SymbolResolver.GetSymbol(
                SqlSymbolKeyFactory.Instance.CreateKey(target.GetName(NameFormat.CaseInsensitiveOnly)));
            // Only string-like types are accepted, since the replacement assigns a string literal.
            if (symbol is not ISqlTypeSymbol { Type: { } symbolType } ||
                !OraTypeSolver.Instance.IsStringAlikeType(symbolType.Value))
            {
                return false;
            }

            // Output parameters must carry the value back to the caller, which the IN OUT
            // parameter handling relies on.
            if (symbol is IParameterSymbol { Mode: ParameterModeKind.Out or ParameterModeKind.InOut })
            {
                requiresCallerWriteBack = true;
                return true;
            }

            if (!string.IsNullOrEmpty(owningPackage))
            {
                isPackageVariable = true;
                return true;
            }

            return symbol is ILocalVariableSymbol;
        }

        /// <summary>
        /// Copies the fields matching needs so the same static matcher can also run from
        /// OraPreprocessContext.
        /// </summary>
        private static MatchContext CreateMatchContext(OraToSnowContext ctx)
        {
            return new MatchContext(
                ctx.CurrentPackageName,
                ctx.CurrentImplicitSchema,
                ctx.IsPackageBody,
                ctx.EnclosingPackageHasDefinerRights,
                ctx.SymbolResolver,
                ctx.ItemInstance);
        }

        /// <summary>
        /// Non-name targets and targets that are not IN OUT parameters pass; an IN OUT parameter
        /// passes only if it is the one the context recorded for the owner-lookup procedure.
        /// </summary>
        private static bool IsSupportedInOutTarget(SqlExpr target, OraToSnowContext ctx)
        {
            if (target is not SqlSingleNameExpr argument)
            {
                return true;
            }

            if (ctx.SymbolResolver.GetSymbol(
                    SqlSymbolKeyFactory.Instance.CreateKey(
                        argument.GetName(NameFormat.CaseInsensitiveOnly))) is not IParameterSymbol
                {
                    Mode: ParameterModeKind.InOut
                })
            {
                return true;
            }

            return !string.IsNullOrEmpty(ctx.PackageOwnerLookupInOutParameterName) &&
                   SameIdentifier(
                       argument.GetName(NameFormat.CaseInsensitiveOnly),
                       ctx.PackageOwnerLookupInOutParameterName);
        }

        /// <summary>
        /// Requires exactly three equality conjuncts across ON and WHERE: the OBJECT_ID join
        /// between the views, USER_OBJECTS.OBJECT_TYPE = 'PACKAGE', and USER_OBJECTS.OBJECT_NAME
        /// equal to the enclosing package name.
        /// </summary>
        private static bool MatchesOwnerPredicates(
            SqlWhereClause whereClause,
            Dictionary<string, DictionaryView> views,
            string packageName,
            List<SqlExpr> joinPredicates)
        {
            var predicates = new List<SqlExpr>(joinPredicates);
            if (whereClause != null)
            {
                if (!TryFlattenConjunction(whereClause.Condition, predicates))
                {
                    return false;
                }
            }

            // A fourth conjunct, even a harmless one, rejects the match, as does a missing one.
            if (predicates.Count != 3)
            {
                return false;
            }

            bool objectIdJoinSeen = false;
            bool typeSeen = false;
            bool nameSeen = false;
            foreach (SqlExpr predicate in predicates)
            {
                if (predicate is not SqlEql equality)
                {
                    return false;
                }

                SqlExpr left = equality.Left.GetExpr();
                SqlExpr right = equality.Right.GetExpr();
                // Sides may appear in either order, e.g. a.OBJECT_ID = u.OBJECT_ID matches through
                // the swapped call.
                if (IsObjectIdJoin(left, right, views) || IsObjectIdJoin(right, left, views))
                {
                    // Toggling means a duplicated join conjunct flips the flag back to false, so
                    // repeats fail.
                    objectIdJoinSeen = !objectIdJoinSeen;
                    continue;
                }

                if (!TryGetLiteralComparison(left, right, views, out string column, out string value) &&
                    !TryGetLiteralComparison(right, left, views, out column, out value))
                {
                    return false;
                }

                if (ObjectTypeColumn.Equals(column, StringComparison.Ordinal))
                {
                    // A second OBJECT_TYPE predicate resets the flag to false whatever its value,
                    // so only one is tolerated.
                    typeSeen = !typeSeen && string.Equals(value, PackageObjectType, StringComparison.Ordinal);
                }
                else if (ObjectNameColumn.Equals(column, StringComparison.Ordinal))
                {
                    // Example: in package body hr.pay_pkg, OBJECT_NAME = 'PAY_PKG' matches because
                    // the package name is upper-cased by DictionaryName, while 'pay_pkg' does not
                    // match.
                    nameSeen = !nameSeen && string.Equals(value, packageName, StringComparison.Ordinal);
                }
                else
                {
                    return false;
                }
            }

            return objectIdJoinSeen && typeSeen && nameSeen;
        }

        /// <summary>
        /// Splits nested ANDs into leaves left to right; OR, NOT and other shapes stay as single
        /// leaves and are rejected later unless they are equalities.
        /// </summary>
        private static bool TryFlattenConjunction(SqlExpr condition, List<SqlExpr> predicates)
        {
            // Stops walking once more than three leaves are collected, bounding work on long
            // conjunctions; the caller still requires exactly three.
            if (predicates.Count > 3)
            {
                return false;
            }

            SqlExpr expression = condition.GetExpr();
            if (expression is not SqlAnd conjunction)
            {
                predicates.Add(expression);
                return true;
            }

            return TryFlattenConjunction(conjunction.Left, predicates) &&
                   TryFlattenConjunction(conjunction.Right, predicates);
        }

        /// <summary>
        /// True only for USER_OBJECTS.OBJECT_ID on the first side and ALL_OBJECTS.OBJECT_ID on the
        /// second; callers try both orders.
        /// </summary>
        private static bool IsObjectIdJoin(
            SqlExpr userSide,
            SqlExpr allSide,
            Dictionary<string, DictionaryView> views)
        {
            return TryGetColumn(userSide, views, out DictionaryView userView, out string userColumn) &&
                   TryGetColumn(allSide, views, out DictionaryView allView, out string allColumn) &&
                   userView == DictionaryView.UserObjects &&
                   allView == DictionaryView.AllObjects &&
                   ObjectIdColumn.Equals(userColumn, StringComparison.Ordinal) &&
                   ObjectIdColumn.Equals(allColumn, StringComparison.Ordinal);
        }

        private static bool TryGetLiteralComparison(
            SqlExpr columnSide,
            SqlExpr literalSide,
            Dictionary<string, DictionaryView> views,
            out string column,
            out string value)
        {
            column = string.Empty;
            value = string.Empty;
            // Literal filters are only accepted on USER_OBJECTS columns; unqualified or
            // ALL_OBJECTS-qualified columns fail.
            if (!TryGetColumn(columnSide, views, out DictionaryView view, out column) ||
                view != DictionaryView.UserObjects ||
                !TryGetOracleStringLiteralValue(literalSide, out value))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decodes an Oracle character literal (plain, N'', q'' or nq'') to its value; an empty or
        /// non-literal expression fails.
        /// </summary>
        private static bool TryGetOracleStringLiteralValue(SqlExpr expression, out string value)
        {
            value = string.Empty;
            string text = expression switch
            {
                SqlLiteralExpr { Literal: { } literal } => literal.Text,
                SqlNLiteralExpr { LiteralValue: { } literal } => literal.Text,
                OraQStringLiteralExpr { LiteralValue: { } literal } => literal.Text,
                _ => string.Empty
            };

            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            int prefixLength = 0;
            // For nq'...' the N is skipped so the q-quote check starts at index 1.
            if (text.StartsWith("NQ'", StringComparison.OrdinalIgnoreCase))
            {
                prefixLength = 1;
            }

            if (text.AsSpan(prefixLength).StartsWith("Q'", StringComparison.OrdinalIgnoreCase))
            {
                // Example: q'[PAY_PKG]' has its delimiter at index 2; the closing ] must precede
                // the final quote, and the value is PAY_PKG.
                return TryDecodeAlternativeQuotedLiteral(text, prefixLength, out value);
            }

            // N'...' national literals decode like ordinary ones after skipping the N.
            if (text.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
            {
                prefixLength = 1;
            }

            return TryDecodeOrdinaryStringLiteral(text, prefixLength, out value);
        }

        private static bool TryDecodeAlternativeQuotedLiteral(string text, int prefixLength, out string value)
        {
            value = string.Empty;
            // Needs at least the delimiter, its closing partner and the final quote after the q'
            // prefix, hence the length check of delimiterIndex + 3.
            int delimiterIndex = prefixLength + 2;
            if (text.Length < delimiterIndex + 3 || text[text.Length - 1] != '\'')
            {
                return false;
            }

            char start = text[delimiterIndex];
            // Bracket delimiters close with their partner; any other character closes with itself.
            char end = start switch
            {
                '<' => '>',
                '(' => ')',
                '[' => ']',
                '{' => '}',
                _ => start
            };
            if (text[text.Length - 2] != end)
            {
                return false;
            }

            // Example: nq'(X)' has prefixLength 1 and delimiterIndex 3, so with length 8 the
            // substring starts at 4 with length 8 - 3 - 3 = 2... that is, from the character after
            // the opening delimiter up to the closing one, giving X.
            value = text.Substring(delimiterIndex + 1, text.Length - delimiterIndex - 3);
            return true;
        }

        /// <summary>
        /// Strips the outer quotes and collapses each doubled quote; a lone quote inside the body
        /// fails the decode.
        /// </summary>
        private static bool TryDecodeOrdinaryStringLiteral(string text, int prefixLength, out string value)
        {
            value = string.Empty;
            if (text.Length < prefixLength + 2 ||
                text[prefixLength] != '\'' ||
                text[text.Length - 1] != '\'')
            {
                return false;
            }

            var decoded = new StringBuilder(text.Length - prefixLength - 2);
            for (int i = prefixLength + 1; i < text.Length - 1; i++)
            {
                char current = text[i];
                if (current != '\'')
                {
                    decoded.Append(current);
                    continue;
                }

                // Example: 'IT''S' decodes to IT'S, with the second quote consumed by i++; 'A'B'
                // fails because the quote after A is not doubled.
                if (i + 1 >= text.Length - 1 || text[i + 1] != '\'')
                {
                    return false;
                }

                decoded.Append('\'');
                i++;
            }

            value = decoded.ToString();
            return true;
        }

        /// <summary>
        /// Assigns the owner to a VARIANT scratch variable declared at the start of the PL body
        /// and, outside function contexts, attaches a call that stores the rendered value through
        /// the package's state helper; null means the rewrite cannot be built.
        /// </summary>
        private SqlStat BuildPackageVariableAssignment(SqlExpr target, string ownerSchema, OraToSnowContext ctx)
        {
            if (!OraPackageVariablesTransformationUtils.TryGetFixedPackageVariableName(
                    target,
                    ctx.ItemInstance,
                    proceduralIdentifierConverter,
                    out string fixedName))
            {
                return null;
            }

            // Example: with two statements already queued for the PL body, the scratch name is
            // SELECT_INTO_TEMP_3, keeping names unique within the body.
            string temporary = $"{TempVariablePrefix}{ctx.StatsToBeAddedToPlBody.Count + 1}";
            var declaration = Sf.InlineDeclaration(
                Sql.LocalVariableDeclare(
                    Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(temporary))),
                    Sql.DataTypeAttribute(Sql.VariantType()),
                    Sql.LocalVariableAssignExpression(
                        Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)),
                        Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)))));
            ctx.StatsToBeAddedToPlBody.Add(declaration);

            var assignment = Sf.AssignStat(
                Sql.SimpleName(temporary),
                BuildSnowflakeStringLiteral(ownerSchema));
            // Flags the assignment as an already rewritten SELECT INTO, presumably so later
            // select-into handling leaves it alone.
            Decorations.SetSelectIntoRewriteCompleted(
                assignment,
                ctx.ItemInstance);
            // In function contexts no helper call is emitted; instead the package variable is
            // mapped to the scratch variable through PackageVariableSelectIntoScratchVariables.
            if (ctx.IsInsidePackageOwnerLookupFunction ||
                ctx.ProceduralContext.To(ProceduralObjectKind.Function, TargetLanguages.SnowScript))
            {
                ctx.PackageVariableSelectIntoScratchVariables[fixedName] = temporary;
                return assignment;
            }

            // The fixed name must have a package prefix before its last dot to build the helper
            // name.
            int separatorIndex = fixedName.LastIndexOf('.');
            if (separatorIndex <= 0)
            {
                return null;
            }

            // Example: fixed name HR.PAY_PKG.V_OWNER gives helper
            // HR.PAY_PKG.UPDATE_PACKAGE_VARIABLE_STATE_UDP.
            string helperName = fixedName.Substring(0, separatorIndex) + "." +
                                UpdatePackageVariableState;
            ctx.PackageOwnerLookupStateHelperName = helperName;
            string owningPackage = OraDecorations.GetDecorationParentPackage(target, ctx.ItemInstance);
            if (ctx.SymbolResolver is IOraSymbolResolver resolver &&
                resolver.IsPackageTextVariable(
                    owningPackage,
                    NameManipulationUtils.GetNodeName(target)))
            {
                // Package text variables are recorded for initialization in addition to being
                // written back.
                ctx.PackageOwnerLookupStateVariablesToInitialize.Add(fixedName);
            }

            SqlArgumentList argument = Sql.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(
                    Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(temporary)))));
            SqlFunctionExpr rendered = Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_VARCHAR"),
                argument);
            // Call arguments are the fixed variable name as a literal and TO_VARCHAR applied to
            // the scratch variable referenced as a host parameter.
            SqlArgumentList arguments = Sql.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(
                    Sql.Argument(Sql.LiteralExpr(fixedName)),
                    Sql.Argument(rendered)));
            SqlCall update = Sql.Call(
                Sql.RoutineInvocation(
                    SqlAstUtils.BuildQualifiedName(helperName),
                    arguments));
            // The call is attached to the assignment as a decoration, not returned, so only the
            // assignment replaces the SELECT.
            Decorations.SetSelectIntoWriteBackStatement(
                assignment,
                ctx.ItemInstance,
                update);
            return assignment;
        }

        private static SqlLiteralExpr BuildSnowflakeStringLiteral(string value)
        {
            // Backslashes are doubled first, then single quotes, so an added backslash is never
            // doubled again; O'B\X becomes O''B\\X.
            string escaped = value
                .Replace("\\", "\\\\", StringComparison.Ordinal)
                .Replace("'", "''", StringComparison.Ordinal);
            return Sql.LiteralExpr(escaped);
        }

        /// <summary>
        /// Example: p_owner and P_OWNER are the same, while "p_owner" (quoted, case kept) differs
        /// from both.
        /// </summary>
        private static bool SameIdentifier(string left, string right)
        {
            return string.Equals(
                DictionaryName(left),
                DictionaryName(right),
                StringComparison.Ordinal);
        }

        /// <summary>
        /// Example: P_SCHEMA becomes P_SCHEMA_input passed through QuoteIfReservedKeyword, and "p"
        /// becomes "p_input" with the suffix placed inside the quotes.
        /// </summary>
        internal static string GetInOutInputParameterName(string identifier)
        {
            if (identifier.Length >= 2 &&
                identifier.StartsWith("\"", StringComparison.Ordinal) &&
                identifier.EndsWith("\"", StringComparison.Ordinal))
            {
                return "\"" + identifier[1..^1] + "_input\"";
            }

            return (identifier + "_input").QuoteIfReservedKeyword();
        }

        /// <summary>
        /// Resolves a column reference to its view and normalized column; unqualified names succeed
        /// only for OWNER (view None), and qualified ones need a known qualifier in views.
        /// </summary>
        private static bool TryGetColumn(
            SqlExpr expr,
            Dictionary<string, DictionaryView> views,
            out DictionaryView view,
            out string column)
        {
            view = DictionaryView.None;
            column = string.Empty;
            SqlExpr unwrapped = expr.GetExpr();
            if (unwrapped is SqlSingleNameExpr simple)
            {
                column = DictionaryName(simple.GetName(NameFormat.CaseInsensitiveOnly));
                return OwnerColumn.Equals(column, StringComparison.Ordinal);
            }

            if (unwrapped is not SqlExprName name)
            {
                return false;
            }

            List<string> qualifiers = name.Names.Select(DictionaryName).ToList();
            if (qualifiers.Count == 1)
            {
                column = qualifiers[0];
                return OwnerColumn.Equals(column, StringComparison.Ordinal);
            }

            // Three-part names such as SYS.USER_OBJECTS.OBJECT_ID are not accepted; only
            // qualifier.column pairs are.
            if (qualifiers.Count != 2 || !views.TryGetValue(qualifiers[0], out view))
            {
                return false;
            }

            column = qualifiers[1];
            return !string.IsNullOrEmpty(column);
        }

        internal static string DictionaryName(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return string.Empty;
            }

            // Quoted names keep their case without the quotes; unquoted ones are stripped of
            // delimiters and upper-cased, e.g. pay_pkg becomes PAY_PKG.
            return identifier.StartsWith("\"", StringComparison.Ordinal)
                ? LiteralEmitterUtils.RemoveQuotes(identifier)
                : CommonUtils.StripIdentifierDelimiters(identifier).ToUpperInvariant();
        }

        /// <summary>
        /// Unquoted names always qualify; a quoted name must be closed and contain no inner quote.
        /// </summary>
        private static bool HasDirectDictionarySpelling(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }

            if (!identifier.StartsWith("\"", StringComparison.Ordinal))
            {
                return true;
            }

            return identifier.Length >= 2 &&
                   identifier.EndsWith("\"", StringComparison.Ordinal) &&
                   !identifier[1..^1].Contains('"');
        }

        /// <summary>
        /// Immutable snapshot of the context values matching needs, shared by the transform and
        /// preprocess entry points.
        /// </summary>
        private readonly record struct MatchContext(
            string CurrentPackageName,
            string CurrentImplicitSchema,
            bool IsPackageBody,
            bool HasDefinerRights,
            IAnsiSymbolResolver SymbolResolver,
            IDecorable ItemInstance);

        /// <summary>
        /// Carries the match results from IsApplicable through BeforeChildren into NewNode.
        /// </summary>
        public struct LocalContext
        {
            internal string AssignmentTarget;
            internal string OwnerSchema;
            /// <summary>
            /// The INTO expression itself, needed to resolve the fixed package variable name and
            /// owning package.
            /// </summary>
            internal SqlExpr Target;
            internal bool IsPackageVariable;
        }
    }
}
