/*
 * Serves as the abstract base for Spark SQL expression nodes on top of the ANSI SQL expression
 * type, reporting the Spark language services singleton as their Services. The static constructor
 * copies a token from the Spark language services, and every constructor reads that token, so
 * building any node first runs that static setup.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	public abstract class SparkExpr : SqlExpr
	{
		/// <summary>
		/// The new modifier hides the base NodeName, so code reading SparkExpr.NodeName gets this
		/// type's own value.
		/// </summary>
		public new const string NodeName = "Expr";

		/// <summary>
		/// Only held so constructors can read it; its value is never used.
		/// </summary>
		private static readonly Nil InitToken;

		static SparkExpr()
		{
			InitToken = SparkLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SparkLanguageServices.Instance; }
		}

        [ExcludeFromCodeCoverage]
        protected SparkExpr(int __filler) : base(0)
        {
            var __token = InitToken; // Ensure initialization has happened
        }

        [ExcludeFromCodeCoverage]
        protected SparkExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var __token = InitToken; // Ensure initialization has happened
        }
        [ExcludeFromCodeCoverage]
        protected SparkExpr(Sequence<PlainAtom> text) : base(text)
        {
            var __token = InitToken; // Ensure initialization has happened
        }
        /// <summary>
        /// Given only a location, the node is always built as an error node, with isError forced to
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkExpr(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            var __token = InitToken; // Ensure initialization has happened
        }
        [ExcludeFromCodeCoverage]
        protected SparkExpr(PlainAtom node) : base(node)
        {
            var __token = InitToken; // Ensure initialization has happened
        }
    }
}
