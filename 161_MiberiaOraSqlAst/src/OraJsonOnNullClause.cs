using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
{    
    /// <summary>
    /// Represents an OraJsonOnNullClause node
    /// </summary>
    /// <remarks>
    /// <para>
    ///   <em>These classes should not be used in code. Use only the abstract ones.</em>
    /// </para>
    /// </remarks>
    public class OraJsonOnNullClause : OraCompound
            , ISqlPostArgument
                                                {
        #region [XML] @@@ Constants
        /// <summary>
        /// The name for this class in the rule set xml file.
        /// </summary>
        public const string NodeName = "JsonOnNullClause";
        #endregion

        #region Slots
        /// <summary>
        /// <see cref="OraAbsentOrNullKeyword"/>. 
        /// </summary>
        public readonly OraAbsentOrNullKeyword AbsentOrNullKeyword;
        /// <summary>
        /// <see cref="SqlKeyword"/> equals to the reserved keyword "On". 
        /// </summary>
        public readonly SqlKeyword On;
        /// <summary>
        /// <see cref="SqlKeyword"/> equals to the reserved keyword "Null". 
        /// </summary>
        public readonly SqlKeyword Null;
        #endregion

        #region Constructor
        /// <summary>
        /// Gets an instance of <see cref="OraJsonOnNullClause"/> class
        /// </summary>
        /// <remarks>
        /// This constructor is a helper for instantiate nodes that may be 
        /// irrelevant (with <see langword="null"/> as a value) but for 
        /// plumbing to other nodes or just to provide holders.
        /// <para>
        /// In the cases when the node has <see langword="null"/> as value 
        /// and it is not plumbing then an exception is thrown.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">If any of the arguments thas a <see langword="null"/> value.
        /// The name of the argument is in the Message property of the exception.</exception>
        
        [ExcludeFromCodeCoverage]
        internal OraJsonOnNullClause(OraAbsentOrNullKeyword absentOrNullKeyword,SqlKeyword on,SqlKeyword @null) : this(MemberValidation(absentOrNullKeyword,on,@null)?absentOrNullKeyword:null,on,@null, 0) {

        }
        
        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checked in the order
        /// AbsentOrNullKeyword, On, Null. It returns true so it can sit inside a constructor
        /// initializer, which cannot run statements before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraAbsentOrNullKeyword absentOrNullKeyword,SqlKeyword on,SqlKeyword @null) {
            // Only the first null is reported. When On and Null are both null, the exception names
            // "On".
            var param = null == absentOrNullKeyword ? "AbsentOrNullKeyword" : null == on ? "On" : null == @null ? "Null" : default;
            if(param != default(string))
                throw new ArgumentNullException(param,"OraJsonOnNullClause must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The int parameter is unused and only makes this signature differ from the public-facing
        /// one. This overload does no null check, so the serializer can use it to rebuild a node
        /// from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonOnNullClause(OraAbsentOrNullKeyword absentOrNullKeyword,SqlKeyword on,SqlKeyword @null,int __filler) : base(0) {
            
            this.AbsentOrNullKeyword = absentOrNullKeyword;
            this.On = on;
            this.Null = @null;
        }
        #endregion
                #region Location constructor

        /// <summary>
        /// Runs MemberValidation before the base constructor gets the location, so a node with a
        /// null member is never created with a location attached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonOnNullClause(OraAbsentOrNullKeyword absentOrNullKeyword,SqlKeyword on,SqlKeyword @null,ref LocationInfo locationInfo) : 
                this(ref locationInfo,MemberValidation(absentOrNullKeyword,on,@null)?absentOrNullKeyword:null,on,@null) { }

        /// <summary>
        /// Like the filler constructor, this assigns the slots without any null check. Callers must
        /// validate first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected OraJsonOnNullClause(ref LocationInfo locationInfo,OraAbsentOrNullKeyword absentOrNullKeyword,SqlKeyword on,SqlKeyword @null) : base(ref locationInfo, false) {
            this.AbsentOrNullKeyword = absentOrNullKeyword;
            this.On = on;
            this.Null = @null;
        }

        #endregion
        
        #region Error constructor
        /// <summary>
        /// Passing isError as true leaves every slot null, so consumers must check the error flag
        /// before reading slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonOnNullClause(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo,isError) {
        }
        #endregion
        /// <summary>
        /// Initializes an instance of <see cref="OraJsonOnNullClause"/> for representing an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonOnNullClause(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal OraJsonOnNullClause(ref LocationInfo locationInfo) : base(ref locationInfo, true){ }
        [ExcludeFromCodeCoverage]
        protected OraJsonOnNullClause(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.JsonOnNullClause;

        #region Slot access methods
/// <summary>
/// Slot order is AbsentOrNullKeyword, On, Null. It must match SlotCount and the order the
/// serializer writes in.
/// </summary>
[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot){
            switch(index){
                case 0: return slot.Fill(AbsentOrNullKeyword);
                case 1: return slot.Fill(On);
                case 2: return slot.Fill(Null);
            } 
            // Any index outside 0 to 2 is a caller error, not an empty slot.
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion
        #region Factory and Builder
        /// <summary>
        /// Created lazily on first access without a lock. Two threads racing may each build a
        /// NodeFactory, and the last write wins.
        /// </summary>
        private static NodeFactory factory;
        /// <summary> returns the factory instance for this node </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraJsonOnNullClause, Builder> Factory => factory 
                        ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraJsonOnNullClause, Builder> {
            protected override OraJsonOnNullClause CreateErrorNode(ref LocationInfo location) 
                    => new OraJsonOnNullClause(ref location);
            
            protected override OraJsonOnNullClause CreateErrorNode(Sequence<PlainAtom> text) 
                    => new OraJsonOnNullClause(text);

            public override Builder CreateBuilder(OraJsonOnNullClause node) 
                    => new Builder(node);
        }
        /// <summary>
        /// Declares a common API for building <see cref="OraJsonOnNullClause"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraJsonOnNullClause> {
            /// <summary>
            /// Instantiate a new Builder for an OraJsonOnNullClause node.
            /// </summary>
            public Builder(OraJsonOnNullClause origin = null) : base(origin) {
                // Only AbsentOrNullKeyword can be edited. On and Null always come from the origin
                // node on Copy, and are never supplied when building from scratch.
                if(origin != null) {
                    absentOrNullKeyword = origin.AbsentOrNullKeyword;
                }
            }
            public override int TypeId => OraConstants.JsonOnNullClause;

            OraAbsentOrNullKeyword absentOrNullKeyword;
            /// <summary> gets or sets an instance of <see cref="OraAbsentOrNullKeyword"/>.</summary>
            public OraAbsentOrNullKeyword AbsentOrNullKeyword {
                get => absentOrNullKeyword;
                set {
                    // Null is rejected only when there is no origin. With an origin, null means
                    // "keep the origin's value", because Copy falls back with ??.
                    if(Origin == null && value == null) {
                        throw new ArgumentNullException("value", "AbsentOrNullKeyword value can't be null.");
                    }
                    this.absentOrNullKeyword = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// With an origin the result is a copy that keeps On and Null. Without one, a fresh
            /// node is emitted from the builder's value and comments.
            /// </summary>
            protected override OraJsonOnNullClause BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(absentOrNullKeyword,CopyTrackerToken);
                try {
                    return OraEmit.Instance.JsonOnNullClause(absentOrNullKeyword,Comments);
                } catch (ArgumentNullException e) {
                    // Turns the null-member exception from the emitter into the builder's
                    // missing-member error.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
        #region Serializer
        /// <summary>
        /// Serializer for the nodes of type <see cref="OraJsonOnNullClause"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonOnNullClause> {
            /// <summary>
            /// Identifies this node type in serialized data. Changing it stops previously written
            /// data from being read back as this type.
            /// </summary>
            private const long uniqueKey = 639276723779751504L;
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: AbsentOrNullKeyword, then
            /// On, then Null.
            /// </summary>
            protected override void WriteChildren(OraJsonOnNullClause node, SerializerContext ctx) {
                ctx.Write(node.AbsentOrNullKeyword);
                ctx.Write(node.On);
                ctx.Write(node.Null);
            }
            
            /// <summary>
            /// Uses the unchecked filler constructor, so stored data is taken as written without a
            /// null check.
            /// </summary>
            protected override OraJsonOnNullClause CreateObject(SerializerContext ctx) => new OraJsonOnNullClause(
                                        (OraAbsentOrNullKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
        }
        #endregion
        /// <summary> Create a shallow copy of this instance. </summary>

        [ExcludeFromCodeCoverage]        
        public OraJsonOnNullClause Copy(OraAbsentOrNullKeyword absentOrNullKeyword = null,ICopyTrackerTokenSource trackerTokenSource=null) {
            
            // A null argument means "keep the current value", so Copy cannot set
            // AbsentOrNullKeyword to null.
            var result = OraEmit.Instance.CreateJsonOnNullClause(absentOrNullKeyword??this.AbsentOrNullKeyword,this.On,this.Null);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from each slot after the replacer has been applied. The result is a
        /// new node even when nothing changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateJsonOnNullClause(
                ctx.Apply(this.AbsentOrNullKeyword),
                ctx.Apply(this.On),
                ctx.Apply(this.Null)
            );
        }

    }    
}
