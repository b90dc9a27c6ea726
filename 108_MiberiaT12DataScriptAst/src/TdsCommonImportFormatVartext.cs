/*
 * Represents a vartext import format specification: a format-values keyword node followed by a
 * sequence of format value clauses. It implements ITdsFormatSpecification by reading the keyword's
 * Kind and by searching the sequence for its first expression clause. Construction, replacement
 * and serialization follow the usual two-child pattern, except that the sequence fills its own
 * slot and serializes itself. The nested Builder keeps the keyword as an enum value. It holds the
 * clauses either as a sequence or through a lazily created sequence builder that takes priority at
 * build time.
 */
namespace Miberia.T12Data.Script.Ast {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    
    using Miberia.AnsiSql.AST;
    
    using Miberia.T12Data.Sql.Ast;
    
    /// <summary> AST node for CommonImportFormatVartext </summary>
    [ExcludeFromCodeCoverage]
    public class TdsCommonImportFormatVartext : TdsCompound, ITdsFormatSpecification {
        public readonly TdsFormatValuesKeywords ValueKeywords;
        /// <summary>
        /// Clauses are kept in source order, and ImportFormatExpr depends on that order.
        /// </summary>
        public readonly Sequence<TdsCommonImportFormatValues> Value;
        
        public const string NodeName = "CommonImportFormatVartext";
        
        /// <summary>
        /// Returned as the serializer Key, so it identifies this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723738845177L;
        
        /// <summary>
        /// Scans the clauses in order and returns the first expression clause, or null when there
        /// is none. For example, with clauses [trim, expr1, expr2] it returns expr1.
        /// </summary>
        public TdsCommonImportFormatExpr ImportFormatExpr{ 
            get{
                
                return this.Value.FirstOrDefault(
                    clause => clause is TdsCommonImportFormatExpr
                ) as TdsCommonImportFormatExpr;
            }
        }
        
        /// <summary>
        /// Reads Kind straight from the keyword node, so it always reflects whatever ValueKeywords
        /// holds.
        /// </summary>
        public Keyword FormatSpecKeyword{ 
            get
            {
                return this.ValueKeywords.Kind;
            }
        }
        
