/*
 * An abstract base for Sparks compound nodes. Its constructors forward to Compound, and every
 * compound reports SparksLanguageServices.Instance as its Services.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Snowflake.CodeModeling.Spark.Script.AST
{
    /// <summary>
    /// Base compound class for Sparks language.
    /// </summary>
    public abstract class SparksCompound : Compound, ISparksCompound 
    {
        /// <summary>
        /// A public constant that is not read anywhere within this class.
        /// </summary>
        public const string NodeName = "Compound";

        #region Constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected SparksCompound(int __filler) : base(__filler) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected SparksCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected SparksCompound(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Same as the two-argument constructor with isError set to true, so any node built through
        /// it is marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected SparksCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }  

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	       
        protected SparksCompound(PlainAtom node) : base(node) { }

 
        #endregion Constructors
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        public override LanguageServices Services
		{
			get
			{
				return SparksLanguageServices.Instance;
			}
       }

        /// <summary>
        /// Reading this token during static initialization makes SparksLanguageServices initialize
        /// first.
        /// </summary>
        static Zenletia.Common.Nil InitToken = SparksLanguageServices.InitToken;
    }
}
