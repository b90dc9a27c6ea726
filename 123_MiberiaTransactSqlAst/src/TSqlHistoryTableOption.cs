/*
 * Abstract base shared by history table options such as TSqlHistoryRetentionPeriod; it adds no
 * children and only forwards each constructor form to TSqlCompound, so subclasses keep the same
 * construction patterns.
 */
namespace Miberia.Transact.Sql.Ast {
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    /// <summary>
    /// <para>Base class for history table options in system-versioned table creation.</para>
    /// </summary>
    public abstract class TSqlHistoryTableOption : TSqlCompound {
        /// <summary>
        /// <para>Represents the name of this node.</para>
        /// </summary>
        public const string NodeName = "HistoryTableOption";

        /// <summary>
        /// The int argument is ignored; base(0) is always passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryTableOption(int __filler) : 
                base(0) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryTableOption(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryTableOption(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// This location-only form always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryTableOption(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryTableOption(PlainAtom node) : 
                base(node) {
        }
    }
}
