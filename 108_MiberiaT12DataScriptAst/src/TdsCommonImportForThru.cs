/*
 * Represents one parsed for-or-thru clause of an import as an immutable node with two children: a
 * keyword and a literal value. The internal constructors check both children for null and then
 * chain to protected constructors that store them. The error, text and atom constructors leave the
 * children unset. Traversal reads the children through GetSlot in the fixed order keyword then
 * value, and the serializer writes and reads them in that same order. Copy, Replace and the nested
 * Builder never change an existing node; each produces a new one through TdsEmit.Instance.
 */
namespace Miberia.T12Data.Script.Ast {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    
    using Miberia.AnsiSql.AST;
    
    using Miberia.T12Data.Sql.Ast;
    
    /// <summary> AST node for CommonImportForThru </summary>
    [ExcludeFromCodeCoverage]
    public class TdsCommonImportForThru : TdsCommonImportPart {
        /// <summary>
        /// Set once in a constructor; it is null only on nodes made by the error, text or atom
        /// constructors, which never assign it.
        /// </summary>
        public readonly TdsForThruKeyword ForThruKeyword;
        public readonly TdsLiteral ForOrThruValue;
        
        public const string NodeName = "CommonImportForThru";
        
        /// <summary>
        /// Returned as the serializer Key, so it identifies this node type in serialized data and
        /// must not change or collide with another node type's key.
        /// </summary>
        private const long uniqueKey = 639276723738846612L;
        
        /// <summary>
        /// Validation runs inside the constructor initializer because no statement can come before
        /// the chained call. The ternary never yields null, since MemberValidation either returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportForThru(TdsForThruKeyword forThruKeyword, TdsLiteral forOrThruValue)
            : this(MemberValidation(forThruKeyword, forOrThruValue) ? forThruKeyword : null, forOrThruValue, 0) {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsForThruKeyword forThruKeyword, TdsLiteral forOrThruValue) {
            // Members are checked in declaration order, so when both are null the exception names
            // only ForThruKeyword.
            var errorMember = 
                forThruKeyword == null? "ForThruKeyword" :
                forOrThruValue == null? "ForOrThruValue" :
                default(string);
                
            if (errorMember != null) {
                throw new ArgumentNullException(errorMember, "TdsCommonImportForThru must not contain null members.");
            }
        
            return true;
        }
        /// <summary>
        /// The unused int only separates this unchecked overload from the validating two-argument
        /// one; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportForThru(TdsForThruKeyword forThruKeyword, TdsLiteral forOrThruValue, int __filler) : 
                base(0) {
            this.ForThruKeyword = forThruKeyword;
            this.ForOrThruValue = forOrThruValue;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportForThru(TdsForThruKeyword forThruKeyword, TdsLiteral forOrThruValue, 
                ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(forThruKeyword, forOrThruValue) ? forThruKeyword : null, forOrThruValue) {
        }
        
        /// <summary>
        /// Passes false as the error flag, marking a well-formed node that carries a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportForThru(ref LocationInfo locationInfo, TdsForThruKeyword forThruKeyword, TdsLiteral forOrThruValue) : 
                base(ref locationInfo, false) {
            this.ForThruKeyword = forThruKeyword;
            this.ForOrThruValue = forOrThruValue;
        }
        
        /// <summary>
        /// Both members stay unset, and the caller decides whether the node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportForThru(ref LocationInfo locationInfo, Boolean isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportForThru(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Always builds an error node at the given location with both members unset; NodeFactory
        /// uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportForThru(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportForThru(PlainAtom node) : 
                base(node) {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return TdsConstants.CommonImportForThru;
            }
        }
        
