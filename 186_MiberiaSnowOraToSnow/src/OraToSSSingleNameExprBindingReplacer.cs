/*
 * Decides whether a bare name must become a host parameter reference, or a '?' placeholder inside
 * a cursor, and builds it. Special cases are checked first: the package-owner lookup in-out input
 * name, names whose label qualifier is stripped, and names in INSERT VALUES while bulk-collect
 * aggregate targets exist. Otherwise the name must resolve to a parameter, variable, constant or
 * reference type, or be marked as a binding. It must also not be an assignment target, a quoted
 * identifier, or inside a function turned into a stored procedure. NewNode repeats the first two
 * cases, renames package constants and records cursor parameters.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.BuiltInPackages;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using MSymbolResolver = Miberia.Common.SymbolTable.Interfaces.ISymbolResolver;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToSSSingleNameExprBindingReplacer : OraToSSSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Injected under the contract name "ProceduralIdentifierConverter" and used only to rename
        /// package constants.
        /// </summary>
        readonly Miberia.Snow.Common.IdentifierConverter ProceduralIdentifierConverter;

        [ImportingConstructor]
        public OraToSSSingleNameExprBindingReplacer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool CustomIsApplicable(SqlSingleNameExpr node, OraToSnowContext context)
        {
            if (IsPackageOwnerLookupInOutInput(node, context))
            {
                return true;
            }

            if (OraDecorations.GetLabelQualifierStripTarget(node, context.ItemInstance) != null)
            {
                return true;
            }

            if (IsInsideInsertValues(context))
            {
                // A null BulkCollectIntoTargets counts as having no aggregate targets.
                bool hasAggregateTargets = context.BulkCollectIntoTargets?.HasAggregateTargets() ?? false;
                if (hasAggregateTargets)
                {
                    SqlFunctionExpr functionExpr = context.Parent as SqlFunctionExpr;
                    // With aggregate targets, any name in the VALUES list is replaced, except the
                    // name of the function being called: in f(x) the f stays as written.
                    if (functionExpr == null || functionExpr.Name != node) return true;
                }
            }

            // This is the general rule. The && chain stops at the first failing check, so later
            // symbol lookups run only for valid parents.
            return IsValidParent(context)
                && MustBindVariableOrParameter(node, context)
                && !IsAssignTarget(node, context)
                && !IsQuotedVariable(node)
                && !IsFunctionTargetJs(context);
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            if (IsPackageOwnerLookupInOutInput(node, ctx))
            {
                // The host parameter name comes from OraToSSPackageOwnerLookupReplacer, which
                // derives it from the context's in-out parameter name.
                string inOutName = OraToSSPackageOwnerLookupReplacer.GetInOutInputParameterName(ctx.PackageOwnerLookupInOutParameterName);
                return Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)inOutName));
            }

            var strippedTarget = OraDecorations.GetLabelQualifierStripTarget(node, ctx.ItemInstance);
            if (strippedTarget != null)
            {
                SqlExpr stripped = Sql.SingleNameExpr((SqlIdent)strippedTarget);
                // As in the qualified-name case, the stripped name becomes a host parameter only
                // when the binding manager marks the node.
                if (OraBindingManager.Instance.IsBinding(node, ctx.ItemInstance))
                {
                    return Sql.HostParameterName(stripped);
                }

                return stripped;
            }

            var name = (SqlIdent)node.GetName(NameFormat.Identifier);

            // Package constants take the converter's procedural identifier in place of the plain
            // name, and later steps use it.
            if (OraConstantsAndVariablesUtils.IsPackageConstant(node, ctx.SymbolResolver, ctx.CurrentPackageName, ctx.ProcedureOrFunctionName))
            {
                name = this.ProceduralIdentifierConverter.TransformNameToAtom<SqlIdent>(node, ctx, Sql.Ident);
            }

            // In a cursor, each occurrence becomes a positional '?' and appends one entry to
            // ctx.ParameterList. A name used twice therefore adds two entries, in order.
            if (ctx.IsInCursor)
            {
                BuildParameter(node, ctx, name);

                return Sql.SingleNameExpr((SqlIdent)"?");
            }

            return Sql.HostParameterName(Sql.SingleNameExpr(name));
        }

        private static bool IsPackageOwnerLookupInOutInput(SqlSingleNameExpr node, OraToSnowContext context)
        {
            // A null or empty parameter name disables this case. The name match ignores case, so
            // p_out matches P_OUT.
            return context.UsePackageOwnerLookupInOutInput
                && !string.IsNullOrEmpty(context.PackageOwnerLookupInOutParameterName)
                && string.Equals(node.GetName(NameFormat.Identifier), context.PackageOwnerLookupInOutParameterName, StringComparison.OrdinalIgnoreCase);
        }

        private static void BuildParameter(SqlSingleNameExpr node, OraToSnowContext ctx, SqlIdent name)
        {
            // An existing parameter symbol is reused only on an exact, case-sensitive name match.
            // Otherwise a new IN parameter of type VARCHAR is made, with the node as its
            // declaration.
            var param = ctx.ParameterSymbols.Find(param => param.Name == (string)name);

            if (param == null)
            {
                var newParamSymbol = new ParameterSymbol(
                        SqlSymbolKeyFactory.Instance.CreateKey((string)name),
                        (string)name,
                        new SqlSymbolType(SqlType.Varchar, "VARCHAR", null),
                        ParameterModeKind.In,
                        node
                    );

                ctx.ParameterList.Add(newParamSymbol);
            }
            else
            {
                ctx.ParameterList.Add(param);
            }
        }

        private bool IsValidParent(OraToSnowContext context)
        {
            // Names directly under a member access or a USING clause item are never bound here.
            return context.Parent is not SqlMemberAccessExpr
                && context.Parent is not OraPlUsingClauseItem;
        }

        private bool MustBindVariableOrParameter(SqlSingleNameExpr node, OraToSnowContext context)
        {
            // The name must resolve to a bindable symbol and must not be marked must-not-bind,
            // unless it is an argument of a call to a function transformed from a procedure.
            return IsLocalVariableParameter(node, context)
                && (!OraBindingManager.Instance.MustNotBeBinded(node, context.ItemInstance)
                    || IsProcedureTransformedFunctionArgument(context));
        }

        private static bool IsProcedureTransformedFunctionArgument(OraToSnowContext context)
        {
            // Starts at index 1 so parents[i - 1] is the child of parents[i]. This confirms the
            // name sits inside the function's argument list. The search stops at the first
            // statement or query boundary.
            ArrayList<Compound>.Array parents = context.GetParents();
            for (int i = 1; i < parents.Count; i++)
            {
                if (parents[i] is ISqlStatementWithTermination || CommonUtils.IsQuery(parents[i]))
                {
                    return false;
                }

                if (parents[i] is SqlFunctionExpr functionExpr
                    && functionExpr.ArgumentList == parents[i - 1]
                    && OraUdfTransformationService.IsCallToProcedureTransformedFunction(functionExpr, context))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsQuotedVariable(SqlSingleNameExpr node)
        {
            var name = node.GetName(NameFormat.Identifier);

            // A name wrapped in double quotes, like "MyVar", is left unbound.
            return name.StartsWith("\"") && name.EndsWith("\"");
        }

        private static bool IsInsideInsertValues(OraToSnowContext context)
        {
            // True only inside a VALUES constructor and not inside an insert column list.
            var isInsertValuesConstructor = context.GetParents().FirstOfType<SqlInsertValuesConstructor>(context) != null;
            var isInsertColumnList = context.GetParents().FirstOfType<SqlInsertColumnList>(context) != null;

            return isInsertValuesConstructor && !isInsertColumnList;
        }

        private bool IsAssignTarget(SqlSingleNameExpr node, OraToSnowContext context)
        {
            if (context.Parent is SqlEql varExpr
                && varExpr.Left.Equals(node) && varExpr.Right.Equals(node))
            {
                return true;
            }

            // A name under an expression target is being written to, so it stays as a plain name.
            if (context.Parent is OraPlExpressionTarget)
            {
                return true;
            }

            return false;
        }

        private bool IsLocalVariableParameter(SqlSingleNameExpr node, OraToSnowContext context)
        {
            var key = SqlSymbolKeyFactory.Instance.CreateKey(node.GetName(NameFormat.Identifier));
            var symbol = context.SymbolResolver.GetSymbol(key);

            // In a VALUES row, a column with the same name would hide a variable, so the search
            // looks past column symbols.
            if (symbol is IColumnSymbol && IsValueOfInsertRow(context))
            {
                symbol = GetSymbolOutsideColumns(key, context);
            }

            bool isValid = symbol is IParameterSymbol
                || symbol is ILocalVariableSymbol
                || symbol is Miberia.Ora.SymbolTable.IOraConstantSymbol
                || symbol is Miberia.Ora.SymbolTable.Interfaces.IOraReferenceTypeSymbol;

            // Either a binding mark from the manager or one of the four symbol kinds is enough.
            return OraBindingManager.Instance.IsBinding(node, context.ItemInstance) | isValid;
        }

        private static bool IsValueOfInsertRow(OraToSnowContext context)
        {
            var parents = context.GetParents();
            // The nearest of the three node kinds decides. For example, a set query nested inside
            // VALUES is closer than the constructor, so the result is false.
            var firstOrDefault = parents
                .FirstOrDefault(context, (_, parent)
                    => parent is SqlInsertValuesConstructor || parent is SqlInsertColumnList || parent is SqlSetQuery);

            return firstOrDefault is SqlInsertValuesConstructor;
        }

        private static Miberia.Common.SymbolTable.Interfaces.ISymbol GetSymbolOutsideColumns(Miberia.Common.SymbolTable.Interfaces.ISymbolKey key, OraToSnowContext context)
        {
            // Searches the scope stack in its enumeration order and returns the first non-column
            // symbol, or null when there is none.
            foreach (var actual in context.SymbolResolver.ScopeStack)
            {
                var symbol = actual.Item1.GetSymbol(key);
                if (symbol != null && !(symbol is IColumnSymbol))
                {
                    return symbol;
                }
            }

            return null;
        }

        private bool IsFunctionTargetJs(OraToSnowContext ctx)
        {
            // Uses the nearest enclosing function definition; names outside any function always
            // pass this check.
            var fdef = ctx.GetParents().FirstOfType<OraPlFunctionDefinition>(ctx);

            if (fdef == null)
            {
                return false;
            }

            var udfKey = OraUdfTransformationService.GetFunctionDefinitionKey(fdef, ctx.GetImplicitHierarchyName());

            // True only when the lookup finds a target for this function and that target is
            // StoredProcedure.
            return UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(ctx.UserDefinedFunctionTargetTransformation, udfKey, out var target)
                && target == FunctionTargetTransformation.StoredProcedure;
        }
    }
}
