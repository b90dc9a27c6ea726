/*
 * During preprocessing for SnowScript migration, decides how a single name that matches an
 * enclosing FOR loop counter is bound. A counter used inside SQL DML, or as an argument of a
 * qualifying procedure call, is marked as a binding unless the binding manager forbids it. Every
 * other use of the counter is recorded as a single-access binding to ignore.
 */
namespace Miberia.Snow.OraToSnow;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraNumericForLoopCounterBinding : BaseSearchAstDelegate<SqlSingleNameExpr, OraPreprocessContext>
{
    /// <summary>
    /// Case-insensitive set of the built-in procedures whose arguments still bind the counter.
    /// Names are matched after the package utilities format them.
    /// </summary>
    private static readonly HashSet<string> CallThroughBuiltInPackages = new(StringComparer.OrdinalIgnoreCase)
    {
        "DBMS_OUTPUT.PUT_LINE",
        "DBMS_OUTPUT.PUT"
    };

    private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;

    [ImportingConstructor]
    public OraNumericForLoopCounterBinding(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
    {
        this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void Visit(SqlSingleNameExpr node, OraPreprocessContext ctx)
    {
        if (!ctx.ShouldMigrateToSnowScript)
        {
            return;
        }
        var parents = ctx.GetParents();
        var name = node.GetName(NameFormat.Original);
        var isForLoopCounter = parents.Any(name, (name, parent) => parent is OraPlForLoopStatement forLoopStatement && forLoopStatement.Iterator.IterandDecl.PlsIdentifier.GetName(NameFormat.Original).Equals(name, StringComparison.OrdinalIgnoreCase));

        if (!isForLoopCounter) return;
        bool hasSqlDmlAncestor = parents.HasOfType<ISqlDml>(ctx);
        bool isCallThroughArgument = this.IsCallThroughArgument(parents, ctx);

        if (!hasSqlDmlAncestor && !isCallThroughArgument)
        {
            ctx.BindingManager.IgnoreSingleAccessBinding(node, ctx.ItemInstance);
            return;
        }

        // A counter that must not be bound is neither marked nor added to the ignore list.
        if (!ctx.BindingManager.MustNotBeBinded(node, ctx.ItemInstance))
        {
            ctx.BindingManager.MarkAsBinding(node, ctx.ItemInstance);
        }
    }

    private bool IsCallThroughArgument(ArrayList<Zenletia.Common.AST.Compound>.Array parents, OraPreprocessContext ctx)
    {
        var call = parents.FirstOfType<OraPlProcedureCall>(ctx);
        // Uses the first procedure call found among the parents. The name must lie inside that
        // call's argument list, so a call without a name or an argument list rejects it.
        if (call?.Name is not { } functionName ||
            call.ParameterList is not { Value: { } arguments } ||
            !parents.Any(arguments, (arguments, parent) => parent == arguments))
        {
            return false;
        }

        var packageName = this.oraBuiltInPackageUtils.GetPackageName(call.GetName());
        // For built-in packages only the listed procedures qualify, so DBMS_OUTPUT.PUT_LINE(i)
        // binds i while calls to other built-in procedures do not. Calls outside built-in packages
        // always qualify.
        if (this.oraBuiltInPackageUtils.IsBuiltInPkg(packageName, ctx))
        {
            var oraFunctionName = this.oraBuiltInPackageUtils.FormatBuiltInPackageName(functionName.GetName(NameFormat.Original));
            return CallThroughBuiltInPackages.Contains(oraFunctionName);
        }

        return true;
    }
}
