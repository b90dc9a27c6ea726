/*
 * Search context with two flags, both true by default, for skipping child subqueries and the
 * children of compounds already collected.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.Common
{
    public class QueryChildCompoundCollectorContext : SearchContext
    {
        public bool SkipChildSubqueries { get; set; } = true;

        public bool SkipCollectedCompoundChildren { get; set; } = true;

        public QueryChildCompoundCollectorContext(ExceptionHandler exceptionHandler) : base(exceptionHandler)
        {
        }
    }
}
