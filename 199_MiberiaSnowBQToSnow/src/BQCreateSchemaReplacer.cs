#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// <para>BQ - CREATE SCHEMA includes tagging information at the end of the schema name.</para>
/// <para>SNOW - Tagging information is included in its own statement UPDATE. The name is replaced.</para>
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQCreateSchemaReplacer : BQTopLevelObjectReplaceAstDelegate<SqlCreateSchema, SqlCreateSchema>
{
    // By applying tagging before replacing the identifier, it can be done here instead of overriding tagging methods.
    protected override bool ReplaceTopLevel(SqlCreateSchema node, BQToSnowContext ctx, out SqlCreateSchema result)
    {
        // The tag comment is added as a DDL option before the schema is copied, so the new node
        // carries it.
        List<ISqlDdlOption> options = node.Options.ToList();
        ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(options, ctx);
        // Only the options are replaced; default and null leave the other parts of the copy as
        // they are.
        result = node.Copy(default, null, Sequence.Create(options), ctx);
        return true;
    }
}
