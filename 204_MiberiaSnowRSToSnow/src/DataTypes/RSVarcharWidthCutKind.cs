/*
 * Lists the kinds of VARCHAR width cut, from none to unverified text.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow.DataTypes;

public enum RSVarcharWidthCutKind
{
    None,
    Characters,
    Bytes,
    UnverifiedCharacters,
    UnverifiedText,
}