        /// <summary>
        /// Validation runs in the initializer, where MemberValidation either returns true or
        /// throws, so no null reaches the storing constructor from here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatVartext(TdsFormatValuesKeywords valueKeywords, Sequence<TdsCommonImportFormatValues> value)
            : this(MemberValidation(valueKeywords, value) ? valueKeywords : null, value, 0) {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsFormatValuesKeywords valueKeywords, Sequence<TdsCommonImportFormatValues> value) {
            // ValueKeywords is checked first. An empty sequence passes, since only null is
            // rejected.
            var errorMember = 
                valueKeywords == null? "ValueKeywords" :
                value == null? "Value" :
                default(string);
                
            if (errorMember != null) {
                throw new ArgumentNullException(errorMember, "TdsCommonImportFormatVartext must not contain null members.");
            }
        
            return true;
        }
        /// <summary>
        /// The int only marks this unchecked overload, which the serializer calls with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatVartext(TdsFormatValuesKeywords valueKeywords, Sequence<TdsCommonImportFormatValues> value, int __filler) : 
                base(0) {
            this.ValueKeywords = valueKeywords;
            this.Value = value;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatVartext(TdsFormatValuesKeywords valueKeywords, Sequence<TdsCommonImportFormatValues> value, 
                ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(valueKeywords, value) ? valueKeywords : null, value) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatVartext(ref LocationInfo locationInfo, TdsFormatValuesKeywords valueKeywords, Sequence<TdsCommonImportFormatValues> value) : 
                base(ref locationInfo, false) {
            this.ValueKeywords = valueKeywords;
            this.Value = value;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatVartext(ref LocationInfo locationInfo, Boolean isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatVartext(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatVartext(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatVartext(PlainAtom node) : 
                base(node) {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return TdsConstants.CommonImportFormatVartext;
            }
        }
        
        /// <summary>
        /// Index 1 hands the slot to the sequence so it fills the slot itself, rather than storing
        /// the sequence as one child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(ValueKeywords);
            }
            if (index == 1) {
                return Value.Fill(ref slot);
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
        public static Factory<TdsCommonImportFormatVartext, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// The keyword is given as an enum value. When present,
        /// TdsEmit.Instance.FormatValuesKeywords turns it into a new keyword node; otherwise the
        /// current node is reused. A null sequence keeps the current clauses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatVartext Copy(FormatValuesKeywords? valueKeywords = default(Nullable<FormatValuesKeywords>), Sequence<TdsCommonImportFormatValues> value = default(Sequence<TdsCommonImportFormatValues>), ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = TdsEmit.Instance.CreateCommonImportFormatVartext(((valueKeywords.HasValue) ? TdsEmit.Instance.FormatValuesKeywords(valueKeywords.Value) : ValueKeywords), (value ?? Value));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// The context is applied to the keyword and to the whole sequence, and a new node is built
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        protected override Compound Replace(ReplacerContext ctx) {
            return TdsEmit.Instance.CreateCommonImportFormatVartext(ctx.Apply<TdsFormatValuesKeywords>(ValueKeywords), ctx.Apply<TdsCommonImportFormatValues>(Value));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonImportFormatVartext, Builder> {
            protected override TdsCommonImportFormatVartext CreateErrorNode(ref LocationInfo location) {
                return new TdsCommonImportFormatVartext(ref location);
            }    
            
            protected override TdsCommonImportFormatVartext CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdsCommonImportFormatVartext(text);
            }   
            
            public override Builder CreateBuilder(TdsCommonImportFormatVartext node) {
                return new Builder(node);
            }        
        }
        
        /// <summary>
        /// Exported as ISerializerDelegate for MEF discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonImportFormatVartext> {
            public override long Key {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// The keyword goes through ctx.Write while the sequence writes itself. CreateObject
            /// must read them back in this same order.
            /// </summary>
            protected override void WriteChildren(
                    TdsCommonImportFormatVartext node, 
                    SerializerContext ctx
            ){
                ctx.Write(node.ValueKeywords);
                node.Value.Serialize(ctx);
            }
            
            /// <summary>
            /// Uses the filler constructor, so restored members skip the null check.
            /// </summary>
            protected override TdsCommonImportFormatVartext 
                    CreateObject(SerializerContext ctx){
                return new TdsCommonImportFormatVartext(
                        (TdsFormatValuesKeywords)ctx.Read(), 
                        Sequence<TdsCommonImportFormatValues>.Read(ctx), 0
                );
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonImportFormatVartext>{
            #region Members
            /// <summary>
            /// Kept as an enum rather than a node. Without an origin it keeps the enum's default
            /// value, and its setter performs no check.
            /// </summary>
            FormatValuesKeywords valueKeywords;
            Sequence<TdsCommonImportFormatValues> value;
            
            /// <summary>
            /// Created only on demand by ValueBuilder. When present, its result replaces value at
            /// build time.
            /// </summary>
            SequenceBuilder<TdsCommonImportFormatValues> valueBuilder;
            #endregion
                    
            #region Constructors
            /// <summary> Creates a new instance of Builder. </summary>
            public Builder(TdsCommonImportFormatVartext origin = null) : base(origin) {            
                if (origin != null) {
                    // Casts the keyword node's Kind to the enum, so the builder works with the
                    // kind rather than the node.
                    this.valueKeywords = (FormatValuesKeywords)origin.ValueKeywords.Kind;
                    this.value = origin.Value;
                }
            }
            #endregion
            
            #region Public/Protected Properties
            public override int TypeId {
                get {
                    return TdsConstants.CommonImportFormatVartext;
                }
            }
            
            public FormatValuesKeywords ValueKeywords {
                get {
                    return valueKeywords;
                } set {
                    valueKeywords = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// Created on first access from the current sequence and then reused. Edits made
            /// through it win over value when building.
            /// </summary>
            public SequenceBuilder<TdsCommonImportFormatValues> ValueBuilder {
                get {
                    return valueBuilder ?? (valueBuilder = CreateSequenceBuilder(value));
                }
            }
            
            /// <summary>
            /// Assigning a sequence drops any existing sequence builder, so the new value is not
            /// overridden by earlier builder edits at build time.
            /// </summary>
            public Sequence<TdsCommonImportFormatValues> Value {
                get {
                    return value;
                } set {
                    this.value = value;
                    SetModified();
                    valueBuilder = null;
                }
            }
            #endregion
            #region Private/Internal Methods
            /// <summary>
            /// BuildImpl uses the sequence builder's result when one exists, otherwise value. With
            /// an origin, valueKeywords is always passed as a value, so Copy always emits a fresh
            /// keyword node even when the kind is unchanged, while a null sequence keeps the
            /// origin's clauses. Without an origin, the enum, sequence and comments go to
            /// TdsEmit.Instance, and an ArgumentNullException becomes the builder's missing-member
            /// error.
            /// </summary>
            protected override TdsCommonImportFormatVartext BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                            valueKeywords,
                            valueBuilder?.Build() ?? value,
                            CopyTrackerToken);
                }
                try{
                    return TdsEmit.Instance.CommonImportFormatVartext(valueKeywords
                        , (valueBuilder?.Build() ?? value), Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
}
