/*
 * Serves as the abstract base for Spark statement nodes. It forwards each constructor form to
 * SqlStat and reports SparkLanguageServices.Instance as the language services of every subclass
 * that does not override Services.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST {
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Zenletia.Common;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;


    public abstract class SparkStat: SqlStat
    {
        public const string NodeName = "Stat";
        private static readonly Nil InitToken;
        [ExcludeFromCodeCoverage]
        protected SparkStat(int __filler) : base(0) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkStat(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// The location-only form always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkStat(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        /// <summary>
        /// The first use of this type reads SparkLanguageServices.InitToken, which initializes that
        /// class's static state.
        /// </summary>
        static SparkStat() {
            InitToken = SparkLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return SparkLanguageServices.Instance;
            }
        }
    }
}
