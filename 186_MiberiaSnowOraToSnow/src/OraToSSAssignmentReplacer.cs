/*
 * Rewrites an Oracle PL/SQL assignment statement as a Snowflake assignment, or keeps the original
 * statement, usually with an issue decoration, when it cannot be rewritten. CustomIsApplicable
 * screens out calls into built-in packages, non-expression targets, package variables and
 * variables typed by built-in package custom types. NewNode then tries its cases in a fixed order,
 * and the first match wins. Several checks read ctx.OriginalNode rather than the node being
 * rewritten, because the two can differ in shape: the original right side may be a bare name where
 * the current one is a function call. For plain variable targets, HandleRightSide may parse the
 * right side as embedded SQL and records the variable for the dynamic SQL helper.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.BuiltInPackages;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Exported under the "Ora-&gt;Snow" contract so that MEF composition discovers it as an AST
    /// delegate.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSAssignmentReplacer : OraToSSSingleReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so composition passes null when no implementation is
        /// exported.
        /// </summary>
        private readonly IOraBuiltInPackageUtils BuiltInPackageUtils;
        private readonly IOraProcedureTransformedFunctionCallBinder CallBinder;
        private readonly IOraCursorVariableUtils CursorVariableUtils;

        [ImportingConstructor]
        public OraToSSAssignmentReplacer([Import(AllowDefault = true)] IOraBuiltInPackageUtils builtInPackageUtils,
                                         IOraProcedureTransformedFunctionCallBinder callBinder,
                                         IOraCursorVariableUtils cursorVariableUtils)
        {
            BuiltInPackageUtils = builtInPackageUtils;
            this.CallBinder = callBinder;
            this.CursorVariableUtils = cursorVariableUtils;
        }

        /// <summary>
        /// The function-call test comes before the target check, so a non-built-in call on the
        /// right is accepted whatever the target kind. Otherwise the target must be an expression
        /// that has no parent-package decoration and whose type is not a built-in package custom
        /// type.
        /// </summary>
        protected override bool CustomIsApplicable(OraPlAssignmentStatement node, OraToSnowContext context)
        {
            // Function calls are ambiguous: they might be calls to routines from built-in packages or local UDFs,
            // that should be replaced by a snow function. Built ins won't pass this condition
            if (node.Expression is SqlFunctionExpr functionExpr)
            {
                return !BuiltInPackageUtils.IsFunctionFromBuiltInPkg(functionExpr, context);
            }

            bool orasExpressionClassTarget = node.AssigmentTarget is OraPlExpressionTarget;

            if (!orasExpressionClassTarget)
            {
                return false;
            }

            // Assigments to package variables
            var targetTypeSymbol = OraTypeSolver
                        .Instance
                        .GetType((node.AssigmentTarget as OraPlExpressionTarget)?.Expr, key => context.SymbolResolver.GetSymbol(key));

            // An unresolved target type is passed as an empty name.
            bool isTargetVarBuiltInPkgCustomType = OraBuiltInPackageUtils.IsBuiltInPackageCustomType(targetTypeSymbol?.Name ?? string.Empty, context.SymbolResolver);

            return string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(
                                (node.AssigmentTarget as OraPlExpressionTarget)?.Expr, context.ItemInstance))
                        && !isTargetVarBuiltInPkgCustomType;
        }

        /// <summary>
        /// The branches are ordered, and returning node unchanged keeps the Oracle statement.
        /// Moving a branch changes which case claims a statement that fits more than one.
        /// </summary>
        protected override SqlStat NewNode(OraPlAssignmentStatement node, OraToSnowContext ctx)
        {
            if (node.AssigmentTarget is OraPlExpressionTarget target)
            {
                var leftSide = target.Expr;
                var rightSide = node.Expression;

                // Besides the statement's own issue, the enclosing procedure body is marked with a
                // diagnostic. With no enclosing procedure, only the statement is decorated.
                if (OraDecorations.IsAmbiguousFunctionScalarRecordMember(leftSide, ctx.ItemInstance))
                {
                    EwiProcessor.AddEwiDecoration(node, ctx, ReplaceAssigmentWithAmbiguousFunctionScalarRecordMember);

                    var procedure = ctx.GetParents().FirstOfType<OraPlProcedureDeclareSectionBody>(ctx);
                    if (procedure is null)
                    {
                        return node;
                    }

                    OraDecorations.SetAmbiguousFunctionScalarRecordAssignmentDiagnostic(procedure, ctx.ItemInstance);
                    return node;
                }

                // The helper can report success but produce null, in which case control falls
                // through to the later cases.
                if (OraToSSAssociativeArrayAssignmentReplacer.TryBuildIndexByRecordFieldAssign(node, ctx, out var indexByFieldAssignment))
                {
                    if (indexByFieldAssignment is not null)
                    {
                        return indexByFieldAssignment;
                    }
                }

                // Left side is just a variable and we want to use it on a function invocation transformation_proc_ prefix.
                if (leftSide is SqlExprName leftSideNode and not SqlMemberAccessExpr
                    && rightSide is SqlFunctionExpr rightSideFunctionDefaultToResultset)
                {
                    // Applies when the original statement captures a ref cursor from a call to a
                    // procedure-transformed function. The target becomes the variable name with
                    // the resultset suffix, and the call's arguments are bound by parameter name
                    // against the original call. For example, cur := get_rows(1) assigns the call
                    // subquery to the suffixed name of cur.
                    if (ctx.OriginalNode is OraPlAssignmentStatement refCursorCapture
                        && refCursorCapture.Expression is SqlFunctionExpr refCursorCaptureCallsDefaultResultset
                        && refCursorCapture.IsRefCursorCallCapture(ctx.ItemInstance)
                        && OraUdfTransformationService.IsCallToProcedureTransformedFunction(refCursorCaptureCallsDefaultResultset, ctx))
                    {
                        return Sf.AssignStat(Sql.SimpleName(CursorVariableUtils.AddResultsetSuffix(NameManipulationUtils.GetNodeName(leftSideNode))),
                                             OraUdfTransformationService.BuildProcedureCallSubQuery(rightSideFunctionDefaultToResultset, 
                                                CallBinder.BindByParameterName(refCursorCaptureCallsDefaultResultset, rightSideFunctionDefaultToResultset.ArgumentList, ctx)));
                    }
                }

                // A declined ref cursor capture keeps the statement with an issue whatever shape
                // the left side has.
                if (ctx.OriginalNode is OraPlAssignmentStatement declinedRefCapture
                    && declinedRefCapture.Expression is SqlFunctionExpr declinedRefCallsDefaultResultset
                    && declinedRefCapture.IsRefCursorCallCaptureDeclined(ctx.ItemInstance)
                    && OraUdfTransformationService.IsCallToProcedureTransformedFunction(declinedRefCallsDefaultResultset, ctx))
                {
                    EwiProcessor.AddEwiDecoration(node, ctx, ReplaceAssigmentWithAmbiguousFunctionScalarRecordMember);
                    return node;
                }

                // Only a simple variable qualifies here. Cursor and user-defined-type variables
                // are excluded, and so are other non-name expressions that collection analysis
                // marks for commenting; those fall through to the checks below.
                if (leftSide is SqlExprName leftSideName and not SqlMemberAccessExpr
                    && !ShouldAssignmentBeCommented(leftSide, ctx))
                {
                    string leftSideString = NameManipulationUtils.GetNodeName(leftSideName);

                    // A call to a procedure-transformed function becomes a subquery, with the
                    // arguments matched to parameter names from the original call.
                    if (rightSide is SqlFunctionExpr rightSideFunction
                        && ctx.OriginalNode is OraPlAssignmentStatement callAssignment
                        && callAssignment.Expression is SqlFunctionExpr callTargetFn
                        && OraUdfTransformationService.IsCallToProcedureTransformedFunction(callTargetFn, ctx))
                    {
                        return Sf.AssignStat(Sql.SimpleName(leftSideString),
                                         OraUdfTransformationService.BuildProcedureCallSubQuery(rightSideFunction, 
                                             CallBinder.BindByParameterName(callTargetFn, rightSideFunction.ArgumentList, ctx)
                                         ));
                    }

                    // The original right side was a bare name and the current one is a function
                    // expression. Its argument list is used as is, without parameter-name binding.
                    if (rightSide is SqlFunctionExpr namelessReceiver
                        && ctx.OriginalNode is OraPlAssignmentStatement namelessAssignment
                        && namelessAssignment.Expression is SqlExprName namelessName
                        && OraUdfTransformationService.IsRunnableBareCallToProcedureTransformedFunction(namelessName, ctx))
                    {
                        return Sf.AssignStat(Sql.SimpleName(leftSideString),
                                             OraUdfTransformationService.BuildProcedureCallSubQuery(namelessReceiver, namelessReceiver.ArgumentList));
                    }

                    // Any other right side goes through HandleRightSide, which may replace it with
                    // parsed embedded SQL.
                    return Sf.AssignStat(Sql.SimpleName(leftSideString), HandleRightSide(rightSide, leftSideString, ctx));
                }

                // The owner of a member-access target did not resolve. The missing-type issue is
                // added only when the helper asks for it, but the statement is kept in every case.
                if (TryGetUnresolvedFieldAssignmentType(leftSide, ctx, out string unresolvedFieldTypeName, out bool stampMissingTypeEwi))
                {
                    if (stampMissingTypeEwi)
                    {
                        EwiProcessor.AddEwiDecoration(node, ctx, ObjectContainingMemberNotFound, CommentPos.Above, unresolvedFieldTypeName);
                    }

                    return node;
                }

                // If the target's type references a missing object, the statement is kept without
                // adding an issue here.
                if (IsMissingAssignmentType(leftSide, ctx))
                {
                    return node;
                }
            }

            // Reached for non-expression targets and for expression targets that no case above
            // claimed.
            EwiProcessor.AddEwiDecoration(node, ctx, ReplaceAssigmentWithAmbiguousFunctionScalarRecordMember);
            return node;
        }

        /// <summary>
        /// If the context was already analyzed for dynamic SQL, the variable is registered as
        /// parsed and the right side is returned untouched. Otherwise the right side is parsed as
        /// embedded code, the variable is registered with the parse result, and the parsed output
        /// replaces the right side only on success.
        /// </summary>
        private SqlExpr HandleRightSide(SqlExpr rightSide, string leftExprName, OraToSnowContext ctx)
        {
            if (Decorations.WasAnalyzedForDynamicSql(ctx))
            {
                DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.RegisterExecuteVariableInContext(leftExprName, ctx, true);
                return rightSide;
            }

            var oraToSSTransformer = new OraEmbeddedTransformer<OraToSnowContext>(ctx);

            var isParsed = DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>
                           .TransformEmbeddedCodeExpression(rightSide, ctx, oraToSSTransformer, out var parsedOutput);

            DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.RegisterExecuteVariableInContext(leftExprName, ctx, isParsed);

            if (!isParsed)
            {
                return rightSide;
            }

            return parsedOutput;
        }

        /// <summary>
        /// A true result keeps NewNode out of the plain-variable rewrite.
        /// </summary>
        private bool ShouldAssignmentBeCommented(SqlExpr node, OraToSnowContext ctx)
        {
            return IsCursorVariable(node, ctx) || IsCollectionVariable(node, ctx) || IsTypeVariable(node, ctx);
        }

        /// <summary>
        /// Resolves the name through the symbol resolver and reports true only for a cursor
        /// declaration symbol. Any other expression shape gives false.
        /// </summary>
        private bool IsCursorVariable(SqlExpr node, OraToSnowContext ctx)
        {
            bool isCursorInScope = false;

            if (node is SqlExprName nodeAsVar)
            {
                var symbol = ctx.SymbolResolver.GetSymbol(
                            SqlSymbolKeyFactory.Instance.CreateKey(nodeAsVar.GetName()));

                if (symbol is ISqlCursorDeclareSymbol)
                {
                    isCursorInScope = true;
                }
            }

            return isCursorInScope;
        }

        /// <summary>
        /// Plain names always give false. Other expressions are passed to
        /// OraCollectionHelper.ShouldBeCommented.
        /// </summary>
        private bool IsCollectionVariable(SqlExpr node, OraToSnowContext ctx)
        {
            if (node is SqlExprName)
            {
                return false;
            }

            return OraCollectionHelper.ShouldBeCommented(node, ctx.SymbolResolver);
        }

        /// <summary>
        /// True when the type of <paramref name="target"/> (or of the function name it indexes)
        /// references an object that is missing.
        /// </summary>
        private static bool IsMissingAssignmentType(SqlExpr target, OraToSnowContext ctx)
        {
            // For arr(1) the type is looked up on arr, and for f(1).fld it is looked up on f. Any
            // other target is used itself.
            var targetName = (target as SqlFunctionExpr)?.Name ??
                             (target is SqlMemberAccessExpr { Owner: SqlFunctionExpr ownerFn } ? ownerFn.Name : null) ??
                             target;

            var targetType = OraTypeSolver.Instance.GetType(targetName, key => ctx.SymbolResolver.GetSymbol(key));
            var type = targetType?.Name;
            // When the type does not resolve, the target's own name text is checked as a type name
            // instead.
            if (string.IsNullOrEmpty(type) && targetName is ISqlName sqlName)
            {
                type = sqlName.GetName();
            }

            return !string.IsNullOrEmpty(type) && OraToSnowFunctionUtils.ReferencesMissingObject(type, ctx);
        }

        /// <summary>
        /// True when <paramref name="target"/> is a member access whose owner
        /// did not resolve to a declared record type.
        /// </summary>
        private static bool TryGetUnresolvedFieldAssignmentType(
            SqlExpr target,
            OraToSnowContext ctx,
            out string typeName,
            out bool stampMissingTypeEwi)
        {
            // Out values default to "no type, no issue" so that every early return leaves them
            // defined.
            typeName = string.Empty;
            stampMissingTypeEwi = false;

            // Only member accesses whose owner is a simple name or host parameter are considered,
            // such as rec.fld or :rec.fld.
            if (target is not SqlMemberAccessExpr memberAccessTarget ||
                memberAccessTarget.Owner is not (SqlSingleNameExpr or SqlHostParameterName))
            {
                return false;
            }

            // Package members are handled by package transformations, not here.
            if (!string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(target, ctx.ItemInstance)))
            {
                return false;
            }

            // A resolved package qualifier makes the statement be kept with an empty type name and
            // no issue.
            if (!string.IsNullOrEmpty(OraDecorations.GetResolvedPackageQualifier(target, ctx.ItemInstance)))
            {
                return true;
            }

            // Object-like member accesses are left to the object handling.
            if (OraRecordsUtils.IsObjectLikeMemberAccess(
                memberAccessTarget,
                ctx.SymbolResolver,
                out _))
            {
                return false;
            }

            var ownerType = OraTypeSolver.Instance
                .GetType(memberAccessTarget.Owner,
                         key => ctx.SymbolResolver.GetSymbol(key));

            // A user-defined owner type counts only if that type name is missing. The type name
            // then feeds the issue text.
            if (ownerType is SqlUserDefinedSymbolType userDefinedOwner)
            {
                if (!OraCustomTypeUsageTransformationUtils.IsMissingUserDefinedTypeName(
                        userDefinedOwner.Name,
                        ctx))
                {
                    return false;
                }

                typeName = userDefinedOwner.Name;
                return true;
            }

            // Any other resolved owner type is a normal field assignment.
            if (ownerType is not null)
            {
                return false;
            }

            if (memberAccessTarget.Owner is not ISqlName ownerName)
            {
                return false;
            }

            // The owner did not resolve to any type, so its own name becomes the reported type
            // name.
            typeName = ownerName.GetName();

            if (string.IsNullOrEmpty(typeName))
            {
                return false;
            }

            // Record is an enclosing PL/SQL local; the declaration may not be indexed by the
            // symbol resolver under its simple name. Do not stamp a missing-type EWI here.
            if (OraCustomTypeUsageTransformationUtils.IsDeclaredInEnclosingPlSql(typeName, ctx) ||
                OraCustomTypeUsageTransformationUtils.IsDeclaredInEnclosingPlSql(
                    ownerName.GetName(NameFormat.WithoutSchema),
                    ctx))
            {
                stampMissingTypeEwi = false;
                return true;
            }

            // An owner not declared anywhere in scope, such as rec in rec.fld, gets an issue
            // naming "rec".
            stampMissingTypeEwi = true;
            return true;
        }

        /// <summary>
        /// True only for variables of a user-defined type. Scalar subtype domains, JSON object and
        /// PLJSON types, structured custom types, records, row types and collections are excluded,
        /// because other replacers handle them.
        /// </summary>
        private bool IsTypeVariable(SqlExpr node, OraToSnowContext ctx)
        {
            if (OraPackageScalarSubtypeDomainHelper.TryGetVariableDomain(node, ctx, out _))
            {
                return false;
            }

            var typeSymbol = OraTypeSolver.Instance.GetType(node, key => ctx.SymbolResolver.GetSymbol(key));

            if (typeSymbol is not null &&
                (OraJsonObjectTypeApiUtils.IsJsonObjectTypeName(typeSymbol.Name) ||
                 OraPljsonApiUtils.IsPljsonTypeName(typeSymbol.Name)))
            {
                return false;
            }

            if (typeSymbol is SqlUserDefinedSymbolType udt)
            {
                if (OraRecordsUtils.IsStructuredCustomType(
                    udt.Name,
                    ctx.SymbolResolver,
                    out _))
                {
                    return false;
                }

                if (OraRecordsUtils.IsRecordOrRowType(
                    udt.Name,
                    ctx.SymbolResolver,
                    out _))
                {
                    return false;
                }

                if (OraCollectionHelper.IsCollection(ctx.SymbolResolver, udt.Name))
                {
                    return false;
                }
            }

            return typeSymbol is SqlUserDefinedSymbolType;
        }
    }
}
