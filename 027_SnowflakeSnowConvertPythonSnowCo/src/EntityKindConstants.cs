/*
 * Holds fixed entity-kind labels and turns Python or Scala symbol kinds into their enum names as
 * text.
 */
using System;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    public static class EntityKindConstants
    {
        public const string FunctionReference = "Function Reference";
        public const string OperatorReference = "Operator Reference";
        public const string InterpolationReference = "Interpolation String Reference";
        public const string TypeReference = "Type Reference";

        public static string GetKind(IPySymbol symbol)
        {
            // A null symbol gives null through the ?. operator instead of throwing, and the Scala
            // overload behaves the same way.
            return symbol?.Kind.ToString();
        }

        public static string GetKind(ISclSymbol symbol)
        {
            return symbol?.Kind.ToString();
        }
    }
}
