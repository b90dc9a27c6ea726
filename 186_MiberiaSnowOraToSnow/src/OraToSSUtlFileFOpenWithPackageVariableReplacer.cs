/*
 * Rewrites an Oracle assignment of UTL_FILE.FOPEN(...) into a package variable as a call to a
 * UTL_FILE.FOPEN UDP, exported as a tree-rewrite delegate for the Ora->Snow conversion.
 * IsApplicable accepts only assignments whose target carries a parent-package decoration and whose
 * right side is a qualified UTL_FILE.FOPEN call with more than two arguments. EnterNode and
 * AfterChildren fill a shared argument list in the local context; NewNode builds the invocation
 * from it. The rewrite also registers the UPDATE_PACKAGE_VARIABLE_STATE_UDP helper, so the
 * variable's state can be updated by that UDP instead of by a direct assignment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSUtlFileFOpenWithPackageVariableReplacer : OraToSSBaseReplaceAstDelegate<OraPlAssignmentStatement,
    SqlStat, OraToSnowContext, OraUtlFileFOpenWithPackageVariableLocalContext>
{
    private const string UpdatePackageVariableState = "UPDATE_PACKAGE_VARIABLE_STATE_UDP";
    /// <summary>
    /// Positions of location, filename and open mode in the FOPEN argument list; any argument past
    /// the third is not carried over.
    /// </summary>
    private const int LocationParameterPosition = 0;
    private const int FileNameParameterPosition = 1;
    private const int OpenModeParameterPosition = 2;
    private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;
    private readonly IdentifierConverter ProceduralIdentifierConverter;
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    [ImportingConstructor]
    public OraToSSUtlFileFOpenWithPackageVariableReplacer(
        [Import(AllowDefault = true)]
        IOraBuiltInPackageUtils oraBuiltInPackageUtils,
        [Import("ProceduralIdentifierConverter")]
        IdentifierConverter proceduralIdentifierConverter)
    {
        OraBuiltInPackageUtils = oraBuiltInPackageUtils;
        ProceduralIdentifierConverter = proceduralIdentifierConverter;
    }

    protected override bool IsApplicable(OraPlAssignmentStatement node, OraToSnowContext context, out OraUtlFileFOpenWithPackageVariableLocalContext localCtx)
    {
        // The argument list is created even when the node is rejected, so later hooks never see a
        // null list.
        localCtx = new OraUtlFileFOpenWithPackageVariableLocalContext();
        localCtx.UtlFileFOpenArguments = new List<SqlArgumentBase>();

        if (IsPackageVariable(node.AssigmentTarget, context) && IsUtlFileFOpenFunction(node.Expression))
        {
            // Requires at least three arguments, because AfterChildren reads indexes 0 to 2.
            return node.Expression is SqlFunctionExpr innerFunction && innerFunction.ArgumentList.Arguments.Count > 2;
        }

        return false;
    }

    protected override void EnterNode(OraPlAssignmentStatement node, OraToSnowContext ctx, ref OraUtlFileFOpenWithPackageVariableLocalContext localCtx)
    {
        // Adds the qualified variable name as a string literal. If this hook runs before
        // AfterChildren, the UDP receives (name, location, filename, mode) in that order.
        if (node.AssigmentTarget is OraPlExpressionTarget expressionTarget)
        {
            var packageVariableName = GetPackageVariableName(expressionTarget.Expr, ctx);
            localCtx.UtlFileFOpenArguments.Add(
                Sql.Argument(Sql.LiteralExpr(packageVariableName)));
        }
    }

    protected override void AfterChildren(OraPlAssignmentStatement node, OraToSnowContext ctx, ref OraUtlFileFOpenWithPackageVariableLocalContext localCtx)
    {
        if (node.Expression is SqlFunctionExpr innerFunction && innerFunction.ArgumentList.Arguments.Count > 2)
        {
            localCtx.UtlFileFOpenArguments.Add(innerFunction.ArgumentList.Arguments[LocationParameterPosition]);
            localCtx.UtlFileFOpenArguments.Add(innerFunction.ArgumentList.Arguments[FileNameParameterPosition]);
            localCtx.UtlFileFOpenArguments.Add(innerFunction.ArgumentList.Arguments[OpenModeParameterPosition]);
        }
    }

    /// <summary>
    /// The invocation uses the plain UTL_FILE.FOPEN name. Warnings are attached against the
    /// context's original node, and the state-update UDF is added each time a statement is
    /// produced.
    /// </summary>
    protected override SqlStat NewNode(OraPlAssignmentStatement node, OraToSnowContext ctx, ref OraUtlFileFOpenWithPackageVariableLocalContext localCtx)
    {
        var functionName = "UTL_FILE.FOPEN";
        var argumentList = Sql.ArgumentList(localCtx.UtlFileFOpenArguments);
        var call = ctx.UdfManager!.GetUdpInvocation(functionName, argumentList, ctx);
        var statement = Sf.Stat(call);
        OraBuiltInPackageUtils.AddWarnings(functionName, ctx, ctx.OriginalNode, statement);
        ctx.UdfManager.AddUDF(UpdatePackageVariableState, ctx);
        return statement;
    }

    /// <summary>
    /// A variable counts as a package variable only when its expression has a non-empty
    /// parent-package decoration.
    /// </summary>
    private bool IsPackageVariable(OraPlAssignStatementTarget assignStatementTarget, OraToSnowContext context)
    {
        if (assignStatementTarget is OraPlExpressionTarget targetExpression)
        {
            return !string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(targetExpression.Expr, context.ItemInstance));
        }

        return false;
    }

    /// <summary>
    /// Only a member-access name matches, so an unqualified FOPEN call does not qualify; the
    /// comparison ignores case.
    /// </summary>
    private bool IsUtlFileFOpenFunction(SqlExpr expression)
    {
        if (expression is SqlFunctionExpr functionExpr)
        {
            if (functionExpr.Name is SqlMemberAccessExpr memberAccessExpr)
            {
                return string.Equals(memberAccessExpr.GetName(NameFormat.QualifyAndKeepCasing), "UTL_FILE.FOPEN",
                    StringComparison.OrdinalIgnoreCase);
            }
        }

        return false;
    }

    /// <summary>
    /// Combines the fixed package name with the unquoted variable name. For example, a variable `f`
    /// in package `pkg` gives the fixed form of `pkg` followed by `.f`.
    /// </summary>
    private string GetPackageVariableName(SqlExpr targetExpression, OraToSnowContext context)
    {
        var packageName = OraDecorations.GetDecorationParentPackage(targetExpression, context.ItemInstance);

        var finalPackageName = OraPackageVariablesTransformationUtils.FixPackageName(ProceduralIdentifierConverter, packageName);
        var variableName = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(CommonUtils.GetExprName(targetExpression, false));
        return finalPackageName + "." + variableName;
    }
}
