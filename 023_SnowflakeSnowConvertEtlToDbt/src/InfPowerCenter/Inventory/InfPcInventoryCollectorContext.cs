/*
 * Tracks where the inventory walk currently is: a stack of name parts that are joined into dotted
 * full names, and a stack of categories whose top labels each entry, starting with "Repository".
 * Each push must be matched by a pop, because popping an empty stack throws.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

public class InfPcInventoryCollectorContext : SearchContext
{
    public IEtlAssessmentBuilderForFile BuilderForFile { get; }

    Stack<string> category = new();

    Stack<string> parts = new();

    public InfPcFolder? CurrentFolder { get; set; }

    public ILogger Logger { get; }

    public InfPcInventoryCollectorContext(
        ILogger logger,
        IEtlAssessmentBuilderForFile builderForFile,
        ExceptionHandler exceptionHandler) : base(exceptionHandler)
    {
        BuilderForFile = builderForFile;
        Logger = logger;
        category.Push("Repository");
    }

    public void PushNamePart(string part)
        => parts.Push(part);

    public void PopNamePart()
        => parts.Pop();

    /// <summary>
    /// Reverse puts the oldest part first. Parts pushed as "F" then "M" give "F.M.x" for element x,
    /// and with no parts the result is ".x".
    /// </summary>
    public string FormatFullName(string elementName)
        => $"{string.Join(".", parts.Reverse())}.{elementName}";

    public void PushCategory(string part)
        => category.Push(part);

    public void PopCategory()
        => category.Pop();

    public string GetCategory()
        => category.Peek();
}
