/*
 * Represents a parenthesized, comma-separated list of expressions together with its opening and
 * closing punctuators. When the list holds exactly one expression, the node is transparent:
 * GetExpr, the value visitor, evaluation and predicate decomposition all pass through to that
 * expression. With zero or several expressions it stands for itself, so it is reported as opaque,
 * as unresolvable, or dropped as a row value expression. Construction, slots, copying,
 * serialization and the Builder follow the same pattern as the other compound nodes, with the
 * expression list in slot 1.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
namespace Miberia.AnsiSql.AST;

#pragma warning disable CS0162
public class SqlParenthesizedExpr : SqlExpr, ISqlNodeWithExpressionArguments, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISqlSetTarget, ISqlEvaluableExpression, IArgumentListOperand
{
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<SqlExpr, SqlComma> Expr;
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// Reports unary precedence, so the parenthesized form binds as tightly as a unary operand.
    /// </summary>
    protected internal override Precedence Precedence => Precedence.Unary;
    public const string NodeName = "ParenthesizedExpr";

    public string GetNodeName()
    {
        return null;
    }

    /// <summary>
    /// The list is returned as is, with comma separators not included.
    /// </summary>
    public IEnumerable<SqlExpr> GetArguments() => Expr;

    /// <summary>
    /// This recurses through nested parentheses: for ((a)) the outer call reaches the inner node,
    /// which returns a. For (a, b), or for an empty list, the node itself is returned.
    /// </summary>
    public override SqlExpr GetExpr()
    {
        if (Expr.Count != 1)
            return this;
        return Expr.First.GetExpr();
    }

    public override ValueNode Accept(IValueExpressionVisitor visitor)
    {
        // A single element is passed to Grouping; any other count makes the whole node opaque to
        // the visitor.
        return Expr.Count == 1 ? visitor.Grouping(Expr.First) : visitor.Opaque(this);
    }

    public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
    {
        var expr = GetExpr();
        // The reference check keeps a multi-element list from evaluating itself again, which would
        // recurse without end; those lists, and unwrapped expressions that are not evaluable, are
        // unresolvable.
        if (!ReferenceEquals(expr, this) && expr is ISqlEvaluableExpression evaluable)
            return evaluable.Eval(context);

        return context.Unresolvable();
    }

    protected internal override PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
    {
        var expr = GetExpr();
        // An unwrapped expression decomposes on its own; a list that stays as itself is dropped
        // under the label "row_value_expression".
        return !ReferenceEquals(expr, this)
            ? expr.DecomposePredicateNode(context)
            : context.Drop(this, "row_value_expression");
    }

    /// <summary>
    /// Predicate code sees the same expression list as GetArguments.
    /// </summary>
    public IEnumerable<IPredicateOperand> GetListArguments() => this.GetArguments();
    public bool IsNullCoalescing => false;
    public bool IsCaseFolding => false;

    [ExcludeFromCodeCoverage]
    internal SqlParenthesizedExpr(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar) : this((MemberValidation(lpar, expr, rpar) ? lpar : null), expr, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar)
    {
        // Checks run in order Lpar, Expr, Rpar, so only the first null member is named; a null
        // list is reported under SqlExpr.NodeName.
        string msg = lpar == null ? "Lpar" : expr == null ? SqlExpr.NodeName : rpar == null ? "Rpar" : null;
        if (msg != null)
            throw new ArgumentNullException(msg, @"SqlParenthesizedExpr must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SqlParenthesizedExpr(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar, int __filler) : base(0)
    {
        this.Lpar = lpar;
        this.Expr = expr;
        this.Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    internal SqlParenthesizedExpr(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(lpar, expr, rpar) ? lpar : null), expr, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlParenthesizedExpr(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar) : base(ref locationInfo, false)
    {
        this.Lpar = lpar;
        this.Expr = expr;
        this.Rpar = rpar;
    }
    [ExcludeFromCodeCoverage]
    protected SqlParenthesizedExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlParenthesizedExpr(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlParenthesizedExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlParenthesizedExpr(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SqlConstants.ParenthesizedExpr;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Lpar);
            case 1:
                // The sequence fills the slot itself, so slot 1 covers the whole comma-separated
                // list.
                return Expr.Fill(ref slot);
            case 2:
                return slot.Fill(Rpar);
            default:
                throw new ArgumentException(@"Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 3;
        }
    }
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static global::Zenletia.Common.AST.Factory<SqlParenthesizedExpr, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// The parentheses are always kept; a null list argument keeps the current list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlParenthesizedExpr Copy(Sequence<SqlExpr, SqlComma> expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SqlParenthesizedExpr copy = SqlEmit.Instance.CreateParenthesizedExpr(Lpar, expr ?? Expr, Rpar);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The list is passed through the sequence form of Apply, so its elements and commas are
        // replaced together.
        return SqlEmit.Instance.CreateParenthesizedExpr(ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlExpr, SqlComma>(Expr), ctx.Apply<SqlPunctuator>(Rpar));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlParenthesizedExpr, Builder>
    {
        protected override SqlParenthesizedExpr CreateErrorNode(ref LocationInfo location)
        {
            return new SqlParenthesizedExpr(ref location);
        }

        protected override SqlParenthesizedExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlParenthesizedExpr(text);
        }

        public override Builder CreateBuilder(SqlParenthesizedExpr node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlParenthesizedExpr>
    {

        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }

        protected override void WriteChildren(SqlParenthesizedExpr node, SerializerContext ctx)
        {
            ctx.Write(node.Lpar);
            // The sequence writes its own record between the two punctuators; CreateObject must
            // read back in the same order.
            node.Expr.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        protected override SqlParenthesizedExpr CreateObject(SerializerContext ctx)
        {
            // Sequence.Read consumes exactly what Serialize wrote, which leaves the stream
            // positioned at Rpar.
            return new SqlParenthesizedExpr((SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }

        public Serializer()
        {
        }
    }
    private const long uniqueKey = 639276723485781794L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlParenthesizedExpr>
    {
        /// <summary>
        /// The list is held in two forms: the plain sequence, and a lazily created builder that
        /// takes precedence when it exists.
        /// </summary>
        private Sequence<SqlExpr, SqlComma> expr;
        private SequenceBuilder<SqlExpr, SqlComma> exprBuilder;

        public Builder(SqlParenthesizedExpr origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.expr = origin.Expr;
            }
        }

        public override int TypeId
        {
            get
            {
                return SqlConstants.ParenthesizedExpr;
            }
        }

        public SequenceBuilder<SqlExpr, SqlComma> ExprBuilder
        {
            get
            {
                // The first access seeds the builder from the current sequence; later edits go
                // into the builder, not into expr.
                return exprBuilder ?? (exprBuilder = CreateSequenceBuilder(expr));
            }
        }

        public Sequence<SqlExpr, SqlComma> Expr
        {
            get
            {
                return expr;
            }
            set
            {
                this.expr = value;
                // Assigning a list marks the builder modified and drops any sequence builder, so
                // the new value wins at Build time.
                this.SetModified();
                exprBuilder = null;
            }
        }

        protected override SqlParenthesizedExpr BuildImpl()
        {
            // Once ExprBuilder has been touched, its result is used even when nothing was edited;
            // otherwise the stored sequence is used.
            if (Origin != null)
                return Origin.Copy(exprBuilder?.Build() ?? expr, this.CopyTrackerToken);
            try
            {
                // Without an origin, SqlEmit supplies the node from the list and comments; a null
                // list surfaces as ArgumentNullException and is turned into a missing-member
                // exception.
                return SqlEmit.Instance.ParenthesizedExpr(exprBuilder?.Build() ?? expr, this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    } // Builder

}
#pragma warning restore CS0162
