/*
 * Strips the parameter list from a cursor declaration whose query binds variables, and records in
 * the context, keyed by simple qualified cursor name, how each bound name maps to a parameter
 * position; the open-statement replacer looks that entry up. BeforeChildren resets the shared
 * bound-name list and sets the inside-cursor flag, and AfterChildren clears the flag.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.Cursors;

[Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class PgCursorDeclareReplacer : ScopeReplaceAstDelegate<PgCursorDeclare, PgCursorDeclare, PgToSnowContext>
{

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void BeforeChildren(PgCursorDeclare node, PgToSnowContext ctx)
    {
        ctx.IsInsideCursor = true;
        // Cleared here so names bound in an earlier cursor declaration do not leak into this one's
        // bindings.
        ctx.CursorBoundVariableNames.Clear();
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(PgCursorDeclare node, PgToSnowContext ctx)
    {
        ctx.IsInsideCursor = false;
        base.AfterChildren(node, ctx);
    }

    #region Scope Replacement

    protected override bool ReplaceScope(PgCursorDeclare node, PgToSnowContext ctx, out PgCursorDeclare result)
    {
        // With no bound variables, any entry left under this cursor name is dropped so a later
        // OPEN is left unchanged, and the declaration is kept as is.
        if (ctx.CursorBoundVariableNames.Count == 0)
        {
            ctx.OpenCursorBindingsInformation.Remove(node.GetName().GetName(NameFormat.SimpleQualified));
            result = node;
            return true;
        }

        // Copied without its argument list; the parameter positions survive only in the bindings
        // entry built below.
        var copy = node.Copy(arguments: Option.Empty);
        var argumentsList = node.Arguments.HasValue ? node.Arguments.Value.ParametersDeclarionList : Sequence<SqlParameterDeclaration, SqlComma>.Empty;
        string cursorName = node.GetName().GetName(NameFormat.SimpleQualified);
        BuildExpandedParametersInformation(cursorName, argumentsList, ctx);
        result = copy;
        return true;
    }

    private void BuildExpandedParametersInformation(string cursorName, Sequence<SqlParameterDeclaration, SqlComma> parameterDeclarations, PgToSnowContext ctx)
    {

        List<string> parameterDeclarationNames = new List<string>();

        foreach (var parameterDeclaration in parameterDeclarations)
        {
            parameterDeclarationNames.Add(parameterDeclaration.GetParameterName().ToLower());
        }

        List<int> parameterIndexes = new();
        List<string> localVariableNameVarchars = new();

        // Positions are kept in bound-name order and matched case-insensitively; a name not found
        // gets -1 and is queued as a local. Example: parameters (a, b) and bound names [B, x, a]
        // give indexes [1, -1, 0] and locals [x]. A duplicated parameter name resolves to its
        // first position.
        foreach (var boundVariableName in ctx.CursorBoundVariableNames)
        {
            string lowerName = boundVariableName.ToLower();
            int parameterIndex = parameterDeclarationNames.IndexOf(lowerName);

            parameterIndexes.Add(parameterIndex);

            if (parameterIndex == -1)
            {
                localVariableNameVarchars.Add(boundVariableName);
            }
        }

        var openCursorBindingsInformation = new PgOpenCursorBindingsInformation
        {
            ParameterIndexes = parameterIndexes,
            LocalVariableOrProcedureParameterNames = localVariableNameVarchars
        };

        ctx.OpenCursorBindingsInformation[cursorName] = openCursorBindingsInformation;
    }

    #endregion
}
