namespace Miberia.Snow.RSToSnow
{
    public static class RSDynamicSql
    {
        /// <summary>
        /// True when the current node is within a dynamic SQL context which may be either directly embedded in a
        /// procedural block, or within the scope of a dynamic construct.
        /// </summary>
        public static bool IsDynamicSql(RSToSnowContext context)
        {
            // Either flag alone is enough to count as dynamic SQL.
            return context.IsEmbeddedInProceduralBlock || context.IsInsideDynamicSqlBlock;
        }
    }
}
