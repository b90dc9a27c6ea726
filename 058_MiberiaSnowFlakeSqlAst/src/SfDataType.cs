/*
 * Abstract base for the Snowflake data type nodes, built on the ANSI SQL data type and marked with
 * ISfAst. Its constructors mirror the base constructors, and each one reads a static token that
 * the static constructor copied from SfLanguageServices. Services ties every derived node to the
 * Snowflake language services instance.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract class SfDataType : Miberia.AnsiSql.AST.SqlDataType, ISfAst {
        public const string NodeName = "DataType";

        #region Constructors

        static readonly Zenletia.Common.Nil InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDataType(int __filler)
            : base(0)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDataType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDataType(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDataType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDataType(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so
        /// InitToken is set before any constructor reads it.
        /// </summary>
        static SfDataType()
        {
            InitToken = SfLanguageServices.InitToken;
        }

     } // SfDataType class
} // namespace
