/*
 * Models a constraint name clause in the BQ SQL syntax tree: a constraint keyword, an optional
 * if-exists part and a name, adding the IfExists child to the ANSI SQL constraint name node. The
 * validating constructors reject a null keyword or name. The filler, text and error constructors
 * skip that check and are reached from deserialization and the node factory. Generic walkers see
 * the children through GetSlot in the order Constraint, IfExists, Name, and the serializer writes
 * and reads them in that same order. Changed nodes come from Copy, Replace or the nested Builder,
 * and all of them call BQEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast
{
    public class BQConstraintNameDefinition : SqlConstraintNameDefinition
    {
        /// <summary>
        /// An empty Option means the clause has no if-exists part; this is the only child that may
        /// be absent.
        /// </summary>
        [After("Constraint")] public readonly Option<SqlIfNotExists> IfExists;

        public new const string NodeName = "ConstraintNameDefinition";
        /// <summary>
        /// Created on first read of the Factory property and cached here for every later call.
        /// </summary>
        private static BQConstraintNameDefinition.NodeFactory factory;
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type to the serialization context.
        /// </summary>
        private const long uniqueKey = 639276723729976113L;
        /// <summary>
        /// Copies BQLanguageServices.InitToken, so the first use of this type also reads that
        /// member of BQLanguageServices.
        /// </summary>
        static BQConstraintNameDefinition()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation runs inside the constructor initializer, so it throws before any base
        /// constructor executes; MemberValidation returns true on success, so the keyword passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQConstraintNameDefinition(SqlKeyword constraint, Option<SqlIfNotExists> ifExists, SqlName name)
          : this(MemberValidation(constraint, name) ? constraint : null, ifExists, name, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword constraint, SqlName name)
        {
            // Only the first null is reported, and Constraint is checked before Name: with both
            // null the exception names "Constraint". ifExists is not checked because an empty
            // Option is a legal value.
            string paramName = constraint == null ? "Constraint" : name == null ? "Name" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "BQConstraintNameDefinition must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns without null checks; the int parameter only sets this overload apart from the
        /// validating one, and Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQConstraintNameDefinition(SqlKeyword constraint, Option<SqlIfNotExists> ifExists, SqlName name, int __filler)
          : base(constraint, name, 0)
        {
            Nil initToken = BQConstraintNameDefinition.InitToken;
            this.IfExists = ifExists;
        }
        /// <summary>
        /// Same validation as the other internal constructor, but it also records source location
        /// information for the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQConstraintNameDefinition(
          SqlKeyword constraint,
          Option<SqlIfNotExists> ifExists,
          SqlName name,
          ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(constraint, name) ? constraint : null, ifExists, name)
        {
        }
        [ExcludeFromCodeCoverage]
        protected BQConstraintNameDefinition(
          ref LocationInfo locationInfo,
          SqlKeyword constraint,
          Option<SqlIfNotExists> ifExists,
          SqlName name)
          : base(ref locationInfo, constraint, name)
        {
            Nil initToken = BQConstraintNameDefinition.InitToken;
            this.IfExists = ifExists;
        }
        /// <summary>
        /// Builds an error node; no child field is assigned, so IfExists keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQConstraintNameDefinition(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            Nil initToken = BQConstraintNameDefinition.InitToken;
        }
        /// <summary>
        /// Error node built from raw text; NodeFactory uses it when only the unparsed atoms are
        /// available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQConstraintNameDefinition(Sequence<PlainAtom> text)
          : base(text)
        {
            Nil initToken = BQConstraintNameDefinition.InitToken;
        }
        /// <summary>
        /// Error node at a location, always flagged as an error; NodeFactory.CreateErrorNode(ref
        /// LocationInfo) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQConstraintNameDefinition(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            Nil initToken = BQConstraintNameDefinition.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected BQConstraintNameDefinition(PlainAtom node)
          : base(node)
        {
            Nil initToken = BQConstraintNameDefinition.InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // The same constant is returned by Builder.TypeId, so a node and its builder
                // report one type.
                return BQConstants.ConstraintNameDefinition;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes must stay in step with SlotCount (3) and with the serializer's write
            // order.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Constraint);
                case 1:
                    // Delegates to the Option so that an absent if-exists part is filled by the
                    // Option's own logic.
                    return this.IfExists.Fill(ref slot);
                case 2:
                    return slot.Fill((ICompound)this.Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<BQConstraintNameDefinition, BQConstraintNameDefinition.Builder> Factory
        {
            get
            {
                return BQConstraintNameDefinition.factory ?? (BQConstraintNameDefinition.factory = new BQConstraintNameDefinition.NodeFactory());
            }
        }
        /// <summary>
        /// A null ifExists keeps the current value, while a supplied empty Option removes the
        /// clause. This is why the Option is wrapped in a nullable. Example: Copy(name: n) keeps
        /// IfExists and swaps in n; a null name keeps the current Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQConstraintNameDefinition Copy(
          Option<SqlIfNotExists>? ifExists = null,
          SqlName name = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The constraint keyword cannot be changed through Copy; it is always taken from this
            // node.
            BQConstraintNameDefinition nameDefinition = BQEmit.Instance.CreateConstraintNameDefinition(this.Constraint, ifExists.HasValue ? ifExists.Value : this.IfExists, name != null ? name : this.Name);
            // Links the new node to this one through the optional tracker source before it is
            // returned.
            this.TrackCopy(nameDefinition, trackerTokenSource);
            return nameDefinition;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a fresh node is then built
            // from the results.
            return BQEmit.Instance.CreateConstraintNameDefinition(ctx.Apply<SqlKeyword>(this.Constraint), ctx.Apply<SqlIfNotExists>(this.IfExists), ctx.Apply<SqlName>(this.Name));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return BQLanguageServices.Instance;
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQConstraintNameDefinition, BQConstraintNameDefinition.Builder>
        {
            protected override BQConstraintNameDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new BQConstraintNameDefinition(ref location);
            }
            protected override BQConstraintNameDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQConstraintNameDefinition(text);
            }
            public override BQConstraintNameDefinition.Builder CreateBuilder(BQConstraintNameDefinition node)
            {
                return new BQConstraintNameDefinition.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQConstraintNameDefinition>
        {
            public override long Key
            {
                get
                {
                    return BQConstraintNameDefinition.uniqueKey;
                }
            }
            protected override void WriteChildren(BQConstraintNameDefinition node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Constraint);
                // The Option writes its own presence and content; Option.Read in CreateObject
                // reads it back at the same position.
                node.IfExists.Serialize(ctx);
                ctx.Write<SqlName>(node.Name);
            }
            protected override BQConstraintNameDefinition CreateObject(SerializerContext ctx)
            {
                // Reads must follow the write order exactly (keyword, option, name). The filler
                // constructor applies no null checks to the decoded children.
                return new BQConstraintNameDefinition((SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQConstraintNameDefinition>
        {
            /// <summary>
            /// The builder holds no member for the constraint keyword; only IfExists and Name can
            /// be set.
            /// </summary>
            private BaseBuilder.Member<SqlIfNotExists> ifExists;
            private BaseBuilder.Member<SqlName> name;
            /// <summary>
            /// With an origin, the builder starts from the origin's children and BuildImpl produces
            /// a copy of it; without one, it starts empty.
            /// </summary>
            public Builder(BQConstraintNameDefinition origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                // An absent if-exists part on the origin leaves the builder member unset instead
                // of storing a value.
                if (origin.IfExists.HasValue)
                    this.ifExists.Value = origin.IfExists.Value;
                this.name.Value = origin.Name == null ? null : origin.Name;
            }
            public override int TypeId
            {
                get
                {
                    return BQConstants.ConstraintNameDefinition;
                }
            }
            public SqlIfNotExists IfExists
            {
                get
                {
                    return this.ifExists.Value;
                }
                set
                {
                    // No null check here, unlike the Name setter.
                    this.ifExists.SetValue(value, this);
                }
            }
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlIfNotExists
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a sub-builder for the IfExists member through the given factory,
                // keeping it in the member itself.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
            }
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder((IAstBuilder<SqlIfNotExists>)builder, this);
            }
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // The accessor is created on first use and cached in a static field shared by all
                // builders of this type.
                return BaseBuilder.CreateMemberProxy<BQConstraintNameDefinition.Builder, SqlIfNotExists>(this, BQConstraintNameDefinition.Builder.Accessors.IfExists ?? (BQConstraintNameDefinition.Builder.Accessors.IfExists = new BaseBuilder.MemberAccessor<SqlIfNotExists, BQConstraintNameDefinition.Builder>(BQConstraintNameDefinition.Builder.Accessors.Instance.GetIfExists)));
            }
            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Null is rejected at once, because Name is a required child of the built
                    // node.
                    this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }
            public MemberProxy<SqlName> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<BQConstraintNameDefinition.Builder, SqlName>(this, BQConstraintNameDefinition.Builder.Accessors.Name ?? (BQConstraintNameDefinition.Builder.Accessors.Name = new BaseBuilder.MemberAccessor<SqlName, BQConstraintNameDefinition.Builder>(BQConstraintNameDefinition.Builder.Accessors.Instance.GetName)));
            }
            protected override BQConstraintNameDefinition BuildImpl()
            {
                // Origin path: a pending sub-builder's result takes precedence over the stored
                // IfExists value, and the origin's keyword is kept by Copy.
                if (this.Origin != null)
                    return this.Origin.Copy(new Option<SqlIfNotExists>?(Option.New<SqlIfNotExists>((this.ifExists.Builder)?.Build() ?? this.ifExists.Value)), this.name.GetValue(), this.CopyTrackerToken);
                try
                {
                    // Note the argument order: name first, then IfExists, then comments. A missing
                    // Name raises ArgumentNullException, which is turned into the builder's
                    // missing-member exception.
                    return BQEmit.Instance.ConstraintNameDefinition(this.name.GetValue(), (this.ifExists.Builder)?.Build() ?? this.ifExists.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
            [Serializable]
            internal sealed class Accessors
            {
                public static BaseBuilder.MemberAccessor<SqlIfNotExists, BQConstraintNameDefinition.Builder> IfExists;
                public static BaseBuilder.MemberAccessor<SqlName, BQConstraintNameDefinition.Builder> Name;
                public static readonly BQConstraintNameDefinition.Builder.Accessors Instance = new BQConstraintNameDefinition.Builder.Accessors();
                /// <summary>
                /// Both getters return the builder's field by reference, so a member proxy reads
                /// and writes the builder's own storage.
                /// </summary>
                internal ref BaseBuilder.Member<SqlIfNotExists> GetIfExists(BQConstraintNameDefinition.Builder builder)
                {
                    return ref builder.ifExists;
                }
                internal ref BaseBuilder.Member<SqlName> GetName(BQConstraintNameDefinition.Builder builder)
                {
                    return ref builder.name;
                }
            }
        }
    }
}
