/*
 * Defines the syntax-tree node for a grant whose two keywords are held as Create and Profile,
 * along with its creation, traversal, copy, rewrite and serialization code. Internal constructors
 * refuse a null keyword, then chain to protected constructors that store the fields. Other
 * protected constructors create error nodes with no keywords set. GetSlot and SlotCount let
 * generic tree code read the children by position. NodeFactory, Serializer and Builder attach the
 * node to the shared factory, serialization and builder infrastructure.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST {
    public class SqlCreateProfileGrant : SqlCompound, ISqlGrant 
    {
        /// <summary>
        /// Readonly keyword children; any change produces a new node through Copy, Replace or the
        /// Builder.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Profile;
        
        public const string NodeName = "CreateProfileGrant";
        
        /// <summary>
        /// Created once, on the first access to Factory, and returned afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Either MemberValidation throws or the conditional passes create through unchanged. The
        /// literal 0 routes to the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCreateProfileGrant(SqlKeyword create, SqlKeyword profile) : 
                this(MemberValidation(create, profile) ? create : null, profile, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword profile)
        {
            // Checks Create before Profile, so if both are null only Create is named in the
            // exception.
            string missingMemberName = (create == null ? "Create" : (profile == null ? "Profile" : null));
            if ((missingMemberName != null))
            {
                throw new System.ArgumentNullException(missingMemberName, "SqlCreateProfileGrant must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the arguments directly. The int is never read and only makes this signature
        /// distinct from the checked two-keyword constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCreateProfileGrant(SqlKeyword create, SqlKeyword profile, int __filler) : 
                base(0)
        {
            this.Create = create;
            this.Profile = profile;
        }
        
        /// <summary>
        /// Validates as above, then chains to the constructor below, which keeps the location and
        /// passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCreateProfileGrant(SqlKeyword create, SqlKeyword profile, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(create, profile) ? create : null, profile)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlCreateProfileGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword profile) : 
                base(ref locationInfo, false)
        {
            this.Create = create;
            this.Profile = profile;
        }
        
        /// <summary>
        /// Gives derived types control of the error flag; both keywords stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCreateProfileGrant(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node from raw text, created by NodeFactory, with both keywords unset.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCreateProfileGrant(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error node at a location, flagged by passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCreateProfileGrant(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlCreateProfileGrant(PlainAtom node) : 
                base(node)
        {
        }

        /// <summary>
        /// The same constant is returned by Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType => SqlConstants.CreateProfileGrant;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlCreateProfileGrant, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Position 0 holds Create and position 1 holds Profile, the same order the serializer
            // writes. Index 2 or above throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Create);
                case 1:
                    return slot.Fill(this.Profile);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Equals the number of cases GetSlot handles.
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public SqlCreateProfileGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds the copy from the same keyword references through SqlEmit.Instance, then
            // records the relation with TrackCopy.
            SqlCreateProfileGrant copy = SqlEmit.Instance.CreateCreateProfileGrant(Create, Profile);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is mapped through ctx.Apply, and a new node is built from the mapped
            // values.
            return SqlEmit.Instance.CreateCreateProfileGrant(ctx.Apply(this.Create), ctx.Apply(this.Profile));
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlCreateProfileGrant, Builder>
        {
            protected override SqlCreateProfileGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateProfileGrant(ref location);
            }

            protected override SqlCreateProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateProfileGrant(text);
            }

            public override Builder CreateBuilder(SqlCreateProfileGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// MEF picks this serializer up through its ISerializerDelegate export. Key gives
        /// uniqueKey, which is distinct from the other grant serializers' keys.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCreateProfileGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlCreateProfileGrant node, SerializerContext ctx)
            {
                // Fixed order, Create then Profile, which CreateObject mirrors when reading.
                ctx.Write(node.Create);
                ctx.Write(node.Profile);
            }
            
            protected override SqlCreateProfileGrant CreateObject(SerializerContext ctx)
            {
                // With left-to-right argument evaluation, the first read fills Create and the
                // second fills Profile. The filler constructor skips the null check.
                return new SqlCreateProfileGrant(((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), 0);
            }
        }

        private const long uniqueKey = 639276723485888845L;

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SqlCreateProfileGrant>
        {
            public Builder(SqlCreateProfileGrant origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.CreateProfileGrant;
                }
            }
            
            protected override SqlCreateProfileGrant BuildImpl()
            {
                // An origin node means the builder returns its tracked copy.
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.CreateProfileGrant(Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    // Any ArgumentNullException from creation surfaces as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
