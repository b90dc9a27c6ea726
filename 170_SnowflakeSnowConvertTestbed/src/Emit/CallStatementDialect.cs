/*
 * Renders an exec statement as a CALL with comma-separated arguments, where output arguments
 * become NULL placeholders and all others go through RenderScalar.
 */
using System.Linq;
namespace Snowflake.SnowConvert.Testbed.Emit
{
    internal class CallStatementDialect : ExecStatementDialectBase
    {
        protected sealed override string RenderProcedureCall(ExecStatement statement)
        {
            return $"CALL {statement.CallTarget}({string.Join(", ", statement.Args.Select(RenderArg))})";
        }

        private static string RenderArg(ExecArg arg)
        {
            return arg.Kind == ExecArgKind.Output ? "NULL" : RenderScalar(arg);
        }
    }
}
