namespace Miberia.BQ.Sql.Ast
{
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    namespace AMG
    {
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
        }
    }
}
