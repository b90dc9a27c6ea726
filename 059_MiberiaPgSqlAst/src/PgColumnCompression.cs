/*
 * Represents a column definition option that sets the column's compression method, holding the
 * Compression keyword and the method name, and is tied to the Pg language services.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

public partial class PgColumnCompression
    : SqlCompound
        , ISqlColumnDefinitionOption
{
    // -- Compression

    // -- CompressionMethod
    public readonly PgKeyword     Compression;
    public readonly SqlName       CompressionMethod;

    public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
}
