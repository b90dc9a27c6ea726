/*
 * Defines the syntax-tree node for a hexadecimal integer literal, which pairs the inherited
 * Literal with a LiteralType alias keyword. Non-error nodes come from internal constructors that
 * reject null members, from the Builder, or from the Serializer, which writes Literal then
 * LiteralType and reads them back in the same order. Copy, Replace and CopyLiteralExpr all produce
 * new nodes through TdEmit.Instance.CreateHexadecimalIntegerLiteral instead of changing this one.
 * The error constructors leave LiteralType unset, so it is null on error nodes. GetSlot and
 * SlotCount expose the two children by position, in the same order as the serializer.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;
    
    
    #region TdHexadecimalIntegerLiteral Node
    #region Base Node

    /// <summary>
    /// A node that represents a TdHexadecimalIntegerLiteral.
    /// 
    /// </summary>
    /// <subgroup>Ast\Terminal</subgroup>
    public class TdHexadecimalIntegerLiteral : SqlLiteralExpr, ISqlHexadecimalValue, ISqlCompound, IT12DataAst
    {
        #region Children 

        /// <summary>
        /// Second child after the inherited Literal; assigned only by the two non-error protected
        /// constructors.
        /// </summary>
        [AfterAttribute("Literal")]
        public readonly TdHexadecimalLiteralAlias LiteralType;

        #endregion
        #region Members

        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "HexadecimalIntegerLiteral";
        /// <summary>
        /// Filled by the static constructor from TdLanguageServices.InitToken and read by every
        /// constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623736539L;

        static TdHexadecimalIntegerLiteral()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        #region Construction

        /// <summary>
        /// Returns the factory to construct the node.        
        /// </summary>
        public static new Factory<TdHexadecimalIntegerLiteral, Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                // Creates the NodeFactory on the first read and returns the cached instance after
                // that.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;      /// <summary>
        /// Constructs a new non-error TdHexadecimalIntegerLiteral.
        /// 
        /// </summary>
        /// <nodeName>TdHexadecimalIntegerLiteral</nodeName>
        /// <factoryDoc>TdHexadecimalIntegerLiteral</factoryDoc>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdHexadecimalIntegerLiteral(SqlLiteral literal, TdHexadecimalLiteralAlias literalType)
            : this(MemberValidation(literal, literalType) ? literal : null, literalType, 0)
        {
        }
        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checking Literal before
        /// LiteralType, so if both are null the parameter name is "Literal".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        private static bool MemberValidation(SqlLiteral literal, TdHexadecimalLiteralAlias literalType)
        {
            var memberNull = literal is null ? "Literal" : literalType is null ? "LiteralType" : null;
    
            if (memberNull is not null)
                throw new ArgumentNullException(memberNull, "TdHexadecimalIntegerLiteral must not contain null members.");
    
            // Never returns false, so the caller's conditional always passes literal on; the
            // conditional only makes the check run before the chained constructor.
            return true;
        }
        
        /// <summary>
        /// Private constructor for non-error instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdHexadecimalIntegerLiteral(SqlLiteral literal, TdHexadecimalLiteralAlias literalType, int __filler)
            :
            base(literal, 0)
        {
            _ = InitToken;
            // Literal went to the base constructor; only LiteralType is stored here.
            this.LiteralType = literalType;
        }/// <summary>
        /// Constructs a new non-error TdHexadecimalIntegerLiteral.
        /// 
        /// </summary>
        /// <nodeName>TdHexadecimalIntegerLiteral</nodeName>
        /// <factoryDoc>TdHexadecimalIntegerLiteral</factoryDoc>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdHexadecimalIntegerLiteral(SqlLiteral literal, TdHexadecimalLiteralAlias literalType, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(literal, literalType) ? literal : null, literalType)
        {
        }
        
        /// <summary>
        /// Private constructor for non-error instances with explicit location information.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdHexadecimalIntegerLiteral(ref LocationInfo locationInfo, SqlLiteral literal, TdHexadecimalLiteralAlias literalType)
            :
            base(ref locationInfo, literal)
        {
            _ = InitToken;
            // Same assignment as the non-error constructor without location, but the location is
            // passed to the base.
            this.LiteralType = literalType;
        }                                

        /// <summary>
        /// Private constructor for error instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdHexadecimalIntegerLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error node: no children are assigned, so LiteralType stays null.
            _ = InitToken;
        }
        /// <summary>
        /// Private constructor for list error instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdHexadecimalIntegerLiteral(Sequence<PlainAtom> text)
            : base(text)
        {
            // Error node built from raw atoms; LiteralType stays null.
            _ = InitToken;
        }

        /// <summary>
        /// Private constructor for extended error;
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdHexadecimalIntegerLiteral(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
            // Passes isError true to the base; LiteralType stays null.
            _ = InitToken;
        }

        /// <summary>
        /// Private constructor for simple error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdHexadecimalIntegerLiteral(PlainAtom node) : base(node)
        {
            // Error node wrapping a single atom; LiteralType stays null.
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected override int AstType
        {
            // Same constant the Builder reports as TypeId.
            get { return TdConstants.HexadecimalIntegerLiteral; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Literal and slot 1 is LiteralType, matching SlotCount and the serializer's
            // write order.
            switch (index)
            {
                case 0:
                    return slot.Fill(Literal);
                case 1:
                    return slot.Fill(LiteralType);
                default:
                    // Any index outside 0 and 1, negative ones included, throws.
                    throw new ArgumentException("Index out of bounds");
            } 
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected override int SlotCount
        {
            // Must match the number of cases handled in GetSlot.
            get { return 2; }
        }
        
        #endregion        
                         
        #endregion
        #region Construction

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for literalType makes Copy keep this node's current LiteralType, so
            // only the literal changes.
            return Copy(literal, null, trackerTokenSource);
        }
        #endregion  
        #region Construction

        /// <summary> 
        /// Constructs a modified copy from this instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdHexadecimalIntegerLiteral Copy(SqlLiteral literal = null, TdHexadecimalLiteralAlias literalType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current value: Copy(literalType: x) keeps
            // this.Literal and swaps only the alias. So Copy cannot clear a member to null.
            var result = TdEmit.Instance.CreateHexadecimalIntegerLiteral(literal == null ? this.Literal : literal, literalType == null ? this.LiteralType : literalType);
            // Hands the new node and the optional token source to TrackCopy before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion       
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer on each child in slot order and emits a new node from the results.
            return TdEmit.Instance.CreateHexadecimalIntegerLiteral(ctx.Apply(this.Literal), ctx.Apply(this.LiteralType));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        #region Serialization

        /// <summary>
        /// A serializer delegate for TdHexadecimalIntegerLiteral.        
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdHexadecimalIntegerLiteral>
        {
            /// <summary>
            /// Identifies this node type when serializing and deserializing.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdHexadecimalIntegerLiteral node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: Literal first, then
                // LiteralType.
                ctx.Write(node.Literal);
                ctx.Write(node.LiteralType);
            }                                                                                                                                                           
    
            protected override TdHexadecimalIntegerLiteral CreateObject(SerializerContext ctx)
            {
                // Uses the protected non-error constructor, so MemberValidation is not called on
                // deserialized children.
                return new TdHexadecimalIntegerLiteral((SqlLiteral)ctx.Read(), (TdHexadecimalLiteralAlias)ctx.Read(), 0);
            }
        }
        
    #endregion   
    #endregion
    #region Builder

    /// <summary> 
    /// A concrete factory to create a new node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdHexadecimalIntegerLiteral, Builder>
    {
        /// <summary>
        /// Builds an error node from a location alone, through the extended-error constructor.
        /// </summary>
        protected override TdHexadecimalIntegerLiteral CreateErrorNode(ref LocationInfo location)
        {
            return new TdHexadecimalIntegerLiteral(ref location);
        }
        /// <summary>
        /// Builds an error node from raw atoms, through the list-error constructor.
        /// </summary>
        protected override TdHexadecimalIntegerLiteral CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdHexadecimalIntegerLiteral(text);
        }

        /// Builder constructor.
        public override TdHexadecimalIntegerLiteral.Builder CreateBuilder(TdHexadecimalIntegerLiteral node)
        {
            // The builder starts with the given node's children.
            return new TdHexadecimalIntegerLiteral.Builder(node);
        }
    }    
    /// <summary>
    /// Mutable staging object: set Literal and LiteralType, then build either a copy of Origin or a
    /// fresh node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
    
    #pragma warning disable CS1591
    public class Builder : CompoundBuilder<TdHexadecimalIntegerLiteral>
    {
        /// <summary>
        /// Staged values; both stay null when there is no origin until the setters run.
        /// </summary>
        private SqlLiteral literal;
        private TdHexadecimalLiteralAlias literalType;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Builder(TdHexadecimalIntegerLiteral origin = null) : base(origin)
        {                                                                                                         
            // With no origin the fields stay null and must be set before building.
            if (origin != null)
            {
                this.literal = origin.Literal;
                this.literalType = origin.LiteralType;
            }
        }
        /// <summary>
        /// Reports the same type constant as the node's AstType.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        public override int TypeId { get { return TdConstants.HexadecimalIntegerLiteral; } }    
        public SqlLiteral Literal
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return this.literal; }
            // Null is rejected only when there is no Origin; with an Origin it is accepted and
            // means keep Origin's literal when building. Every successful set marks the builder
            // modified.
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            set { if (this.Origin == null && value == null) throw new System.ArgumentNullException("value", "Literal value can't be null."); this.literal = value; this.SetModified(); }
        }
        public TdHexadecimalLiteralAlias LiteralType
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return this.literalType; }
            // Same rule as Literal: null is allowed only with an Origin and then keeps Origin's
            // LiteralType.
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            set { if (this.Origin == null && value == null) throw new System.ArgumentNullException("value", "LiteralType value can't be null."); this.literalType = value; this.SetModified(); }
        }      
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected override TdHexadecimalIntegerLiteral BuildImpl()
        {
            // With an Origin the build goes through Copy, so null fields fall back to Origin's
            // values and the copy is tracked with CopyTrackerToken.
            if (Origin != null)
            {
                return Origin.Copy(this.literal, this.literalType, CopyTrackerToken);
            }
            try
            {
                // Without an Origin the node is emitted from the staged values as they are.
                return TdEmit.Instance.HexadecimalIntegerLiteral(this.literal, this.literalType);
            }
            catch (ArgumentNullException e)
            {
                // An ArgumentNullException from the emit call is rethrown as the exception that
                // GetMissingMemberException builds from it.
                throw GetMissingMemberException(e);
            }
        }
    }
    #pragma warning restore CS1591

    #endregion

    #endregion
    }
}
