/*
 * Shared placeholder nodes built once through the emitter: a tail call on the path NullNode, and
 * an import selector with the same identifier.
 */
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow
{
    static class SclNullNodeUtils
    {
        static readonly SclEmit Scl = SclEmit.Instance;

        public static readonly SclTailCallFunction TailCallFunctionNullNode = Scl.TailCallFunction(Scl.Path1Id("NullNode"));
        public static readonly SclImportSelectorId ImportSelectorIdNullNode = Scl.ImportSelectorId("NullNode");
    }
}
