#nullable disable
#pragma warning disable 108, 109, 114
namespace Snowflake.SnowConvert.Python.AST
{
    /// Represents the non-terminal PySmallStat.
    /// 	PySmallStat: <derived>;
    ///Shared Definitions:
    ///    PySmallStat: PyStarExprs | PyUnsupportedStat;
    public abstract class PySmallStat: PyCompound
    {
        #region NodeName
        public const string NodeName = "SmallStat";
        #endregion
        #region Constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PySmallStat(int __filler): base(0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PySmallStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PySmallStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
        {
        }
        /// <summary>
        /// This overload always marks the node as an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PySmallStat(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PySmallStat(Zenletia.Common.AST.PlainAtom node): base(node)
        {
        }
        #endregion
    }
    
}
