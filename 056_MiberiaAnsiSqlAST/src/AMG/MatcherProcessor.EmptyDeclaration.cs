using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
#pragma warning disable S1066, S3776, S6561
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    }
#pragma warning restore S1066, S3776, S6561
}
