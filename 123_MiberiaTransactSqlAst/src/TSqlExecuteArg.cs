/*
 * Abstract base for argument nodes of an execute construct, adding no children of its own. It
 * implements IParameterExpression by leaving GetParameterName and GetExpr to subclasses, so code
 * can read any argument's name and expression without knowing its concrete type.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    public abstract class TSqlExecuteArg : TSqlCompound, ITSqlAst, IParameterExpression {
        public const string NodeName = "ExecuteArg";
        /// <summary>
        /// Non-error constructor; the int only separates it from the other overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteArg(int __filler) : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteArg(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteArg(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteArg(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteArg(PlainAtom node) : base(node)
        {
        }
        public abstract string GetParameterName();
        public abstract Miberia.AnsiSql.AST.SqlExpr GetExpr();
    }
}
