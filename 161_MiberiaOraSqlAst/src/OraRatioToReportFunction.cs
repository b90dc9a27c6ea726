/*
 * Represents a RATIO_TO_REPORT call as an immutable expression node: the keyword, parentheses
 * around one expression, and a required analytic OVER clause. The internal constructors check all
 * five children for null before chaining to protected constructors that store them. GetSlot and
 * the serializer both use the same source order. Copy, Replace and the nested Builder rebuild the
 * node through OraEmit. Copy and the Builder can change only the expression and the OVER clause,
 * and an existing node supplies the keyword and parentheses. Every constructor reads InitToken,
 * and the static constructor fills it from OraLanguageServices.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
namespace Miberia.Ora.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    public partial class OraRatioToReportFunction: SqlExpr, IOraAst
    {
        /// <summary>
        /// Children in source order, matching slots 0 to 4; they stay null on error nodes.
        /// </summary>
        public readonly OraKeyword Ratio_to_report;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr Expr;
        public readonly SqlPunctuator Rpar;
        public readonly OraOverAnalyticClause OverClause;
        public const string NodeName = "RatioToReportFunction";
        /// <summary>
        /// Filled once by the static constructor from OraLanguageServices.InitToken; the
        /// constructors only read it and discard the value.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type, returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723779819328L;

        /// <summary>
        /// Marks the whole call as a primary expression for precedence checks.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;

        /// <summary>
        /// Validation runs in the chained argument before anything is stored; MemberValidation
        /// returns true or throws, so ratio_to_report is always passed on unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        internal OraRatioToReportFunction(OraKeyword ratio_to_report, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, OraOverAnalyticClause overClause):
            this(MemberValidation(ratio_to_report, lpar, expr, rpar, overClause) ? ratio_to_report : null, lpar, expr, rpar, overClause, 0) { }
        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword ratio_to_report, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, OraOverAnalyticClause overClause)
        {
            // Checks in source order and names only the first null member; with expr and
            // overClause both null, the exception names "Expr".
            var memberName = ratio_to_report is null ? "Ratio_to_report" : lpar is null ? "Lpar" : expr is null ? "Expr" : rpar is null ? "Rpar" : overClause is null ? "OverClause" : null;
            if(!(memberName is null))
                throw new ArgumentNullException(memberName, "OraRatioToReportFunction must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the children without validation; both the validating constructor and the
        /// serializer's CreateObject reach it by passing 0.
        /// </summary>
        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        protected OraRatioToReportFunction(OraKeyword ratio_to_report, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, OraOverAnalyticClause overClause, int __filler) : base(0)
        {
            _ = InitToken;
            Ratio_to_report = ratio_to_report;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
            OverClause = overClause;
        }

        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        internal OraRatioToReportFunction(OraKeyword ratio_to_report, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, OraOverAnalyticClause overClause, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(ratio_to_report, lpar, expr, rpar, overClause) ? ratio_to_report : null, lpar, expr, rpar, overClause) { }

        /// <summary>
        /// Location-bearing counterpart of the non-validating constructor; base receives false, so
        /// the node is not an error node.
        /// </summary>
        [SuppressMessage("Microsoft.Style", "CA1801:Unused parameters")]
        [ExcludeFromCodeCoverage]
        protected OraRatioToReportFunction(ref LocationInfo locationInfo, OraKeyword ratio_to_report, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, OraOverAnalyticClause overClause) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Ratio_to_report = ratio_to_report;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
            OverClause = overClause;
        }

        /// <summary>
        /// Sets no children; the caller chooses the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRatioToReportFunction(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
            _ = InitToken;
        }

                /// <summary>
                /// Error node built from raw text, with no children set.
                /// </summary>
                [ExcludeFromCodeCoverage]
        protected internal OraRatioToReportFunction(Sequence<PlainAtom> text): base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Error node with only a location and the error flag always true; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRatioToReportFunction(ref LocationInfo locationInfo): base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraRatioToReportFunction(PlainAtom node): base(node) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.RatioToReportFunction;

        [SuppressMessage("Microsoft.Style", "IDE0010:Unused assignment")]
        [SuppressMessage("Microsoft.Style", "IDE0080:Unused assignment")]
        [SuppressMessage("Microsoft.Style", "IDE1006:Naming Rule Violation")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Valid indexes are 0 to 4, matching SlotCount 5; any other index throws
            // ArgumentException.
            switch(index)
            {
                case 0: return slot.Fill(Ratio_to_report);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Expr);
                case 3: return slot.Fill(Rpar);
                case 4: return slot.Fill(OverClause);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        
        /// <summary>
        /// NodeFactory is created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraRatioToReportFunction, OraRatioToReportFunction.Builder> Factory => factory ?? (factory = new NodeFactory());

        

        [ExcludeFromCodeCoverage]
        public OraRatioToReportFunction Copy(SqlExpr expr = null, OraOverAnalyticClause overClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tNode = OraEmit.Instance.CreateRatioToReportFunction(Ratio_to_report, Lpar, expr ?? Expr, Rpar, overClause ?? OverClause);
            TrackCopy(tNode, trackerTokenSource);
            return tNode;

        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the context to all five children, so the keyword and punctuation can be
            // replaced too.
            return OraEmit.Instance.CreateRatioToReportFunction(ctx.Apply(Ratio_to_report), ctx.Apply(Lpar), ctx.Apply(Expr), ctx.Apply(Rpar), ctx.Apply(OverClause));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Reading OraLanguageServices.InitToken here touches that class before the first instance
        /// of this node is created.
        /// </summary>
        static OraRatioToReportFunction()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<OraRatioToReportFunction, OraRatioToReportFunction.Builder>
        {
            protected override OraRatioToReportFunction CreateErrorNode(ref LocationInfo location) {
                return new OraRatioToReportFunction(ref location);
            }
            protected override OraRatioToReportFunction CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraRatioToReportFunction(text);
            }
            
            public override OraRatioToReportFunction.Builder CreateBuilder(OraRatioToReportFunction node) => new OraRatioToReportFunction.Builder(node);
        }

        [ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraRatioToReportFunction> {
            public override long Key => uniqueKey;
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Style", "IDE0080:Remove unnecessary suppression", Justification = "<Pending>")]
            protected override void WriteChildren(OraRatioToReportFunction node, SerializerContext ctx) 
            {
                // This order must match the reads in CreateObject, or the casts there would
                // receive the wrong children.
                ctx.Write<OraKeyword>(node.Ratio_to_report);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlExpr>(node.Expr);
                ctx.Write<SqlPunctuator>(node.Rpar);
                ctx.Write<OraOverAnalyticClause>(node.OverClause);
            }
            protected override OraRatioToReportFunction CreateObject(SerializerContext ctx) 
            {
                // Reads back in write order and uses the non-validating constructor.
                return new OraRatioToReportFunction((OraKeyword)ctx.Read(),
(SqlPunctuator)ctx.Read(),
(SqlExpr)ctx.Read(),
(SqlPunctuator)ctx.Read(),
(OraOverAnalyticClause)ctx.Read(),
0);
            }
        }
    }

    public partial class OraRatioToReportFunction
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRatioToReportFunction> {
            /// <summary>
            /// With an origin, seeds both editable members so an unchanged builder rebuilds an
            /// equal node.
            /// </summary>
            public Builder(OraRatioToReportFunction origin = null) : base(origin) {
                if(origin is object) {
                    this.expr.Value = origin.Expr;
                    this.overClause.Value = origin.OverClause;
                }
            }
            
            public override int TypeId => OraConstants.RatioToReportFunction;
            
            public SqlExpr Expr {
                get => this.expr.Value;
                // Null is rejected as soon as it is assigned.
                set => this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }
            
            /// <summary>
            /// Creates or returns a nested builder for the expression through the given factory and
            /// keeps it in the expr member.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot() {
                return CreateMemberProxy(this, _ => ref _.expr);
            }

            private Member<SqlExpr> expr;

            public OraOverAnalyticClause OverClause {
                get => this.overClause.Value;
                // Null is rejected here as well; use SetOverClauseBuilder to supply a nested
                // builder instead of a value.
                set => this.overClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OverClause value can't be null."), this);
            }
            
            public TBuilder GetOverClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOverAnalyticClause where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<OraOverAnalyticClause, TNode, TBuilder>(factory, ref this.overClause);
            }



            public void SetOverClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOverAnalyticClause {
                this.overClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives by-reference access to the overClause member through a proxy, without going
            /// through the null-checking setter.
            /// </summary>
            public MemberProxy<OraOverAnalyticClause> GetOverClauseSlot() {
                return CreateMemberProxy(this, _ => ref _.overClause);
            }

            private Member<OraOverAnalyticClause> overClause;


            /// <summary>
            /// For the OVER clause, a nested builder is built at this point if one was set;
            /// otherwise the stored value is used. With an origin, the result is a Copy that reuses
            /// its keyword and parentheses. Without one, OraEmit creates the node with the
            /// builder's comments. A missing member raises ArgumentNullException, which is rethrown
            /// as the builder's missing-member exception.
            /// </summary>
            protected override OraRatioToReportFunction BuildImpl() {
                if(this.Origin != null) {
                    return this.Origin.Copy(this.expr.GetValue(), this.overClause.Builder?.Build() ?? this.overClause.Value, CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.RatioToReportFunction(this.expr.GetValue(), this.overClause.Builder?.Build() ?? this.overClause.Value, this.Comments);
                }
                catch( ArgumentNullException anex ) {
                    throw this.GetMissingMemberException(anex);
                }
            }
        }
    }
}
