/*
 * Abstract base for DB2 data-filter-option nodes. Each of its constructor forms forwards to
 * SqlCompound, and it reports Db2LanguageServices as the language services for every derived node.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
    public abstract class Db2DataFilterOptions : SqlCompound
    {
        public const string NodeName = "DataFilterOptions";

        /// <summary>
        /// Set only by the static constructor, which copies Db2LanguageServices.InitToken, so the
        /// first use of this type also reaches Db2LanguageServices.
        /// </summary>
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        protected Db2DataFilterOptions(int __filler)
            : base(0)
        {
            // Each constructor reads InitToken, so every instance path touches the shared static
            // state before the node is used.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataFilterOptions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataFilterOptions(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataFilterOptions(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DataFilterOptions(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        /// <summary>
        /// Reading Db2LanguageServices.InitToken here makes that class initialize before any
        /// instance of this type exists.
        /// </summary>
        static Db2DataFilterOptions()
        {
            InitToken = Db2LanguageServices.InitToken;
        }
    }
}
