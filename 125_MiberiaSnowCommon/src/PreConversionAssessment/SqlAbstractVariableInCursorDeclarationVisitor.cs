/*
 * Flags the enclosing procedural object and sets the context flag when a name inside a cursor
 * declaration resolves to a local variable or parameter; other visitors read that context flag and
 * clear it.
 */
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Collects Declared Variables used inside a cursor declaration with variables
    /// </summary>
    public abstract class SqlAbstractVariableInCursorDeclarationVisitor<TContext> 
        : BaseAssessmentVisitor<SqlExprName, TContext>
        where TContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// The parent check runs first, so symbol resolution happens only for names under a cursor
        /// declaration.
        /// </summary>
        protected sealed override bool IsApplicable(SqlExprName node, TContext ctx)
            => IsChildOfCursorDeclaration(ctx) && IsExpressionVariableOrParameter(node, ctx);

        protected sealed override void VisitLogic(SqlExprName node, TContext ctx)
        {
            ctx.AddFlagImpactingProceduralObject("CursorsWithVariablesOrParameters");
            ctx.IsCursorWithVariablesOrParameters = true;
        }

        protected virtual bool IsChildOfCursorDeclaration(TContext ctx)
            => ctx.GetParents().HasOfType<SqlCursorDeclare>(ctx);

        protected virtual bool IsExpressionVariableOrParameter(SqlExprName node, TContext ctx)
        {
            // A null result, or any other symbol kind, fails both type tests.
            ISymbol symbol = ctx.SymbolResolver.GetSymbol<ISymbol>(node.GetName(NameFormat.Fullname));
            return symbol is Miberia.AnsiSql.SymbolTable.Interfaces.ILocalVariableSymbol || symbol is Miberia.AnsiSql.SymbolTable.Interfaces.IParameterSymbol;
        }
    }
}
