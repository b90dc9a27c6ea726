/*
 * Models a role name paired with a leading keyword, stored in Group, as an immutable syntax-tree
 * node that extends SqlRoleName with that one extra child. Valid nodes come from the internal
 * constructors, which reject null members and then chain to protected constructors that store the
 * fields. Error nodes come from NodeFactory and leave Group null. GetSlot exposes Group at index 0
 * and RoleName at index 1, and the serializer writes and reads them in that same order. Copy and
 * Replace build new nodes through PgEmit instead of changing this one, and the nested Builder
 * edits only the role name.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    using static PgLanguageServices;
	public class PgGroupRoleName : SqlRoleName
    {

        /// <summary>
        /// Set only by the member constructors; the error-node constructors below never assign it,
        /// so code reading Group from an error node must allow null.
        /// </summary>
        [First]
        public readonly SqlKeyword Group;

        public const string NodeName = "GroupRoleName";

		private static readonly Nil InitToken;

        /// <summary>
        /// Returned as Serializer.Key to tag this node type for the serialization framework.
        /// </summary>
        private const long uniqueKey = 639276723731830619L;

        /// <summary>
        /// Reading PgLanguageServices.InitToken here runs that class's type initializer before any
        /// PgGroupRoleName instance is constructed.
        /// </summary>
        static PgGroupRoleName()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// The conditional only makes MemberValidation run inside the constructor initializer,
        /// before the base constructor. MemberValidation either returns true or throws, so null is
        /// never passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgGroupRoleName(SqlKeyword group, SqlName roleName)
            : this(MemberValidation(group, roleName) ? group : null, roleName, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword group, SqlName roleName)
        {
            // Group is checked first, so when both arguments are null the exception names Group.
            string argName = null == group ? "Group" : null == roleName ? "RoleName" : null;
            if (null != argName)
                throw new ArgumentNullException(argName, "PgGroupRoleName must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int only separates this overload from the validating one. It skips the null
        /// checks, which is why the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgGroupRoleName(SqlKeyword group, SqlName roleName, int __filler)
            : base(roleName, 0)
        {
			_ = InitToken;

            Group = group;
        }
        
        /// <summary>
        /// Same validation as the overload above, with source location information passed on to the
        /// base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgGroupRoleName(SqlKeyword group, SqlName roleName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(group, roleName) ? group : null, roleName)
        { }

        [ExcludeFromCodeCoverage]
        protected PgGroupRoleName(ref LocationInfo locationInfo, SqlKeyword group, SqlName roleName)
            : base(ref locationInfo, roleName)
        {
			_ = InitToken;

			Group = group;
        }
        
        /// <summary>
        /// Error-node constructors: only the base class is initialized, and Group stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgGroupRoleName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected internal PgGroupRoleName(Sequence<PlainAtom> text)
            : base(text)
        {
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected internal PgGroupRoleName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected PgGroupRoleName(PlainAtom node)
            : base(node)
        {
			_ = InitToken;
		}


        [ExcludeFromCodeCoverage]
        protected override int AstType{ get { return PgConstants.GroupRoleName; } } 

        /// <summary>
        /// Index 0 yields Group and 1 yields RoleName, matching SlotCount of 2; any other index,
        /// including negative ones, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (0 == index) return slot.Fill(Group);
            else if (1 == index) return slot.Fill(RoleName);
            else throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount{ get { return 2; } }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgGroupRoleName, Builder>
        {
            override protected PgGroupRoleName CreateErrorNode(ref LocationInfo location)
            { return new PgGroupRoleName(ref location); }

            override protected PgGroupRoleName CreateErrorNode(Sequence<PlainAtom> text)
            { return new PgGroupRoleName(text); }

            public override Builder CreateBuilder(PgGroupRoleName node)
            { return new Builder(node); }
        }
        
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgGroupRoleName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Group always carries over from this node. A null roleName keeps the current RoleName, so
        /// Copy() with no arguments yields a node with the same children, and TrackCopy links the
        /// copy using trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgGroupRoleName Copy(SqlName roleName = null, ICopyTrackerTokenSource trackerTokenSource = null) 
        {
            PgGroupRoleName copy = PgEmit.Instance.CreateGroupRoleName(Group, roleName ?? RoleName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgGroupRoleName> 
        {
            override public long Key { get { return PgGroupRoleName.uniqueKey; } }
            override protected void WriteChildren(PgGroupRoleName node, SerializerContext ctx)
            { 
                ctx.Write(node.Group);
                ctx.Write(node.RoleName);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the first Read supplies Group and the
            /// second RoleName, matching the order in WriteChildren.
            /// </summary>
            override protected PgGroupRoleName CreateObject(SerializerContext ctx)
            { return new PgGroupRoleName((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0); }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context and the result is built anew, so a
            // replaced child produces a new parent node.
            return PgEmit.Instance.CreateGroupRoleName(ctx.Apply(Group), ctx.Apply(RoleName));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgGroupRoleName>
        {
            /// <summary>
            /// Holds either a role-name value or a nested builder for it, seeded from the origin
            /// when one is given.
            /// </summary>
            private Member<SqlName> roleName;
            public Builder(PgGroupRoleName origin = null)
            : base(origin)
            {
                if (null != origin)
                {
                    roleName.Value = origin.RoleName;
                }
            }

            public override int TypeId{ get{ return PgConstants.GroupRoleName; } }
            public SqlName RoleName 
            { 
                get{ return roleName.Value; } 
	            set
	            {
	                // Null is rejected here, so a role name cannot be cleared through the setter
	                // once it has been set.
	                if (null == value) throw new ArgumentNullException("value", "RoleName value can't be null.");
	                roleName.SetValue(value, this);
	            }
            } 
		
            public TBuilder GetRoleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref roleName);
            }

            public void SetRoleNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName 
            { 
                roleName.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gives a proxy over the roleName member through a by-ref accessor, so the proxy reads
            /// and writes this builder's own field.
            /// </summary>
            public MemberProxy<SqlName> GetRoleNameSlot() { return CreateMemberProxy(this, ah => ref ah.roleName); }

            override protected PgGroupRoleName BuildImpl() 
            {
                // The builder has no Group member: with an origin, Copy keeps the origin's Group
                // and swaps in the builder's role name; otherwise PgEmit gets only the role name
                // and comments.
                if (null != Origin) return Origin.Copy(roleName.GetValue(), CopyTrackerToken);
                try
                {
                    return PgEmit.Instance.GroupRoleName(roleName.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while emitting is rethrown as the exception
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }

}
