/*
 * Converts an UPDATE inside a FORALL that uses the default transformation. It prepends a FROM
 * option whose derived table is a subquery over the index source from the injected builder. The
 * start, target table and SET clause are carried over unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;



namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class OraToSSDefaultForAllUpdateReplacer(
    [Import(AllowDefault = true)] IForAllSelectBuilder forAllSelectBuilder
) : OraToSSSingleReplaceAstDelegate<SqlUpdateStatement, SqlUpdateStatement, OraForAllToSnowContext>
{
    private readonly IForAllSelectBuilder ForAllSelectBuilder = forAllSelectBuilder;

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool CustomIsApplicable(SqlUpdateStatement node, OraForAllToSnowContext context)
        => context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Default;

    protected override SqlUpdateStatement NewNode(SqlUpdateStatement node, OraForAllToSnowContext ctx)
    {
        var base64VarIndex = ForAllSelectBuilder.GetTableIndexGenerator(ctx);

        var newTableRefernces = Sequence.Create<SqlFromElement, SqlComma>(
            Sql.DerivedTableFactor(Sql.SubQuery(base64VarIndex, true, true))
        );

        var newUpdateFromOption = Sql.UpdateFromOption(
            Sql.FromClause(true, newTableRefernces)
        );

        var newUpdateOptions = new SequenceBuilder<SqlUpdateOption>(node.UpdateOptions);
        // Inserting at position 0 puts the new FROM ahead of every option the original statement
        // already had, and those keep their relative order.
        newUpdateOptions.Insert(0, newUpdateFromOption);

        return Sql.UpdateStatement(
            node.UpdateStart,
            node.TargetTable,
            node.SetClause,
            newUpdateOptions.Build()
            );
    }
}
