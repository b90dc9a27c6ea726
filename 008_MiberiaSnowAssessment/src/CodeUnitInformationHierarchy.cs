/*
 * Tracks nested code units as a stack while a file is walked, and answers questions about the
 * current, outermost and enclosing units. CodeUnitInformationResolver derives a node's category,
 * type, name and deployment order from the node, its decorations and the context. The Ora subclass
 * changes only how the highest unit is chosen under a package body.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.Assessment;

public class CodeUnitInformationHierarchy
{
    /// <summary>
    /// Stack enumeration runs from the top down, so the first item is the innermost unit and the
    /// last is the outermost.
    /// </summary>
    protected Stack<CodeUnitInformation> CodeUnitStack { get; } = new();

    public CodeUnitInformation? GetCurrentCodeUnit() => CodeUnitStack.TryPeek(out var peek) ? peek : null;

    public void Push(CodeUnitInformation codeUnit)
    {
        // A null unit is ignored, so it adds nothing for a later Pop to remove.
        if (codeUnit is null)
            return;

        CodeUnitStack.Push(codeUnit);
    }

    public CodeUnitInformation? Pop() => CodeUnitStack.TryPop(out var pop) ? pop : null;

    public virtual IEnumerable<CodeUnitInformation> GetCodeUnits() => CodeUnitStack;

    /// <summary>
    /// LastOrDefault returns the bottom of the stack, the outermost unit, or null when the stack is
    /// empty.
    /// </summary>
    public virtual CodeUnitInformation? GetHighestCodeUnit() => CodeUnitStack.LastOrDefault();

    public bool HasCodeUnits() => CodeUnitStack.Any();
}

public class CodeUnitInformationResolver(IObjectDefinition objectDefinition) : ICodeUnitInformationResolver
{
    /// <summary>
    /// Non-code units are "OTHER"; a code unit's own category wins, and the node's decoration is
    /// used only when that category is empty.
    /// </summary>
    public string GetCodeUnitCategory(ICompound node, IDecorable itemInstance)
    {
        if (node is not ISqlCodeUnit codeUnit)
            return "OTHER";

        return !string.IsNullOrEmpty(codeUnit.CodeUnitCategory)
            ? codeUnit.CodeUnitCategory
            : node.GetCodeUnitCategory(itemInstance);
    }

    public string GetCodeUnitType(ICompound node, ISnowReportContext ctx)
    {
        // A file ending in ".script.sql", in any letter case, makes every unit in it a "SCRIPT",
        // whatever the node is.
        if (ctx.CurrentFileName?.EndsWith(".script.sql", StringComparison.OrdinalIgnoreCase) == true)
            return "SCRIPT";

        return node is ISqlCodeUnit codeUnit
            ? codeUnit.GetElementKind().GetFriendlyName()
            : "ROOT";
    }

    public string GetCodeUnitName(ICompound node, ISnowReportContext ctx)
    {
        // Error nodes are named after their type, so type X gives "X-Error".
        if (node.IsError)
            return GetCodeUnitType(node, ctx) + "-Error";

        return node is ISqlNamedElement namedElement
            ? namedElement.GetName()?.GetName() ?? "N/A"
            : "N/A";
    }

    public TopLevelType GetTopLevelObjectType(ICompound node, ISnowReportContext ctx) =>
        objectDefinition.GetTopLevelType(node, ctx);

    public string GetDeploymentOrder(ICompound node, IDecorable itemInstance)
    {
        // A topological level of -1 is reported as "N/A", and any other level as its number, so 2
        // gives "2".
        var hierarchy = node.GetDecorationTopologicalLevel(itemInstance);
        return hierarchy == -1
            ? "N/A"
            : hierarchy.ToString();
    }
}

public class OraCodeUnitInformationHierarchy : CodeUnitInformationHierarchy
{
    /// <summary>
    /// When the outermost unit is a package body and at least one unit sits above it, the unit just
    /// above is returned if it is a procedure or function definition. For a bottom-to-top stack of
    /// package body, procedure and inner block, the procedure is returned.
    /// </summary>
    public override CodeUnitInformation? GetHighestCodeUnit()
    {
        if (!CodeUnitStack.Any())
            return null;

        var contextCodeUnit = CodeUnitStack.Last();
        if (CodeUnitStack.Count > 1 &&
            contextCodeUnit.OriginalNode is OraCreatePackageBody)
        {
            // ToArray lists from the top, so [^2] is the second unit from the bottom.
            var stackSnapshot = CodeUnitStack.ToArray();
            var inBetweenCodeUnit = stackSnapshot[^2];
            if (inBetweenCodeUnit?.OriginalNode is
                OraPlProcedureDefinition or OraPlFunctionDefinition)
                return inBetweenCodeUnit;
        }

        return contextCodeUnit;
    }
}
