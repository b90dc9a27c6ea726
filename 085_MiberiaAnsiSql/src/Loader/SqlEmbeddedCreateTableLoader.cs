/*
 * Full-analysis loader that adds only CREATE TABLE statements embedded in a procedure, which both
 * other CREATE TABLE loaders refuse.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlEmbeddedCreateTableLoader : CreateTableLoader
{

    public override int Priority => 1;

    protected override bool ShouldAddTable(AST.SqlCreateTable node, SqlSymbolLoaderContext ctx)
    {
        return ctx.IsEmbeddedInProcedure;
    }
}
