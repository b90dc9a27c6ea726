using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node for the clause "WITH PROFILE name", usable as an option of a data control statement.
    /// </summary>
    public class TdWithProfile : TdCompound, ISqlDataControlStatementOption
    {
        public readonly SqlKeyword With;
        public readonly SqlKeyword Profile;
        public readonly SqlName Name;

        public const string NodeName = "WithProfile";

        /// <summary>
        /// Initializes a new instance of the <see cref="TdWithProfile" class./>
        /// </summary
        /// <param name="with">The value for With. Can't be null.</param>
        /// <param name="profile">The value for Profile. Can't be null.</param>
        /// <param name="name">The value for Name. Can't be null.</param>
        internal TdWithProfile(SqlKeyword with, SqlKeyword profile, SqlName name)
            : this(MemberValidation(with, profile, name) ? with : null, profile, name, 0)
        {
        }

        private static bool MemberValidation(SqlKeyword with, SqlKeyword profile, SqlName name)
        {
            // Checks in order With, Profile, Name; the first null one is the one reported.
            var argument = with is null ? nameof(With) : profile is null ? nameof(Profile) : name is null ? nameof(Name) : null;
            if (argument != null)
            {
                throw new ArgumentNullException(argument, "TdWithProfile must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdWithProfile" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdWithProfile(SqlKeyword with, SqlKeyword profile, SqlName name, int __filler) :
            base(0)
        {
            // Unchecked path; callers must ensure the three children are not null.
            this.With = with;
            this.Profile = profile;
            this.Name = name;
        }

        internal TdWithProfile(SqlKeyword with, SqlKeyword profile, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, profile, name) ? with : null, profile, name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdWithProfile" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdWithProfile(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword profile, SqlName name) :
            base(ref locationInfo, false)
        {
            this.With = with;
            this.Profile = profile;
            this.Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdWithProfile" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdWithProfile(ref LocationInfo locationInfo, bool isError)
        :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdWithProfile" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        /// <param name="text">Wrapped text.</param>
        protected internal TdWithProfile(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdWithProfile" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected internal TdWithProfile(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdWithProfile" class./>
        /// This constructor is for internal use only. Use TdEmit methods to create a new node.
        /// </summary
        protected TdWithProfile(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType => TdConstants.WithProfile;

        /// <summary>
        /// Slots follow the text order WITH, PROFILE, name; the serializer and Replace use the same
        /// order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Profile);
                case 2: return slot.Fill(Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 3;

        private class NodeFactory : Factory<TdWithProfile, TdWithProfile.Builder>
        {
            protected override TdWithProfile CreateErrorNode(ref LocationInfo location)
            {
                return new TdWithProfile(ref location);
            }

            protected override TdWithProfile CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdWithProfile(text);
            }

            public override Builder CreateBuilder(TdWithProfile node)
            {
                return new Builder(node);
            }
        }

        public static Factory<TdWithProfile, TdWithProfile.Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the name can be swapped; both keywords are taken from this node.
        /// </summary>
        public TdWithProfile Copy(SqlName name=null, ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var clone = TdEmit.Instance.CreateWithProfile(this.With, this.Profile, name ?? this.Name);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Each child is passed through the replacer, and the new node is built through TdEmit so
        /// its null checks apply.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateWithProfile(
                ctx.Apply(With), 
                ctx.Apply(Profile), 
                ctx.Apply(Name));
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdWithProfile>
        {
            /// <summary>
            /// Stable type tag in serialized data; it must stay unique among node types and must
            /// not change.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdWithProfile node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Profile);
                ctx.Write(node.Name);
            }

            protected override TdWithProfile CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The three Reads run left to right, matching the write order With, Profile, Name.
                return new TdWithProfile((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        static readonly Nil InitToken = TdLanguageServices.InitToken;

        private static NodeFactory factory;

        private const long uniqueKey = 639276723623575510L;

        public class Builder: CompoundBuilder<TdWithProfile>
        {
            /// <summary>
            /// Only the profile name can be set; TdEmit supplies the WITH and PROFILE keywords.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;

            public Builder(TdWithProfile origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId => TdConstants.WithProfile;

            public Miberia.AnsiSql.AST.SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // Refuses null straight away; a name that was never set surfaces as a missing
                    // member error when the node is built.
                    name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
             }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: Miberia.AnsiSql.AST.SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, builder => {
                    return ref builder.name;
                });
            }

            protected override TdWithProfile BuildImpl()
            {
                if (Origin != null)
                {
                    // Copying from the origin keeps its keywords, including their comments and
                    // positions, and swaps only the name.
                    return Origin.Copy(name.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.WithProfile(
                        name.GetValue(), 
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Reports the missing name as a builder error instead of a raw
                    // ArgumentNullException.
                    throw GetMissingMemberException(e);
                }
            }
        }

        public override LanguageServices Services => TdLanguageServices.Instance;
    }
}
