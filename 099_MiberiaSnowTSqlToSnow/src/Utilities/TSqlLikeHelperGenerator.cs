/*
 * Gives T-SQL conversion one lazily created, shared instance of the inherited LIKE helper
 * generator; it adds no members of its own.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public class TSqlLikeHelperGenerator : LikeHelperGenerator
    {
        private static TSqlLikeHelperGenerator instance;

        public static TSqlLikeHelperGenerator Instance
        {
            get
            {
                return instance = instance ?? new TSqlLikeHelperGenerator();
            }
        }

    }
}
