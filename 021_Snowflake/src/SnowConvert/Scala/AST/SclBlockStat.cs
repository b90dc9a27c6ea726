/*
 * Declares the abstract base shared by block statement nodes; its protected constructors only
 * forward a location, error flag, raw text or atom to SclCompound.
 */
namespace Snowflake.SnowConvert.Scala.AST {
    // abstract BlockStat
    public abstract class SclBlockStat : SclCompound {
        public const string NodeName = "BlockStat";
        /// <summary>
        /// The unused int only gives this constructor a signature distinct from the others.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStat( int __filler ) : base( 0 ) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStat( ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStat( global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text ) : base( text ) {}

        /// <summary>
        /// Passes true as the error flag, so nodes built this way are error nodes carrying only a
        /// location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStat( ref global::Zenletia.Common.AST.LocationInfo locationInfo  ) : base( ref locationInfo, true ) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclBlockStat( global::Zenletia.Common.AST.PlainAtom node ) : base( node ) {}


    }
}
