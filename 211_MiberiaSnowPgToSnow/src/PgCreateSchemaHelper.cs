/*
 * Rewrites a CREATE SCHEMA into an array of terminated statements. The first is the schema itself,
 * rebuilt with IF NOT EXISTS, a fully qualified name and only the optional comment clause as its
 * options. After it come any statements that were embedded as schema options, in their original
 * order.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.PgToSnow;

[Export(typeof(IPgCreateSchemaHelper))]
public class PgCreateSchemaHelper : IPgCreateSchemaHelper
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly PgsEmit Pgs = PgsEmit.Instance;

    public ICompound[] ReplaceCreateSchema(SqlCreateSchema node, SfCommentClause? commentClause)
    {
        var items = new List<ICompound>();

        var newSchema = CreateNewSchema(node, commentClause);
        items.Add(Pgs.StatWithTermination(newSchema, true));

        // Options that are full statements become separate terminated statements after the schema;
        // options that are not statements are not emitted.
        foreach (var option in node.Options)
        {
            if (option is ISqlTopLevelStatement topLevelStatement)
            {
                items.Add(Pgs.StatWithTermination(topLevelStatement, true));
            }
        }

        return items.ToArray();
    }

    private static SqlCreateSchema CreateNewSchema(SqlCreateSchema node, SfCommentClause? commentClause)
    {
        var name = Sql.SchemaNameClause(Sql.SimpleName(node.GetName().GetName(NameFormat.FullyQualified)));
        List<ISqlDdlOption> options = [];

        if (commentClause != null)
        {
            options.Add(commentClause);
        }
        
        var optionsSequence = Zenletia.Common.AST.Sequence.Create(options);

        // IF NOT EXISTS is always set, and all original options are replaced by the comment clause
        // alone, or by none when it is null.
        return node.Copy(Sql.IfNotExists(true), name, optionsSequence);
    }
}
