/*
 * Abstract base for switch labels, holding the leading keyword and the trailing colon shared by
 * every label. Its constructors only store the two tokens or mark error nodes and do no null
 * checks. Copy forwards to the subclass's CopySwitchLabel, so callers get a label-typed copy
 * without knowing the concrete kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Zenletia.JavaScript.AST {
    public  abstract class JSSwitchLabel : JSCompound { 
        public readonly  JSKeyword Keyword;
        [Compound.Last]
        public readonly  JSPunctuator Colon;
    
        public  const string NodeName = "SwitchLabel";
        [ExcludeFromCodeCoverage]
        protected JSSwitchLabel(JSKeyword keyword, JSPunctuator colon, int __filler): base(0) {
            this.Keyword = keyword;
            this.Colon = colon;
        }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitchLabel(ref LocationInfo locationInfo, JSKeyword keyword, JSPunctuator colon): base(ref locationInfo, false) {
            this.Keyword = keyword;
            this.Colon = colon;
        }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitchLabel(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }
            
        [ExcludeFromCodeCoverage]
        protected JSSwitchLabel(Sequence<PlainAtom> text): base(text) { }
         
        [ExcludeFromCodeCoverage]
        protected JSSwitchLabel(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected JSSwitchLabel(PlainAtom node): base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected abstract JSSwitchLabel CopySwitchLabel(ICopyTrackerTokenSource trackerTokenSource);
        
        /// <summary>
        /// Public entry point that returns the copy produced by the subclass override.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSSwitchLabel Copy(ICopyTrackerTokenSource trackerTokenSource = null) => CopySwitchLabel(trackerTokenSource);
    }
}
