/*
 * Serves as the shared base for Snowflake alter-table action nodes. It ties every node of this
 * kind to the Snowflake language services and makes sure those services are initialized before any
 * such node is constructed.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>Base abstract class for AlterTableAction nodes.</summary>
    public abstract class SfAlterTableAction :
        Miberia.AnsiSql.AST.SqlAlterTableAction
    {
        public const string NodeName = "AlterTableAction";
        /// <summary>
        /// Copied from SfLanguageServices.InitToken in the static constructor, so that type is
        /// initialized before any action node exists.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterTableAction(int __filler)
            : base(0)
        {
            // Every constructor reads InitToken, which guarantees that this type's static
            // constructor has already run.
            _ = SfAlterTableAction.InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterTableAction(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = SfAlterTableAction.InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterTableAction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = SfAlterTableAction.InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterTableAction(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = SfAlterTableAction.InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterTableAction(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            _ = SfAlterTableAction.InitToken;
        }

        /// <summary>
        /// Every derived node reports the Snowflake services rather than those of its ANSI base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get { return SfLanguageServices.Instance; } }

        static SfAlterTableAction()
        {
            InitToken = SfLanguageServices.InitToken;
        }
    }
}
