/*
 * Base for replacers that turn a call written as F(@ObjectId, @DatabaseId) inside a procedural
 * block into a bound expression name. IsApplicable checks both conditions and stops the visitor
 * from descending into the call. Subclasses then call Replace with their binding name, which
 * builds the result and appends the binding to the context.
 */
using Miberia.AnsiSql.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    public abstract class TSqlFunctionToBindedExprName
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExprName, TSqlEmbeddedStatementContext>
    {
        protected const string OBJECTID = "@ObjectId"; 
        protected const string DATABASEID = "@DatabaseId";
        
        public override PriorityLevel SCPriority => PriorityLevel.Medium;
        
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlEmbeddedStatementContext context)
        {
            var applicable = context.IsEmbeddedInProceduralBlock && AreValidParameters(node);
            if (applicable)
            {
                // Children are skipped because the whole call is replaced, so its arguments must
                // not be rewritten on their own.
                context.Visitor.SkipChildren();
            }

            return applicable;
        }

        protected bool Replace(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx, string bindingName, out SqlExprName result)
        {
            // The node's bound expression becomes the result, and the named binding is appended to
            // any bindings already collected. The method always reports success.
            result = BindingTransformer.Instance.EmitBindedExpression(node);
            JSExpr resultBinded = BindingTransformer.Instance.CreateBinding(bindingName);
            ctx.Bindings.Add(resultBinded);
            return true;
        }

        protected bool AreValidParameters(SqlFunctionExpr function)
        {
            // A missing argument, or one that is not a SqlArgument, yields null and fails the
            // check.
            var arg0Expr = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 0)?.Expr;
            var atNameExpr0 = arg0Expr as TSqlAtNameExpr;
            var arg1Expr = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 1)?.Expr;
            var atNameExpr1 = arg1Expr as TSqlAtNameExpr;
            var objectIdParam = atNameExpr0 is not null && atNameExpr0.Name.Text.Equals(OBJECTID, System.StringComparison.OrdinalIgnoreCase);
            var databaseIdParam = atNameExpr1 is not null &&  atNameExpr1.Name.Text.Equals(DATABASEID, System.StringComparison.OrdinalIgnoreCase);
            
            // The order matters and case does not: F(@objectid, @DATABASEID) matches, but
            // F(@DatabaseId, @ObjectId) does not.
            return objectIdParam && databaseIdParam;
        }
    }
}
