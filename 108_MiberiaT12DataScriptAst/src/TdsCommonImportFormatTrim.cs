/*
 * Represents a trim clause within import format values as an immutable node holding a Trim keyword
 * and a trim option. Internal constructors null-check both children before storing them, GetSlot
 * exposes them in fixed order, and the serializer writes and reads them in that same order. Copy
 * and the nested Builder can change only the trim option; Copy always carries the Trim keyword
 * over. The Builder tracks the option as a member that can also be given a nested builder, and
 * when building from scratch it passes only the option and its comments to TdsEmit.Instance.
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
    
    /// <summary> AST node for CommonImportFormatTrim </summary>
    [ExcludeFromCodeCoverage]
    public class TdsCommonImportFormatTrim : TdsCommonImportFormatValues {
        /// <summary>
        /// The Builder has no member for this keyword, and Copy always reuses it unchanged; only
        /// Replace can substitute it.
        /// </summary>
        public readonly TdsKeyword Trim;
        public readonly TdsCommonTrimOption TrimOption;
        
        public const string NodeName = "CommonImportFormatTrim";
        
        /// <summary>
        /// Returned as the serializer Key, so it identifies this node type in serialized data and
        /// must stay distinct from other node types' keys.
        /// </summary>
        private const long uniqueKey = 639276723738843675L;
        
        /// <summary>
        /// The null check runs inside the initializer, where MemberValidation either returns true
        /// or throws, so the ternary never passes a null in place of trim.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatTrim(TdsKeyword trim, TdsCommonTrimOption trimOption)
            : this(MemberValidation(trim, trimOption) ? trim : null, trimOption, 0) {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword trim, TdsCommonTrimOption trimOption) {
            // Trim is checked first, so when both are null the exception names only Trim.
            var errorMember = 
                trim == null? "Trim" :
                trimOption == null? "TrimOption" :
                default(string);
                
            if (errorMember != null) {
                throw new ArgumentNullException(errorMember, "TdsCommonImportFormatTrim must not contain null members.");
            }
        
            return true;
        }
        /// <summary>
        /// The int only distinguishes this unchecked overload; the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatTrim(TdsKeyword trim, TdsCommonTrimOption trimOption, int __filler) : 
                base(0) {
            this.Trim = trim;
            this.TrimOption = trimOption;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatTrim(TdsKeyword trim, TdsCommonTrimOption trimOption, 
                ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(trim, trimOption) ? trim : null, trimOption) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatTrim(ref LocationInfo locationInfo, TdsKeyword trim, TdsCommonTrimOption trimOption) : 
                base(ref locationInfo, false) {
            this.Trim = trim;
            this.TrimOption = trimOption;
        }
        
        /// <summary>
        /// Leaves both members unset, with the error flag chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatTrim(ref LocationInfo locationInfo, Boolean isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatTrim(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Always an error node with unset members; NodeFactory builds these for errors at a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatTrim(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatTrim(PlainAtom node) : 
                base(node) {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return TdsConstants.CommonImportFormatTrim;
            }
        }
        
        /// <summary>
        /// Index 0 yields the keyword and index 1 the option; any other index throws, matching
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(Trim);
            }
            if (index == 1) {
                return slot.Fill(TrimOption);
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
        public static Factory<TdsCommonImportFormatTrim, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Only the option can be swapped, and a null argument keeps the current one. For example,
        /// Copy() yields a node with the same Trim and TrimOption, linked to this one by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatTrim Copy(TdsCommonTrimOption trimOption = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = TdsEmit.Instance.CreateCommonImportFormatTrim((Trim), ((trimOption ?? TrimOption)));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Unlike Copy, this lets the context substitute the Trim keyword as well as the option.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        protected override Compound Replace(ReplacerContext ctx) {
            return TdsEmit.Instance.CreateCommonImportFormatTrim(ctx.Apply<TdsKeyword>(Trim), ctx.Apply<TdsCommonTrimOption>(TrimOption));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonImportFormatTrim, Builder> {
            protected override TdsCommonImportFormatTrim CreateErrorNode(ref LocationInfo location) {
                return new TdsCommonImportFormatTrim(ref location);
            }    
            
            protected override TdsCommonImportFormatTrim CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdsCommonImportFormatTrim(text);
            }   
            
            public override Builder CreateBuilder(TdsCommonImportFormatTrim node) {
                return new Builder(node);
            }        
        }
        
        /// <summary>
        /// Exported as ISerializerDelegate for MEF discovery. Its writes and reads must keep the
        /// order Trim then TrimOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonImportFormatTrim> {
            public override long Key {
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(
                    TdsCommonImportFormatTrim node, 
                    SerializerContext ctx
            ){
                ctx.Write(node.Trim);
                ctx.Write(node.TrimOption);
            }
            
            /// <summary>
            /// Uses the filler constructor, so restored children skip the null check.
            /// </summary>
            protected override TdsCommonImportFormatTrim 
                    CreateObject(SerializerContext ctx){
                return new TdsCommonImportFormatTrim(
                        (TdsKeyword)ctx.Read(), 
                        (TdsCommonTrimOption)ctx.Read(), 0
                );
            }
        }
        
        /// <summary>
        /// Edits only the trim option. When an origin exists the Trim keyword comes from it through
        /// Copy, and the from-scratch path does not pass a keyword at all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonImportFormatTrim>{
            #region Members
            
            /// <summary>
            /// Can hold a plain value or, through SetTrimOptionBuilder, a nested builder.
            /// </summary>
            Member<TdsCommonTrimOption> trimOption;
            #endregion
                    
            #region Constructors
            /// <summary> Creates a new instance of Builder. </summary>
            public Builder(TdsCommonImportFormatTrim origin = null) : base(origin) {            
                // Only an origin seeds the option; without one it starts unset.
                if (origin != null) {
                    trimOption.Value = origin.TrimOption;
                }
            }
            #endregion
            
            #region Public/Protected Properties
            public override int TypeId {
                get {
                    return TdsConstants.CommonImportFormatTrim;
                }
            }
            
            /// <summary>
            /// The setter rejects null even when there is an origin, so the option cannot be
            /// cleared here.
            /// </summary>
            public TdsCommonTrimOption TrimOption {
                get {
                    return trimOption.Value;
                } set {
                    trimOption.SetValue((value ?? throw new System.ArgumentNullException("value", "TrimOption value can't be null.")), this);
                }
            }
            #endregion
            #region Public/Protected Methods
            /// <summary>
            /// GetBuilder receives the field by reference so it can update the member in place
            /// while returning a builder made by the given factory.
            /// </summary>
            public TBuilder GetTrimOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsCommonTrimOption where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref trimOption);
            }
            
            public void SetTrimOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdsCommonTrimOption{
                trimOption.SetBuilder(builder, this);
            }
            /// <summary>
            /// The lambda returns a reference to this builder's own field, so reads and writes
            /// through the proxy act directly on this builder's option.
            /// </summary>
            public MemberProxy<TdsCommonTrimOption> GetTrimOptionSlot() {
                return CreateMemberProxy(this, (instance) => ref instance.trimOption);
            }
            #endregion

            #region Private/Internal Methods
            /// <summary>
            /// BuildImpl reads the option through GetValue rather than Value in both paths. With an
            /// origin, it copies the node with the current option. Otherwise it emits a new node
            /// from the option and the comments, and an ArgumentNullException becomes the builder's
            /// missing-member error.
            /// </summary>
            protected override TdsCommonImportFormatTrim BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                            trimOption.GetValue(),
                            CopyTrackerToken);
                }
                try{
                    return TdsEmit.Instance.CommonImportFormatTrim(trimOption.GetValue(), Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
}
