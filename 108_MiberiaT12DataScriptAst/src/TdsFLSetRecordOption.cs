/*
 * Serves as the abstract base for the optional option part of a SET RECORD statement. It adds no
 * members of its own and only forwards each way of building a node to TdsCompound: normal, error
 * by location or text, and single atom.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.T12Data.Script.Ast
{
    public abstract class TdsFLSetRecordOption : TdsCompound, IFLoadAst
    {
        public const string NodeName = "FLSetRecordOption";
        
        [ExcludeFromCodeCoverage]
        protected TdsFLSetRecordOption(int __filler) : base(0)
        {
        }
        
        
        [ExcludeFromCodeCoverage]
        protected TdsFLSetRecordOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected TdsFLSetRecordOption(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Always passes isError as true, so this path makes only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLSetRecordOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsFLSetRecordOption(PlainAtom node) : base(node) { }
    }
}
