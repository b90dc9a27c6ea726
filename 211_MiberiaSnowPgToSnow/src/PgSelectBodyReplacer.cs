using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// In the case of a function tagged as "Add into to Select", we need to add an into to all the selects body of the function.
/// The into uses the OUT parameters of the function, one for each column in the select body
///
/// <code>
/// Before.
/// create function function_name (out var_a int, out var_b int, out var_c int)    	
///		returns void
///		as '
///			   select a, b, c from table1
///        ' language sql;
/// After.
/// create function function_name (out var_a int, out var_b int, out var_c int)    	
///		returns void
///		as '
///			   select a, b, c into var_a, var_b, var_c from table1
///        ' language sql;
/// </code>
/// </summary>
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
public class PgSelectBodyReplacer : SingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, PgToSnowContext>
{
    /// <summary>
    /// Instance to determine if a parameter is an OUT parameter. Optional depending on the DI available.
    /// </summary>
    internal readonly IOutParameterHelper? OutParameterHelper;

    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    [ImportingConstructor]
    public PgSelectBodyReplacer([Import(AllowDefault = true)]IOutParameterHelper? outParameterHelper)
    {
        OutParameterHelper = outParameterHelper;
    }

    /// <summary>
    /// Nesting depth of the most recently finished select, as counted in AfterChildren before the
    /// pop. NewNode decrements it, so only the outermost select reaches zero.
    /// </summary>
    private int selectCount;

    protected override bool IsApplicable(SqlSelectBody node, PgToSnowContext ctx)
    {
        // Both ancestors must be present: the enclosing function and the dollar-quoted routine
        // body that carries the "add into" decoration.
        var currentFunction = ctx.GetParents().FirstOfType<SqlCreateFunction>(ctx);

        var routineBodyDollarQuote = ctx.GetParents().FirstOfType<SqlRoutineBodyDollarQuote>(ctx);

        return
            currentFunction is not null
            && routineBodyDollarQuote is not null
            && currentFunction.GetDecorationFunctionTargetTransformation(ctx.ItemInstance) is FunctionTargetTransformation.ToSsProcedure
            && routineBodyDollarQuote.GetDecorationAddIntoToSelect(ctx.ItemInstance);
    }

    protected override void BeforeChildren(SqlSelectBody node, PgToSnowContext ctx) =>
        ctx.CurrentSelect.Push(node);

    protected override void AfterChildren(SqlSelectBody node, PgToSnowContext ctx)
    {
        // Depth is read before the pop, so a top-level select records 1 and a select nested once
        // records 2.
        selectCount = ctx.CurrentSelect.Count;
        ctx.CurrentSelect.Pop();
    }

    protected override SqlSelectBody NewNode(SqlSelectBody node, PgToSnowContext ctx)
    {
        // After the decrement the outermost select reads 0. A nested select (2 -> 1) is left
        // unchanged, so subqueries never get an INTO.
        selectCount--;

        var result = node;

        // An existing INTO is kept, so the pass does not add a second one.
        if (selectCount is 0 && node.IntoClause is null)
        {
            result = AddIntoCluase(node, ctx);
        }

        return result;
    }

    private SqlSelectBody AddIntoCluase(SqlSelectBody node, PgToSnowContext ctx)
    {
        var newColumns = new SequenceBuilder<SqlExpr, SqlComma>();
        var intoClauseVariables = new SequenceBuilder<SqlArgumentBase, SqlComma>();

        // OUT parameters are taken in declaration order and matched to select columns by position.
        var symbols = ctx.ArgumentSymbols.ToList()
            .FindAll(param => OutParameterHelper.IsOutParameter(param));

        // With no OUT parameters there is nothing to bind to, and the select is returned
        // unchanged.
        if (symbols.Count == 0)
        {
            return node;
        }

        for (var i = 0; i < node.Columns.Count; i++)
        {
            // Column i binds to the i-th OUT parameter. For example, columns a, b, c with OUT
            // var_a, var_b, var_c give INTO var_a, var_b, var_c.
            var argumentSymbol = symbols[i];

            newColumns.Add(node.Columns[i]);
            intoClauseVariables.Add(Sql.Argument(Sql.SingleNameExpr(argumentSymbol.Name)));
        }

        var intoClause = Sql.Into(intoClauseVariables.Build());

        var columns = node.SelectBodyClauses.ToBuilder();

        // The INTO goes first among the body clauses, ahead of FROM.
        columns.Insert(0, intoClause);

        return Sql.SelectBody(node.StartOptions, newColumns.Build(), columns.Build());
    }
}
