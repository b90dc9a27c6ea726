/*
 * Abstract syntax-node type with no children of its own, only the NodeName constant and protected
 * constructors. Each constructor forwards its arguments straight to PyCompound.
 */
#pragma warning disable
namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyLambdaParams : PyCompound
    {
        public const string NodeName = "LambdaParams";

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParams(int __filler) : base(0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParams(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParams(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParams(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyLambdaParams(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
    }
}
