/*
 * Models a grant node made of three required children: a create keyword, a lockdown keyword and a
 * profile keyword, all held read-only. The internal constructors check all three for null before
 * storing them. The protected constructors store values unchecked, and deserialization and error
 * nodes go through them. GetSlot exposes the children in a fixed order, Copy and Replace rebuild
 * through OraEmit, and the nested Serializer keeps the same write and read order. The Builder has
 * no settable parts of its own, so it either recopies its origin or builds a default node with
 * just the comments.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using CoreAnsiSql = global::Miberia.AnsiSql.AST;
using System;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    #region CreateLockdownProfileGrant Node
    public class OraCreateLockdownProfileGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Validation runs as part of the this(...) argument list, where no statement may come
        /// first. A true result lets create through unchanged, and a null member throws before any
        /// field is set.
        /// </summary>
        [ExcludeFromCodeCoverage] internal OraCreateLockdownProfileGrant(CoreAnsiSql.SqlKeyword create, OraKeyword lockdown, CoreAnsiSql.SqlKeyword profile) : this(
            MemberValidation(create, lockdown, profile)? create : null, lockdown, profile, 0) { }
        
        [ExcludeFromCodeCoverage] static bool MemberValidation(CoreAnsiSql.SqlKeyword create, OraKeyword lockdown, CoreAnsiSql.SqlKeyword profile)
        {
            // The first null in the order create, lockdown, profile is the one reported. For
            // example, if only profile is null, the parameter name is "Profile".
            var errorMember = create is null? "Create" : lockdown is null ? "Lockdown" : profile is null ? "Profile" : null;
            if (errorMember != null)
                throw new ArgumentNullException(errorMember, "OraCreateLockdownProfileGrant must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The int parameter exists only to separate this signature from the validating one. It
        /// sets the fields without checks and is the constructor CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraCreateLockdownProfileGrant(CoreAnsiSql.SqlKeyword create, OraKeyword lockdown, CoreAnsiSql.SqlKeyword profile, int __filler) : base(0)
        {
            Create = create;
            Lockdown = lockdown;
            Profile = profile;
        }
        
        [ExcludeFromCodeCoverage] internal OraCreateLockdownProfileGrant(CoreAnsiSql.SqlKeyword create, OraKeyword lockdown, CoreAnsiSql.SqlKeyword profile, ref LocationInfo locationInfo) : this(ref locationInfo, 
            MemberValidation(create, lockdown, profile) ? create : null, lockdown, profile) { }
        
        /// <summary>
        /// Passing false tells the base class this is a normal node at the given location, not an
        /// error node.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraCreateLockdownProfileGrant(ref LocationInfo locationInfo, CoreAnsiSql.SqlKeyword create, OraKeyword lockdown, CoreAnsiSql.SqlKeyword profile) : base(ref locationInfo, false)
        {
            Create = create;
            Lockdown = lockdown;
            Profile = profile;
        }
        
        [ExcludeFromCodeCoverage] protected OraCreateLockdownProfileGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage] protected internal OraCreateLockdownProfileGrant(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>
        /// Passing true as isError makes this a located error node with no children set.
        /// NodeFactory creates such nodes through this overload or the text one.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal OraCreateLockdownProfileGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)  { }
        
        [ExcludeFromCodeCoverage] protected OraCreateLockdownProfileGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage] protected override int AstType => OraConstants.CreateLockdownProfileGrant;
        
        /// <summary>
        /// Slots 0 to 2 hold create, lockdown and profile, in line with SlotCount of 3. Any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Lockdown);
                case 2: return slot.Fill(Profile);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage] protected override int SlotCount => 3;

        // Factory singleton instance.
        static NodeFactory factory;

        // Factory singleton accessor.
        [ExcludeFromCodeCoverage] public static Factory<OraCreateLockdownProfileGrant, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// None of the three children is optional, so a copy takes all of them from this node. The
        /// token source, which may be null, is passed along with the new node to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage] public OraCreateLockdownProfileGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateCreateLockdownProfileGrant(Create, Lockdown, Profile);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Each child is passed through ctx.Apply in slot order, and the emitter builds a new node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => OraEmit.Instance.CreateCreateLockdownProfileGrant(ctx.Apply<CoreAnsiSql.SqlKeyword>(Create), ctx.Apply<OraKeyword>(Lockdown), ctx.Apply<CoreAnsiSql.SqlKeyword>(Profile));
        
        [ExcludeFromCodeCoverage] class NodeFactory : Factory<OraCreateLockdownProfileGrant, Builder>
        {
            protected override OraCreateLockdownProfileGrant CreateErrorNode ( ref LocationInfo location ) => new OraCreateLockdownProfileGrant ( ref location );
            protected override OraCreateLockdownProfileGrant CreateErrorNode ( Sequence <PlainAtom> text ) => new OraCreateLockdownProfileGrant ( text );
            public override Builder CreateBuilder(OraCreateLockdownProfileGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized records.
        /// </summary>
        const long uniqueKey = 639276723779250418L;
        
        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate
        /// through composition.
        /// </summary>
        [ExcludeFromCodeCoverage] [Export ( typeof( ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateLockdownProfileGrant>
        {
            public override long Key => OraCreateLockdownProfileGrant.uniqueKey;
            /// <summary>
            /// The write order is create, lockdown, profile. CreateObject must read in the same
            /// order or the casts will receive the wrong children.
            /// </summary>
            protected override void WriteChildren(OraCreateLockdownProfileGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Lockdown);
                ctx.Write(node.Profile);
            }
            /// <summary>
            /// Uses the filler constructor, so children read from the stream are stored without the
            /// null check.
            /// </summary>
            protected override OraCreateLockdownProfileGrant CreateObject(SerializerContext ctx) => new OraCreateLockdownProfileGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
        }
        
        public readonly CoreAnsiSql.SqlKeyword Create;
        public readonly OraKeyword Lockdown;
        public readonly CoreAnsiSql.SqlKeyword Profile;
        public const string NodeName = "CreateLockdownProfileGrant";
                    
        [ExcludeFromCodeCoverage] public class Builder : CompoundBuilder<OraCreateLockdownProfileGrant>
        {
            /// <summary>
            /// The Builder has no fields to take over from the origin, so the constructor only
            /// hands the origin to the base class.
            /// </summary>
            public Builder(OraCreateLockdownProfileGrant origin = null) : base(origin)
            {
            }
            
            public override int TypeId => OraConstants.CreateLockdownProfileGrant;
            
            protected override OraCreateLockdownProfileGrant BuildImpl()
            {
                // With an origin, the node is recopied unchanged apart from copy tracking.
                if(Origin!=null)
                {
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);
                }
                
                try
                {
                    // Without an origin, only the comments go to the emitter.
                    return OraEmit.Instance.CreateLockdownProfileGrant(comments: Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // An ArgumentNullException raised while building is converted by
                    // GetMissingMemberException and thrown instead.
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
    #endregion CreateLockdownProfileGrant Node
}
