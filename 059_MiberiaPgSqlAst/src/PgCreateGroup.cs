/*
 * Models one parsed PostgreSQL CREATE GROUP statement as an immutable syntax node. It holds four
 * children: the CREATE keyword, the GROUP keyword, the group name and an optional WITH ROLE
 * clause. The validating constructors check the three required children, then chain to protected
 * constructors that only assign fields; the error-node constructors leave the children unassigned.
 * GetSlot, Replace and the Serializer all walk the children in the same order: Create, Group,
 * Name, WithRoleOption. Copy, Replace and the Builder all produce new nodes through PgEmit. The
 * Builder edits only the name and the role option; on the Copy path the keywords come from the
 * origin node.
 */
using System;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

using Miberia.Assessment.AssessmentMode;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// PostgreSQL CREATE GROUP - Deprecated, use CREATE ROLE
    /// Syntax: CREATE GROUP name [ WITH ROLE role_list ]
    /// </summary>
    public class PgCreateGroup : PgCompound, ISqlTopLevelStatement, IScriptTopLevelElement
    {
        /// <summary>
        /// Create, Group and Name are non-null whenever the node comes from a validating
        /// constructor. The error-node constructors never assign them, so code that can receive
        /// error nodes must allow for unset children.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Group;
        public readonly SqlName Name;
        /// <summary>
        /// Holds the WITH ROLE clause. HasValue is false when the statement has none, as the
        /// Builder constructor checks before reading Value.
        /// </summary>
        public readonly Option<PgWithRoleOption> WithRoleOption;

        public const string NodeName = "CreateGroup";

        /// <summary>
        /// The Serializer returns this as its Key, so this constant is what ties serialized data to
        /// this node type.
        /// </summary>
        private const long uniqueKey = 639276723731700457L;

        #region Constructors

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes create
        /// through. Putting the check inside the constructor initializer makes it run before any
        /// base constructor. The trailing 0 selects the protected overload, which calls base(0).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Compound", "ACL0001:UserMustCallFactory")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgCreateGroup(SqlKeyword create, SqlKeyword group, SqlName name, Option<PgWithRoleOption> withRoleOption)
            : this(MemberValidation(create, group, name) ? create : null, group, name, withRoleOption, 0)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Compound", "ACL0001:UserMustCallFactory")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword group, SqlName name)
        {
            // Only the first missing member is reported, checked in the order Create, Group, Name.
            // For example, if both group and name are null, the exception's parameter name is
            // "Group".
            var missingMemberName =
                create == null ? "Create"
                : group == null ? "Group"
                : name == null ? "Name"
                : null;
            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, "PgCreateGroup must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Performs no null checks and assigns the children exactly as given.
        /// Serializer.CreateObject uses this overload for children read back from a stream.
        /// __filler exists only to make this signature distinct from the internal validating
        /// overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCreateGroup(SqlKeyword create, SqlKeyword group, SqlName name, Option<PgWithRoleOption> withRoleOption, int __filler)
            : base(0)
        {
            this.Create = create;
            this.Group = group;
            this.Name = name;
            this.WithRoleOption = withRoleOption;
        }

        /// <summary>
        /// Same validation as the overload above. It also carries source location into the base
        /// constructor with isError set to false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Compound", "ACL0001:UserMustCallFactory")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
        internal PgCreateGroup(SqlKeyword create, SqlKeyword group, SqlName name, Option<PgWithRoleOption> withRoleOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, group, name) ? create : null, group, name, withRoleOption)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCreateGroup(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword group, SqlName name, Option<PgWithRoleOption> withRoleOption)
            : base(ref locationInfo, false)
        {
            this.Create = create;
            this.Group = group;
            this.Name = name;
            this.WithRoleOption = withRoleOption;
        }

        /// <summary>
        /// The caller chooses isError. No children are assigned here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCreateGroup(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode(Sequence) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgCreateGroup(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location, with isError always true and no children assigned;
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgCreateGroup(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgCreateGroup(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant the Builder reports as TypeId.
            get { return PgConstants.CreateGroup; }
        }

        #endregion

        #region Methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The indexes 0 to 3 must match SlotCount. A new child has to be added here, in
            // SlotCount, in Replace and in both Serializer methods, in the same position in each.
            switch (index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return slot.Fill(this.Group);
                case 2: return slot.Fill(this.Name);
                // The Option fills the slot itself rather than passing through slot.Fill, so it
                // decides what an absent clause puts in the slot.
                case 3: return this.WithRoleOption.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        #endregion

        #region Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgCreateGroup, Builder> Factory
        {
            // Created on first access and kept in the static field afterwards.
            get { return PgCreateGroup.factory ?? (PgCreateGroup.factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgCreateGroup Copy(SqlName name = null, Option<PgWithRoleOption>? withRoleOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null name keeps the current Name. withRoleOption is a nullable Option, so passing
            // null keeps the current clause, while passing an Option value, even an empty one,
            // replaces it. For example, Copy(name: n) gives a node with name n and the original
            // WITH ROLE clause. Both keywords are always carried over.
            var result = Pg.Sql.Ast.PgEmit.Instance.CreateCreateGroup(
                this.Create,
                this.Group,
                name ?? this.Name,
                withRoleOption.HasValue ? withRoleOption.Value : this.WithRoleOption);
            
            // Hands the new node and the optional token source to TrackCopy, so the copy is
            // recorded before the caller sees it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order and builds a new node
            // from the results; keywords are included, unlike Copy.
            return Pg.Sql.Ast.PgEmit.Instance.CreateCreateGroup(
                ctx.Apply(this.Create),
                ctx.Apply(this.Group),
                ctx.Apply(this.Name),
                ctx.Apply(this.WithRoleOption)
                );
        }

        /// <summary>
        /// Backing field for the lazily created Factory.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCreateGroup, Builder>
        {
            protected override PgCreateGroup CreateErrorNode(ref LocationInfo location)
            {
                // Uses the location-based error constructor, which marks the node as an error.
                return new PgCreateGroup(ref location);
            }

            protected override PgCreateGroup CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCreateGroup(text);
            }

            public override Builder CreateBuilder(PgCreateGroup node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCreateGroup>
        {
            public override long Key
            {
                // Must match the key used when this node was written, or Read cannot route data
                // back to this serializer.
                get { return PgCreateGroup.uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(PgCreateGroup node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Group);
                ctx.Write(node.Name);
                node.WithRoleOption.Serialize(ctx);
            }

            protected override PgCreateGroup CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them. The node is then built
                // with the non-validating constructor, so null children read from the stream are
                // not rejected here.
                var create = (SqlKeyword)ctx.Read();
                var group = (SqlKeyword)ctx.Read();
                var name = (SqlName)ctx.Read();
                return new PgCreateGroup(create, group, name, Option<PgWithRoleOption>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
        public new class Builder : CompoundBuilder<PgCreateGroup>
        {
            /// <summary>
            /// Copies only the name and any role clause from the origin. The keywords are not held
            /// by the builder; BuildImpl gets them back through Origin.Copy.
            /// </summary>
            public Builder(PgCreateGroup origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if (origin.WithRoleOption.HasValue)
                    {
                        this.withRoleOption.Value = origin.WithRoleOption.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return PgConstants.CreateGroup; }
            }

            #region Children

            public SqlName Name
            {
                get { return this.name.Value; }
                // Name rejects null, while the WithRoleOption setter below passes null through to
                // SetValue unchanged.
                set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            /// <summary>
            /// Returns a builder for the contained node if possible, else the passed in builder.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes the
                // builder's own member storage.
                return CreateMemberProxy(this, (builder) => ref builder.name);
            }

            public PgWithRoleOption WithRoleOption
            {
                get { return this.withRoleOption.Value; }
                set { this.withRoleOption.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a builder for the contained node if possible, else the passed in builder.
            /// </summary>
            public TBuilder GetWithRoleOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgWithRoleOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.withRoleOption);
            }

            public PgWithRoleOption.Builder GetWithRoleOptionBuilder()
            {
                return this.GetWithRoleOptionBuilder(PgWithRoleOption.Factory);
            }

            public void SetWithRoleOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgWithRoleOption
            {
                this.withRoleOption.SetBuilder(builder, this);
            }

            public MemberProxy<PgWithRoleOption> GetWithRoleOptionSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.withRoleOption);
            }

            #endregion

            /// <summary>
            /// With an origin, the node is rebuilt by copying the origin, so its keywords are kept.
            /// Without one, PgEmit.CreateGroup is called with the name, the role option and the
            /// builder's Comments.
            /// </summary>
            protected override PgCreateGroup BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.name.GetValue(),
                        Option.New(((IBuilder<PgWithRoleOption>)this.withRoleOption.Builder)?.Build() ?? this.withRoleOption.Value),
                        this.CopyTrackerToken);
                }
                try
                {
                    return Pg.Sql.Ast.PgEmit.Instance.CreateGroup(
                        this.name.GetValue(),
                        ((IBuilder<PgWithRoleOption>)this.withRoleOption.Builder)?.Build() ?? this.withRoleOption.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from the factory call is turned into the builder's
                    // missing-member exception, so callers see which member was left unset.
                    throw this.GetMissingMemberException(ex);
                }
            }

            #region Fields

            private Member<SqlName> name;
            private Member<PgWithRoleOption> withRoleOption;
            #endregion

        }
        #endregion
    }

}
