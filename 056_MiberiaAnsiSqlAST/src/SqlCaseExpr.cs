/*
 * Represents an SQL CASE expression as an immutable syntax node with four children: the CASE
 * keyword, an optional tested expression, a sequence of WHEN/ELSE options and the END keyword.
 * Changes go through the nested Builder. It either copies an existing node with some members
 * replaced or asks SqlEmit to create a new node. The NodeFactory hands out builders and error
 * nodes, and the Serializer writes and reads the four children. GetSlot, Replace and the
 * serializer all use the same child order, so they must change together. GetGrammarElement, Eval
 * and Accept read the options to classify, evaluate or visit the expression as a simple or
 * searched CASE.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.Diagnostics.CodeAnalysis;
using SC = System.Console;
using AstType = System.Int32;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using IO = System.IO;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.Linq;
using System.Collections.Generic;







namespace Miberia.AnsiSql.AST

{
    /// <summary>
    /// Node type for ast node
    /// SqlCaseExpr
    /// </summary>
	[CategoryAttribute("Statement - Control of Flow")]
	public class SqlCaseExpr : SqlExpr, IDynamicGrammarElement, ISqlEvaluableExpression


	{
        /// <summary>
        /// CASE keyword
        /// </summary>
        public readonly SqlKeyword Case;

        /// <summary>
        /// Optional tested expression
        /// </summary>
        public readonly Option<SqlExpr> Expr;

        /// <summary>
        /// WHEN and ELSE options
        /// </summary>
        public readonly Sequence<SqlCaseOption> CaseOption;

        /// <summary>
        /// END keyword
        /// </summary>
        public readonly SqlKeyword End_;

        /// <summary>
        /// Builder class for SqlCaseExpr
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCaseExpr>
        {
            /// <summary>
            /// Create a Builder for a new SqlCaseExpr node
            /// </summary>
            public Builder(SqlCaseExpr origin = null) : base(origin)
            {
                // When editing an existing node, the builder is seeded with its members so that
                // untouched parts survive a rebuild; with no origin the members start empty.
                if (origin != null)
                {
                    // The tested expression is optional, so it is only copied when present; for a
                    // searched CASE the builder's expression stays unset.
                    if (origin.Expr.HasValue)
                    {
                        expr.Value = origin.Expr.Value;
                    }
                    // The option sequence is taken as it is; a per-item builder is only made
                    // later, on first access to CaseOptionBuilder.
                    caseOption = origin.CaseOption;
                }
            }
    
            /// <summary>
            /// Overrides ast unique key
            /// </summary>
            public override AstType TypeId
            {
                // Same value the node itself reports through its AstType property.
                get { return SqlConstants.CaseExpr; }
            }
    
            ///<summary>
            /// Builder for Expr property
            /// </summary>
            /// <remarks>
            /// OPTIONAL
            /// </remarks>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> expr;
    
            /// <summary>
            /// Gets and sets expr
            /// </summary>
            public SqlExpr Expr
            {
                get { return expr.Value; }
                // No null check is made here, unlike required members elsewhere, because the
                // tested expression is optional.
                set { expr.SetValue(value, this); }
            }

            /// <summary>
            /// Gets builder for expr
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The expr member is passed by reference so the base helper works on this
                // builder's own slot rather than on a copy of it.
                return GetBuilder(factory, ref expr);
            }

            /// <summary>
            /// Sets builder for expr
            /// </summary>
            public void SetExprBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                // Attaches a child builder for the tested expression in place of a direct value.
                expr.SetBuilder(builder, this);
            }	
	
            /// <summary>
            /// Gets modifier for expr
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The static lambda returns a reference to the expr field, so the proxy can read
                // and replace the member in place on this builder.
                return CreateMemberProxy<SqlCaseExpr.Builder, SqlExpr>(this,
                    static builder => ref builder.expr);
            }
    
    
            ///<summary>
            /// Builder for CaseOption property
            /// </summary>
            /// <remarks>
            /// ZERO PLUS
            /// </remarks>
            private Zenletia.Common.AST.Sequence<SqlCaseOption> caseOption;
    
            /// <summary>
            /// Builder for repetition CaseOption
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<SqlCaseOption> caseOptionBuilder;
    
            /// <summary>
            /// Gets builder for caseOption
            /// </summary>
            public SequenceBuilder<SqlCaseOption> CaseOptionBuilder
            {
                // The builder is created lazily from the current sequence and cached; later reads
                // return the same builder until CaseOption is reassigned.
                get { return caseOptionBuilder ?? (caseOptionBuilder = CreateSequenceBuilder(caseOption)) ; }
            }
    
            /// <summary>
            /// Gets and sets caseOption
            /// </summary>
            public Sequence<SqlCaseOption> CaseOption
            {
                get { return caseOption; }
                set 
                { 
                    caseOption = value;
                    SetModified();
                    // Dropping the cached sequence builder makes the next CaseOptionBuilder access
                    // start from the new sequence; otherwise BuildImpl would prefer the stale
                    // builder's output over the assigned value.
                    caseOptionBuilder = null;
                }
            }
    
            /// <summary>
            /// Builds or creates node for SqlCaseExpr
            /// </summary>
            protected override SqlCaseExpr BuildImpl()
            {
                
                // An origin means this builder edits an existing node: Copy keeps its CASE and END
                // keywords and replaces only the tested expression and the options.
                if (Origin != null) {
                    // Pending edits made through CaseOptionBuilder take precedence over the plain
                    // caseOption field.
                    return Origin.Copy(
                        expr:Option.New(Expr),						                            
                                                                  caseOption: caseOptionBuilder?.Build() ?? caseOption,
                                              
                                              // Track copies
                                              trackerTokenSource: CopyTrackerToken
                                             );
                }
                
                // Without an origin, a fresh node is emitted from the builder's members and
                // comments.
                try {
                    return SqlEmit.Instance.CaseExpr(                               
                    expr:Expr,						                            
                                                   caseOption: caseOptionBuilder?.Build() ?? caseOption,
                              comments: Comments);
                } catch (ArgumentNullException ex) {
                    // A null required member shows up during node creation as an
                    // ArgumentNullException and is rethrown in the form produced by
                    // GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    
        /// <summary>
        /// Factory for SqlCaseExpr
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCaseExpr, Builder> {
            /// <summary>
            /// Creates error node
            /// </summary>
            protected override SqlCaseExpr CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes carry only a location or text, and none of the four members.
                return new SqlCaseExpr(ref location);   
            }
            
            /// <summary>
            /// Builds an error node from raw text atoms instead of from a location.
            /// </summary>
            protected override SqlCaseExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCaseExpr(text);   
            }
    
            /// <summary>
            /// Creates builder from node
            /// </summary>
            public override Builder CreateBuilder(SqlCaseExpr node)
            {
                // The builder starts from the node's members, so building it unchanged produces a
                // copy through Copy.
                return new Builder(node);
            }
    
            public NodeFactory() { }
        }

        /// <summary>
        /// Serializer for SqlCaseExpr
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCaseExpr>
        {
            public override long Key
            {
                // The serializer reports the node's private uniqueKey constant as its key.
                get { return SqlCaseExpr.uniqueKey; }
            }

            /// <summary>
            /// Children are written in slot order (CASE, optional expression, options, END), and
            /// CreateObject reads them back in that same order.
            /// </summary>
            protected override void WriteChildren(SqlCaseExpr node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Case);
                // The Option and Sequence wrappers write themselves rather than going through
                // ctx.Write.
                node.Expr.Serialize(ctx);
                node.CaseOption.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.End_);
            }

            protected override SqlCaseExpr CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the protected constructor that skips MemberValidation, so
                // deserialized members are assigned without null checks.
                return new SqlCaseExpr((SqlKeyword)ctx.Read(), Option<SqlExpr>.Read(ctx), Sequence<SqlCaseOption>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }

            public Serializer() { }
        }
    
        /// <summary>
		/// Name for node
		/// SqlCaseExpr
		/// </summary>
        public const string NodeName = "CaseExpr";
        [ExcludeFromCodeCoverage]
		protected override AstType AstType { get { return SqlConstants.CaseExpr; } }
		/// <summary>
		/// Cached NodeFactory, created on the first read of Factory.
		/// </summary>
		private static NodeFactory factory;
	    private const long uniqueKey = 639276723485711462L;
		
        /// <summary>
		/// Factory for SqlCaseExpr
		/// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlCaseExpr, Builder> Factory
        {
            // Creates the factory once and reuses it on later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        internal SqlCaseExpr(SqlKeyword @case, Option<SqlExpr> expr, Sequence<SqlCaseOption> caseOption, SqlKeyword end_)
            : this(MemberValidation(@case, caseOption, end_) ? @case : null, expr, caseOption, end_, 0)
        {
        }

        /// <summary>
        /// Checks that required members are present
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @case, Sequence<SqlCaseOption> caseOption, SqlKeyword end_)
        {
            // Only the first missing member is named, checked in the order Case, CaseOption, End_;
            // for example, when both caseOption and end_ are null, the exception names
            // "CaseOption".
            string missingMember = @case is null ? "Case" : caseOption is null ? "CaseOption" : end_ is null ? "End_" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlCaseExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor used by the other overloads and by the serializer; the int
        /// parameter only distinguishes its signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseExpr(SqlKeyword @case, Option<SqlExpr> expr, Sequence<SqlCaseOption> caseOption, SqlKeyword end_, int __filler) : base(0)
        {
            Case = @case;
            Expr = expr;
            CaseOption = caseOption;
            End_ = end_;
        }

        /// <summary>
        /// Runs the same validation as the first constructor, but the node also records its source
        /// location and is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCaseExpr(SqlKeyword @case, Option<SqlExpr> expr, Sequence<SqlCaseOption> caseOption, SqlKeyword end_, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@case, caseOption, end_) ? @case : null, expr, caseOption, end_)
        {
        }

        /// <summary>
        /// Assigns the members without validation and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseExpr(ref LocationInfo locationInfo, SqlKeyword @case, Option<SqlExpr> expr, Sequence<SqlCaseOption> caseOption, SqlKeyword end_) : base(ref locationInfo, false)
        {
            Case = @case;
            Expr = expr;
            CaseOption = caseOption;
            End_ = end_;
        }

        /// <summary>
        /// Location-only constructor for derived types; members are left unassigned and the caller
        /// supplies the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-recovery node built from raw text atoms; all four members are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCaseExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location alone; it passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCaseExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single plain atom; the members are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseExpr(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Gets child slot by index
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order (CASE, tested expression, options, END), matching
            // SlotCount and the serializer order.
            switch (index)
            {
                case 0:
                    return slot.Fill(Case);
                case 1:
                    // The optional and sequence members fill the slot themselves, so an absent
                    // expression or an empty sequence is handled by their own Fill.
                    return Expr.Fill(ref slot);
                case 2:
                    return CaseOption.Fill(ref slot);
                case 3:
                    return slot.Fill(End_);
                // Any index outside 0 to 3 is rejected.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Creates a copy with the given members replaced
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCaseExpr Copy(Option<SqlExpr>? expr = default, Sequence<SqlCaseOption> caseOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep the current members, and the CASE and END keywords are always
            // reused. Because expr is a nullable Option, passing an empty Option rather than null
            // removes the tested expression.
            SqlCaseExpr copy = SqlEmit.Instance.CreateCaseExpr(Case, expr ?? Expr, caseOption ?? CaseOption, End_);
            // Records the copy with the given tracker token source before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each child through the replacer context in slot order and builds a new node
            // from the results.
            return SqlEmit.Instance.CreateCaseExpr(ctx.Apply<SqlKeyword>(Case), ctx.Apply<SqlExpr>(Expr), ctx.Apply<SqlCaseOption>(CaseOption), ctx.Apply<SqlKeyword>(End_));
        }

        protected internal override Precedence Precedence => Precedence.Unary;
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // A CASE with no tested expression, such as CASE WHEN x > 0 THEN 1 END, is searched;
            // CASE x WHEN 1 THEN 'a' END has one and is simple.
            if (!this.Expr.HasValue)
            {
                return "SEARCHED CASE EXPRESSION";
            }
            return "SIMPLE CASE EXPRESSION";
        }

        public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
        {
            // Holds one entry per WHEN or ELSE option, in source order. Only the result
            // expressions are evaluated, never the WHEN conditions or the tested expression. For
            // example, CASE WHEN a THEN 1 WHEN b THEN col ELSE 'x' END yields three entries.
            var possibleBranches = new List<IExpressionEvalResult>();
            foreach (var option in CaseOption)
            {
                if (option is SqlCaseWhen when)
                {
                    // A result expression that cannot be evaluated still adds an Unresolvable
                    // entry, keeping one entry per branch.
                    possibleBranches.Add(
                        when.Expr is ISqlEvaluableExpression eval ? eval.Eval(context) : context.Unresolvable());
                }
                else if (option is SqlCaseElse casel)
                {
                    possibleBranches.Add(
                        casel.Expr is ISqlEvaluableExpression eval ? eval.Eval(context) : context.Unresolvable());
                }
            }

            // The context combines all possible branch results; options that are neither WHEN nor
            // ELSE add nothing.
            return context.CaseResult(possibleBranches);
        }
        
        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            // Each WHEN becomes a CaseBranch that pairs its condition with its result expression,
            // in source order.
            var branches = new List<CaseBranch>();
            // Stays null when the CASE has no ELSE.
            SqlExpr elseBranch = null;
            foreach (var option in CaseOption)
            {
                if (option is SqlCaseWhen when)
                {
                    branches.Add(new CaseBranch(
                        When: when.Condition,
                        Then: when.Expr));
                }
                else if (option is SqlCaseElse casel)
                {
                    // If several ELSE options are present, the last one read is kept.
                    elseBranch = casel.Expr;
                }
            }

            // A null subject marks a searched CASE for the visitor; a simple CASE passes its
            // tested expression.
            SqlExpr testExpression = null;
            if (this.Expr.HasValue)
            {
                testExpression = this.Expr.Value;
            }
            // The visitor receives the decomposed parts rather than the node itself.
            return visitor.Case(
                subject: testExpression, 
                branches: branches,
                otherwise: elseBranch);
        }
    }
}
