/*
 * Represents a parsed DB2 column option of the form AS ( expression ) as an immutable tree node
 * with two children: the AS keyword and a parenthesized expression. The internal constructors
 * validate both children and then chain to protected constructors that store them. The error
 * constructors leave both children unset. GetSlot and SlotCount expose the children in a fixed
 * order. Copy, Replace, the nested Builder and the serializer all rebuild nodes through
 * Db2Emit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{                    
    ///<summary>
    /// Grammar production:
    /// <para>
    /// db2-as-generated-expression-clause
    /// 		: 'AS' '(' sql-expression ')'
    /// 		;
    /// </para> 
    ///</summary>
    public class Db2AsGeneratedExpressionClause : SqlGeneratedClauseValue,  ISqlComputedColumnOption , ISqlColumnDefinitionOption , ISqlOrderSensitiveOption , IDb2Ast 
    {                                                                        
        public readonly Miberia.AnsiSql.AST.SqlKeyword Aas;
        public readonly Miberia.AnsiSql.AST.SqlParenthesizedExpr Expr;
		/// <summary>
		/// Unwraps the parentheses and returns the inner expression via Expr.GetExpr(). Error nodes
		/// leave Expr null, so on them this getter throws NullReferenceException.
		/// </summary>
		public Miberia.AnsiSql.AST.SqlExpr GetComputedExpression {
			get {
				return Expr.GetExpr();
			}
		}
        /// <summary>
        /// Assigned once by the static constructor from Db2LanguageServices.InitToken; instance
        /// constructors only read it and discard the value.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Validation runs inside the constructor initializer, before the chained constructor
        /// stores anything. MemberValidation either throws or returns true, so the conditional
        /// always passes aas through. The trailing 0 only selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AsGeneratedExpressionClause( Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr) : 
		                                                          this(MemberValidation(aas, expr)?aas:null, expr, 0)
		                                                          { }
        /// <summary>
        /// Checks Aas before Expr, so when both are null the exception names "Aas". It never
        /// returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr)
		{
		   	string paramName = aas == null?"Aas":expr == null?"Expr":null;
		   	if(paramName != null) 
		   		throw new System.ArgumentNullException(paramName, "Db2AsGeneratedExpressionClause must not contain null members.");
		   	return true;
		   	
		}        
        /// <summary>
        /// Stores the children without null checks. Both the validating constructor and the
        /// serializer's CreateObject reach this overload, which is told apart by __filler, whose
        /// value is ignored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AsGeneratedExpressionClause( Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr, int __filler ) : base(0) 
        { 
            _ = InitToken;
            Aas = aas;
            Expr = expr;
        }

        /// <summary>
        /// Applies the same validation as the two-argument constructor, but keeps the source
        /// location and hands it to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AsGeneratedExpressionClause( Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr, 
                                                          ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this( ref locationInfo, MemberValidation(aas, expr)?aas:null, expr) {          }  

        [ExcludeFromCodeCoverage]
        protected Db2AsGeneratedExpressionClause( ref Zenletia.Common.AST.LocationInfo locationInfo,
                           Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlParenthesizedExpr expr) : 
            base(ref locationInfo, false)
        { 
            _ = InitToken;
            Aas = aas;
            Expr = expr;
        }
        /// <summary>
        /// This and the following constructors build error nodes that assign no children, so Aas
        /// and Expr stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AsGeneratedExpressionClause( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        { _ = InitToken;}
        [ExcludeFromCodeCoverage]
        protected internal Db2AsGeneratedExpressionClause( Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        { _ = InitToken; }
        /// <summary>
        /// Always marks the node as an error by passing isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AsGeneratedExpressionClause( ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true) { _ = InitToken;}
        [ExcludeFromCodeCoverage]
        protected Db2AsGeneratedExpressionClause( PlainAtom node ) : base(node)
        { _ = InitToken; }

        /// <summary>
        /// The factory is created on first access and cached in the static factory field, so later
        /// reads return that same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Db2AsGeneratedExpressionClause, Db2AsGeneratedExpressionClause.Builder> Factory { get { return factory ?? (factory = new Db2AsGeneratedExpressionClause.NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.AsGeneratedExpressionClause; } }
        public const string NodeName = "AsGeneratedExpressionClause";

        /// <summary>
        /// Slot 0 is the AS keyword and slot 1 the parenthesized expression, matching a SlotCount
        /// of 2; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Zenletia.Common.AST.Slot slot)
		{
			if(0 == index)
				return slot.Fill(Aas);
			if(1 == index)
				return slot.Fill(Expr);
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #region Auto generated node's builder code

        /// <summary>
        /// Mutable counterpart used to produce changed nodes. It tracks only the expression; the AS
        /// keyword has no builder member, so on rebuild it comes from the origin node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2AsGeneratedExpressionClause>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlParenthesizedExpr> expr;

            /// <summary>
            /// Seeds the expression from origin, so an untouched builder rebuilds an equivalent
            /// node; with no origin the member starts empty.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder( Db2AsGeneratedExpressionClause origin = null) : base( origin)
            {
                if( origin != null) {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId { get { return Db2Constants.AsGeneratedExpressionClause; } }

            public Miberia.AnsiSql.AST.SqlParenthesizedExpr Expr {
                  get {
                        return expr.Value;
                  } 
                  // Rejects null, so the expression can be left unset only by never assigning it,
                  // not by clearing it.
                  set {          
                        expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                  }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>( Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
               return GetBuilder( factory, ref expr);
            }
            public Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetExprBuilder() { 
            	return GetExprBuilder(Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);
            }

            public void SetExprBuilder<TNode>( Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr {
                 expr.SetBuilder( builder, this);
            }

            /// <summary>
            /// The lambda returns a ref to the expr field of whatever builder it is given, so the
            /// proxy works on the field itself rather than a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetExprSlot() { 
                return CreateMemberProxy( this, 
                    expr1 => ref expr1.expr ); 
            }

            /// <summary>
            /// A nested expression builder, if one is set, takes precedence over the stored value.
            /// With an origin, the node is rebuilt through Copy, keeping the origin's keyword and
            /// passing CopyTrackerToken. Otherwise Db2Emit builds a new node with the builder's
            /// Comments, and an ArgumentNullException is rethrown as whatever
            /// GetMissingMemberException returns.
            /// </summary>
            protected override Db2AsGeneratedExpressionClause BuildImpl() {
                if( Origin != null) {
                    return Origin.Copy( expr.Builder?.Build() ?? expr.Value, CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.AsGeneratedExpressionClause( expr.Builder?.Build() ?? expr.Value, Comments);
                }
                catch( ArgumentNullException exc) {
                    throw GetMissingMemberException( exc);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2AsGeneratedExpressionClause, Db2AsGeneratedExpressionClause.Builder> {
            protected override Db2AsGeneratedExpressionClause CreateErrorNode( ref Zenletia.Common.AST.LocationInfo location) {
                return new Db2AsGeneratedExpressionClause( ref location);
            }
            protected override Db2AsGeneratedExpressionClause CreateErrorNode( Zenletia.Common.AST.Sequence<PlainAtom> text) {
                return new Db2AsGeneratedExpressionClause( text);
            }

            public override Db2AsGeneratedExpressionClause.Builder CreateBuilder( Db2AsGeneratedExpressionClause node) {
                return new Db2AsGeneratedExpressionClause.Builder( node);
            }
        }

        /// <summary>
        /// A null expr keeps the current Expr, so Copy() with no arguments duplicates the node; the
        /// keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AsGeneratedExpressionClause Copy( Miberia.AnsiSql.AST.SqlParenthesizedExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var res = Db2Emit.Instance.CreateAsGeneratedExpressionClause(Aas, expr ?? Expr);
            TrackCopy( res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Runs the replacer context over each child separately and rebuilds the node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx) {
           return Db2Emit.Instance.CreateAsGeneratedExpressionClause(ctx.Apply( Aas), ctx.Apply( Expr));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren writes Aas then Expr, and
        /// CreateObject reads them back in that same order; changing the order on one side only
        /// would cast the wrong child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute( typeof( ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AsGeneratedExpressionClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren( Db2AsGeneratedExpressionClause node, SerializerContext ctx) {
				ctx.Write( node.Aas);
				ctx.Write( node.Expr);                    
			}

			/// <summary>
			/// Uses the non-validating constructor, so null children read from the stream are
			/// stored as they are.
			/// </summary>
			protected override Db2AsGeneratedExpressionClause CreateObject( SerializerContext ctx) {
				return new Db2AsGeneratedExpressionClause( (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlParenthesizedExpr) ctx.Read(), 0);
			}
        }           
        private static NodeFactory factory;
        private const long uniqueKey = 639276723740079857L;
        #endregion
        
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get { return Db2LanguageServices.Instance; } }

        /// <summary>
        /// Runs before any instance constructor or static member access, so InitToken is set before
        /// constructors read it.
        /// </summary>
        static Db2AsGeneratedExpressionClause()
        {
            InitToken = Db2LanguageServices.InitToken;
        }
    }
}
