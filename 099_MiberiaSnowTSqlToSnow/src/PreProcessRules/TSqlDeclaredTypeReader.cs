#nullable enable

using System.ComponentModel.Composition;
using System.Threading;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export(typeof(ITSqlDeclaredTypeReader))]
public class TSqlDeclaredTypeReader : TSqlTypeAnalyzer, ITSqlDeclaredTypeReader
{
    /// <summary>
    /// The parser is shared per instance, so calls are serialised by the lock. It is made on the
    /// first Read: a parser's constructor sets the process-wide keyword table (EnumValues.enumValues),
    /// and this part is composed in every dialect's run.
    /// </summary>
    private Miberia.Transact.Parser.TSqlParser? parser;
    private readonly Lock parserLock = new();

    [ImportingConstructor]
    public TSqlDeclaredTypeReader()
    {
    }

    /// <inheritdoc />
    public SqlSymbolType? Read(string typeName)
    {
        SqlDataType? dataType;
        using (parserLock.EnterScope())
        {
            parser ??= new(null, false);
            dataType = parser.ParseDataType(typeName);
        }

        // Unparseable type names return null instead of throwing.
        return dataType is null ? null : Read(dataType);
    }

    /// <inheritdoc />
    public SqlSymbolType? Read(SqlDataType dataType) => CreateType(dataType);
}
