/*
 * Abstract base for data-definition nodes made of a Help keyword, an Index keyword and a Name.
 * Subclasses call its protected constructors either to store the three fields or to build error
 * nodes. They also supply CopyBaseHelpIndex, to which the public Copy forwards. As with the other
 * node types, InitToken is taken from TdLanguageServices during static initialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdBaseHelpIndex : SqlDataDefinitionLanguage
    {
        public readonly TdKeyword Help;
        public readonly SqlKeyword Index;
        public readonly SqlName Name;
        public const string NodeName = "BaseHelpIndex";
        private static readonly Nil InitToken;

        /// <summary>
        /// Each subclass decides how a copy is built and receives the name argument as given,
        /// including null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract TdBaseHelpIndex CopyBaseHelpIndex(SqlName name, ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>
        /// Stores the fields without any null check; this class performs no validation of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBaseHelpIndex(TdKeyword help, SqlKeyword index, SqlName name, int __filler)
            : base(0)
        {
            { var _ = InitToken; }
            this.Help = help;
            this.Index = index;
            this.Name = name;
        }
        [ExcludeFromCodeCoverage]
        protected TdBaseHelpIndex(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword index, SqlName name)
            : base(ref locationInfo, false)
        {
            { var _ = InitToken; }
            this.Help = help;
            this.Index = index;
            this.Name = name;
        }
        /// <summary>
        /// The error constructors from here on leave Help, Index and Name null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBaseHelpIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            { var _ = InitToken; }
        }
        [ExcludeFromCodeCoverage]
        protected TdBaseHelpIndex(Sequence<PlainAtom> text)
            : base(text)
        {
            { var _ = InitToken; }
        }
        [ExcludeFromCodeCoverage]
        protected TdBaseHelpIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            { var _ = InitToken; }
        }
        [ExcludeFromCodeCoverage]
        protected TdBaseHelpIndex(PlainAtom node) : base(node)
        {
            { var _ = InitToken; }
        }
        /// <summary>
        /// Forwards both arguments to CopyBaseHelpIndex, so callers can copy without knowing the
        /// concrete subclass.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdBaseHelpIndex Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyBaseHelpIndex(name, trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }
        /// <summary>
        /// Reading TdLanguageServices.InitToken runs that class's static initialization before this
        /// type is first used.
        /// </summary>
        static TdBaseHelpIndex()
        {
            InitToken = Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;
        }
    }

}
