/*
 * Replaces the local declaration of a refcursor out argument with a Snowflake RESULTSET
 * declaration. The new name is the first declared variable name plus "_res", so cur1 becomes
 * cur1_res. The high priority value and the visitor call in BeforeChildren set how this replacer
 * runs alongside the others.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Replaces local variable declarations of <c>refcursor out</c> arguments with Snowflake
/// <c>resultset</c> declarations.
/// </summary>
/// <remarks>
/// The new <c>resultset</c> variable is named <c>&lt;param&gt;_res</c>.
/// </remarks>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRefcursorOutDeclareReplacer : SingleReplaceAstDelegate<PgLocalVariableDeclare, ISqlDeclarationItem, RSToSnowContext>
{
    private const string ResultSetVariableSuffix = "_res";

    public override PriorityLevel SCPriority => (PriorityLevel)100;

    protected override void BeforeChildren(PgLocalVariableDeclare node, RSToSnowContext ctx)
    {
        // Asks the visitor not to skip this declaration's children, so nested nodes are still
        // visited.
        ctx.Visitor.SkipChildren(false);
    }

    protected override bool IsApplicable(PgLocalVariableDeclare node, RSToSnowContext context)
        => RSDecorations.IsRefcursorOutArgDeclare(node, context.ItemInstance);

    protected override ISqlDeclarationItem NewNode(PgLocalVariableDeclare node, RSToSnowContext ctx)
    {
        // Only the first name is used, so any other names in the same declaration get no resultset
        // of their own.
        var paramName = node.VariablesNames.Names.First.GetName(NameFormat.SimpleQualified);
        var resultSetVariableName = Sql.SimpleName(paramName + ResultSetVariableSuffix);
        return Sf.ResultsetDeclaration(resultSetVariableName);
    }
}
