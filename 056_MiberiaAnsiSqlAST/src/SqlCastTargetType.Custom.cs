/*
 * Marks SqlCast type targets as allowing decimal floating-point types.
 */
namespace Miberia.AnsiSql.AST
{
    public partial class SqlCastTargetType : ISqlExplicitTypedNode
    {
        public bool AllowsDecFloatTypeInSF
            => true;
    }
}
