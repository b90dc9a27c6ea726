/*
 * Defines the abstract base for Td role definition statements, holding an optional External
 * keyword, the Role keyword and the role Name as readonly children. The member constructors set
 * these children, while the location, text and PlainAtom constructors build nodes without them,
 * marking some as errors. Every constructor reads the static InitToken, which the static
 * constructor fills from TdLanguageServices before any instance exists. Copy forwards to the
 * abstract CopyRoleBase, and Services reports TdLanguageServices.Instance for every derived node.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;

    public abstract partial class TdRoleBase : SqlDataDefinitionLanguage, IT12DataAst
    {
        /// <summary>
        /// External is wrapped in Option, but Copy takes it as a bool?, so the derived CopyRoleBase
        /// has to turn a flag into the keyword or its absence.
        /// </summary>
        public readonly Option<SqlKeyword> External;
        public readonly SqlKeyword Role;
        public readonly SqlName Name;
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken and only read
        /// afterwards.
        /// </summary>
        private static readonly Nil InitToken;
        public const string NodeName = "RoleBase";
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract TdRoleBase CopyRoleBase(bool? external, global::Miberia.AnsiSql.AST.SqlName name, ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>
        /// Null for external or name is passed through unchanged; what a null means for the copy is
        /// decided by the derived CopyRoleBase.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdRoleBase Copy(bool? external = default(bool?), global::Miberia.AnsiSql.AST.SqlName name = default(global::Miberia.AnsiSql.AST.SqlName), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyRoleBase(external, name, trackerTokenSource);
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleBase(global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> external, global::Miberia.AnsiSql.AST.SqlKeyword role, global::Miberia.AnsiSql.AST.SqlName name, int __filler)
        : 
        base(0)
        {
            // The value is read and thrown away. C# has already run the static constructor, which
            // fills InitToken, before this body starts.
            _ = InitToken;
            this.External = external;
            this.Role = role;
            this.Name = name;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleBase(ref LocationInfo locationInfo, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> external, global::Miberia.AnsiSql.AST.SqlKeyword role, global::Miberia.AnsiSql.AST.SqlName name)
        : 
        base(ref locationInfo, false)
        {
            _ = InitToken;
            this.External = external;
            this.Role = role;
            this.Name = name;
        }
        /// <summary>
        /// Lets a derived class choose the error flag itself; the location-only constructor below
        /// always passes true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleBase(ref LocationInfo locationInfo, bool isError)
        : 
        base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleBase(Sequence<PlainAtom> text)
        : 
        base(text)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleBase(ref LocationInfo locationInfo)
        : 
        base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleBase(global::Zenletia.Common.AST.PlainAtom node)
        :
        base(node)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Every node derived from this base reports the Td language services, no matter which
        /// constructor built it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        static TdRoleBase()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
