/*
 * Abstract base for the drop-action nodes that sit inside an ALTER TABLE drop. It holds the
 * optional IfExist member every subclass shares, and it routes the public Copy through the
 * abstract CopyDropAction, so a caller holding only the base type still gets a copy of the
 * concrete subclass.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public abstract class SparkDropAction : SparkCompound
    {
        public readonly Option<SqlIfNotExists> IfExist;
        
        public const string NodeName = "DropAction";
        /// <summary>
        /// A null ifExist means keep the current value, while a supplied Option, even an empty one,
        /// replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SparkDropAction CopyDropAction(Option<SqlIfNotExists>? ifExist, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected SparkDropAction(Option<SqlIfNotExists> ifExist, int __filler) : base(0)
        {
            this.IfExist = ifExist;
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropAction(ref LocationInfo locationInfo, Option<SqlIfNotExists> ifExist) : base(ref locationInfo, false)
        {
            this.IfExist = ifExist;
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SparkDropAction(Sequence<PlainAtom> text) : base(text) { }
    
        [ExcludeFromCodeCoverage]
        protected SparkDropAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SparkDropAction(PlainAtom node) : base(node) { }

        /// <summary>
        /// Only IfExist can be changed at this level; the subclass override decides what happens to
        /// every other member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkDropAction Copy(Option<SqlIfNotExists>? ifExist = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyDropAction(ifExist, trackerTokenSource);
        }
    }
}
