namespace Miberia.AnsiSql.AST;

partial class SqlEmit
{
}
