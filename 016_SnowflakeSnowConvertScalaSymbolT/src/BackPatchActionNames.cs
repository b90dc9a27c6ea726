/*
 * Kinds of deferred reference fixups; SclTypeSymbol registers TypeExtendedType for extended types
 * not yet serialized.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public enum BackPatchActionNames
{
    ScopeChild,
    TypeExtendedType,
    ClassReferencedType,
    ParamReferencedType,
    TypeParamBoundaryType,
    TypeParamConcreteType,
    LambdaReturnType,
    LambdaParamType,
    TypeAliasReferencedType,
    FunctionParameterType
}
