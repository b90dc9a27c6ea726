/*
 * Abstract base for labeled SQL statements that declares only constructors, each forwarding its
 * arguments unchanged to SqlStat, so every labeled statement node shares SqlStat's ways of
 * building normal, error and text-backed nodes.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using SnowFlake.Common.Script.Ast;
    
    public abstract class SqlBaseLabeledStat: SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement
    {
        public const string NodeName = "BaseLabeledStat";
        
        [ExcludeFromCodeCoverage]
        protected SqlBaseLabeledStat(int __filler) : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlBaseLabeledStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlBaseLabeledStat(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlBaseLabeledStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlBaseLabeledStat(PlainAtom node) : base(node)
        {
        }
    }
}
