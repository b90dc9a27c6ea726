/*
 * Provides display labels for reference kinds and turns a symbol's kind into the name of its enum
 * member.
 */
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.SparkSnow.Common;

public static class EntityKindConstants
{
    public const string FunctionReference = "Function Reference";
    public const string OperatorReference = "Operator Reference";
    public const string InterpolationReference = "Interpolation String Reference";
    
    public const string TypeReference = "Type Reference";

    public static string GetKind(ISclSymbol symbol)
    {
        // A null symbol yields a null kind instead of throwing.
        if (symbol == null)
        {
            return null;
        }
        return symbol.Kind.ToString();
    }
}
