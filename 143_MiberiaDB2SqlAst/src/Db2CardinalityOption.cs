/*
 * Represents a CARDINALITY keyword followed by a literal expression as an importing-option
 * syntax-tree node with two required children. Internal factory constructors validate both
 * children through MemberValidation and then chain to protected constructors that store them. The
 * error constructors leave the children unset. GetSlot, SlotCount and the serializer all treat the
 * children in the order CARDINALITY then Literal. The nested Builder tracks only the literal, and
 * BuildImpl either copies an origin node with that literal or asks the Db2Emit emitter for a new
 * option.
 */
#pragma warning disable 1591

namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    
    /// CARDINALITY Literal
    public class Db2CardinalityOption : Db2ImportingOption
    {
        public const string NodeName = "CardinalityOption";

        /// non-optional child
        public readonly Db2Keyword CARDINALITY;
        /// non-optional child
        public readonly SqlExpr Literal;
        
        #region Constructors

        /// Factory constructor.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2CardinalityOption(Db2Keyword cARDINALITY, SqlExpr literal)
            : this((MemberValidation(cARDINALITY, literal) ? cARDINALITY : null), literal, 0) // add dummy value to differentiate param lists
        {}

        /// Factory Validation method.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword cARDINALITY, SqlExpr literal)
        {
            // CARDINALITY is tested before Literal, so a call with both null reports CARDINALITY
            // as the missing member.
            var memberName = cARDINALITY == null ? "CARDINALITY" : literal == null ? "Literal" : null;
            if(memberName != null)
                throw new System.ArgumentNullException(memberName, "Db2CardinalityOption must not contain null members.");

            // The true result feeds the conditional in the factory constructors, so validation
            // finishes before the chained constructor stores anything; failures throw instead of
            // returning false.
            return true;
        }

        /// Real constructor.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2CardinalityOption(Db2Keyword cARDINALITY, SqlExpr literal, int __filler)
            : base(0)
        {
            // No checks are made here: the deserializer calls this constructor with filler 0, so
            // nodes read from a stream bypass MemberValidation.
            this.CARDINALITY = cARDINALITY;
            this.Literal = literal;


        }

        /// Factory constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2CardinalityOption(Db2Keyword cARDINALITY, SqlExpr literal, ref LocationInfo locationInfo) 
            : this(ref locationInfo, ((MemberValidation(cARDINALITY, literal)) ? cARDINALITY : null), literal)
        {}
        /// <summary>
        /// Stores the same children along with location information, and marks the node as not in
        /// error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2CardinalityOption(ref LocationInfo locationInfo, Db2Keyword cARDINALITY, SqlExpr literal)
            : base(ref locationInfo, isError: false)
        {
            this.CARDINALITY = cARDINALITY;
            this.Literal = literal;
        }


        /// Root constructor for the error node
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2CardinalityOption(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        { }

        /// Protected constructor used by Emitter to build a node with error parts.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2CardinalityOption(Sequence<PlainAtom> text) :
            base(text)
        { }

        /// Protected constructor used by Emitter to build a node with error parts without location information.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2CardinalityOption(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        { }

        /// Provide custom Atom handling (line endings, ...)
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2CardinalityOption(PlainAtom node)
            : base(node)
        {}

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Matches Builder.TypeId, so the node and its builder report the same AST kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.CardinalityOption; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is CARDINALITY and slot 1 is Literal; this order must agree with SlotCount of
            // 2 and with WriteChildren and CreateObject.
            switch(index)
            {
                
                case 0: return slot.Fill(this.CARDINALITY);
                
                case 1: return slot.Fill(this.Literal);
                // Any index other than 0 or 1 throws.
                default: 
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The Factory object the returns Node CreateErrorNode Methods and a CreateBuilder Overloaded Method.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2CardinalityOption, Builder> Factory 
        { 
            // Creates the node factory once, on first access, and returns the cached instance
            // after that.
            get {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            } 
        }
        
        /// <summary>
        /// Convenience node copy method
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2CardinalityOption Copy(SqlExpr literal = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Keeps CARDINALITY from this node. A null literal argument keeps the current Literal,
            // so Copy() with no arguments emits a node from the same children.
            var result = Db2Emit.Instance
                .CreateCardinalityOption(this.CARDINALITY, literal ?? this.Literal);
            // Links the result to this node as its copy, using the token source when one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion Public Methods

        #region Protected Methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer over both children and emits a new option from what it returns,
            // leaving this node unchanged.
            return Db2Emit.Instance
                .CreateCardinalityOption(ctx.Apply(this.CARDINALITY), ctx.Apply(this.Literal));
        }

        #endregion Protected Methods

        #region Node Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CardinalityOption, Builder> 
        {
            /// <summary>
            /// Both error overloads use constructors that flag the node as an error: one builds
            /// from a location, the other from raw text.
            /// </summary>
            protected override Db2CardinalityOption CreateErrorNode(ref LocationInfo location) { return new Db2CardinalityOption(ref location); }
            protected override Db2CardinalityOption CreateErrorNode(Sequence<PlainAtom> text) { return new Db2CardinalityOption(text); }
            public override Builder CreateBuilder(Db2CardinalityOption node) { return new Builder(node); }
        }

        #endregion Node Factory

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2CardinalityOption>
        {
            /// <summary>
            /// Exposes uniqueKey as this serializer's key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren (Db2CardinalityOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes CARDINALITY and then Literal. CreateObject reads and casts them in the
                // same order, so reordering either side would misread the stream.
                ctx.Write(node.CARDINALITY);
                ctx.Write(node.Literal);
                }
            protected override Db2CardinalityOption CreateObject (Zenletia.Common.Serialization.SerializerContext ctx)
            {             
                // Builds through the filler constructor, which stores the children without the
                // null checks.
                return new Db2CardinalityOption ((Db2Keyword)ctx.Read (), (SqlExpr)ctx.Read (), 0);
            }}

        #endregion Serializer

        #region Builder

        /// Builder class for Db2CardinalityOption
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CardinalityOption>
        {
            #region Constructors

            public Builder (Db2CardinalityOption origin = null) :
                base (origin)
            {
                if (origin != null)
                {
                    

                    // Only the literal is taken from the origin; the builder holds no CARDINALITY,
                    // which comes back from the origin in Copy.
                    this.literal.Value = origin.Literal;
                
                }
            }

            #endregion Constructors

            #region Public Properties

            public override int TypeId { get { return Db2Constants.CardinalityOption; } }
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Generated code.")]
            public SqlExpr Literal
            {
                get { return this.literal.Value; }
                set
                {
                    // Rejects null, so the literal member can only be empty if it was never
                    // assigned.
                    this.literal.SetValue(value ?? throw new System.ArgumentNullException("value", "Literal value can't be null."), this);
                    
                    
                }
            }

            #endregion Public Properties

            #region Public Methods

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Generated code.")]
            public TBuilder GetLiteralBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder tied to the literal member, created through the supplied
                // factory.
                return this.GetBuilder (factory, ref this.literal);
            }
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Generated code.")]
            public void SetLiteralBuilder<TNode> (IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                // Attaches a child builder to the literal member instead of a finished value.
                this.literal.SetBuilder (builder, this);
            }

            public MemberProxy<SqlExpr> GetLiteralSlot ()
            {
                // The lambda returns the literal field by ref, so the proxy reads and writes this
                // builder's own member.
                return CreateMemberProxy<Builder, SqlExpr> (this, builder => ref builder.literal);
            }

            #endregion Public Methods

            #region Protected Metodos

            protected override Db2CardinalityOption BuildImpl()
            {
                // An origin makes the build a copy: its CARDINALITY is kept, and a null literal
                // value falls back to the origin's Literal.
                if(this.Origin != null)
                    return this.Origin.Copy(this.literal.GetValue(), this.CopyTrackerToken);
                try 
                {
                    // Without an origin the emitter creates the option from the literal and the
                    // builder's comments.
                    return Db2Emit.Instance.CardinalityOption(this.literal.GetValue(), this.Comments);
                }
                catch(System.ArgumentNullException ex) 
                {
                    // Turns a null-member failure from the emitter into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }

            #endregion Protected Metodos

            #region Data Members

            /// <summary>
            /// Holds the literal as a value or a child builder, filled through the Literal
            /// property, SetLiteralBuilder or GetLiteralBuilder.
            /// </summary>
            private Member<SqlExpr> literal;

            #endregion Data Members
        }

        #endregion Builder

        #region Private Data Members

        /// <summary>
        /// Provides access to the Node Factory
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Constant returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723740316534L;

        #endregion Private Data Members

    }
}
#pragma warning restore
