/*
 * Declares the abstract base for Scala definition nodes, which must report their names and a type
 * name. Its protected constructors pass each argument form straight through to SclCompound,
 * including the error-node forms.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract class SclDef : SclCompound, ISclMultipleNames
    {
        public const string NodeName = "Def";
        public abstract string[] GetNames();
        public abstract string GetTypeName();
        [ExcludeFromCodeCoverage]
        protected SclDef(int __filler) : base(0)
        { }

        [ExcludeFromCodeCoverage]
        protected SclDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SclDef(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// This location-only form always passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDef(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclDef(PlainAtom node) : base(node) { }
    }
}
