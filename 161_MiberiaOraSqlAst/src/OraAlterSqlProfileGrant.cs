/*
 * Models a grant node made of four SQL keyword children, Alter, Any, Sql and Profile, kept in that
 * order by slot access, serialization, copying and replacement. The internal constructors check
 * all four for null in the constructor initializer, before the base constructor runs. The filler
 * constructor stores them without a check and serves deserialization. A lazily created NodeFactory
 * supplies childless error nodes and builders. Copy and Replace route node creation through
 * OraEmit.Instance, and the nested Builder copies an origin node or asks OraEmit for a new one.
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

    public class OraAlterSqlProfileGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// Constant string name representing the node.
        /// </summary>
        new public const string NodeName = "AlterSqlProfileGrant";
        
        /// <summary>
        /// Gets the OraAlterSqlProfileGrant AST node's node.
        /// </summary>
        public readonly SqlKeyword Alter;
        
        /// <summary>
        /// Gets the OraAlterSqlProfileGrant AST node's node.
        /// </summary>
        public readonly SqlKeyword Any;
        
        /// <summary>
        /// Gets the OraAlterSqlProfileGrant AST node's node.
        /// </summary>
        public readonly SqlKeyword Sql;
        
        /// <summary>
        /// Gets the OraAlterSqlProfileGrant AST node's node.
        /// </summary>
        public readonly SqlKeyword Profile;
        
        /// <summary>
        /// Cached NodeFactory behind the Factory property; it stays null until that property is
        /// first read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Validating constructor: MemberValidation throws on the first null child; when it
        /// returns, it has returned true, so alter is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSqlProfileGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword sql, SqlKeyword profile)
            : this(MemberValidation(alter, any, sql, profile) ? alter : null, any, sql, profile, 0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword sql, SqlKeyword profile)
        {
            // Walks the members in order and names only the first null one; for example, with
            // alter and any set and both sql and profile null, the reported name is "Sql".
            var containsNull = alter is null
                        ? "Alter"
                        : any is null
                            ? "Any"
                            : sql is null
                                ? "Sql"
                                : profile is null
                                    ? "Profile"
                                    : null;
            
            if (containsNull != null)
            {
                throw new ArgumentNullException(containsNull, "OraAlterSqlProfileGrant must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor: the int argument only separates this overload from the
        /// validating one and is never read; the Serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSqlProfileGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword sql, SqlKeyword profile
        #pragma warning disable 0028
        , int __filler) : base(0)
        #pragma warning restore 0028
        {
            this.Alter = alter;
            this.Any = any;
            this.Sql = sql;
            this.Profile = profile;
        }
        
        /// <summary>
        /// Runs the same null check as the plain validating constructor and keeps the source
        /// location, with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSqlProfileGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword sql, SqlKeyword profile, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, any, sql, profile) ? alter : null, any, sql, profile)
        {}
        
        /// <summary>
        /// Stores the four children after the base constructor records the location as a non-error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSqlProfileGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword sql, SqlKeyword profile)
        : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Any = any;
            this.Sql = sql;
            this.Profile = profile;
        }
        
        /// <summary>
        /// Location-only node with a caller-chosen error flag; all four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSqlProfileGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
            
        /// <summary>
        /// Error node from raw text; no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSqlProfileGrant(Sequence<PlainAtom> text) : base(text) {}
        
        /// <summary>
        /// Error node at a location: isError is true and the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSqlProfileGrant(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) {}
            
        [ExcludeFromCodeCoverage]
        protected OraAlterSqlProfileGrant(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterSqlProfileGrant; } }

        
        /// <summary>
        /// Index 0 to 3 maps to Alter, Any, Sql and Profile; any other index throws
        /// ArgumentException, matching SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Sql);
                case 3: return slot.Fill(this.Profile);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        
        /// <summary>
        /// Creates the NodeFactory on first access and returns that instance on every later call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterSqlProfileGrant, OraAlterSqlProfileGrant.Builder> Factory {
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
        private class NodeFactory : Factory<OraAlterSqlProfileGrant, OraAlterSqlProfileGrant.Builder> {
            protected override OraAlterSqlProfileGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterSqlProfileGrant(ref location);
            }
            
            protected override OraAlterSqlProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterSqlProfileGrant(text);
            }
            
            public override OraAlterSqlProfileGrant.Builder CreateBuilder(OraAlterSqlProfileGrant node) {
                return new Builder(node);
            }
        }
        
        #region Serialization-related classes
        
        /// <summary>
        /// Exported to MEF as an ISerializerDelegate and identified by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterSqlProfileGrant> {
            public override long Key {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// The write order Alter, Any, Sql, Profile must match the four reads in CreateObject;
            /// swapping either side would put keywords into the wrong fields.
            /// </summary>
            protected override void WriteChildren(OraAlterSqlProfileGrant node, SerializerContext ctx) {
                ctx.Write(node.Alter);
                ctx.Write(node.Any);
                ctx.Write(node.Sql);
                ctx.Write(node.Profile);
            }
            
            /// <summary>
            /// Reads four children in write order and uses the filler constructor, so there is no
            /// null check and no location on the result.
            /// </summary>
            protected override OraAlterSqlProfileGrant CreateObject(SerializerContext ctx) {
                return new OraAlterSqlProfileGrant((SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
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
        private const long uniqueKey = 639276723779166865L;

        /// <summary>
        /// Creates the copy from this node's current child references through OraEmit.Instance,
        /// then ties it to this node with TrackCopy; trackerTokenSource defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterSqlProfileGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = OraEmit.Instance.CreateAlterSqlProfileGrant(Alter, Any, Sql, Profile );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Runs ctx.Apply on each child in slot order and builds a new node from the four results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateAlterSqlProfileGrant(
                ctx.Apply(Alter),
                ctx.Apply(Any),
                ctx.Apply(Sql),
                ctx.Apply(Profile)
            );
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterSqlProfileGrant> {
            
            public Builder(OraAlterSqlProfileGrant origin = null) : base(origin) { }
            
            public override int TypeId {
                get { return OraConstants.AlterSqlProfileGrant; }
            }
            
            /// <summary>
            /// With an origin node set, returns a tracked copy of it; otherwise it calls OraEmit
            /// with only Comments and rethrows any ArgumentNullException as the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraAlterSqlProfileGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.AlterSqlProfileGrant(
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
