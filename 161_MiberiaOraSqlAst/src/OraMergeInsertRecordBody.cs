/*
 * Models an immutable MERGE insert body node with two children, a keyword and an expression, in
 * that fixed order. Internal constructors check both children for null before delegating, while
 * protected ones store the members or build error nodes for the factory. Generic tree code reaches
 * the children through GetSlot, and the serializer writes and reads them in the same order Values,
 * Expr. New nodes come from OraEmit.Instance whenever Copy, Replace or the Builder produce one.
 * Only the expression can be substituted through Copy or set on the Builder; the keyword is
 * carried over.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;


    /// <summary>
    /// Derives from SqlMergeInsertBaseBody, so it can stand wherever that base body type is
    /// accepted.
    /// </summary>
    public class OraMergeInsertRecordBody : SqlMergeInsertBaseBody
    {
        public readonly SqlKeyword Values;
        public readonly SqlExpr Expr;
        public const string NodeName = "MergeInsertRecordBody";
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723779948088L;
        
        /// <summary>
        /// This is the constructor that verifies the members before calling the protected constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMergeInsertRecordBody (SqlKeyword values, SqlExpr expr)
            : this(MemberValidation(values, expr) ? values : null,  expr, 0) {}
        
        /// <summary>
        /// Checks Values before Expr and throws ArgumentNullException naming the first one that is
        /// null. Returning true lets the internal constructors call it in their this(...) argument
        /// list and still pass values through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword values, SqlExpr expr)
        {
            var part = values == null ? "Values" 
 : expr == null ? "Expr"
 : null;
            if (part != null) throw new ArgumentNullException(part, "OraMergeInsertRecordBody must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Protected constructor. Builds and initializes an OraMergeInsertRecordBody instance.
        /// You should not normally use this constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMergeInsertRecordBody(SqlKeyword values, SqlExpr expr, int __filler) : base(0)
        {
            // Assigns both members directly; the null check only happens when the internal
            // validating constructor is used.
            var unused = InitToken;
            
            this.Values = values;
            this.Expr = expr;
        }
        
        /// <summary>
        /// This is the constructor that verifies the members before calling the protected constructor.
        /// </summary>
        /// <param name="locationInfo">The source code location.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMergeInsertRecordBody (SqlKeyword values, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(values, expr) ? values : null,  expr) {}
        
        /// <summary>
        /// Protected constructor. Builds and initializes an OraMergeInsertRecordBody instance.
        /// You should not normally use this constructor.
        /// </summary>
        /// <param name="locationInfo">The source code location.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMergeInsertRecordBody(ref LocationInfo locationInfo, SqlKeyword values, SqlExpr expr) : base(ref locationInfo, false)
        {
            // Assigns the members as the filler constructor does, but gives the base the source
            // location with the error flag false.
            var unused = InitToken;
            
            this.Values = values;
            this.Expr = expr;
        }
        
        /// <summary>
        /// Protected constructor. This constructor is used to build nodes that represent error conditions.
        /// You should not normally use this constructor.
        /// </summary>
        /// <param name="locationInfo">The source code location.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMergeInsertRecordBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Values and Expr remain null; only the base records the error flag and location.
            var unused = InitToken;
            
        }


        /// <summary>
        /// Error node built from plain atoms for NodeFactory, with null Values and Expr.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMergeInsertRecordBody (Sequence<PlainAtom> text) : base(text)
        {
            var unused = InitToken;
        }

        /// <summary>
        /// Error node for NodeFactory; the base receives isError true and no members are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMergeInsertRecordBody (ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var unused = InitToken;
        }

        /// <summary>
        /// Takes a single PlainAtom through the base and sets no members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMergeInsertRecordBody (PlainAtom node) : base(node)
        {
            var unused = InitToken;
        }

        /// <summary>
        /// The runtime runs this once before first use of the type, copying
        /// OraLanguageServices.InitToken into the static field.
        /// </summary>
        static OraMergeInsertRecordBody()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        
        
        /// <summary>
        /// Same OraConstants value the Builder reports as TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.MergeInsertRecordBody;
        
        
        // Returns the requested slot declared in this class level as <index>.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indexes are 0 for Values and 1 for Expr, matching SlotCount 2; index 2 or any
            // other value throws ArgumentException.
            switch (index) {
                case 0: return slot.Fill(this.Values);
                case 1: return slot.Fill(this.Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        
        /// <summary>
        /// Filled on the first read of Factory and reused from then on.
        /// </summary>
        private static Factory<OraMergeInsertRecordBody, Builder> factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraMergeInsertRecordBody, Builder> Factory => factory 
            ?? (factory = new NodeFactory());

        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraMergeInsertRecordBody, Builder> 
        {
            
            /// <summary>
            /// Both error overloads call the error constructors, so the nodes they return have no
            /// members set.
            /// </summary>
            protected override OraMergeInsertRecordBody CreateErrorNode(ref LocationInfo location) 
                => new(ref location);

            protected override OraMergeInsertRecordBody CreateErrorNode(Sequence<PlainAtom> text) 
                => new(text);

            /// <summary>
            /// The returned builder is preloaded with the given node's Expr.
            /// </summary>
            public override Builder CreateBuilder(OraMergeInsertRecordBody node) 
                => new(node);
        }

        /// <summary>
        /// This method creates a copy of the current node, optionally substituting one or more members if they are specified.
        /// </summary>
        /// <param name="expr">A substitute value for the member <see cref="Expr" />.</param>
        /// <param name="trackerTokenSource">An optional source for the copy tracker token.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMergeInsertRecordBody Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {

            // Values is always taken from this node. A null expr keeps the current Expr, so a copy
            // with no arguments has the same members as the original.
            var copy = OraEmit.Instance.CreateMergeInsertRecordBody(this.Values, expr ?? this.Expr);
            // Records the new node as a copy of this one through the optional token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        } // method Copy

        
        // This method prepares a new Compound with updated but not inserted components based on the passed ReplacerContext.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, the context may replace both children, including the keyword.
            return OraEmit.Instance.CreateMergeInsertRecordBody(
                ctx.Apply<SqlKeyword>(this.Values),
                 ctx.Apply<SqlExpr>(this.Expr)
            );
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraMergeInsertRecordBody>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Values then Expr. CreateObject reads in that order, so any change here needs
            /// the matching change there.
            /// </summary>
            protected override void WriteChildren(OraMergeInsertRecordBody node, SerializerContext ctx)
            {
                
                ctx.Write(node.Values);
                ctx.Write(node.Expr);
            }

            protected override OraMergeInsertRecordBody CreateObject(SerializerContext ctx)
            {

                // Goes through the filler constructor, so members read from the stream are not
                // null-checked.
                return new OraMergeInsertRecordBody((SqlKeyword) ctx.Read(),
                    (SqlExpr) ctx.Read()
                
                ,0);
            }
        }
        
        
        /// <summary>
        /// A builder for the OraMergeInsertRecordBody node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraMergeInsertRecordBody>
        {
            /// <summary>
            /// Expr is the only member this builder holds; Values is not settable here.
            /// </summary>
            private Member<SqlExpr> expr;            
            public Builder(OraMergeInsertRecordBody origin = null) : base (origin)
            {
                // Without an origin the member starts empty; otherwise it takes the origin's Expr.
                if (origin == null) return;
                this.expr.Value = origin.Expr;
            }

            public override int TypeId => OraConstants.MergeInsertRecordBody;

            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                // Null throws right away, so a missing Expr is caught at assignment rather than at
                // build time.
                set { this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value),"Expr value can't be null."), this); }
            }
            
            /// <summary>
            /// Hands out a nested builder for Expr made by the given factory and bound to the expr
            /// member.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.expr);
            }
            
            /// <summary>
            /// Makes an existing builder the source of Expr.
            /// </summary>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy uses a ref-returning accessor, so it reads and writes this builder's own
            /// expr field.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy(this, astNode => ref astNode.expr);
            
            protected override OraMergeInsertRecordBody BuildImpl()
            {
                // With an origin, building returns Origin.Copy with the current Expr and the copy
                // tracker token, so the origin's Values is kept.
                if (this.Origin != null)
                    return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
                
                // Without an origin, OraEmit.Instance builds the node from Expr and the builder's
                // comments. An ArgumentNullException from that call becomes the exception returned
                // by GetMissingMemberException.
                try {
                    return OraEmit.Instance.MergeInsertRecordBody (
                        expr.GetValue(), 
                        this.Comments
                    );
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException (ex);
                }
            }
        } // class Builder
    }
}
