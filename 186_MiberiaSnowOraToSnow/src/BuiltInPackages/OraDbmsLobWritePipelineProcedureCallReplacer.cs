/*
 * Rewrites Oracle DBMS_LOB calls that build a LOB piece by piece into plain Snowflake statements.
 * CustomIsApplicable accepts a call only by its member name, its resolved built-in package and its
 * locator argument. NewNode then comments out OPEN and CLOSE calls with a warning, pairs the
 * locator with an empty string for CREATETEMPORARY, and for WRITEAPPEND pairs it with itself
 * concatenated with a SUBSTR of the buffer. Both methods split the qualified call name the same
 * way to find the member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.BuiltInPackages;

/// <summary>
/// Registered through MEF under the "Ora-&gt;Snow" contract, so the composition container discovers
/// it as an AST delegate.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraDbmsLobWritePipelineProcedureCallReplacer : OraToSSSingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>
{
    /// <summary>
    /// The locator is the first argument for every handled member; WRITEAPPEND also needs the
    /// amount second and the buffer third.
    /// </summary>
    private const int LocArgumentIndex = 0;
    private const int WriteAppendAmountArgumentIndex = 1;
    private const int WriteAppendBufferArgumentIndex = 2;

    /// <summary>
    /// Index 0 of the split gives the package name and index 1 the member, e.g.
    /// "DBMS_LOB.WRITEAPPEND" gives "WRITEAPPEND".
    /// </summary>
    private static readonly string DbmsLobPackage = "DBMS_LOB.CREATETEMPORARY".Split('.')[0];
    private static readonly string CreateTemporaryMember = "DBMS_LOB.CREATETEMPORARY".Split('.')[1];
    private static readonly string WriteAppendMember = "DBMS_LOB.WRITEAPPEND".Split('.')[1];
    /// <summary>
    /// OPEN and CLOSE are matched case-insensitively and are only commented out, never rewritten.
    /// </summary>
    private static readonly HashSet<string> ResourceMembers = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "DBMS_LOB.OPEN".Split('.')[1],
        "DBMS_LOB.CLOSE".Split('.')[1]
    };

    private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;

    public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

    [ImportingConstructor]
    public OraDbmsLobWritePipelineProcedureCallReplacer(
        [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
    {
        this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
    }

    protected override bool CustomIsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        // Keeps the last dotted segment, so both qualified and unqualified calls yield the bare
        // member name.
        var calledMember = node.Name.GetName(NameFormat.FULL_QUALIFIED).Split('.').Last();
        if (!IsWritePipelineMember(calledMember))
        {
            return false;
        }

        // The package must resolve to DBMS_LOB and be a built-in in this context, so a user
        // package with the same member names is not matched.
        var packageName = oraBuiltInPackageUtils.GetBuiltInPackageName(oraBuiltInPackageUtils.GetPackageName(node.Name));
        if (!DbmsLobPackage.Equals(packageName, StringComparison.OrdinalIgnoreCase)
            || !oraBuiltInPackageUtils.IsBuiltInPkg(packageName, ctx))
        {
            return false;
        }

        // OPEN and CLOSE need no argument checks because their arguments are dropped with the
        // commented-out call.
        if (ResourceMembers.Contains(calledMember))
        {
            return true;
        }

        var arguments = node.ParameterList.Value?.Arguments;
        var locExpr = arguments?.GetArgumentAt(LocArgumentIndex)?.GetExpr();
        // The locator must be a name, because the rewrite assigns the new value to it.
        if (locExpr is not ISqlName)
        {
            return false;
        }

        var isWriteAppend = calledMember.Equals(WriteAppendMember, StringComparison.OrdinalIgnoreCase);
        var isBlobLocator = OraTypeSolver.Instance.GetType(
            locExpr,
            key => ctx.SymbolResolver.GetSymbol(key),
            recursionContext: null) == SqlType.Blob;
        // For a BLOB locator, WRITEAPPEND is never rewritten, and CREATETEMPORARY is rewritten
        // only when the locator is a local variable or parameter of the current routine.
        if (isBlobLocator
            && (isWriteAppend || !IsAssignableBlobLocator(locExpr, ctx)))
        {
            return false;
        }

        if (isWriteAppend)
        {
            // Both amount and buffer must be present; NewNode repeats this check and returns the
            // call unchanged if either is missing.
            return arguments?.GetArgumentAt(WriteAppendAmountArgumentIndex)?.GetExpr() != null
                   && arguments.GetArgumentAt(WriteAppendBufferArgumentIndex)?.GetExpr() != null;
        }

        return true;
    }

    protected override void BeforeChildren(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        // For OPEN and CLOSE, false is passed to SkipChildren before the base handling runs.
        if (ResourceMembers.Contains(node.Name.GetName(NameFormat.FULL_QUALIFIED).Split('.').Last()))
        {
            ctx.Visitor.SkipChildren(false);
        }

        base.BeforeChildren(node, ctx);
    }

    protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        var calledMember = node.Name.GetName(NameFormat.FULL_QUALIFIED).Split('.').Last();
        if (ResourceMembers.Contains(calledMember))
        {
            // Adds a warning prefix naming the call and comments it out, then returns the same
            // node so the statement stays in the output as a comment.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TEMP_COMMENTED_CODE_FROM_ORACLE_DBMS_LOB, CommentPos.Prefix, node.Name.GetName(NameFormat.WITHOUT_QUOTING));
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);
            return node;
        }

        var locExpr = node.ParameterList.Value?.Arguments.GetArgumentAt(LocArgumentIndex)?.GetExpr();
        if (locExpr is not ISqlName locName)
        {
            return node;
        }

        var targetExpr = Sql.SimpleName(locName.GetName(NameFormat.WITHOUT_QUOTING));
        if (calledMember.Equals(WriteAppendMember, StringComparison.OrdinalIgnoreCase))
        {
            var arguments = node.ParameterList.Value?.Arguments;
            var amountExpr = arguments?.GetArgumentAt(WriteAppendAmountArgumentIndex)?.GetExpr();
            var bufferExpr = arguments?.GetArgumentAt(WriteAppendBufferArgumentIndex)?.GetExpr();
            if (amountExpr is null || bufferExpr is null)
            {
                return node;
            }

            // SUBSTR(buffer, 1, amount) keeps the first amount characters; WRITEAPPEND(l, 3,
            // 'abcdef') becomes l paired with l || SUBSTR('abcdef', 1, 3), which appends 'abc'.
            var substrFunction = Sql.FunctionExpr(
                Sql.SingleNameExpr("SUBSTR"),
                Sql.ArgumentList(
                    Sql.Argument(bufferExpr),
                    Sql.Argument(Sql.LiteralExpr(1)),
                    Sql.Argument(amountExpr)));

            return Sf.AssignStat(
                targetExpr,
                Sql.Concatenation(locExpr, substrFunction));
        }

        // CREATETEMPORARY resets the locator to an empty string, so later WRITEAPPEND
        // concatenations start from nothing.
        return Sf.AssignStat(targetExpr, Sql.LiteralExpr(string.Empty));
    }

    private bool IsWritePipelineMember(string member)
    {
        return member.Equals(CreateTemporaryMember, StringComparison.OrdinalIgnoreCase)
               || member.Equals(WriteAppendMember, StringComparison.OrdinalIgnoreCase)
               || ResourceMembers.Contains(member);
    }

    private static bool IsAssignableBlobLocator(SqlExpr locExpr, OraToSnowContext ctx)
    {
        // A locator marked with a parent package is excluded, as is any name that is not a single
        // name.
        if (locExpr is not ISqlSingleNameExpr sqlName
            || !string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(locExpr, ctx.ItemInstance)))
        {
            return false;
        }

        var locName = sqlName.GetName(NameFormat.WITHOUT_QUOTING);
        if (ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(locName) is null
            && ctx.SymbolResolver.GetSymbol<IParameterSymbol>(locName) is null)
        {
            return false;
        }

        return IsDeclaredInCurrentRoutine(ctx.SymbolResolver.KeyFactory.CreateKey(locName), ctx);
    }

    private static bool IsDeclaredInCurrentRoutine(Miberia.Common.SymbolTable.Interfaces.ISymbolKey key, OraToSnowContext ctx)
    {
        // Returns false when there is no scope stack, so a BLOB CREATETEMPORARY is then left
        // unchanged.
        var symbolStack = ctx.SymbolResolver.ScopeStack;
        if (symbolStack is null)
        {
            return false;
        }

        // Each scope is searched for the key before the routine boundary test, so symbols in the
        // routine's own scope count. The walk stops at the first function or procedure scope, and
        // symbols beyond it are not counted.
        foreach (var scope in symbolStack.Select(entry => entry.Item1))
        {
            if (scope.Symbols.Any(symbol => symbol.Key.Equals(key)))
            {
                return true;
            }

            if (scope is IFunctionSymbol or IProcedureSymbol)
            {
                return false;
            }
        }

        return false;
    }
}
