/*
 * Defines an immutable syntax-tree node made of a required privilege keyword and an optional name
 * list, along with its factory, serializer and builder. The list is held in an Option struct, so
 * its absence is a state of the Option rather than a null reference, and only the keyword is
 * validated. Slots, serialization and the builder each handle the Option through its own Fill,
 * Serialize, Read and HasValue members. Copy and Replace rebuild the node through TdEmit, and the
 * builder builds from an existing node by copying it with the edited members.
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
    
    public class TdPrivilegeAction : TdCompound, Miberia.AnsiSql.AST.ISqlAction
    {
        /// <summary>
        /// Required child in slot 0; it is the only member the validating constructors check.
        /// </summary>
        public readonly TdPrivilegeKeyword Privilege;
        
        /// <summary>
        /// Optional child in slot 1; Option is a struct (Copy takes it as a nullable), so this
        /// field itself is never null.
        /// </summary>
        public readonly Option<Miberia.AnsiSql.AST.SqlNameList> NameList;
        
        public const string NodeName = "PrivilegeAction";
        
        private static readonly Nil InitToken;
        
        /// <summary>
        /// The ternary runs validation during argument evaluation, before any base constructor; it
        /// either throws or passes privilege through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdPrivilegeAction(TdPrivilegeKeyword privilege, Option<Miberia.AnsiSql.AST.SqlNameList> nameList) : 
                this((MemberValidation(privilege) ? privilege : null), nameList, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdPrivilegeKeyword privilege)
        {
            // Only Privilege can be reported, since an Option value cannot be null.
            string nullMember = ((privilege == null) ? "Privilege" : null);
            if ((nullMember != null))
            {
                throw new ArgumentNullException(nullMember, "TdPrivilegeAction must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdPrivilegeAction(TdPrivilegeKeyword privilege, Option<Miberia.AnsiSql.AST.SqlNameList> nameList, int __filler) : 
                base(0)
        {
            this.Privilege = privilege;
            this.NameList = nameList;
        }
        
        [ExcludeFromCodeCoverage()]
        internal TdPrivilegeAction(TdPrivilegeKeyword privilege, Option<Miberia.AnsiSql.AST.SqlNameList> nameList, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(privilege) ? privilege : null), nameList)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdPrivilegeAction(ref LocationInfo locationInfo, TdPrivilegeKeyword privilege, Option<Miberia.AnsiSql.AST.SqlNameList> nameList) : 
                base(ref locationInfo, false)
        {
            this.Privilege = privilege;
            this.NameList = nameList;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdPrivilegeAction(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal TdPrivilegeAction(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal TdPrivilegeAction(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdPrivilegeAction(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdConstants.PrivilegeAction;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Privilege);
            }
            else
            {
                if ((index == 1))
                {
                    // The Option fills the slot itself, so an absent list is handled inside Fill
                    // rather than here.
                    return this.NameList.Fill(ref slot);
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
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<TdPrivilegeAction, Builder> Factory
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
        private const long uniqueKey = 639276723623570155L;
        
        [ExcludeFromCodeCoverage()]
        public TdPrivilegeAction Copy(TdPrivilegeKeyword privilege=null, Option<Miberia.AnsiSql.AST.SqlNameList>? nameList=null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdPrivilegeAction newNode = TdEmit.Instance.CreatePrivilegeAction((privilege == null ? this.Privilege : privilege), (nameList == null ? this.NameList : nameList.Value));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply, the list as an Option, so a replacement beneath
            // this node yields a new node instead of a mutation.
            return TdEmit.Instance.CreatePrivilegeAction(ctx.Apply(this.Privilege), ctx.Apply(this.NameList));
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        
        static TdPrivilegeAction()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdPrivilegeAction, Builder>
        {
            protected override TdPrivilegeAction CreateErrorNode(ref LocationInfo location)
            {
                return new TdPrivilegeAction(ref location);
            }
            
            protected override TdPrivilegeAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdPrivilegeAction(text);
            }
            
            public override Builder CreateBuilder(TdPrivilegeAction node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdPrivilegeAction>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdPrivilegeAction node, SerializerContext ctx)
            {
                ctx.Write(node.Privilege);
                // The Option writes itself, so CreateObject must read it back with Option.Read in
                // the same position, after the keyword.
                node.NameList.Serialize(ctx);
            }
            
            protected override TdPrivilegeAction CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the deserialized keyword is not null-checked.
                return new TdPrivilegeAction(((TdPrivilegeKeyword)(ctx.Read())), Option<Miberia.AnsiSql.AST.SqlNameList>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdPrivilegeAction>
        {
            /// <summary>
            /// A plain field, unlike nameList: the keyword has no child builder.
            /// </summary>
            private TdPrivilegeKeyword privilege;
            
            private Member<Miberia.AnsiSql.AST.SqlNameList> nameList;
            
            public Builder(TdPrivilegeAction origin=null)
                    : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.privilege = origin.Privilege;
                    // The list is copied only when present; otherwise the member keeps its default
                    // state.
                    if (origin.NameList.HasValue)
                    {
                        this.nameList.Value = origin.NameList.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.PrivilegeAction;
                }
            }
            
            public TdPrivilegeKeyword Privilege
            {
                get
                {
                    return this.privilege;
                }
                set
                {
                    // Null is refused only for a fresh builder; with an origin, a null privilege
                    // is allowed, and Copy then keeps the origin's keyword.
                    if (((this.Origin == null) 
                                && (value == null)))
                    {
                        throw (new ArgumentNullException("value", "Privilege value can't be null."));
                    }
                    this.privilege = value;
                    this.SetModified();
                }
            }
            
            public Miberia.AnsiSql.AST.SqlNameList NameList
            {
                get
                {
                    return nameList.Value;
                }
                set
                {
                    // No null check is made here, unlike Privilege, because the list is optional.
                    nameList.SetValue(value, this);
                }
            }
            
            public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The child builder is stored in the nameList member, and its result takes
                // precedence over the plain value at build time.
                return this.GetBuilder(factory, ref this.nameList);
            }

            public Miberia.AnsiSql.AST.SqlNameList.Builder GetNameListBuilder()
            {
            	return this.GetNameListBuilder(Miberia.AnsiSql.AST.SqlNameList.Factory);
            }

            public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlNameList
            {
                this.nameList.SetBuilder(builder, this);
            }
            
            public MemberProxy<Miberia.AnsiSql.AST.SqlNameList> GetNameListSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlNameList>(this, static builder => ref builder.nameList);
            }
            
            protected override TdPrivilegeAction BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // The list that wins (the child builder's result first, else the stored value)
                    // is wrapped in a new Option that is always passed, so Copy replaces the
                    // origin's list instead of keeping it. A null privilege still keeps the
                    // origin's keyword.
                    return this.Origin.Copy(privilege,
                        ((Option<Miberia.AnsiSql.AST.SqlNameList>)(Option.New(this.nameList.Builder?.Build() ?? this.nameList.Value))), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // For a fresh build, TdEmit receives the keyword and the list directly; an
                        // ArgumentNullException from it, such as for a keyword never set, is
                        // rethrown through GetMissingMemberException.
                        return TdEmit.Instance.PrivilegeAction(this.privilege, this.nameList.Builder?.Build() ?? this.nameList.Value);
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
