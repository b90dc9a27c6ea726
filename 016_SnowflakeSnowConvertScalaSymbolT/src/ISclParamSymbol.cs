/*
 * Describes a parameter symbol: flags for the implicit, generic, optional, class-parameter and
 * asterisk forms, and a type that is either resolved through a resolver or set directly.
 */
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclParamSymbol : ISclSymbol
{
    bool IsImplicit { get; }
    bool IsGeneric { get; }
    bool IsOptional { get; }
    bool IsClassParam { get; }
    bool HasAsterisk { get; }
    ISclTypeSymbol ResolveType(ISclSymbolResolver resolver);
    void SetType(ISclTypeSymbol type);
}
