using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// This preprocess checks every occurrence of dollar quote inside a function and if its inside block contains only one
    /// statement and it's a SELECT or a RETURN statement. Then the preprocess will decorate the function to be target as
    /// an inline SQL expression UDF. Otherwise, it will be marked to be target as a stored procedure.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlRoutineBodyDollarQuoteInsideFunctionPreProcess
        : BaseSearchAstDelegate<ISqlRoutineBodyBoundary, PreProcessContext>
    {
        protected override bool IsApplicable(ISqlRoutineBodyBoundary node, PreProcessContext ctx)
        {
            return ctx is { IsInsideFunction: true, FunctionTargetTransformation: FunctionTargetTransformation.Undefined };
        }

        protected override void EnterNodeLogic(ISqlRoutineBodyBoundary node, PreProcessContext ctx)
        {
            var statements = node.GetStatements();
            // For example, a body holding only `SELECT 1;` becomes an inline function, while a
            // body with two statements becomes a procedure.
            if (statements.Count is 1
                && statements[0] is ISqlStatementWithTermination statementWithTermination
                && IsStatementSupported(statementWithTermination.GetStatement()))
            {
                ctx.FunctionTargetTransformation = FunctionTargetTransformation.ToSqlInlineFunction;
                return;
            }

            ctx.FunctionTargetTransformation = FunctionTargetTransformation.ToSsProcedure;
        }

        private bool IsStatementSupported(ISqlStatement statement)
        {
            return statement switch
            {
                SqlSelect => true,
                SqlCompoundStat compound => compound.Statements.HasOnlyReturnStatement(out _),
                _ => false
            };
        }
    }
}
