/*
 * Abstract base for Snowflake timestamp nodes, built on the ANSI SQL date-time node. Every
 * constructor reads InitToken, so Snowflake language services are initialized before any such node
 * exists. Services points these nodes at the Snowflake instance.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast;
using ValueType = Miberia.AnsiSql.AST.SqlType;

public abstract class SfTimestampTime: Miberia.AnsiSql.AST.SqlDateTime
{
    public new const string NodeName = "TimestampTime";

    private static readonly Nil InitToken = SfLanguageServices.InitToken;

    [ExcludeFromCodeCoverage]
    protected SfTimestampTime(int __filler) : base(0)
    {
        // Reading the static field forces this type's static initialization, since the class has
        // no static constructor.
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampTime(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampTime(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampTime(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    public override LanguageServices Services => SfLanguageServices.Instance;
}
