/*
 * Models a grant node made of three SQL keyword children, Alter, Any and Sequence_, kept in that
 * one order by slot access, serialization, copying and replacement. The internal constructors
 * reject null children before the base constructor runs. The filler constructor used by
 * deserialization skips that check. Error nodes come from the lazily created NodeFactory, built
 * from a location or a text sequence. Copy and Replace rebuild through OraEmit.Instance, and the
 * nested Builder either copies an origin node or asks OraEmit for a new one.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class OraAlterSequenceGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// Constant string name representing the node.
        /// </summary>
        new public const string NodeName = "AlterSequenceGrant";
        
        /// <summary>
        /// Gets the OraAlterSequenceGrant AST node's node.
        /// </summary>
        public readonly SqlKeyword Alter;
        
        /// <summary>
        /// Gets the OraAlterSequenceGrant AST node's node.
        /// </summary>
        public readonly SqlKeyword Any;
        
        /// <summary>
        /// Gets the OraAlterSequenceGrant AST node's node.
        /// </summary>
        public readonly SqlKeyword Sequence_;
        
        /// <summary>
        /// Cached NodeFactory returned by the Factory property; it stays null until that property
        /// is first read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Validating constructor: MemberValidation runs inside the constructor initializer, so a
        /// null child throws before the base constructor or any field assignment runs; on success
        /// alter passes through unchanged because the method either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSequenceGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword sequence_)
            : this(MemberValidation(alter, any, sequence_) ? alter : null, any, sequence_, 0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword sequence_)
        {
            // Checks in member order and reports only the first null; for example, with alter set
            // and both any and sequence_ null, the parameter name is "Any".
            var containsNull = alter is null
                        ? "Alter"
                        : any is null
                            ? "Any"
                            : sequence_ is null
                                ? "Sequence_"
                                : null;
            
            if (containsNull != null)
            {
                throw new ArgumentNullException(containsNull, "OraAlterSequenceGrant must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor: the trailing int only makes this signature distinct from the
        /// validating one, and its value is never read; the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSequenceGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword sequence_
        #pragma warning disable 0028
        , int __filler) : base(0)
        #pragma warning restore 0028
        {
            this.Alter = alter;
            this.Any = any;
            this.Sequence_ = sequence_;
        }
        
        /// <summary>
        /// Runs the same null check as the plain validating constructor, then records the source
        /// location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSequenceGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword sequence_, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, any, sequence_) ? alter : null, any, sequence_)
        {}
        
        [ExcludeFromCodeCoverage]
        protected OraAlterSequenceGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword sequence_)
        : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Any = any;
            this.Sequence_ = sequence_;
        }
        
        /// <summary>
        /// Location-only node whose error flag is chosen by the caller; the three children stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSequenceGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
            
        /// <summary>
        /// Error node built from raw text; the children are never assigned and stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSequenceGrant(Sequence<PlainAtom> text) : base(text) {}
        
        /// <summary>
        /// Error node at a location: isError is passed as true and all children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSequenceGrant(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) {}
            
        [ExcludeFromCodeCoverage]
        protected OraAlterSequenceGrant(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterSequenceGrant; } }

        
        /// <summary>
        /// Maps index 0, 1 and 2 to Alter, Any and Sequence_; any other index throws
        /// ArgumentException, so the valid range must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Sequence_);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        
        /// <summary>
        /// Creates the NodeFactory on first access and returns that same instance on every later
        /// call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterSequenceGrant, OraAlterSequenceGrant.Builder> Factory {
            get {
                if (factory==null)
                {
                    factory = new NodeFactory();
                }
                
                return factory;
            }
        }
        
        /// <summary>
        /// Supplies error nodes through the error constructors and wraps an existing node in a
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterSequenceGrant, OraAlterSequenceGrant.Builder> {
            protected override OraAlterSequenceGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterSequenceGrant(ref location);
            }
            
            protected override OraAlterSequenceGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterSequenceGrant(text);
            }
            
            public override OraAlterSequenceGrant.Builder CreateBuilder(OraAlterSequenceGrant node) {
                return new Builder(node);
            }
        }
        
        #region Serialization-related classes
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by the uniqueKey constant
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterSequenceGrant> {
            public override long Key {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// The write order Alter, Any, Sequence_ must equal the read order in CreateObject, or
            /// children land in the wrong fields.
            /// </summary>
            protected override void WriteChildren(OraAlterSequenceGrant node, SerializerContext ctx) {
                ctx.Write(node.Alter);
                ctx.Write(node.Any);
                ctx.Write(node.Sequence_);
            }
            
            /// <summary>
            /// Reads the three children in write order and calls the filler constructor, so the
            /// rebuilt node gets no null check and no location.
            /// </summary>
            protected override OraAlterSequenceGrant CreateObject(SerializerContext ctx) {
                return new OraAlterSequenceGrant((SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read()
                    , 0
                    );
            }
        }
        #endregion
        
        /// <summary>
        /// Returned as this node type's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723779163901L;

        /// <summary>
        /// Builds the copy from this node's own child references through OraEmit.Instance, then
        /// links it to this node with TrackCopy; trackerTokenSource may be left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterSequenceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = OraEmit.Instance.CreateAlterSequenceGrant(Alter, Any, Sequence_ );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Passes each child through ctx.Apply in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateAlterSequenceGrant(
                ctx.Apply(Alter),
                ctx.Apply(Any),
                ctx.Apply(Sequence_)
            );
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterSequenceGrant> {
            
            public Builder(OraAlterSequenceGrant origin = null) : base(origin) { }
            
            public override int TypeId {
                get { return OraConstants.AlterSequenceGrant; }
            }
            
            /// <summary>
            /// With an origin node set, returns a tracked copy of it; otherwise it calls OraEmit
            /// with only Comments and turns an ArgumentNullException into the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraAlterSequenceGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.AlterSequenceGrant(
                        Comments);
                } 
                catch(ArgumentNullException x)
                {
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}
