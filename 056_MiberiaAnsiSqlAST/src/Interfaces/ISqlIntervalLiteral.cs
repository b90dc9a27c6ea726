/*
 * Gives an interval literal's sign, string form and interval qualifier.
 */
namespace Miberia.AnsiSql.AST.Interfaces
{
    public interface ISqlIntervalLiteral : ISqlCompound
    {
        SqlSign GetSign();
        string GetStringRepresentation();
        SqlIntervalQualifier GetIntervalQualifier();
    }
}
