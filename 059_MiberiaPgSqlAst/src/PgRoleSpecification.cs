/*
 * Models a data-control role as an immutable syntax-tree node with a single child, a
 * PgRoleSpecificationKeyword. The internal constructors reject a null keyword and then chain to
 * protected constructors that store it; the error constructors leave it null. GetSlot exposes the
 * keyword as slot 0, the serializer writes and reads only that child, and Copy and Replace build
 * new nodes through PgEmit. The nested Builder keeps the keyword in a plain field, so it offers no
 * nested builder or slot proxy for it.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	using static PgLanguageServices;
	public class PgRoleSpecification : PgCompound, ISqlDataControlRole
    {

        public readonly PgRoleSpecificationKeyword RoleSpecification;

        /// <summary>
        /// nameof yields the member's simple name, so NodeName is the string "RoleSpecification".
        /// </summary>
        public const string NodeName = nameof(RoleSpecification);

        /// <summary>
        /// Returned as Serializer.Key to tag this node type for the serialization framework.
        /// </summary>
        private const long uniqueKey = 639276723731834201L;

        /// <summary>
        /// The conditional runs MemberValidation inside the constructor initializer. Validation
        /// throws on null, so the null branch never executes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRoleSpecification(PgRoleSpecificationKeyword roleSpecification)
            : this(MemberValidation(roleSpecification) ? roleSpecification : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgRoleSpecificationKeyword roleSpecification)
        {
            // With only one member, the exception names RoleSpecification whenever the argument is
            // null.
            var argName = null == roleSpecification ? nameof(RoleSpecification) : null;
            if (null != argName)
                throw new ArgumentNullException(argName, "PgRoleSpecification must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int only picks this overload, which skips validation; the serializer calls it
        /// with the value it has read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRoleSpecification(PgRoleSpecificationKeyword roleSpecification, int __filler)
            : base(0)
        {
            RoleSpecification = roleSpecification;
        }
        
        [ExcludeFromCodeCoverage]
        internal PgRoleSpecification(PgRoleSpecificationKeyword roleSpecification, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(roleSpecification) ? roleSpecification : null)
        { }

        [ExcludeFromCodeCoverage]
        protected PgRoleSpecification(ref LocationInfo locationInfo, PgRoleSpecificationKeyword roleSpecification)
            : base(ref locationInfo, false)
        {
            RoleSpecification = roleSpecification;
        }
        
        /// <summary>
        /// Error-node constructors leave RoleSpecification null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRoleSpecification(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
		}

        [ExcludeFromCodeCoverage]
        protected internal PgRoleSpecification(Sequence<PlainAtom> text)
            : base(text)
        {
		}

        [ExcludeFromCodeCoverage]
        protected internal PgRoleSpecification(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
		}

        [ExcludeFromCodeCoverage]
        protected PgRoleSpecification(PlainAtom node)
            : base(node)
        {
		}


        [ExcludeFromCodeCoverage]
        protected override int AstType{ get { return PgConstants.RoleSpecification; } } 

        /// <summary>
        /// Only index 0 exists, matching SlotCount of 1; every other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (0 == index) return slot.Fill(RoleSpecification);
            else throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount{ get { return 1; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgRoleSpecification, Builder>
        {
            override protected PgRoleSpecification CreateErrorNode(ref LocationInfo location)
            { return new PgRoleSpecification(ref location); }

            override protected PgRoleSpecification CreateErrorNode(Sequence<PlainAtom> text)
            { return new PgRoleSpecification(text); }

            public override Builder CreateBuilder(PgRoleSpecification node)
            { return new Builder(node); }
        }
        
        /// <summary>
        /// Created lazily on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgRoleSpecification, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument means "keep the current keyword". For example, Copy() reuses
        /// RoleSpecification, while Copy(k) for a non-null k replaces it. Either way TrackCopy
        /// links the copy to trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRoleSpecification Copy(PgRoleSpecificationKeyword roleSpecification = null, ICopyTrackerTokenSource trackerTokenSource = null) 
        {
            var copy = PgEmit.Instance.CreateRoleSpecification(null == roleSpecification ? RoleSpecification : roleSpecification);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgRoleSpecification> 
        {
            override public long Key { get { return PgRoleSpecification.uniqueKey; } }
            override protected void WriteChildren(PgRoleSpecification node, SerializerContext ctx)
            { 
                ctx.Write(node.RoleSpecification);
            }
            /// <summary>
            /// The single value read back is the one WriteChildren wrote, passed through the
            /// unvalidated overload.
            /// </summary>
            override protected PgRoleSpecification CreateObject(SerializerContext ctx)
            { return new PgRoleSpecification((PgRoleSpecificationKeyword)ctx.Read(), 0); }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword passes through the replacer context and a new node is emitted around the
            // result.
            return PgEmit.Instance.CreateRoleSpecification(ctx.Apply(RoleSpecification));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgRoleSpecification>
        {
            /// <summary>
            /// A plain field seeded from the origin, unlike the Member-wrapped fields other
            /// builders use.
            /// </summary>
            private PgRoleSpecificationKeyword roleSpecification;
            public Builder(PgRoleSpecification origin = null)
            : base(origin)
            {
                if (null != origin)
                {
                    roleSpecification = origin.RoleSpecification;
                }
            }

            public override int TypeId{ get{ return PgConstants.RoleSpecification; } }
            public PgRoleSpecificationKeyword RoleSpecification
            {
                get { return roleSpecification; }
                set
                {
                    // Null is refused only without an origin. With an origin, null is allowed
                    // because BuildImpl passes it to Copy, which then keeps the origin's keyword.
                    if (null == Origin && null == value)
                        throw new ArgumentNullException("value", "RoleSpecification value can't be null.");
                    roleSpecification = value;
                    // Marks the builder as changed after every accepted assignment, including a
                    // null one on a builder with an origin.
                    SetModified();
                }
            }

            override protected PgRoleSpecification BuildImpl() 
            {
                // With an origin, a null field reproduces the origin's keyword; any other value
                // replaces it.
                if (null != Origin) return Origin.Copy(roleSpecification, CopyTrackerToken);
                try
                {
                    // Without an origin, the keyword may still be null if the setter was never
                    // called. An ArgumentNullException raised while emitting is rethrown as
                    // GetMissingMemberException's exception.
                    return PgEmit.Instance.RoleSpecification(roleSpecification);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }

}
