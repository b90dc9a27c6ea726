/*
 * Represents a DROP USER statement as an immutable syntax node with three children: the DROP and
 * USER keywords and the user name. Nodes come from the validating internal constructors, from
 * TdEmit through Copy and Replace, or from the nested Builder, whose only settable member is Name.
 * GetSlot and SlotCount expose the children by position, and the nested Serializer writes and
 * reads them in that same order. Error nodes hold only a location or raw text and leave all three
 * children null.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using static Zenletia.Common.AST.BaseBuilder;
#nullable enable
namespace Miberia.T12Data.Sql.Ast
{
    using Builder = TdDropUser.Builder;
    
    [Category("DDL", true, false)]
    [GrammarElement("DROP USER", true, false)]
    public class TdDropUser
    : Miberia.AnsiSql.AST.SqlDataDefinitionLanguage
    , IT12DataAst
    {
        public const string NodeName = "DropUser";
        
        public readonly Miberia.AnsiSql.AST.SqlKeyword Drop;

        public readonly Miberia.AnsiSql.AST.SqlKeyword User;

        public readonly Miberia.AnsiSql.AST.SqlName Name;

        private static readonly Nil InitToken;

        /// <summary>
        /// Reading TdLanguageServices.InitToken here makes the runtime initialize
        /// TdLanguageServices before the first TdDropUser is constructed or any of its static
        /// members is used.
        /// </summary>
        static TdDropUser()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards drop
        /// unchanged; it lets the null check run inside the constructor initializer, before the
        /// unvalidated constructor assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal TdDropUser(
            Miberia.AnsiSql.AST.SqlKeyword drop,
            Miberia.AnsiSql.AST.SqlKeyword user,
            Miberia.AnsiSql.AST.SqlName name)
            : this(
                MemberValidation(drop, user, name) ? drop : null,
                user,
                name,
                0)
        { }
        
        [ExcludeFromCodeCoverageAttribute]
        static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword drop,
            Miberia.AnsiSql.AST.SqlKeyword user,
            Miberia.AnsiSql.AST.SqlName name)
        {
            // Checks run in field order and report only the first missing member; for example,
            // drop set with user and name both null throws with parameter name "User".
            var missingMemberName = drop is null ? "Drop" : user is null ? "User" : name is null ? "Name" : null;
            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, "TdDropUser must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor; the unused __filler argument only separates this overload from
        /// the three-argument validating one. The Serializer calls it with 0, so deserialized nodes
        /// skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected TdDropUser(
            Miberia.AnsiSql.AST.SqlKeyword drop,
            Miberia.AnsiSql.AST.SqlKeyword user,
            Miberia.AnsiSql.AST.SqlName name,
            int __filler)
        :
            base(0)
        {
            _ = InitToken;
            this.Drop = drop;
            this.User = user;
            this.Name = name;
        }
        /// <summary>
        /// Same null check as the validating constructor, but the node also records the location
        /// passed by reference and passes false as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal TdDropUser(
            Miberia.AnsiSql.AST.SqlKeyword drop,
            Miberia.AnsiSql.AST.SqlKeyword user,
            Miberia.AnsiSql.AST.SqlName name,
            ref LocationInfo locationInfo)
            :this(
                ref locationInfo,
                MemberValidation(drop, user, name) ? drop : null,
                user,
                name)
        { }
        
        [ExcludeFromCodeCoverageAttribute]
        protected TdDropUser(
            ref LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword drop,
            Miberia.AnsiSql.AST.SqlKeyword user,
            Miberia.AnsiSql.AST.SqlName name)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Drop = drop;
            this.User = user;
            this.Name = name;
        }
        
        /// <summary>
        /// Lets a subclass pick the error flag itself; no children are assigned, so Drop, User and
        /// Name stay null.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected TdDropUser(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for raw text; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected internal TdDropUser(
            Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Passes true as the error flag; NodeFactory uses it for error nodes that have only a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected internal TdDropUser(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverageAttribute]
        protected TdDropUser(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same id that Builder.TypeId returns, both read from TdConstants.DropUser.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DropUser;
    
        /// <summary>
        /// Maps a position to its child in source order: 0 is DROP, 1 is USER, 2 is the name; any
        /// other index throws ArgumentException. SlotCount must stay 3 to match these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Drop);
                case 1: return slot.Fill(this.User);
                case 2: return slot.Fill(this.Name);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer; TdExportWidth and
        /// TdExportWidthDefault use different values.
        /// </summary>
        const long uniqueKey = 639276723624417298L;
        
        /// <summary>
        /// The Export attribute publishes this class through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdDropUser>
        {
            public override long Key { get => uniqueKey; }
        
            protected override void WriteChildren(
                TdDropUser node,
                SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.User);
                ctx.Write(node.Name);
            }
        
            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and calls the unvalidated
            /// constructor, so a null child read from the stream is stored as is instead of
            /// throwing.
            /// </summary>
            protected override TdDropUser CreateObject(SerializerContext ctx)
            {
                return new TdDropUser(
                    (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlName) ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory? factory;
        
        /// <summary>
        /// Supplies error nodes for a location or for raw text, and a Builder seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<TdDropUser, Builder>
        {
            protected override TdDropUser CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropUser(ref location);
            }
            
            protected override TdDropUser CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropUser(text);
            }

            public override Builder CreateBuilder(TdDropUser node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdDropUser, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }
        
        /// <summary>
        /// Only Name can be replaced; Drop and User always come from this node, and a null name
        /// keeps the current one, so Copy cannot clear it. The new node and the optional token
        /// source are then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDropUser Copy(
            Miberia.AnsiSql.AST.SqlName? name = null,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var instance = TdEmit.Instance.CreateDropUser(
                this.Drop,
                this.User,
                name ?? this.Name);
        
            this.TrackCopy(instance, trackerTokenSource);
        
            return instance;
        }
        
        /// <summary>
        /// Runs the replacer over every child, both keywords included, and rebuilds the node
        /// through TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateDropUser(
                ctx.Apply(this.Drop),
                ctx.Apply(this.User),
                ctx.Apply(this.Name));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

    
        /// <summary>
        /// Mutable counterpart of the node; only Name is exposed, and the keywords come from the
        /// origin node when there is one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDropUser>
        {
            /// <summary>
            /// With an origin, Name starts as the origin's name; without one it stays unset until
            /// assigned.
            /// </summary>
            public Builder(TdDropUser? origin = null)
                :base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }
            
            public override int TypeId => TdConstants.DropUser;

            Member<Miberia.AnsiSql.AST.SqlName> name;
            public Miberia.AnsiSql.AST.SqlName Name
            {
                get => name.Value;
                set
                {
                    // Null is rejected at once, so the setter never stores a null name.
                    name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a child builder for Name from the given factory, kept in the same member as a
            /// plain value would be.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                name.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns a reference to the name field, so the proxy reads and
            /// writes this builder's member directly.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
                => CreateMemberProxy<TdDropUser.Builder, Miberia.AnsiSql.AST.SqlName>(this, static builder => ref builder.name);

            /// <summary>
            /// With an origin, builds through Copy with the current name and the builder's
            /// copy-tracker token, keeping the origin's keywords. Otherwise asks TdEmit for a fresh
            /// node from the name and collected comments, and rethrows any ArgumentNullException as
            /// the builder's missing-member exception.
            /// </summary>
            protected override TdDropUser BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.DropUser(
                            name.GetValue(),
                            Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
