using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    [Compound("MergeInsertBaseBody")]
    public abstract partial class SqlMergeInsertBaseBody : SqlCompound
    {
    }
}
