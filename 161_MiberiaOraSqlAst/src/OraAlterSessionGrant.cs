/*
 * Models a grant node made of two SQL keyword children, Alter and Session, kept in that order by
 * slot access, serialization, copying and replacement. The internal constructors check both
 * children for null inside the constructor initializer. The filler constructor used by the
 * Serializer takes them unchecked. Error nodes without children come from a lazily created
 * NodeFactory, and Copy, Replace and the nested Builder create nodes through OraEmit.Instance.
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

    public class OraAlterSessionGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// Constant string name representing the node.
        /// </summary>
        new public const string NodeName = "AlterSessionGrant";
        
        /// <summary>
        /// Gets the OraAlterSessionGrant AST node's node.
        /// </summary>
        public readonly SqlKeyword Alter;
        
        /// <summary>
        /// Gets the OraAlterSessionGrant AST node's node.
        /// </summary>
        public readonly SqlKeyword Session;
        
        /// <summary>
        /// Cached NodeFactory behind the Factory property; it stays null until that property is
        /// first read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Validating constructor: a null child throws ArgumentNullException before the base
        /// constructor runs; otherwise alter passes through, because MemberValidation can only
        /// return true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionGrant(SqlKeyword alter, SqlKeyword session)
            : this(MemberValidation(alter, session) ? alter : null, session, 0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword session)
        {
            // Reports only the first null in member order; for example, with both alter and
            // session null, the parameter name is "Alter".
            var containsNull = alter is null
                        ? "Alter"
                        : session is null
                            ? "Session"
                            : null;
            
            if (containsNull != null)
            {
                throw new ArgumentNullException(containsNull, "OraAlterSessionGrant must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor: the int argument exists only to give this overload its own
        /// signature and is ignored; deserialization passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionGrant(SqlKeyword alter, SqlKeyword session
        #pragma warning disable 0028
        , int __filler) : base(0)
        #pragma warning restore 0028
        {
            this.Alter = alter;
            this.Session = session;
        }
        
        /// <summary>
        /// Same null check as the plain validating constructor, plus the source location, with
        /// isError passed as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionGrant(SqlKeyword alter, SqlKeyword session, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, session) ? alter : null, session)
        {}
        
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword session)
        : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Session = session;
        }
        
        /// <summary>
        /// Location-only node with a caller-chosen error flag; Alter and Session stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
            
        /// <summary>
        /// Error node from raw text; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSessionGrant(Sequence<PlainAtom> text) : base(text) {}
        
        /// <summary>
        /// Error node at a location: isError is true and both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSessionGrant(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) {}
            
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionGrant(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterSessionGrant; } }

        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 gives Alter and 1 gives Session; any other index, such as 2 or -1, throws
            // ArgumentException, which agrees with SlotCount of 2.
            if (index==0) {
                return slot.Fill(this.Alter);
            } else if (index==1) {
                return slot.Fill(this.Session);
            } else {
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get {return 2;} }
        
        /// <summary>
        /// Creates the NodeFactory on first access and returns the same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterSessionGrant, OraAlterSessionGrant.Builder> Factory {
            get {
                if (factory==null)
                {
                    factory = new NodeFactory();
                }
                
                return factory;
            }
        }
        
        /// <summary>
        /// Produces error nodes through the error constructors and wraps an existing node in a
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterSessionGrant, OraAlterSessionGrant.Builder> {
            protected override OraAlterSessionGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterSessionGrant(ref location);
            }
            
            protected override OraAlterSessionGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterSessionGrant(text);
            }
            
            public override OraAlterSessionGrant.Builder CreateBuilder(OraAlterSessionGrant node) {
                return new Builder(node);
            }
        }
        
        #region Serialization-related classes
        
        /// <summary>
        /// Discovered through its MEF export as an ISerializerDelegate and keyed by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterSessionGrant> {
            public override long Key {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// Writes Alter before Session; CreateObject must read them back in the same order.
            /// </summary>
            protected override void WriteChildren(OraAlterSessionGrant node, SerializerContext ctx) {
                ctx.Write(node.Alter);
                ctx.Write(node.Session);
            }
            
            /// <summary>
            /// Rebuilds through the filler constructor, so deserialized children are not
            /// null-checked and no location is attached.
            /// </summary>
            protected override OraAlterSessionGrant CreateObject(SerializerContext ctx) {
                return new OraAlterSessionGrant((SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read()
                    , 0
                    );
            }
        }
        #endregion
        
        /// <summary>
        /// Returned as this node type's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723779165273L;

        /// <summary>
        /// Creates the copy from the current child references through OraEmit.Instance and records
        /// it with TrackCopy; the token source is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterSessionGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = OraEmit.Instance.CreateAlterSessionGrant(Alter, Session );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Applies ctx to Alter and then to Session and builds a new node from the two results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateAlterSessionGrant(
                ctx.Apply(Alter),
                ctx.Apply(Session)
            );
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterSessionGrant> {
            
            public Builder(OraAlterSessionGrant origin = null) : base(origin) { }
            
            public override int TypeId {
                get { return OraConstants.AlterSessionGrant; }
            }
            
            /// <summary>
            /// Copies the origin node when there is one; otherwise calls OraEmit with only Comments
            /// and converts an ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override OraAlterSessionGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.AlterSessionGrant(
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
