namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>The goto shapes a caller of <see cref="TSqlForwardGotoSkipShape"/> lets it claim.</summary>
[Flags]
public enum TSqlStructuredGotoShapes
{
    None = 0,
    IfElseSections = 1,
    ExitSections = 2,
    FallThroughSections = 4,
    FunctionBody = IfElseSections | ExitSections | FallThroughSections,
    ForwardSkips = 8 | FunctionBody,
}
