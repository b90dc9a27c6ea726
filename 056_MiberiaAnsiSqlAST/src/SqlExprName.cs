/*
 * Abstract base for name expressions. It sends visitors to their Name handler, evaluates by asking
 * the evaluation context to resolve the name, and builds its simple, qualified and
 * simple-qualified forms on one abstract GetName(NameFormat). Subclasses supply that formatting
 * and the Names sequence; the constructors only forward to SqlExpr.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlExprName : SqlExpr, ISqlName, ISqlSetTarget, ISqlEvaluableExpression, INamedOperand
    {
        public new const string NodeName = "ExprName";

        /// <summary>
        /// Double dispatch: the visitor's Name method receives this node typed as the name base.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor) => visitor.Name(this);

        #region Annotations
        protected internal override Precedence Precedence => Precedence.Atomic;

        public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
        {
            return context.ResolveName(this);
        }

        /// <summary>
        /// The only formatting hook. GetName(), GetSimpleName and GetQualifiedName call it with
        /// NameFormat.SimpleQualified, Simple and Fullname respectively.
        /// </summary>
        public abstract string GetName(NameFormat format);
        /// <summary>The whole name as written (the Oracle converter, 186, asks for it without a format).</summary>
        public string GetName() => GetName(NameFormat.SimpleQualified);
        public string GetSimpleName()
        {
            return GetName(NameFormat.Simple);
        }
        public string GetQualifiedName()
        {
            return GetName(NameFormat.Fullname);
        }

        public abstract IEnumerable<string> Names { get; }
        #endregion Annotations
        [ExcludeFromCodeCoverage]
        protected SqlExprName(int __filler) : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlExprName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlExprName(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlExprName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlExprName(PlainAtom node) : base(node)
        {
        }
    }
}
