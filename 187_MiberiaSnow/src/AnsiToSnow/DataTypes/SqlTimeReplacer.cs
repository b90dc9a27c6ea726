/*
 * Removes or comments out WITH and WITHOUT TIME ZONE clauses on TIME types for the exported
 * dialects when converting to Snowflake. IsApplicable admits only TIME nodes that carry such a
 * clause. NewNode then either keeps the node with its WITH clause commented out and flagged, or
 * returns a copy for any other keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System;
using System.Collections.Immutable;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

/// <summary>
/// Replacer that handles SQL time types with timezone clauses.
/// Single responsibility: Remove unsupported timezone clauses from time types.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class SqlTimeReplacer : SingleReplaceAstDelegate<SqlTime, SqlTime, ToSnowContext>
{
    private const string With = "WITH";
    protected override bool IsApplicable(SqlTime node, ToSnowContext context)
    {
        return node.WithWithoutTimeZone.HasValue;
    }

    protected override SqlTime NewNode(SqlTime node, ToSnowContext ctx)
    {
        // The EWI is anchored to the clause of the untransformed node taken from ctx.OriginalNode,
        // while the keyword is read from the node being rewritten.
        SqlWithWithoutTimeZone withWithoutTimeZone = ((SqlTime)(ctx.OriginalNode)).WithWithoutTimeZone.Value;
        string withOrWithoutKeyword = node.WithWithoutTimeZone.Value.WithOrWithoutKeyword.Text;
        SqlTime newNode = node;

        // Case is ignored, so "with" and "WITH" both take this branch; WITHOUT or any other
        // keyword goes to the copy branch.
        if (withOrWithoutKeyword.Equals(With, StringComparison.OrdinalIgnoreCase))
        {
            EwiProcessor.AddEwiDecoration(newNode.WithWithoutTimeZone.Value, withWithoutTimeZone, ctx, IssueName.DataTypeTranslated);
            // Comment out the entire WITH TIME ZONE clause since it's not supported in Snowflake
            PrettyPrinter.CommentOut(ctx.ItemInstance, newNode.WithWithoutTimeZone.Value);
        }
        else
        {
            // This branch adds no EWI; it returns a copy built with Copy(null, Option.Empty)
            // instead of the incoming node.
            newNode = node.Copy(null, Option.Empty);
        }
        return newNode;
    }
}
