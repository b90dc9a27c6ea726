namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    /// <summary>
    ///  DB2 ALTER_NICKNAME_REQUIRED_STATEMENTS 
    /// </summary>
    public abstract class Db2AlterNicknameRequiredStatements : Db2Compound
    {
        /// <summary>
        /// Post-Operative constructor. This is the constructor that AST node uses to EmitSet itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameRequiredStatements(int __filler)
			: base(0)
        {
        }
        /// <summary>
        /// isError is passed on to mark whether this node stands for a parse error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameRequiredStatements(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error recovery - do not use directly
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameRequiredStatements(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error recovery - do not use directly
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameRequiredStatements(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameRequiredStatements(PlainAtom node)
            : base(node)
        {
        }
        /// <summary>
        /// Derived node types hide this with their own NodeName.
        /// </summary>
        public const string NodeName = "AlterNicknameRequiredStatements";
    }
}
