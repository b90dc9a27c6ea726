/*
 * Abstract base for Scala type nodes in the syntax tree. It adds only a node name constant and
 * protected constructors that forward to SclCompound; the overload taking just a location passes
 * true, marking an error node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract class SclType : SclCompound
{
    public const string NodeName = "Type";

    [ExcludeFromCodeCoverage]
    protected SclType(int __filler) : base(default(int)) { }
    [ExcludeFromCodeCoverage]
    protected SclType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected SclType(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected SclType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SclType(PlainAtom node) : base(node) { }
}
