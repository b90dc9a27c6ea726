/*
 * Defines an immutable syntax-tree node that pairs a keyword token with a list of names, along
 * with the factory, serializer and builder that produce it. Normal construction goes through
 * internal constructors that reject null children and then chain to protected constructors that
 * only store the fields. Error nodes carry only a location or raw text. The node exposes its two
 * children through numbered slots and rebuilds itself through TdEmit in Copy and Replace. The
 * builder edits only the name list; when it starts from an existing node it builds by copying that
 * node, so the keyword is carried over.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    public class TdPermanentUsers : TdCompound, Miberia.AnsiSql.AST.ISqlDataControlRole
    {
        /// <summary>
        /// Keyword child held in slot 0; Copy always reuses it, and the builder never edits it.
        /// </summary>
        public readonly TdKeyword Permanent;
        
        public readonly Miberia.AnsiSql.AST.SqlNameList Users;
        
        public const string NodeName = "PermanentUsers";
        
        /// <summary>
        /// Assigned only in the static constructor; reading TdLanguageServices.InitToken there
        /// makes that class's static initialisation run before this type is first used.
        /// </summary>
        private static readonly Nil InitToken;
        
        [ExcludeFromCodeCoverage()]
        internal TdPermanentUsers(TdKeyword permanent, Miberia.AnsiSql.AST.SqlNameList users) : 
                this((MemberValidation(permanent, users) ? permanent : null), users, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdKeyword permanent, Miberia.AnsiSql.AST.SqlNameList users)
        {
            // Permanent is checked first, so when both are null the exception names Permanent.
            string nullMember = ((permanent == null) ? "Permanent" : ((users == null) ? "Users" : null));
            if ((nullMember != null))
            {
                throw new ArgumentNullException(nullMember, "TdPermanentUsers must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdPermanentUsers(TdKeyword permanent, Miberia.AnsiSql.AST.SqlNameList users, int __filler) : 
                base(0)
        {
            this.Permanent = permanent;
            this.Users = users;
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdPermanentUsers(TdKeyword permanent, Miberia.AnsiSql.AST.SqlNameList users, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(permanent, users) ? permanent : null), users)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdPermanentUsers(ref LocationInfo locationInfo, TdKeyword permanent, Miberia.AnsiSql.AST.SqlNameList users) : 
                base(ref locationInfo, false)
        {
            this.Permanent = permanent;
            this.Users = users;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdPermanentUsers(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal TdPermanentUsers(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal TdPermanentUsers(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdPermanentUsers(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdConstants.PermanentUsers;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Permanent);
            }
            else
            {
                if ((index == 1))
                {
                    return slot.Fill(this.Users);
                }
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// Created on the first Factory access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<TdPermanentUsers, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Returned as the serializer's Key; keep it unchanged, since the serializer is identified
        /// by it.
        /// </summary>
        private const long uniqueKey = 639276723623568453L;
        
        [ExcludeFromCodeCoverage()]
        public TdPermanentUsers Copy(Miberia.AnsiSql.AST.SqlNameList users = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdPermanentUsers newNode = TdEmit.Instance.CreatePermanentUsers(this.Permanent, (users ?? this.Users));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply, so a replacement anywhere beneath this node
            // yields a new node from TdEmit instead of changing this one.
            return TdEmit.Instance.CreatePermanentUsers(ctx.Apply(this.Permanent), ctx.Apply(this.Users));
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        
        static TdPermanentUsers()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdPermanentUsers, Builder>
        {
            protected override TdPermanentUsers CreateErrorNode(ref LocationInfo location)
            {
                return new TdPermanentUsers(ref location);
            }
            
            protected override TdPermanentUsers CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdPermanentUsers(text);
            }
            
            public override Builder CreateBuilder(TdPermanentUsers node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdPermanentUsers>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdPermanentUsers node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: keyword first, then name
                // list.
                ctx.Write(node.Permanent);
                ctx.Write(node.Users);
            }
            
            protected override TdPermanentUsers CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children are stored without null
                // validation.
                return new TdPermanentUsers(((TdKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlNameList)(ctx.Read())), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdPermanentUsers>
        {
            /// <summary>
            /// Holds either a plain list value or a child builder for it; the keyword has no
            /// builder member at all.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlNameList> users;
            
            public Builder(TdPermanentUsers origin=null)
                    : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.users.Value = origin.Users;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.PermanentUsers;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlNameList Users
            {
                get
                {
                    return this.users.Value;
                }
                set
                {
                    // Null is rejected at assignment time rather than at build time.
                    this.users.SetValue((value ?? throw (new ArgumentNullException("value", "Users value can't be null."))), this);
                }
            }
            
            public TBuilder GetUsersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The child builder is kept in the users member; at build time its result takes
                // precedence over any plain value set through Users.
                return this.GetBuilder(factory, ref this.users);
            }

            public Miberia.AnsiSql.AST.SqlNameList.Builder GetUsersBuilder()
            {
            	return this.GetUsersBuilder(Miberia.AnsiSql.AST.SqlNameList.Factory);
            }

            public void SetUsersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlNameList
            {
                this.users.SetBuilder(builder, this);
            }
            
            public MemberProxy<Miberia.AnsiSql.AST.SqlNameList> GetUsersSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlNameList>(this, static builder => ref builder.users);
            }
            
            protected override TdPermanentUsers BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // With an origin, the builder copies it: a pending child builder's result wins
                    // over the stored value, and the origin's keyword is kept.
                    return this.Origin.Copy(this.users.Builder?.Build() ?? this.users.Value, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, TdEmit creates the node from the list and the
                        // builder's comments; an ArgumentNullException from it, such as for a list
                        // never set, is rethrown through GetMissingMemberException.
                        return TdEmit.Instance.PermanentUsers(this.users.Builder?.Build() ?? this.users.Value, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

    }
}
