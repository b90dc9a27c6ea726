/*
 * Represents one WHEN condition THEN result option of a CASE expression as an immutable node with
 * four required children: the WHEN keyword, the condition, the THEN keyword and the result
 * expression. The nested Builder edits or creates nodes and rejects null for either expression. It
 * either copies an existing node or asks SqlEmit for a new one. Constructors that take all four
 * members run MemberValidation first, while the serializer rebuilds nodes through an unvalidated
 * constructor. GetSlot, Replace and the serializer share one child order, so they must be changed
 * together.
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







namespace Miberia.AnsiSql.AST

{
    /// <summary>
    /// Node type for ast node
    /// SqlCaseWhen
    /// </summary>
    /// <remarks>
    /// <code>
    /// 'precedence(Unary)'
    ///      'when'
    /// 	condition
    ///      'then'
    /// 	expr
    /// </code>
    /// </remarks>
	[CategoryAttribute("Query")]
	[GrammarElementAttribute("THEN")]
	public class SqlCaseWhen : SqlCaseOption


	{
        /// <summary>
        /// WHEN keyword
        /// </summary>
        public readonly SqlKeyword When;

        /// <summary>
        /// Tested condition
        /// </summary>
        public readonly SqlExpr Condition;

        /// <summary>
        /// THEN keyword
        /// </summary>
        public readonly SqlKeyword Then;

        /// <summary>
        /// Result expression
        /// </summary>
        public readonly SqlExpr Expr;

        /// <summary>
        /// Builder class for SqlCaseWhen
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCaseWhen>
        {
            /// <summary>
            /// Create a Builder for a new SqlCaseWhen node
            /// </summary>
            public Builder(SqlCaseWhen origin = null) : base(origin)
            {
                // With an origin, both expressions are copied into the builder so a rebuild keeps
                // whichever one is not replaced; the builder holds no keywords.
                if (origin != null)
                {
                    condition.Value = origin.Condition;
                    expr.Value = origin.Expr;
                }
            }
    
            /// <summary>
            /// Overrides ast unique key
            /// </summary>
            public override AstType TypeId
            {
                // Same value the node itself reports through AstType.
                get { return SqlConstants.CaseWhen; }
            }
    
            ///<summary>
            /// Builder for Condition property
            /// </summary>
            /// <remarks>
            /// REQUIRED
            /// </remarks>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> condition;
    
            /// <summary>
            /// Gets and sets condition
            /// </summary>
            public SqlExpr Condition
            {
                get { return condition.Value; }
                // Both expressions are required, so null is refused as soon as it is assigned
                // rather than when the node is built.
                set { condition.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Condition value can't be null."), this); }
            }

            /// <summary>
            /// Gets builder for condition
            /// </summary>
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The condition member is passed by reference so the base helper works on this
                // builder's own slot rather than on a copy of it.
                return GetBuilder(factory, ref condition);
            }

            /// <summary>
            /// Sets builder for condition
            /// </summary>
            public void SetConditionBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                // Attaches a child builder for the condition in place of a direct value.
                condition.SetBuilder(builder, this);
            }	
	
            /// <summary>
            /// Gets modifier for condition
            /// </summary>
            public MemberProxy<SqlExpr> GetConditionSlot()
            {
                // The static lambda returns a reference to the condition field, so the proxy can
                // read and replace it in place.
                return CreateMemberProxy<SqlCaseWhen.Builder, SqlExpr>(this,
                    static builder => ref builder.condition);
            }
    
    
            ///<summary>
            /// Builder for Expr property
            /// </summary>
            /// <remarks>
            /// REQUIRED
            /// </remarks>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> expr;
    
            /// <summary>
            /// Gets and sets expr
            /// </summary>
            public SqlExpr Expr
            {
                get { return expr.Value; }
                // Follows the same null rule as Condition, because the result expression is
                // required too.
                set { expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Gets builder for expr
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The expr member is passed by reference for the same reason as in
                // GetConditionBuilder.
                return GetBuilder(factory, ref expr);
            }

            /// <summary>
            /// Sets builder for expr
            /// </summary>
            public void SetExprBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                // Attaches a child builder for the result expression in place of a direct value.
                expr.SetBuilder(builder, this);
            }	
	
            /// <summary>
            /// Gets modifier for expr
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The static lambda returns a reference to the expr field, so the proxy can read
                // and replace it in place.
                return CreateMemberProxy<SqlCaseWhen.Builder, SqlExpr>(this,
                    static builder => ref builder.expr);
            }

            /// <summary>
            /// Builds or creates node for SqlCaseWhen
            /// </summary>
            protected override SqlCaseWhen BuildImpl()
            {
                
                // Editing an existing node: Copy keeps its WHEN and THEN keywords and takes the
                // condition and result from the builder's current values.
                if (Origin != null) {
                    return Origin.Copy(
                        condition:condition.GetValue(),						                    expr:expr.GetValue(),						                        
                                              
                                              // Track copies
                                              trackerTokenSource: CopyTrackerToken
                                             );
                }
                
                try {
                    // A new node is emitted from the two expressions and the comments; a missing
                    // expression raises ArgumentNullException.
                    return SqlEmit.Instance.CaseWhen(                               
                    condition:condition.GetValue(),                               
                    expr:expr.GetValue(),						                        
              comments: Comments);
                } catch (ArgumentNullException ex) {
                    // That exception is rethrown in the form produced by
                    // GetMissingMemberException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    
        /// <summary>
        /// Factory for SqlCaseWhen
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCaseWhen, Builder> {
            /// <summary>
            /// Creates error node
            /// </summary>
            protected override SqlCaseWhen CreateErrorNode(ref LocationInfo location)
            {
                // Error node built from a location; its four members are left unassigned.
                return new SqlCaseWhen(ref location);   
            }
            
            protected override SqlCaseWhen CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node built from raw text atoms instead of from a location.
                return new SqlCaseWhen(text);   
            }
    
            /// <summary>
            /// Creates builder from node
            /// </summary>
            public override Builder CreateBuilder(SqlCaseWhen node)
            {
                // The builder is seeded from the node, so building it unchanged goes through Copy.
                return new Builder(node);
            }
    
            public NodeFactory() { }
        }

        /// <summary>
        /// Serializer for SqlCaseWhen
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCaseWhen>
        {
            public override long Key
            {
                // The serializer reports the node's private uniqueKey constant as its key.
                get { return SqlCaseWhen.uniqueKey; }
            }

            /// <summary>
            /// Children are written in slot order (WHEN, condition, THEN, result), and CreateObject
            /// reads them back in the same order, each cast to the type it was written as.
            /// </summary>
            protected override void WriteChildren(SqlCaseWhen node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.When);
                ctx.Write<SqlExpr>(node.Condition);
                ctx.Write<SqlKeyword>(node.Then);
                ctx.Write<SqlExpr>(node.Expr);
            }

            protected override SqlCaseWhen CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the protected constructor without MemberValidation, so
                // deserialized members are assigned without null checks.
                return new SqlCaseWhen((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }

            public Serializer() { }
        }
    
        /// <summary>
		/// Name for node
		/// SqlCaseWhen
		/// </summary>
        public const string NodeName = "CaseWhen";
        [ExcludeFromCodeCoverage]
		protected override AstType AstType { get { return SqlConstants.CaseWhen; } }
		/// <summary>
		/// Cached NodeFactory, created on the first read of Factory.
		/// </summary>
		private static NodeFactory factory;
	    private const long uniqueKey = 639276723485713766L;
		/// <summary>
		/// Reports unary precedence for this option node, the same level the CASE expression uses.
		/// </summary>
		protected override Precedence Precedence => Precedence.Unary;
		
        /// <summary>
		/// Factory for SqlCaseWhen
		/// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlCaseWhen, Builder> Factory
        {
            // Creates the factory once and reuses it on later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        internal SqlCaseWhen(SqlKeyword @when, SqlExpr condition, SqlKeyword then, SqlExpr expr)
            : this(MemberValidation(@when, condition, then, expr) ? @when : null, condition, then, expr, 0)
        {
        }

        /// <summary>
        /// Checks that required members are present
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @when, SqlExpr condition, SqlKeyword then, SqlExpr expr)
        {
            // Only the first missing member is named, in the order When, Condition, Then, Expr;
            // for example, when both condition and expr are null, the exception names "Condition".
            string missingMember = @when is null ? "When" : condition is null ? "Condition" : then is null ? "Then" : expr is null ? "Expr" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlCaseWhen must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor used by the other overloads and by the serializer; the int
        /// parameter only distinguishes its signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseWhen(SqlKeyword @when, SqlExpr condition, SqlKeyword then, SqlExpr expr, int __filler) : base(0)
        {
            When = @when;
            Condition = condition;
            Then = then;
            Expr = expr;
        }

        /// <summary>
        /// Validates like the first constructor and also records the source location, marking the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCaseWhen(SqlKeyword @when, SqlExpr condition, SqlKeyword then, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@when, condition, then, expr) ? @when : null, condition, then, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCaseWhen(ref LocationInfo locationInfo, SqlKeyword @when, SqlExpr condition, SqlKeyword then, SqlExpr expr) : base(ref locationInfo, false)
        {
            When = @when;
            Condition = condition;
            Then = then;
            Expr = expr;
        }

        /// <summary>
        /// Location-only constructor for derived types; members are left unassigned and the caller
        /// supplies the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseWhen(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-recovery node built from raw text atoms; all four members are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCaseWhen(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location alone; it passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCaseWhen(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCaseWhen(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Gets child slot by index
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order follows the source text (WHEN, condition, THEN, result); SlotCount is 4
            // and any other index is rejected.
            switch (index)
            {
                case 0:
                    return slot.Fill(When);
                case 1:
                    return slot.Fill(Condition);
                case 2:
                    return slot.Fill(Then);
                case 3:
                    return slot.Fill(Expr);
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
        public SqlCaseWhen Copy(SqlExpr condition = null, SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep the current condition or result, so Copy cannot clear a member;
            // the WHEN and THEN keywords are always reused.
            SqlCaseWhen copy = SqlEmit.Instance.CreateCaseWhen(When, condition ?? Condition, Then, expr ?? Expr);
            // Registers the copy with the tracker token source before it is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order, and a new node is
            // created from the results.
            return SqlEmit.Instance.CreateCaseWhen(ctx.Apply<SqlKeyword>(When), ctx.Apply<SqlExpr>(Condition), ctx.Apply<SqlKeyword>(Then), ctx.Apply<SqlExpr>(Expr));
        }

    }
}
