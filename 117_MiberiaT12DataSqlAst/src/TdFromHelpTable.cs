/*
 * Abstract base for syntax tree nodes that hold a keyword member named From in a read-only field;
 * subclasses add their own members and define how they are copied.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public abstract class TdFromHelpTable : TdCompound
    {
        public readonly SqlKeyword From;

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "FromHelpTable";

        /// <summary>
        /// Each subclass implements this. The public Copy forwards to it, so callers can copy a
        /// node through the base type.
        /// </summary>
        protected abstract TdFromHelpTable CopyFromHelpTable(ICopyTrackerTokenSource trackerTokenSource);

        protected TdFromHelpTable(SqlKeyword from, int __filler) : base(0)
        {
            this.From = from;
        }

        protected TdFromHelpTable(ref LocationInfo locationInfo, SqlKeyword from) : base(ref locationInfo, false)
        {
            this.From = from;
        }

        /// <summary>
        /// These error-node constructors never assign From, so it stays null. The location-only one
        /// always sets the error flag to true.
        /// </summary>
        protected TdFromHelpTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){
        }

        protected TdFromHelpTable(Sequence<PlainAtom> text) : base(text) {
        }

        protected TdFromHelpTable(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        protected TdFromHelpTable(PlainAtom node) : base(node) {
        }

        /// <summary>
        /// Returns whatever node the subclass's CopyFromHelpTable builds, passing the optional
        /// token source through.
        /// </summary>
        public TdFromHelpTable Copy(ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {return CopyFromHelpTable(trackerTokenSource);}
    }
}
