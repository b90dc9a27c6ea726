/*
 * Models one calculated measure inside an ADD MEASURES list: a measure name, a keyword, and a
 * parenthesised expression, stored as an immutable node with five children. The internal
 * constructors reject any null child before chaining to protected constructors that only store
 * them, and the error-node constructors leave the children unset. GetSlot exposes the children in
 * source order, Copy and Replace rebuild the node through OraEmit, and the nested Serializer
 * round-trips the children in one fixed order. The nested Builder edits the name and the
 * expression, each either as a value or through a nested builder, and on build either copies an
 * origin node or asks OraEmit for a new one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraCalcMeasClause : OraCompound
    {
        public readonly SqlName MeasName;
        public readonly SqlKeyword Aas;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr Expr;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "CalcMeasClause";
        private const long uniqueKey = 639276723780860902L;

        /// <summary>
        /// MemberValidation returns true or throws, so measName is always forwarded unchanged once
        /// every child has been checked.
        /// </summary>
        internal OraCalcMeasClause(SqlName measName, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar) : 
            this(MemberValidation(measName, aas, lpar, expr, rpar) ? measName : null, aas, lpar, expr, rpar, 0)
        {
        }

        private static bool MemberValidation(SqlName measName, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
        {
            // The first null in declaration order is the one reported; for example, with expr and
            // rpar both null the exception names Expr.
            string member =
                measName == null ? nameof(MeasName) :
                aas == null ? nameof(Aas) :
                lpar == null ? nameof(Lpar) :
                expr == null ? nameof(Expr) :
                rpar == null ? nameof(Rpar) :
                null;
            if (member != null)
                throw new System.ArgumentNullException(member, "OraCalcMeasClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without a null check. Deserialization uses this overload as well.
        /// </summary>
        protected OraCalcMeasClause(SqlName measName, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.MeasName = measName;
            this.Aas = aas;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        internal OraCalcMeasClause(SqlName measName, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(measName, aas, lpar, expr, rpar) ? measName : null, aas, lpar, expr, rpar)
        {
        }

        protected OraCalcMeasClause(ref LocationInfo locationInfo, SqlName measName, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar): base(ref locationInfo, false)
        {
            this.MeasName = measName;
            this.Aas = aas;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Error nodes leave all five member fields null.
        /// </summary>
        protected OraCalcMeasClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal OraCalcMeasClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected internal OraCalcMeasClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected OraCalcMeasClause(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => OraConstants.CalcMeasClause;

        protected override int GetSlot(int index, ref Slot slot)
        {
            // All five children are single nodes, so each slot is filled directly. An index
            // outside 0 to 4 throws.
            return index switch
            {
                0 => slot.Fill(this.MeasName),
                1 => slot.Fill(this.Aas),
                2 => slot.Fill(this.Lpar),
                3 => slot.Fill(this.Expr),
                4 => slot.Fill(this.Rpar),

                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }

        protected override int SlotCount => 5;

        private static NodeFactory factory;
        public static Factory<OraCalcMeasClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        private class NodeFactory : Factory<OraCalcMeasClause, Builder>
        {
            protected override OraCalcMeasClause CreateErrorNode(ref LocationInfo location) => new OraCalcMeasClause(ref location);
            protected override OraCalcMeasClause CreateErrorNode(Sequence<PlainAtom> text) => new OraCalcMeasClause(text);
            public override Builder CreateBuilder(OraCalcMeasClause node) => new Builder(node);
        }

        /// <summary>
        /// Both replacements are optional, and null keeps the existing child; for example,
        /// Copy(expr: e) keeps MeasName and swaps only Expr. The keyword and parentheses always
        /// come from this node.
        /// </summary>
        public OraCalcMeasClause Copy(SqlName measName = null, SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateCalcMeasClause(measName ?? this.MeasName, this.Aas, this.Lpar, expr ?? this.Expr, this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child, including the keyword and parentheses, passes through ctx.Apply, so a
        /// replacer may substitute any token, not just the name and expression.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCalcMeasClause(
                ctx.Apply(this.MeasName), 
                ctx.Apply(this.Aas), 
                ctx.Apply(this.Lpar), 
                ctx.Apply(this.Expr), 
                ctx.Apply(this.Rpar));
        }
        

        #region Friend Class: OraCalcMeasClause

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCalcMeasClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// This order must stay in step with CreateObject, which reads positionally.
            /// </summary>
            protected override void WriteChildren(OraCalcMeasClause node, SerializerContext ctx)
            {
                ctx.Write(node.MeasName);
                ctx.Write(node.Aas);
                ctx.Write(node.Lpar);
                ctx.Write(node.Expr);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Casts each read child to its member type in write order and uses the non-validating
            /// constructor.
            /// </summary>
            protected override OraCalcMeasClause CreateObject(SerializerContext ctx) => new OraCalcMeasClause(
                (SqlName)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                (SqlExpr)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                0
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCalcMeasClause>
        {

            /// <summary>
            /// Each Member slot is written either with a value (SetValue) or with a nested builder
            /// (SetBuilder/GetBuilder). BuildImpl reads each slot through GetValue.
            /// </summary>
            private Member<SqlName> measName;
            private Member<SqlExpr> expr;

            public Builder(OraCalcMeasClause origin = null) : base(origin)
            {
                // Seeding from the origin means an unedited builder reproduces the origin's name
                // and expression.
                if (origin != null)
                {
                    this.measName.Value = origin.MeasName;
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId => OraConstants.CalcMeasClause;
            public SqlName MeasName
            {
                get => measName.Value;
                // Null is rejected here, at assignment time, instead of surfacing later when the
                // node is built.
                set => measName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(MeasName)} value can't be null."), this);
            }

            /// <summary>
            /// The field is passed by ref, so the builder obtained from the factory is bound to
            /// this builder's measName slot.
            /// </summary>
            public TBuilder GetMeasNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref measName);

            public void SetMeasNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.measName.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes this
            /// builder's slot without capturing any state.
            /// </summary>
            public MemberProxy<SqlName> GetMeasNameSlot() => CreateMemberProxy<Builder, SqlName>(this, static (builder) => ref builder.measName);

            public SqlExpr Expr
            {
                get => expr.Value;
                // As with MeasName, a null expression is refused immediately.
                set => expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref expr);

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.expr.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy<Builder, SqlExpr>(this, static (builder) => ref builder.expr);

            /// <summary>
            /// With an origin, whatever GetValue yields for each member goes to Copy. A null there
            /// keeps the origin's child, and the keyword and parentheses always come from the
            /// origin.
            /// </summary>
            protected override OraCalcMeasClause BuildImpl()
            {
                
                if (Origin != null)
                    return Origin.Copy(
                measName.GetValue(),
                expr.GetValue(),
                        CopyTrackerToken);

                // Without an origin, only the name, the expression and Comments reach the emitter.
                // An ArgumentNullException caused by a missing member is converted into the
                // builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.CalcMeasClause(
                measName.GetValue(),
                expr.GetValue(),
                        Comments);
                }
                    catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            
        }

        #endregion
    }
}