        /// <summary>
        /// Index 0 yields the keyword and index 1 the literal. Any other index throws, so callers
        /// must stay below SlotCount, which has to match these branches.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(ForThruKeyword);
            }
            if (index == 1) {
                return slot.Fill(ForOrThruValue);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<TdsCommonImportForThru, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument keeps the current child, so Copy can replace members but never clear
        /// them. For example, Copy(forOrThruValue: v) keeps ForThruKeyword and uses v. TrackCopy
        /// then links the new node to this one through the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonImportForThru Copy(TdsForThruKeyword forThruKeyword = null, TdsLiteral forOrThruValue = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = TdsEmit.Instance.CreateCommonImportForThru((forThruKeyword ?? ForThruKeyword), (forOrThruValue ?? ForOrThruValue));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Each child is passed through the context, which may substitute it, and the results go
        /// into a new node rather than this one.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        protected override Compound Replace(ReplacerContext ctx) {
            return TdsEmit.Instance.CreateCommonImportForThru(ctx.Apply<TdsForThruKeyword>(ForThruKeyword), ctx.Apply<TdsLiteral>(ForOrThruValue));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonImportForThru, Builder> {
            protected override TdsCommonImportForThru CreateErrorNode(ref LocationInfo location) {
                return new TdsCommonImportForThru(ref location);
            }    
            
            protected override TdsCommonImportForThru CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdsCommonImportForThru(text);
            }   
            
            public override Builder CreateBuilder(TdsCommonImportForThru node) {
                return new Builder(node);
            }        
        }
        
        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can find it alongside the other
        /// serializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonImportForThru> {
            public override long Key {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// The two writes must stay in the order CreateObject reads them back.
            /// </summary>
            protected override void WriteChildren(
                    TdsCommonImportForThru node, 
                    SerializerContext ctx
            ){
                ctx.Write(node.ForThruKeyword);
                ctx.Write(node.ForOrThruValue);
            }
            
            /// <summary>
            /// Uses the filler constructor, so deserialized children are stored without the null
            /// check.
            /// </summary>
            protected override TdsCommonImportForThru 
                    CreateObject(SerializerContext ctx){
                return new TdsCommonImportForThru(
                        (TdsForThruKeyword)ctx.Read(), 
                        (TdsLiteral)ctx.Read(), 0
                );
            }
        }
        
        /// <summary>
        /// Holds mutable copies of both children; when given an existing node, it starts from that
        /// node's values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonImportForThru>{
            #region Members
            TdsForThruKeyword forThruKeyword;
            TdsLiteral forOrThruValue;
            #endregion
                    
            #region Constructors
            /// <summary> Creates a new instance of Builder. </summary>
            public Builder(TdsCommonImportForThru origin = null) : base(origin) {            
                if (origin != null) {
                    this.forThruKeyword = origin.ForThruKeyword;
                    this.forOrThruValue = origin.ForOrThruValue;
                }
            }
            #endregion
            
            #region Public/Protected Properties
            public override int TypeId {
                get {
                    return TdsConstants.CommonImportForThru;
                }
            }
            
            /// <summary>
            /// Null is rejected only when there is no origin. With an origin, a null member reaches
            /// Copy in BuildImpl, which then keeps the origin's child.
            /// </summary>
            public TdsForThruKeyword ForThruKeyword {
                get {
                    return forThruKeyword;
                } set {
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException("value", "ForThruKeyword value can't be null."); 
                    }
                    forThruKeyword = value;
                    SetModified();
                }
            }
            
            public TdsLiteral ForOrThruValue {
                get {
                    return forOrThruValue;
                } set {
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException("value", "ForOrThruValue value can't be null."); 
                    }
                    forOrThruValue = value;
                    SetModified();
                }
            }
            #endregion
            #region Private/Internal Methods
            /// <summary>
            /// With an origin, the result is a copy in which null members fall back to the origin's
            /// children. Otherwise a new node is emitted, and a null member surfaces as an
            /// ArgumentNullException that GetMissingMemberException turns into the builder's
            /// missing-member error.
            /// </summary>
            protected override TdsCommonImportForThru BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                            forThruKeyword,
                            forOrThruValue,
                            CopyTrackerToken);
                }
                try{
                    return TdsEmit.Instance.CommonImportForThru(forThruKeyword, forOrThruValue);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
}
