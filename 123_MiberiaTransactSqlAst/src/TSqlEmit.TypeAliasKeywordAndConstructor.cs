/*
 * Creates T-SQL type alias keyword nodes whose emit metadata carries the T-SQL language services
 * and optional comments; the constructor also configures how comma separators are made.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;
public partial class TSqlEmit : Emit
{

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlTypeAliasKeyword TypeAliasKeyword(TSqlTypeAlias kind, Comments? comments = null)
    {
        var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
        return new TSqlTypeAliasKeyword(kind, ref md);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    TSqlEmit() : base()
    {
        // The assignment is static, so it sets the comma factory for every use of
        // SeparatorFactory<SqlComma>, not just for this instance.
        SeparatorFactory<SqlComma>.NewSeparator = () => SqlEmit.Instance.Comma();
    }
}
