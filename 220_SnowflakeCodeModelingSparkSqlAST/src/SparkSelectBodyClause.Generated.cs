/*
 * Abstract Spark base for select-body clause nodes that adds no parts of its own. Its constructors
 * pass straight to the ANSI SQL base class, and Services returns SparkLanguageServices.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public abstract class SparkSelectBodyClause : Miberia.AnsiSql.AST.SqlSelectBodyClause
    {
        public const string NodeName = "SelectBodyClause";
        static readonly Nil InitToken;
        protected SparkSelectBodyClause(int __filler) : base(0) 
        {
            _ = InitToken;
        }
        protected SparkSelectBodyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            _ = InitToken;
        }
        protected SparkSelectBodyClause(Sequence<PlainAtom> text) : base(text) 
        {
            _ = InitToken;
        }
        protected SparkSelectBodyClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
            _ = InitToken;
        }
        protected SparkSelectBodyClause(PlainAtom node) : base(node) 
        {
            _ = InitToken;
        }
        public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }
        /// <summary>
        /// The static constructor copies SparkLanguageServices.InitToken, and every instance
        /// constructor reads that copy, so SparkLanguageServices has been touched before any node
        /// of this kind exists.
        /// </summary>
        static SparkSelectBodyClause()
        {
            InitToken = SparkLanguageServices.InitToken;
        }
    }
}
