/*
 * Represents a clause made of a CARDINALITY keyword, an optional MULTIPLIER keyword and a signed
 * numeric literal as a syntax-tree node with readonly children. Internal factory constructors run
 * MemberValidation and then chain to the protected constructors that store the three children. The
 * error constructors build nodes without them. GetSlot and SlotCount expose the children by
 * position to the base Compound, and the serializer writes and reads them in that same order. The
 * nested Builder holds a mutable MULTIPLIER flag and numeric member, and BuildImpl turns them into
 * a node either by copying an origin node or by calling the Db2Emit emitter.
 */
#pragma warning disable 1591

namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    
    /// CARDINALITY MULTIPLIER? Number
    public class Db2CardinalityClause : Db2Compound
    {
        public const string NodeName = "CardinalityClause";

        /// non-optional child
        public readonly Db2Keyword CARDINALITY;
        /// optional child
        public readonly Option<Db2Keyword> MULTIPLIER;
        /// non-optional child
        public readonly SqlSignedNumericLiteral NumericConstant;
        
        #region Constructors

        /// Factory constructor.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2CardinalityClause(Db2Keyword cARDINALITY, Option<Db2Keyword> mULTIPLIER, SqlSignedNumericLiteral numericConstant)
            : this((MemberValidation(cARDINALITY, numericConstant) ? cARDINALITY : null), mULTIPLIER, numericConstant, 0) // add dummy value to differentiate param lists
        {}

        /// Factory Validation method.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword cARDINALITY, SqlSignedNumericLiteral numericConstant)
        {
            // CARDINALITY is tested first, so when both are null the exception names CARDINALITY;
            // MULTIPLIER is not checked because an empty Option is valid.
            var memberName = cARDINALITY == null ? "CARDINALITY" : numericConstant == null ? "NumericConstant" : null;
            if(memberName != null)
                throw new System.ArgumentNullException(memberName, "Db2CardinalityClause must not contain null members.");

            // Returning true lets the factory constructors call this inside a conditional in their
            // constructor initializer, so the check runs before the chained constructor stores
            // anything; a failed check throws and never reaches the false branch.
            return true;
        }

        /// Real constructor.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2CardinalityClause(Db2Keyword cARDINALITY, Option<Db2Keyword> mULTIPLIER, SqlSignedNumericLiteral numericConstant, int __filler)
            : base(0)
        {
            // Stores the children without checks; the serializer's CreateObject calls this
            // constructor directly with filler 0, so deserialized nodes skip MemberValidation.
            this.CARDINALITY = cARDINALITY;
            this.MULTIPLIER = mULTIPLIER;
            this.NumericConstant = numericConstant;


        }

        /// Factory constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2CardinalityClause(Db2Keyword cARDINALITY, Option<Db2Keyword> mULTIPLIER, SqlSignedNumericLiteral numericConstant, ref LocationInfo locationInfo) 
            : this(ref locationInfo, ((MemberValidation(cARDINALITY, numericConstant)) ? cARDINALITY : null), mULTIPLIER, numericConstant)
        {}
        /// <summary>
        /// Location-aware counterpart of the filler constructor: it marks the node as not in error
        /// and stores the children as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2CardinalityClause(ref LocationInfo locationInfo, Db2Keyword cARDINALITY, Option<Db2Keyword> mULTIPLIER, SqlSignedNumericLiteral numericConstant)
            : base(ref locationInfo, isError: false)
        {
            this.CARDINALITY = cARDINALITY;
            this.MULTIPLIER = mULTIPLIER;
            this.NumericConstant = numericConstant;
        }


        /// Root constructor for the error node
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2CardinalityClause(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        { }

        /// Protected constructor used by Emitter to build a node with error parts.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2CardinalityClause(Sequence<PlainAtom> text) :
            base(text)
        { }

        /// Protected constructor used by Emitter to build a node with error parts without location information.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2CardinalityClause(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        { }

        /// Provide custom Atom handling (line endings, ...)
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2CardinalityClause(PlainAtom node)
            : base(node)
        {}

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Same type code as Builder.TypeId, so a node and its builder report the same AST kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.CardinalityClause; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 CARDINALITY, 1 MULTIPLIER, 2 NumericConstant, and it must stay in
            // step with SlotCount, WriteChildren and CreateObject.
            switch(index)
            {
                
                case 0: return slot.Fill(this.CARDINALITY);
                
                // The optional keyword fills its slot through the Option wrapper rather than
                // slot.Fill, since the value may be absent.
                case 1: return this.MULTIPLIER.Fill(ref slot);
                
                case 2: return slot.Fill(this.NumericConstant);
                // Any index outside 0 to 2 throws, matching the count of 3 in SlotCount.
                default: 
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The Factory object the returns Node CreateErrorNode Methods and a CreateBuilder Overloaded Method.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2CardinalityClause, Builder> Factory 
        { 
            // The factory is created on first access and reused afterwards through the static
            // field.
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
        public Db2CardinalityClause Copy(bool? mULTIPLIER = null, SqlSignedNumericLiteral numericConstant = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The MULTIPLIER argument is tri-state: null keeps this node's option, true sets the
            // MULTIPLIER keyword and false empties it. For example, Copy(false) on a node with
            // MULTIPLIER yields one without it. A null numericConstant keeps the current literal,
            // and CARDINALITY is always carried over.
            var result = Db2Emit.Instance
                .CreateCardinalityClause(this.CARDINALITY, mULTIPLIER.HasValue ? (mULTIPLIER.Value ? (Option<Db2Keyword>)(Db2Keyword)Keyword.MULTIPLIER : (Option<Db2Keyword>)Option.Empty) : this.MULTIPLIER, numericConstant ?? this.NumericConstant);
            // Records the new node as a copy of this one, using the token source when one is
            // given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion Public Methods

        #region Protected Methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to every child, including the optional one, and emits a
            // fresh node from the results instead of changing this one.
            return Db2Emit.Instance
                .CreateCardinalityClause(ctx.Apply(this.CARDINALITY), ctx.Apply(this.MULTIPLIER), ctx.Apply(this.NumericConstant));
        }

        #endregion Protected Methods

        #region Node Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CardinalityClause, Builder> 
        {
            /// <summary>
            /// Error nodes come from the constructors that flag the node as an error, built either
            /// from a location or from raw text.
            /// </summary>
            protected override Db2CardinalityClause CreateErrorNode(ref LocationInfo location) { return new Db2CardinalityClause(ref location); }
            protected override Db2CardinalityClause CreateErrorNode(Sequence<PlainAtom> text) { return new Db2CardinalityClause(text); }
            public override Builder CreateBuilder(Db2CardinalityClause node) { return new Builder(node); }
        }

        #endregion Node Factory

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2CardinalityClause>
        {
            /// <summary>
            /// Exposes the constant uniqueKey as this serializer's key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren (Db2CardinalityClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in
                // exactly this order for its casts to line up.
                ctx.Write(node.CARDINALITY);
                node.MULTIPLIER.Serialize(ctx);
                ctx.Write(node.NumericConstant);
                }
            protected override Db2CardinalityClause CreateObject (Zenletia.Common.Serialization.SerializerContext ctx)
            {             
                // Uses the filler constructor, so children read from the stream are stored without
                // the null checks of MemberValidation.
                return new Db2CardinalityClause ((Db2Keyword)ctx.Read (), Option<Db2Keyword>.Read (ctx), (SqlSignedNumericLiteral)ctx.Read (), 0);
            }}

        #endregion Serializer

        #region Builder

        /// Builder class for Db2CardinalityClause
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CardinalityClause>
        {
            #region Constructors

            public Builder (Db2CardinalityClause origin = null) :
                base (origin)
            {
                if (origin != null)
                {
                    
                    // Only a present MULTIPLIER sets the flag, to true. When it is absent the flag
                    // stays null, which Copy treats as keeping the origin's empty option.
                    if (origin.MULTIPLIER.HasValue)
                    {
                        this.mULTIPLIER = origin.MULTIPLIER.HasValue;
                    }

                    // Seeds the numeric member from the origin so BuildImpl can hand it back to
                    // Copy.
                    this.numericConstant.Value = origin.NumericConstant;
                
                }
            }

            #endregion Constructors

            #region Public Properties

            public override int TypeId { get { return Db2Constants.CardinalityClause; } }
            /// <summary>
            /// With an origin, null leaves the multiplier as the origin had it; true or false adds
            /// or removes it. Every assignment marks the builder modified.
            /// </summary>
            public bool? MULTIPLIER
            {
                get { return this.mULTIPLIER; }
                set
                {
                    this.mULTIPLIER = value;
                    this.SetModified ();
                }
            }
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Generated code.")]
            public SqlSignedNumericLiteral NumericConstant
            {
                get { return this.numericConstant.Value; }
                set
                {
                    // Null is rejected here, so the numeric member can only be empty if it was
                    // never assigned.
                    this.numericConstant.SetValue(value ?? throw new System.ArgumentNullException("value", "NumericConstant value can't be null."), this);
                    
                    
                }
            }

            #endregion Public Properties

            #region Public Methods

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Generated code.")]
            public TBuilder GetNumericConstantBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSignedNumericLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder bound to the numericConstant member, created through the
                // supplied factory.
                return this.GetBuilder (factory, ref this.numericConstant);
            }
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Generated code.")]
            public void SetNumericConstantBuilder<TNode> (IAstBuilder<TNode> builder)
                where TNode : SqlSignedNumericLiteral
            {
                // Attaches a child builder to the numeric member in place of a finished value.
                this.numericConstant.SetBuilder (builder, this);
            }

            public MemberProxy<SqlSignedNumericLiteral> GetNumericConstantSlot ()
            {
                // The lambda returns the field by ref, so writes through the proxy change this
                // builder's own member.
                return CreateMemberProxy<Builder, SqlSignedNumericLiteral> (this, builder => ref builder.numericConstant);
            }

            #endregion Public Methods

            #region Protected Metodos

            protected override Db2CardinalityClause BuildImpl()
            {
                // With an origin the result is a copy that keeps the origin's CARDINALITY keyword,
                // and a null numeric value makes Copy keep the origin's literal.
                if(this.Origin != null)
                    return this.Origin.Copy(this.mULTIPLIER, this.numericConstant.GetValue(), this.CopyTrackerToken);
                try 
                {
                    // Without an origin the emitter builds the clause from the numeric constant,
                    // the multiplier flag and the builder's comments.
                    return Db2Emit.Instance.CardinalityClause(this.numericConstant.GetValue(), this.mULTIPLIER, this.Comments);
                }
                catch(System.ArgumentNullException ex) 
                {
                    // A null member reported by the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }

            #endregion Protected Metodos

            #region Data Members

            /// <summary>
            /// Tri-state flag: null means unset, true adds MULTIPLIER and false leaves it out.
            /// </summary>
            private bool? mULTIPLIER;
            private Member<SqlSignedNumericLiteral> numericConstant;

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
        private const long uniqueKey = 639276723740315085L;

        #endregion Private Data Members

    }
}
#pragma warning restore
