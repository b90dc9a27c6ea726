/*
 * Abstract base for Oracle multi-table insert bodies, forwarding every constructor to the ANSI
 * insert-body base. Each constructor reads InitToken, which forces the static initializer, and so
 * OraLanguageServices.InitToken, to run before any instance exists. Services ties every node of
 * this kind to OraLanguageServices.Instance.
 */
#pragma warning disable
namespace Miberia.Ora.Sql.Ast
{
    public abstract class OraMutiTableInsertValue : Miberia.AnsiSql.AST.SqlInsertStatementBody, IOraAst
    {
        public const string NodeName = "MutiTableInsertValue";
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMutiTableInsertValue(int __filler)
            : base(0)
        { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMutiTableInsertValue(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMutiTableInsertValue(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMutiTableInsertValue(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMutiTableInsertValue(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { _ = InitToken; }

        /// <summary>
        /// Every derived node reports the Oracle language services rather than the ANSI ones.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        { get { return OraLanguageServices.Instance; } }
    }
}
