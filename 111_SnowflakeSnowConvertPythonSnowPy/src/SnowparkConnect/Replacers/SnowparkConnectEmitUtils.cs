/*
 * Builds the Python AST fragments for the call snowpark_connect.server.init_spark_session(...).
 * These are the module atom, the .server access and the call tail, emitted either alone or
 * assembled into one primary.
 */
using Snowflake.SnowConvert.Python.AST;


namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers
{
    public static class SnowparkConnectEmitUtils
    {
        private static readonly PyEmit Py = PyEmit.Instance;
        private const string InitSparkSessionMethodName = "init_spark_session";
        private const string ServerInstanceName = "server";

        public static PyAtomName EmitSnowparkConnectAtomElem()
        {
            return Py.AtomName(Py.Name("snowpark_connect"));
        }

        public static PyStarExprExpr EmitInitSparkSessionStarExprExpr()
        {
            // Emits snowpark_connect.server.init_spark_session() with no arguments, wrapped as a
            // star expression.
            return Py.StarExprExpr(
                Py.FExprIf(
                    Py.PrimaryAtomElem(EmitSnowparkConnectAtomElem(), null, null, null, Zenletia.Common.AST.Sequence.Create<PyTail>(
                        Py.TailDotName(Py.DotName(ServerInstanceName)),
                        Py.TailFuncCall(
                            Py.FuncCall(InitSparkSessionMethodName))
                        )
                    )
                )
            );
        }

        public static PyTailFuncCall EmitGetSessionTailFuncCall(PyArguments? arguments = null)
        {
            // Passing null arguments gives an empty call, init_spark_session().
            return Py.TailFuncCall(
                Py.FuncCall(
                    Py.Name(InitSparkSessionMethodName),
                    null,
                    arguments,
                    null
                )
            );
        }

        public static PyPrimaryAtomElem EmitGetSessionPrimaryAtomElem(PyArguments? arguments = null, Zenletia.Common.AST.Sequence<PyTail>? additionalTails = null)
        {
            var serverInstanceDotName = EmitServerInstanceTailDotName();
            var getSessionTailFuncCall = EmitGetSessionTailFuncCall(arguments);
            
            // Extra tails are spread after the call in their own order, so the result reads
            // snowpark_connect.server.init_spark_session(args) followed by them. With null, only
            // the two fixed tails are used.
            PyTail[] tails = additionalTails == null
                ? [serverInstanceDotName, getSessionTailFuncCall]
                : [serverInstanceDotName, getSessionTailFuncCall, .. additionalTails];

            return Py.PrimaryAtomElem(
                EmitSnowparkConnectAtomElem(),
                tail: tails
            );
        }

        public static PyTailDotName EmitServerInstanceTailDotName()
        {
            return Py.TailDotName(Py.DotName(ServerInstanceName));
        }
    }
}
