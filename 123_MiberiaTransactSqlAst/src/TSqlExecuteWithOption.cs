/*
 * Declares an abstract T-SQL compound node that adds no members beyond NodeName. Each constructor
 * forwards to the matching TSqlCompound constructor, so concrete option nodes inherit its normal,
 * error and single-atom construction paths.
 */
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast
{
    public abstract class TSqlExecuteWithOption : TSqlCompound
    {
        public const string NodeName = "ExecuteWithOption";

        #region Constructor
        /// <summary>
        /// Passes 0 to the base's matching overload; the filler int sets this normal constructor
        /// apart from the error overloads.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExecuteWithOption(int __filler)
            : base(0) { }

        /// <summary> An error node constructor. </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExecuteWithOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary> An error node constructor used for collecting erroneous tokens. </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExecuteWithOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Shorthand for the error constructor that always marks the node as erroneous.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExecuteWithOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError : true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlExecuteWithOption(PlainAtom node)
            : base(node)
        {
        }
        #endregion
    }
}
