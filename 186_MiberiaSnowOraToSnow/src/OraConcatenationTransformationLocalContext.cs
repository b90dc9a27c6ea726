/*
 * Holds the dynamic SQL transformer used while transforming concatenations.
 */
namespace Miberia.Snow.OraToSnow
{
    public struct OraConcatenationTransformationLocalContext
    {
        public OraDynamicSqlTransformer DynamicSqlTransformer
        {
            get;
            set;
        }
    }
}
