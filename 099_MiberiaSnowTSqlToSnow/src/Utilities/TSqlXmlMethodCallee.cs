using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Snow.Common.BindableDatabase;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// The three-part name check shared by the XML method families: a three-part name that is
/// not a column's method call names a function in another database.
/// </summary>
public static class TSqlXmlMethodCallee
{
    private const int DatabaseQualifiedNamePartCount = 3;

    public static bool IsFunctionInAnotherDatabase(
        ISqlName name, ICompound call, ArrayList<Compound>.Array parents, SqlSymbolKeyFactory keyFactory)
    {
        // Only exactly three parts qualify; a two- or four-part name is never treated as another
        // database's function.
        return name.Names.Count() == DatabaseQualifiedNamePartCount
            && !TableSourceScope.IsColumnMethodCallee(name, call, parents, new IdentifierNameComparer(keyFactory));
    }
}
