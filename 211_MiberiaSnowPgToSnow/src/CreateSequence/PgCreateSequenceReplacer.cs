/*
 * Converts CREATE SEQUENCE for the Pg and GP source dialects into a Snowflake sequence. While the
 * children are visited, ctx.IsInsideSequence is true, and the option replacers in this folder
 * depend on that flag. The rebuilt node keeps the name, the start option, IF NOT EXISTS and the
 * options list, and it always carries the temporary-sequence issue.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
public class PgCreateSequenceReplacer : PgTopLevelObjectReplaceAstDelegate<SqlSequenceGeneratorDefinition, SqlSequenceGeneratorDefinition>
{
    protected override void BeforeChildren(SqlSequenceGeneratorDefinition node, PgToSnowContext ctx)
    {
        // The flag is set before the base call so that the child replacers see it for the whole
        // child pass.
        ctx.IsInsideSequence = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlSequenceGeneratorDefinition node, PgToSnowContext ctx)
    {
        // The flag is cleared after the children are done, so later nodes of the same types are
        // not treated as sequence items.
        ctx.IsInsideSequence = false;
        base.AfterChildren(node, ctx);
    }

    protected override bool ReplaceTopLevel(
        SqlSequenceGeneratorDefinition node,
        PgToSnowContext ctx,
        out SqlSequenceGeneratorDefinition result
    )
    {

        var options = node.Options;

        // The direct casts throw if StartOption or IfNotExists hold another node type. The two
        // null slots are left empty in the Snowflake sequence.
        result = Sf.CreateSequence(
            node.SequenceGeneratorName,
            (SqlStartOption)node.StartOption,
            (SqlIfNotExists)node.IfNotExists,
            null,
            options,
            null
        );

        // The issue is added on every call, whatever options the source had, and returning true
        // makes the rebuilt node the replacement.
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedSnowflakeTempSequence);
        return true;
    }
}
