namespace Miberia.AnsiSql.AST {
    
    
    public abstract class SqlJsonTableBehaviorStart : Miberia.AnsiSql.AST.SqlCompound {
        
        public const string NodeName = "JsonTableBehaviorStart";
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTableBehaviorStart(int __filler) : 
                base(0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTableBehaviorStart(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTableBehaviorStart(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTableBehaviorStart(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SqlJsonTableBehaviorStart(Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
        }
    }
}
