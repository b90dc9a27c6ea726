using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Class that is used to track scope for structures like Procedures and Functions that can have <see cref="SubqueryReport"/> within the ast children
    /// </summary>
    /// <typeparam name="TNode">The ast node type to be visited</typeparam>
    /// <typeparam name="TContext">The context used to track scope state</typeparam>
    public abstract class BaseScopeAssessmentVisitor<TNode, TContext>
        : BaseAssessmentVisitor<TNode, TContext>
        where TNode : class, Miberia.AnsiSql.AST.ISqlCompound
        where TContext : PreConversionAssessmentContext
    {
    }
}
