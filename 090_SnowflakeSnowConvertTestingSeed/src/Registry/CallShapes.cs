/*
 * Describes how a test invokes each kind of callable object. CallFactory maps an ObjectType to one
 * of three shared, stateless shape instances. Each shape reports its symbol type name and the
 * object type used on the target side. It also reports whether all parameters are inputs and
 * whether cursors are supported, and names the factory templates that run or prepare the call.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

internal static class CallFactory
{
    private static readonly ICallShape ProcedureShape = new ProcedureCallShape();
    private static readonly ICallShape FunctionShape = new FunctionCallShape();
    private static readonly ICallShape MacroShape = new MacroCallShape();

    /// <summary>
    /// Function and Macro get their own shapes. Procedure, null and any other value fall back to
    /// the procedure shape.
    /// </summary>
    public static ICallShape For(ObjectType? objectType) => objectType switch
    {
        ObjectType.Function => FunctionShape,
        ObjectType.Macro => MacroShape,
        _ => ProcedureShape,
    };
}

internal sealed class ProcedureCallShape : ICallShape
{
    public ObjectType ObjectType => ObjectType.Procedure;

    public string SymbolTypeName => "procedure";

    public ObjectType DefaultTargetObjectType => ObjectType.Procedure;

    public bool AllParametersAreInput => false;

    public bool SupportsCursors => true;

    public bool SignatureUsesAllArguments => false;

    public string GetRunTemplate(ILanguageServiceFactory factory, CodeUnitWithSignatureTest unit) =>
        factory.GetExecTemplate(unit);

    public string GetPreExecuteTemplate(ILanguageServiceFactory factory, CodeUnitWithSignatureTest unit) =>
        factory.GetPreExecuteTemplate(unit);
}

internal sealed class FunctionCallShape : ICallShape
{
    public ObjectType ObjectType => ObjectType.Function;

    public string SymbolTypeName => "function";

    public ObjectType DefaultTargetObjectType => ObjectType.Function;

    public bool AllParametersAreInput => true;

    public bool SupportsCursors => false;

    public bool SignatureUsesAllArguments => true;

    public string GetRunTemplate(ILanguageServiceFactory factory, CodeUnitWithSignatureTest unit) =>
        factory.GetFunctionExecTemplate(unit);

    /// <summary>
    /// Functions have no pre-execute step, so callers must handle a null template here.
    /// </summary>
    public string? GetPreExecuteTemplate(ILanguageServiceFactory factory, CodeUnitWithSignatureTest unit) => null;
}

internal sealed class MacroCallShape : ICallShape
{
    public ObjectType ObjectType => ObjectType.Macro;

    public string SymbolTypeName => "macro";

    /// <summary>
    /// A macro reports Procedure as its default target object type, while its own ObjectType stays
    /// Macro.
    /// </summary>
    public ObjectType DefaultTargetObjectType => ObjectType.Procedure;

    public bool AllParametersAreInput => true;

    public bool SupportsCursors => false;

    public bool SignatureUsesAllArguments => true;

    /// <summary>
    /// Runs through the macro exec template but uses the same pre-execute template as procedures.
    /// </summary>
    public string GetRunTemplate(ILanguageServiceFactory factory, CodeUnitWithSignatureTest unit) =>
        factory.GetMacroExecTemplate(unit);

    public string GetPreExecuteTemplate(ILanguageServiceFactory factory, CodeUnitWithSignatureTest unit) =>
        factory.GetPreExecuteTemplate(unit);
}
