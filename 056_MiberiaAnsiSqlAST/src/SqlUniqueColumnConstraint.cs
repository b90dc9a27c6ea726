/*
 * Represents a UNIQUE column constraint as an immutable syntax tree node that holds an optional
 * constraint name and a required unique specification. Nodes come from the validating internal
 * constructors, the nested serializer, the lazily created factory, or the mutable Builder. The
 * Builder's BuildImpl either copies an origin node or asks SqlEmit for a fresh one. Children are
 * exposed by position through GetSlot, name first and unique second, and the serializer writes and
 * reads them in that same order. Copy and Replace leave the node unchanged and return new nodes
 * built through SqlEmit.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlUniqueColumnConstraint : SqlColumnConstraint
    {
        /// <summary>
        /// This child is required, and the validating constructors reject null here; the name stays
        /// optional and lives in the base class.
        /// </summary>
        public readonly SqlUniqueSpecification Unique;

        public const string NodeName = "UniqueColumnConstraint";
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key, so it must stay
        /// distinct from other node keys and stable for data that is already serialized.
        /// </summary>
        private const long uniqueKey = 639276723485382178L;
        /// <summary>
        /// The constraint type is taken from the unique specification rather than stored on this
        /// node.
        /// </summary>
        public override SqlConstraintType GetConstraintType() { return Unique.ConstraintType; }

        /// <summary>
        /// Returns true or throws, so it can run inside a constructor initializer ternary before
        /// chaining. The default branch of that ternary is never reached, because a false result
        /// cannot occur.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlUniqueSpecification unique)
        {
            var arg = unique == null ? "Unique" : null;
            if (arg != null)
                throw new System.ArgumentNullException(arg, "SqlUniqueColumnConstraint must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validates unique and then chains to the protected constructor; the trailing 0 only
        /// selects the overload that has no location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique) : this(MemberValidation(unique) ? nameDefinition : default, unique, 0) { }

        /// <summary>
        /// Does the same validation as the constructor above but keeps the caller's location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(unique) ? nameDefinition : default, unique) { }

        /// <summary>
        /// The int parameter only separates this overload from others with the same leading
        /// parameters. This constructor does no null check of its own, and the serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUniqueColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique,
            int __filler)
            : base(nameDefinition, 0)
        {
            this.Unique = unique;
        }

        [ExcludeFromCodeCoverage]
        protected SqlUniqueColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique)
            : base(ref locationInfo, nameDefinition)
        {
            this.Unique = unique;
        }

        /// <summary>
        /// Builds a node that has location info but no children, so Unique stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUniqueColumnConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds a childless node from raw atom text; NodeFactory uses it for error nodes made
        /// from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlUniqueColumnConstraint(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Passes true for the flag that the constructor above names isError, so the result is a
        /// childless node; NodeFactory uses it for located error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlUniqueColumnConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlUniqueColumnConstraint(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.UniqueColumnConstraint;

        /// <summary>
        /// Slot 0 is the name definition and slot 1 the unique specification, an order that must
        /// agree with SlotCount. Any other index, such as 2, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return NameDefinition.Fill(ref slot);
                case 1: return slot.Fill((ICompound)Unique);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlUniqueColumnConstraint>
        {
            public override long Key => SqlUniqueColumnConstraint.uniqueKey;

            /// <summary>
            /// Writes the name and then the unique specification. CreateObject reads them back in
            /// the same order, so changing one method without the other misreads the stream.
            /// </summary>
            protected override void WriteChildren(SqlUniqueColumnConstraint node, SerializerContext ctx)
            {
                node.NameDefinition.Serialize(ctx);
                ctx.Write(node.Unique);
            }

            protected override SqlUniqueColumnConstraint CreateObject(SerializerContext ctx)
            {
                return new SqlUniqueColumnConstraint(Option<SqlConstraintNameDefinition>.Read(ctx),
                    (SqlUniqueSpecification)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Created on the first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlUniqueColumnConstraint, SqlUniqueColumnConstraint.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Passing null for unique makes Copy keep the current specification, so only the name can
        /// change through this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource)
            => Copy(nameDefinition, null, trackerTokenSource);

        /// <summary>
        /// A null nameDefinition argument keeps the current name, while any supplied Option, even
        /// an empty one, replaces it; a null unique keeps the current specification. For example,
        /// Copy(unique: u2) yields a node with the same name and u2. TrackCopy then records the new
        /// node against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUniqueColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = null, SqlUniqueSpecification unique = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateUniqueColumnConstraint(
                nameDefinition.HasValue ? nameDefinition.Value : this.NameDefinition,
                unique ?? this.Unique);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to both children and rebuilds the node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance.CreateUniqueColumnConstraint(
                ctx.Apply(this.NameDefinition),
                ctx.Apply(this.Unique)
            );

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlUniqueColumnConstraint, SqlUniqueColumnConstraint.Builder>
        {
            protected override SqlUniqueColumnConstraint CreateErrorNode(ref LocationInfo location)
                => new SqlUniqueColumnConstraint(ref location);

            protected override SqlUniqueColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlUniqueColumnConstraint(text);

            public override SqlUniqueColumnConstraint.Builder CreateBuilder(SqlUniqueColumnConstraint node)
                => new SqlUniqueColumnConstraint.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlUniqueColumnConstraint>
        {
            /// <summary>
            /// Each member holds either a direct value or a child builder, and BuildImpl prefers
            /// the child builder's output when one is set.
            /// </summary>
            BaseBuilder.Member<SqlConstraintNameDefinition> nameDefinition;
            BaseBuilder.Member<SqlUniqueSpecification> unique;
            /// <summary>
            /// Copying the origin's children lets a builder start from an existing node; when the
            /// origin has no name, the name member is left unset.
            /// </summary>
            public Builder(SqlUniqueColumnConstraint origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.NameDefinition.HasValue)
                        this.nameDefinition.Value = origin.NameDefinition.Value;
                    this.unique.Value = origin.Unique;
                }
            }

            public override int TypeId => SqlConstants.UniqueColumnConstraint;
            public SqlConstraintNameDefinition NameDefinition { get { return this.nameDefinition.Value; } set { this.nameDefinition.SetValue(value, this); } }
            public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConstraintNameDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref this.nameDefinition); }
            public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition { this.nameDefinition.SetBuilder(builder, this); }
            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot() { return BaseBuilder.CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, __ => ref __.nameDefinition); }
            /// <summary>
            /// Unlike the NameDefinition setter, this one refuses null, because the built node
            /// requires a unique specification.
            /// </summary>
            public SqlUniqueSpecification Unique { get { return this.unique.Value; } set { this.unique.SetValue(value ?? throw new ArgumentNullException("value", "Unique value can't be null."), this); } }
            public TBuilder GetUniqueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUniqueSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder(factory, ref this.unique); }
            public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUniqueSpecification { this.unique.SetBuilder(builder, this); }
            public MemberProxy<SqlUniqueSpecification> GetUniqueSlot() { return BaseBuilder.CreateMemberProxy<Builder, SqlUniqueSpecification>(this, __ => ref __.unique); }

            protected override SqlUniqueColumnConstraint BuildImpl()
            {
                // With an origin, the result is a copy of that origin that carries the copy
                // tracker token. The name is always passed as a supplied Option, so the builder's
                // name replaces the origin's.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(Option.New(((IBuilder<SqlConstraintNameDefinition>)this.nameDefinition.Builder)?.Build() ?? this.nameDefinition.Value), this.unique.GetValue(), this.CopyTrackerToken);
                }
                // Without an origin, SqlEmit is called with unique first and the name second. Any
                // ArgumentNullException raised while building is converted by
                // GetMissingMemberException into the builder's missing-member error.
                try
                {
                    return SqlEmit.Instance.UniqueColumnConstraint(this.unique.GetValue(), ((IBuilder<SqlConstraintNameDefinition>)this.nameDefinition.Builder)?.Build() ?? this.nameDefinition.Value);
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
