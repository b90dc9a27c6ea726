/*
 * Holds shared placeholder Python nodes named defaultCondition, defaultExpression and
 * defaultStatement. Each node is built once and the same instance is returned on every access.
 * DefaultStatement is the default passed when label statements are set into a function body.
 */
using Miberia.Python.AST;
namespace Miberia.Snow.T12ToPython
{
    public static class PyDefaults
    {
        private static PyExpr DefaultConditionValue { get; } = PyEmit.Instance.SingleAccess(PyEmit.Instance.Name("defaultCondition"));
        public static PyExpr DefaultExpression
        {
            get
            {
                return DefaultExpressionValue;
            }
        }
        private static PyExpr DefaultExpressionValue { get; } = PyEmit.Instance.SingleAccess(PyEmit.Instance.Name("defaultExpression"));

        public static PyStat DefaultStatement
        {
            get
            {
                return DefaultStatementValue;
            }
        }
        private static PyStat DefaultStatementValue { get; } = PyEmit.Instance.ExprStat(PyEmit.Instance.SingleAccess(PyEmit.Instance.Name("defaultStatement")));

        public static PyExpr DefaultCondition
        {
            get
            {
                return DefaultConditionValue;
            }
        }
    }
}
