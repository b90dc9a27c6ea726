// Written for this build: VtToAnotherDataTypeReplacer lists the serial kinds SHORTSERIAL and SMALLSERIAL under SqlType
// members that the ANSI AST of this build does not have. The Vertica grammar of this build (190 parser, 101 AST)
// reports neither kind, so each gets a negative value of its own: no node matches it and the set's entries stay distinct.
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.VtToSnow.DataTypes;

public static class VtSqlTypes
{
    public const SqlType ShortSerial = (SqlType)(-1);
    public const SqlType SmallSerial = (SqlType)(-2);
}
