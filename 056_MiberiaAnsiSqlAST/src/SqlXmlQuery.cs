/*
 * Defines the expression node for an XmlQuery call: a keyword, a left parenthesis, the XQuery
 * expression, an optional passing clause, an optional returning clause and a right parenthesis,
 * each in a read-only field. The internal constructors reject null for the four required children
 * but accept the two Option members as given, while the serializer and the error factory use
 * constructors with no check. GetSlot exposes the six children in source order for tree walks,
 * Replace and Copy build new nodes through SqlEmit, and the nested Builder edits the expression
 * and both optional clauses before BuildImpl either copies the origin or creates a fresh node.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    
    public  class SqlXmlQuery : SqlExpr
    {
        
        public readonly SqlKeyword XmlQuery;
        
        public readonly SqlPunctuator Lpar;
        
        public readonly SqlExpr XQueryExpression;
        
        /// <summary>
        /// Optional child. It is not validated, and GetSlot, the serializer and Copy all handle it
        /// through the Option rather than as a plain node.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlXmlPassingClause> PassingClause;
        
        public readonly Zenletia.Common.AST.Option<SqlReturning> Returning;
        
        public readonly SqlPunctuator Rpar;
        
        public const string NodeName = "XmlQuery";
        
        private static  NodeFactory factory;
        
        /// <summary>
        /// The nested Serializer reports this value as its Key.
        /// </summary>
        private const System.Int64 uniqueKey = 639276723485868114;
        
        /// <summary>
        /// Returns Unary for every instance, whatever the children are.
        /// </summary>
        protected internal override Precedence Precedence
        {
            get
            {
                return Precedence.Unary;
            }
        }

        /// <summary>
        /// Validation runs in the constructor initializer, so a missing required child throws
        /// before any base constructor runs; MemberValidation either throws or returns true, so
        /// xmlQuery is always passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlXmlQuery(SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, Zenletia.Common.AST.Option<SqlXmlPassingClause> passingClause, Zenletia.Common.AST.Option<SqlReturning> returning, SqlPunctuator rpar) : 
                this(MemberValidation(xmlQuery, lpar, xQueryExpression, rpar) ? xmlQuery : default, lpar, xQueryExpression, passingClause, returning, rpar, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static System.Boolean MemberValidation(SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, SqlPunctuator rpar)
        {
            // Only the first null in this order is reported. A null keyword is reported under
            // NodeName, whose value is "XmlQuery". The two optional clauses are not checked:
            // Option is a value type, as its use inside System.Nullable in Copy shows, so it
            // cannot be null.
            var argName =
                    xmlQuery is null ? NodeName :
                    lpar is null ? "Lpar" :
                    xQueryExpression is null ? "XQueryExpression" :
                    rpar is null ? "Rpar" :
                    default(System.String);
            if (!(argName is null))
            {
                throw new System.ArgumentNullException(argName, "SqlXmlQuery must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns all six children with no null check; the trailing int only separates this
        /// signature from the validating constructor, and both that constructor and the
        /// serializer's CreateObject end up here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlXmlQuery(SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, Zenletia.Common.AST.Option<SqlXmlPassingClause> passingClause, Zenletia.Common.AST.Option<SqlReturning> returning, SqlPunctuator rpar, int __filler) : 
                base(0)
        {
            this.XmlQuery = xmlQuery;
            this.Lpar = lpar;
            this.XQueryExpression = xQueryExpression;
            this.PassingClause = passingClause;
            this.Returning = returning;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Same check as the first constructor; the location then goes to the constructor below,
        /// which passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlXmlQuery(SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, Zenletia.Common.AST.Option<SqlXmlPassingClause> passingClause, Zenletia.Common.AST.Option<SqlReturning> returning, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(xmlQuery, lpar, xQueryExpression, rpar) ? xmlQuery : default, lpar, xQueryExpression, passingClause, returning, rpar)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlXmlQuery(ref LocationInfo locationInfo, SqlKeyword xmlQuery, SqlPunctuator lpar, SqlExpr xQueryExpression, Zenletia.Common.AST.Option<SqlXmlPassingClause> passingClause, Zenletia.Common.AST.Option<SqlReturning> returning, SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            this.XmlQuery = xmlQuery;
            this.Lpar = lpar;
            this.XQueryExpression = xQueryExpression;
            this.PassingClause = passingClause;
            this.Returning = returning;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// This and the following constructors assign no child, so the required children stay null
        /// and the two Option fields keep their default; NodeFactory builds error nodes through the
        /// location-only and text overloads.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlXmlQuery(ref LocationInfo locationInfo, System.Boolean isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal SqlXmlQuery(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal SqlXmlQuery(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlXmlQuery(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override System.Int32 AstType
        {
            get
            {
                return SqlConstants.XmlQuery;
            }
        }
        
        /// <summary>
        /// Maps slot indexes to children in source order, from 0 for the keyword to 5 for the right
        /// parenthesis. For indexes 3 and 4, the Option fills the slot itself instead of passing a
        /// node to slot.Fill: index 4, for example, asks Returning to fill the slot. Any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.XmlQuery);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.XQueryExpression);
                case 3:
                    return this.PassingClause.Fill(ref slot);
                case 4:
                    return this.Returning.Fill(ref slot);
                case 5:
                    return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of indexes GetSlot accepts, 0 through 5.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override System.Int32 SlotCount
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// The factory is created on the first access and kept in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlXmlQuery, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null xQueryExpression keeps the current expression. The optional clauses are wrapped
        /// in Nullable so an omitted argument keeps this node's clause, while a passed Option
        /// replaces it even when that Option holds no value. The keyword and both parentheses are
        /// always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlXmlQuery Copy(SqlExpr xQueryExpression = default, System.Nullable<Zenletia.Common.AST.Option<SqlXmlPassingClause>> passingClause = default, System.Nullable<Zenletia.Common.AST.Option<SqlReturning>> returning = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var compound = SqlEmit.Instance.CreateXmlQuery(this.XmlQuery, this.Lpar, xQueryExpression ?? this.XQueryExpression, passingClause.HasValue ? passingClause.Value : this.PassingClause, returning.HasValue ? returning.Value : this.Returning, this.Rpar);
            TrackCopy(compound, trackerTokenSource);
            return compound;
        }
        
        /// <summary>
        /// Applies the replacer to each of the six children in slot order, including both Option
        /// members, and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateXmlQuery(ctx.Apply<SqlKeyword>(this.XmlQuery), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlExpr>(this.XQueryExpression), ctx.Apply<SqlXmlPassingClause>(this.PassingClause), ctx.Apply<SqlReturning>(this.Returning), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node; callers reach it through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlXmlQuery, Builder>
        {
            protected override SqlXmlQuery CreateErrorNode(ref LocationInfo location)
            {
                return new SqlXmlQuery(ref location);
            }
            protected override SqlXmlQuery CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new SqlXmlQuery(text);
            }
            public override Builder CreateBuilder(SqlXmlQuery node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Official serializer for <see cref="T:SqlXmlQuery"/>.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : SqlXmlQuery.CompoundSerializer<SqlXmlQuery>
        {
            public override System.Int64 Key
            {
                get
                {
                    return SqlXmlQuery.uniqueKey;
                }
            }
            
            /// <summary>
            /// Method in charge of writing the children of <see cref="T:SqlXmlQuery"/> to the serializer context.
            /// </summary>
            protected override void WriteChildren(SqlXmlQuery node, SerializerContext ctx)
            {
                ctx.Write(node.XmlQuery);
                ctx.Write(node.Lpar);
                ctx.Write(node.XQueryExpression);
                // The Option writes the optional clauses itself, and this write order must match
                // the read order in CreateObject.
                node.PassingClause.Serialize(ctx);
                node.Returning.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            
            /// <summary>
            /// SqlXmlQuery factory through the serializer.
            /// </summary>
            protected override SqlXmlQuery CreateObject(SerializerContext ctx)
            {
                // Reads in write order: three plain reads, two Option.Read calls, then the right
                // parenthesis; the result goes to the non-validating constructor.
                return new SqlXmlQuery(((SqlKeyword)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), ((SqlExpr)(ctx.Read())), Zenletia.Common.AST.Option<SqlXmlPassingClause>.Read(ctx), Zenletia.Common.AST.Option<SqlReturning>.Read(ctx), ((SqlPunctuator)(ctx.Read())), 0);
            }
        }

        /// <summary>
        /// Mutable editor for the expression and the two optional clauses; the keyword and both
        /// parentheses cannot be edited and come from the origin when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SqlXmlQuery>
        {
            
            private Member<SqlExpr> xQueryExpression;
            
            private Member<SqlXmlPassingClause> passingClause;
            
            private Member<SqlReturning> returning;

            /// <summary>
            /// A clause is copied from the origin only when the origin has one, so an absent clause
            /// stays unset in the builder.
            /// </summary>
            public Builder(SqlXmlQuery origin = default) : 
                    base(origin)
            {
                if ((origin is object))
                {
                    this.xQueryExpression.Value = origin.XQueryExpression;
                    if (origin.PassingClause.HasValue)
                    {
                        this.passingClause.Value = origin.PassingClause.Value;
                    }
                    if (origin.Returning.HasValue)
                    {
                        this.returning.Value = origin.Returning.Value;
                    }
                }
            }
            
            public override System.Int32 TypeId
            {
                get
                {
                    return SqlConstants.XmlQuery;
                }
            }
            
            public SqlExpr XQueryExpression
            {
                get
                {
                    return this.xQueryExpression.Value;
                }
                set
                {
                    // Null is rejected because the expression is a required child.
                    this.xQueryExpression.SetValue((((SqlExpr)(value))) ?? throw new System.ArgumentNullException(nameof(value), "XQueryExpression value can\'t be null."), this);
                }
            }

            public TBuilder GetXQueryExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlExpr
                        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.xQueryExpression);
            }
            
            public void SetXQueryExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                        where TNode : SqlExpr
            {
                this.xQueryExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetXQueryExpressionSlot()
            {
                return CreateMemberProxy(this, x => {
                    return ref x.xQueryExpression;
                });
            }
            
            public SqlXmlPassingClause PassingClause
            {
                get
                {
                    return this.passingClause.Value;
                }
                set
                {
                    // No null check is made here, unlike the setter for the required
                    // XQueryExpression.
                    this.passingClause.SetValue(value, this);
                }
            }

            /// <summary>
            /// Creates a child builder for the passing clause from the given factory and keeps it
            /// in the passingClause member.
            /// </summary>
            public TBuilder GetPassingClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlXmlPassingClause
                        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlXmlPassingClause, TNode, TBuilder>(factory, ref this.passingClause);
            }
            
            /// <summary>
            /// Shortcut that uses the passing clause's own Factory, so callers do not have to name
            /// the builder types.
            /// </summary>
            public SqlXmlPassingClause.Builder GetPassingClauseBuilder()
            {
                return this.GetPassingClauseBuilder<SqlXmlPassingClause, SqlXmlPassingClause.Builder>(SqlXmlPassingClause.Factory);
            }
            
            public void SetPassingClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                        where TNode : SqlXmlPassingClause
            {
                this.passingClause.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own passingClause member.
            /// </summary>
            public MemberProxy<SqlXmlPassingClause> GetPassingClauseSlot()
            {
                return CreateMemberProxy(this, x => {
                    return ref x.passingClause;
                });
            }
            
            public SqlReturning Returning
            {
                get
                {
                    return this.returning.Value;
                }
                set
                {
                    // Like PassingClause, no null check is made here, since the returning clause
                    // is optional.
                    this.returning.SetValue(value, this);
                }
            }

            /// <summary>
            /// Creates a child builder for the returning clause from the given factory and keeps it
            /// in the returning member.
            /// </summary>
            public TBuilder GetReturningBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlReturning
                        where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlReturning, TNode, TBuilder>(factory, ref this.returning);
            }
            
            public void SetReturningBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                        where TNode : SqlReturning
            {
                this.returning.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlReturning> GetReturningSlot()
            {
                // Returns the field by reference, so the proxy works on this builder's own
                // returning member.
                return CreateMemberProxy(this, x => {
                    return ref x.returning;
                });
            }
            
            protected override SqlXmlQuery BuildImpl()
            {
                if ((this.Origin is object))
                {
                    // For each optional clause, a child builder that has been set is built first
                    // and its result used; otherwise the member's stored value is used. Both
                    // results are wrapped in Option.New and then in Nullable, so Copy always
                    // receives a value and takes both clauses from the builder's state rather than
                    // falling back to the origin's.
                    return this.Origin.Copy(this.xQueryExpression.GetValue(), ((System.Nullable<Zenletia.Common.AST.Option<SqlXmlPassingClause>>)(Zenletia.Common.AST.Option.New<SqlXmlPassingClause>(((Zenletia.Common.AST.IBuilder<SqlXmlPassingClause>)(this.passingClause.Builder))?.Build() ?? this.passingClause.Value))), ((System.Nullable<Zenletia.Common.AST.Option<SqlReturning>>)(Zenletia.Common.AST.Option.New<SqlReturning>(((Zenletia.Common.AST.IBuilder<SqlReturning>)(this.returning.Builder))?.Build() ?? this.returning.Value))), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the expression, the two resolved optional clauses
                    // and the comments are passed; the keyword and parentheses are not given here.
                    return SqlEmit.Instance.XmlQuery(this.xQueryExpression.GetValue(), ((Zenletia.Common.AST.IBuilder<SqlXmlPassingClause>)(this.passingClause.Builder))?.Build() ?? this.passingClause.Value, ((Zenletia.Common.AST.IBuilder<SqlReturning>)(this.returning.Builder))?.Build() ?? this.returning.Value, this.Comments);
                }
                catch (System.ArgumentNullException exc)
                {
                    // An ArgumentNullException from node creation is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
