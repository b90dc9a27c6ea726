/*
 * Abstract compound node base for executable object data nodes; it only adds a node name constant
 * and protected constructors that forward to DtsxCompound.
 */
using System.Diagnostics.CodeAnalysis;
using SA = Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public abstract class DtsxBaseExecutableObjectData : DtsxCompound
    {
        public const string NodeName = "BaseExecutableObjectData";

        [ExcludeFromCodeCoverage]
        protected DtsxBaseExecutableObjectData(int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected DtsxBaseExecutableObjectData(ref SA.LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected DtsxBaseExecutableObjectData(SA.Sequence<SA.PlainAtom> text) : base (text) { }
        /// <summary>
        /// Passes true as the error flag, so a node built from a location alone is marked as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxBaseExecutableObjectData(ref SA.LocationInfo locationInfo) : base (ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected DtsxBaseExecutableObjectData(SA.PlainAtom node) : base (node) { }
    }
}
