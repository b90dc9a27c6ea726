/*
 * Compound nodes that name a context and by default do not behave as a schema.
 */
namespace Miberia.AnsiSql.AST
{
    public interface ISqlUse : ISqlCompound
    {
        ISqlName GetContextName();

        bool BehavesAsSchema => false;
    }
}
