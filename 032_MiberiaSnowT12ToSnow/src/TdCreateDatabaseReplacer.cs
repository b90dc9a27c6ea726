/*
 * Builds a standard CREATE DATABASE from the source statement. Only the name is carried over. The
 * output always has IF NOT EXISTS, no OR REPLACE, no TRANSIENT and an empty option list, whatever
 * the source specified.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.T12Data.Sql.Ast.TdCreateDatabase,
    Miberia.AnsiSql.AST.SqlCreateDatabase,
    Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext
>;
namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCreateDatabaseReplacer :
    TdBaseTopLevelReplaceAstDelegate<
        TdCreateDatabase,
        SqlCreateDatabase
    >
    {
        protected override SqlCreateDatabase NewNode(TdCreateDatabase node, T12ToSnowReplacerContext ctx)
        {
            var name = node.Name;
            // IF NOT EXISTS is set unconditionally rather than taken from the source node.
            var ifNotExists = Sql.IfNotExists(true);
            var databaseOptions = Sequence<ISqlDdlOption>.Empty;

            // Passing null for orReplace and transient leaves both modifiers out of the generated
            // statement.
            return Sf.CreateStandardDatabase(
                name,
                orReplace: null,
                transient: null,
                ifNotExists,
                databaseOptions
            );
        }
    }
}
