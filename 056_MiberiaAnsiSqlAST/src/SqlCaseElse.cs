/*
 * Represents the ELSE branch of a CASE expression as an immutable node that holds the ELSE keyword
 * and the fallback expression, both required. Validating internal constructors reject a null child
 * before passing to constructors that only assign fields, while the serializer and the parser's
 * error paths bypass validation. Generic tree code reads the children through two slots in the
 * order Else, Expr, the same order the serializer writes and reads them. Copy and Replace produce
 * new nodes through SqlEmit.Instance. The nested Builder edits only the expression, either as a
 * value or as a nested child builder, and keeps the keyword from its origin through Copy.
 */
using Zenletia.Common.AST;
using System;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// ELSE scalar_expression
    ///
    /// </summary>

    public class SqlCaseElse : SqlCaseOption
    {
        /// <summary>
        /// Required. Validation checks it before Expr, so when both are null the exception names
        /// Else.
        /// </summary>
        public readonly SqlKeyword Else;
        /// <summary>
        /// Required fallback expression, and the only child that Copy and the Builder let a caller
        /// change.
        /// </summary>
        public readonly SqlExpr Expr;

        public const string NodeName = "CaseElse";

        private static NodeFactory factory;

        /// <summary>
        /// Reported as Unary for every CaseElse, whatever Expr holds.
        /// </summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence
        {
            get
            {
                return Precedence.Unary;
            }
        }

        /// <summary>
        /// Validation runs inside the ternary before chaining; it returns true or throws, so the
        /// null branch is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        internal SqlCaseElse(SqlKeyword @else, SqlExpr expr) :
            this(MemberValidation(@else, expr) ? @else : null, expr, /* dummy */ 0)
        {
        }

        /// <summary>
        /// Checks Else and then Expr with a nested conditional, and throws ArgumentNullException
        /// naming the first null member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        private static bool MemberValidation(SqlKeyword @else, SqlExpr expr)
        {
            var nullMemberName = (null == @else) ? nameof(Else) : (null == expr) ? nameof(Expr) : null;

            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlCaseElse must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without validation and is used by the serializer. The int argument only
        /// separates it from the validating overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        protected SqlCaseElse(SqlKeyword @else, SqlExpr expr, int __filler)
            : base(0)
        {
            Else = @else;
            Expr = expr;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        internal SqlCaseElse(SqlKeyword @else, SqlExpr expr, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@else, expr) ? @else : null, expr)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        protected SqlCaseElse(ref LocationInfo locationInfo, SqlKeyword @else, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            Else = @else;
            Expr = expr;
        }

        /// <summary>
        /// Error-node constructor that leaves Else and Expr at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        protected SqlCaseElse(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Used only in the Parser
        protected internal SqlCaseElse(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Used only in the Parser
        protected internal SqlCaseElse(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//Internal use
        protected SqlCaseElse(PlainAtom node)
            : base(node)

        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.CaseElse;
            }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the expression, matching SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(@Else);
                case 1:
                    return slot.Fill(Expr);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SqlCaseElse, Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Only the expression can be replaced, and the current Else keyword is always reused. A
        /// null expr keeps the current expression, so Copy() with no arguments gives an equal new
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCaseElse Copy(SqlExpr expr = default, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var node = SqlEmit.Instance.CreateCaseElse(Else, expr ?? Expr);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Passes both children through the replacer context, so unlike Copy it can also substitute
        /// the keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCaseElse(ctx.Apply(Else), ctx.Apply(Expr));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<SqlCaseElse, Builder>
        {
            protected override SqlCaseElse CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCaseElse(ref location);
            }

            protected override SqlCaseElse CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCaseElse(text);
            }

            public override Builder CreateBuilder(SqlCaseElse node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723485709199L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCaseElse>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlCaseElse node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.@Else);
                ctx.Write(node.Expr);
            }

            /// <summary>
            /// Reads in the same order WriteChildren writes, Else then Expr, and builds through the
            /// non-validating constructor.
            /// </summary>
            protected override SqlCaseElse CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var @else = (SqlKeyword)ctx.Read();
                var expr = (SqlExpr)ctx.Read();
                return new SqlCaseElse(@else, expr, 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCaseElse>

        {
            /// <summary>
            /// Holds either a plain expression or a child builder for it, as the SetValue and
            /// SetBuilder calls below show.
            /// </summary>
            Member<SqlExpr> expr;

            public Builder(SqlCaseElse? origin = default)
                : base(origin)
            {
                // Only the expression is copied. The keyword is not stored in the builder and
                // comes back through Origin.Copy.
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId { get { return SqlConstants.CaseElse; } }

            public SqlExpr Expr
            {
                get { return expr.Value; }
                set
                {
                    // Null is refused even when an origin exists; the value is stored through
                    // SetValue with this builder passed as owner.
                    expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
                }
            }


            /// <summary>
            /// Returns a builder of the requested kind for the expression through the shared
            /// GetBuilder, passing expr by reference so the builder's own field is the one read and
            /// updated.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref expr);
            }

            /// <summary>
            /// Attaches a child builder in place of a plain value; the constraint limits it to
            /// builders of SqlExpr nodes.
            /// </summary>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }


            /// <summary>
            /// Exposes the expr field through a static ref-returning lambda, so a proxy can read
            /// and write that member on this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy(this, static builder => ref builder.expr);


            /// <summary>
            /// With an origin, builds through Copy so the origin's Else is kept. Otherwise it asks
            /// SqlEmit for a new CaseElse from the expression and the builder's comments, with no
            /// keyword passed.
            /// </summary>
            protected override SqlCaseElse BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.CaseElse(expr.GetValue(), Comments);
                    }
                    catch (ArgumentNullException exc)
                    {
                        // A missing expression shows up as ArgumentNullException and is rethrown
                        // as the builder's missing-member error.
                        throw GetMissingMemberException(exc);
                    }

                }
            }
        }
    }
}
