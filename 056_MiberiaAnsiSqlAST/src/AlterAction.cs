/*
 * Defines three immutable syntax-tree nodes for column alteration clauses: dropping a generation
 * expression, dropping an identity property, and setting a column default. Each node keeps its
 * children in readonly fields and exposes them to generic traversal through numbered slots. A node
 * is changed by building a new one through Copy, Replace or a nested Builder, and all of these end
 * in SqlEmit.Instance. Validating constructors reject null children, error constructors make
 * placeholder nodes from a location or raw text, and a nested exported Serializer writes the
 * children in slot order and reads them back in that same order.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Node with two keyword children and no other payload. Because it derives from
    /// SqlAlterColumnAction, it can be used wherever that base type is expected.
    /// </summary>
    public class SqlDropGenerationExpressionClause : SqlAlterColumnAction
    {
        /// <summary>
        /// Slot 0. The field is readonly, so a changed node has to be produced through Copy,
        /// Replace or Builder rather than by assignment.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Expression;
        public const string NodeName = "DropGenerationExpressionClause";

        /// <summary>
        /// Validating constructor. A constructor initializer cannot run statements, so
        /// MemberValidation runs inside the conditional expression: it throws on a null child and
        /// otherwise returns true, which passes drop through unchanged to the unchecked overload.
        /// The trailing 0 only selects that overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropGenerationExpressionClause(
            SqlKeyword drop,
            SqlKeyword expression)
            : this(MemberValidation(drop, expression) ? drop : null, expression, 0)
        {
        }
    
        /// <summary>
        /// Drop is checked before Expression, so when both are null the exception names Drop. When
        /// only the second keyword is null, the ParamName is "Expression".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword expression)
        {
            var member = (drop == null ? "Drop" : expression == null ? "Expression" : null);
            if (member != null)
            {
                throw new ArgumentNullException(member, "SqlDropGenerationExpressionClause must not contain null members.");
            }

            // The method returns true only so the call can sit in the conditional of the
            // constructor initializers; the null branch of that conditional is never taken.
            return true;
        }

        /// <summary>
        /// Unchecked constructor that stores the children as given, nulls included. The int
        /// parameter exists only to give it a signature distinct from the validating two-keyword
        /// overload, and the serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropGenerationExpressionClause(
            SqlKeyword drop,
            SqlKeyword expression,
            int __filler) : base(0)
        {
            Drop = drop;
            Expression = expression;
        }

        /// <summary>
        /// Uses the same validation trick as the two-argument constructor, keeps the source
        /// location passed by reference, and chains to the overload that marks the node as not an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropGenerationExpressionClause(
            SqlKeyword drop,
            SqlKeyword expression,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(drop, expression) ? drop : null,
                expression)
        {
        }
    
        /// <summary>
        /// Stores the children without checking them and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropGenerationExpressionClause(
            ref LocationInfo locationInfo,
            SqlKeyword drop,
            SqlKeyword expression)
            : base(ref locationInfo, false)
        {
            Drop = drop;
            Expression = expression;
        }

        /// <summary>
        /// Leaves both children null; the caller chooses through isError whether the node counts as
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropGenerationExpressionClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text. Drop and Expression stay null, so code that reads them
        /// on such a node has to expect null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropGenerationExpressionClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Same as the location-and-flag overload with isError fixed to true. NodeFactory uses it
        /// for error placeholders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropGenerationExpressionClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropGenerationExpressionClause(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder report the same type
        /// tag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.DropGenerationExpressionClause;
            }
        }

        /// <summary>
        /// Maps slot indexes to children in declaration order: 0 is Drop and 1 is Expression. Any
        /// other index, negative ones included, throws, so the valid range is 0 to SlotCount - 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Expression);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Has to equal the number of cases in GetSlot. A traversal that asks for slot 2 would hit
        /// the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Created on first access to Factory and shared by every instance of this node type.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropGenerationExpressionClause, Builder> Factory
        {
            // The null-coalescing assignment creates the factory on the first read and returns the
            // cached instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Hands the existing Drop and Expression references to the emitter for a new node, then
        /// records the copy relation through TrackCopy. A null token source is passed on as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropGenerationExpressionClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateDropGenerationExpressionClause(Drop, Expression);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs each child through the replacer context in slot order and emits a new node; the
        /// original node is untouched because its fields are readonly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDropGenerationExpressionClause(ctx.Apply(Drop), ctx.Apply(Expression));
        }

        /// <summary>
        /// Lets generic code create error placeholders and builders for this type without calling
        /// its protected constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropGenerationExpressionClause, Builder>
        {
            protected override SqlDropGenerationExpressionClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropGenerationExpressionClause(ref location);
            }
    
            protected override SqlDropGenerationExpressionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropGenerationExpressionClause(text);
            }
    
            public override Builder CreateBuilder(SqlDropGenerationExpressionClause node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Serialization key returned by Serializer.Key. Each node type in this file declares its
        /// own value.
        /// </summary>
        private const long uniqueKey = 639276723485095537L;

        /// <summary>
        /// Serializer for SqlDropGenerationExpressionClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDropGenerationExpressionClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Drop and then Expression; CreateObject depends on this exact order.
            /// </summary>
            protected override void WriteChildren(SqlDropGenerationExpressionClause node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Expression);
            }

            protected override SqlDropGenerationExpressionClause CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields Drop and the
                // second yields Expression, mirroring WriteChildren. The filler constructor
                // applies no null check to what is read.
                return new SqlDropGenerationExpressionClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The builder has no settable members because both children are fixed keywords; only
        /// comments and an optional origin affect the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDropGenerationExpressionClause>
        {
            public Builder(SqlDropGenerationExpressionClause origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.DropGenerationExpressionClause;
                }
            }

            /// <summary>
            /// With an Origin, the builder returns a copy of it that carries the builder's copy
            /// tracker token. Without one, the emitter builds the node from the collected comments
            /// alone, and an ArgumentNullException from it is rethrown as the base builder's
            /// missing-member exception.
            /// </summary>
            protected override SqlDropGenerationExpressionClause BuildImpl()
            {    
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try{
                    return SqlEmit.Instance.DropGenerationExpressionClause(base.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

    /// <summary>
    /// Node for dropping an identity property, with the same structure as the generation-expression
    /// clause above except that Identity replaces Expression in slot 1.
    /// </summary>
    public class SqlDropIdentityPropertyClause : SqlAlterColumnAction
    {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Identity;
        public const string NodeName = "DropIdentityPropertyClause";

        /// <summary>
        /// MemberValidation runs in the initializer and throws on a null child before the unchecked
        /// overload stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropIdentityPropertyClause(
            SqlKeyword drop,
            SqlKeyword identity)
            : this(MemberValidation(drop, identity) ? drop : null, identity, 0)
        {
        }
    
        /// <summary>
        /// Drop is reported when both keywords are null; Identity is reported only when Drop is
        /// present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword identity)
        {
            var member = (drop == null ? "Drop" : identity == null ? "Identity" : null);
            if (member != null)
            {
                throw new ArgumentNullException(member, "SqlDropIdentityPropertyClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked overload selected by the int filler; the serializer uses it to rebuild nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropIdentityPropertyClause(
            SqlKeyword drop,
            SqlKeyword identity,
            int __filler) : base(0)
        {
            Drop = drop;
            Identity = identity;
        }

        [ExcludeFromCodeCoverage]
        internal SqlDropIdentityPropertyClause(
            SqlKeyword drop,
            SqlKeyword identity,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(drop, identity) ? drop : null,
                identity)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlDropIdentityPropertyClause(
            ref LocationInfo locationInfo,
            SqlKeyword drop,
            SqlKeyword identity)
            : base(ref locationInfo, false)
        {
            Drop = drop;
            Identity = identity;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropIdentityPropertyClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDropIdentityPropertyClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDropIdentityPropertyClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropIdentityPropertyClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.DropIdentityPropertyClause;
            }
        }

        /// <summary>
        /// Slot 0 is Drop and slot 1 is Identity; any other index throws, which matches SlotCount
        /// 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Identity);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropIdentityPropertyClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passes the current keywords to the emitter and records the copy through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropIdentityPropertyClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateDropIdentityPropertyClause(Drop, Identity);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each keyword goes through the replacer context before a new node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDropIdentityPropertyClause(ctx.Apply(Drop), ctx.Apply(Identity));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropIdentityPropertyClause, Builder>
        {
            protected override SqlDropIdentityPropertyClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropIdentityPropertyClause(ref location);
            }
    
            protected override SqlDropIdentityPropertyClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropIdentityPropertyClause(text);
            }
    
            public override Builder CreateBuilder(SqlDropIdentityPropertyClause node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Distinct from the keys of the other two node types in this file.
        /// </summary>
        private const long uniqueKey = 639276723485097130L;

        /// <summary>
        /// Serializer for SqlDropIdentityPropertyClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDropIdentityPropertyClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlDropIdentityPropertyClause node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Identity);
            }

            protected override SqlDropIdentityPropertyClause CreateObject(SerializerContext ctx)
            {
                // The left-to-right argument evaluation pairs the first Read with Drop and the
                // second with Identity, matching WriteChildren.
                return new SqlDropIdentityPropertyClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDropIdentityPropertyClause>
        {
            public Builder(SqlDropIdentityPropertyClause origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.DropIdentityPropertyClause;
                }
            }

            /// <summary>
            /// Copies the origin when there is one; otherwise it emits from comments and turns a
            /// null-argument failure into a missing-member exception.
            /// </summary>
            protected override SqlDropIdentityPropertyClause BuildImpl()
            {    
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try{
                    return SqlEmit.Instance.DropIdentityPropertyClause(base.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

    /// <summary>
    /// Node made of a SET keyword and a default clause child. Unlike the two drop clauses it
    /// derives from SqlCompound directly, and its builder lets the default clause be replaced.
    /// </summary>
    public class SqlSetColumnDefaultClause : SqlCompound
    {
        public readonly SqlKeyword Set;
        public readonly SqlDefaultClause DefaultClause;
        public const string NodeName = "SetColumnDefaultClause";

        /// <summary>
        /// MemberValidation rejects a null Set or DefaultClause before the unchecked overload
        /// stores them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSetColumnDefaultClause(
            SqlKeyword set,
            SqlDefaultClause defaultClause)
            : this(MemberValidation(set, defaultClause) ? set : null, defaultClause, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, SqlDefaultClause defaultClause)
        {
            // Set is checked first, so a node missing both children reports "Set".
            var member = (set == null ? "Set" : defaultClause == null ? "DefaultClause" : null);
            if (member != null)
            {
                throw new ArgumentNullException(member, "SqlSetColumnDefaultClause must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetColumnDefaultClause(
            SqlKeyword set,
            SqlDefaultClause defaultClause,
            int __filler) : base(0)
        {
            Set = set;
            DefaultClause = defaultClause;
        }

        [ExcludeFromCodeCoverage]
        internal SqlSetColumnDefaultClause(
            SqlKeyword set,
            SqlDefaultClause defaultClause,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(set, defaultClause) ? set : null,
                defaultClause)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlSetColumnDefaultClause(
            ref LocationInfo locationInfo,
            SqlKeyword set,
            SqlDefaultClause defaultClause)
            : base(ref locationInfo, false)
        {
            Set = set;
            DefaultClause = defaultClause;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetColumnDefaultClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetColumnDefaultClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetColumnDefaultClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetColumnDefaultClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SetColumnDefaultClause;
            }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the default clause subtree, so a traversal reaches
        /// that subtree through index 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Set);
                case 1:
                    return slot.Fill(DefaultClause);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlSetColumnDefaultClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current DefaultClause, and Set is always carried over. Copy()
        /// reproduces both children, and Copy(d) swaps only the default clause. Because of the
        /// fallback, this method cannot produce a copy with a null default clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSetColumnDefaultClause Copy(
            SqlDefaultClause defaultClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateSetColumnDefaultClause(Set, defaultClause ?? DefaultClause);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateSetColumnDefaultClause(ctx.Apply(Set), ctx.Apply(DefaultClause));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSetColumnDefaultClause, Builder>
        {
            protected override SqlSetColumnDefaultClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSetColumnDefaultClause(ref location);
            }
    
            protected override SqlSetColumnDefaultClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSetColumnDefaultClause(text);
            }
    
            public override Builder CreateBuilder(SqlSetColumnDefaultClause node)
            {
                return new Builder(node);
            }
        }
        private const long uniqueKey = 639276723485098695L;

        /// <summary>
        /// Serializer for SqlSetColumnDefaultClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSetColumnDefaultClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlSetColumnDefaultClause node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.DefaultClause);
            }

            protected override SqlSetColumnDefaultClause CreateObject(SerializerContext ctx)
            {
                // The first Read becomes Set and the second becomes the default clause; the casts
                // have to match the order in WriteChildren.
                return new SqlSetColumnDefaultClause((SqlKeyword)ctx.Read(), (SqlDefaultClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Tracks DefaultClause as a builder member that holds either a finished node or a nested
        /// builder, and BuildImpl prefers the nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlSetColumnDefaultClause>
        {
            public Builder(SqlSetColumnDefaultClause origin = null)
                : base(origin)
            {
                // Editing an existing node seeds the member with the origin's default clause, so
                // BuildImpl has a value even if the caller never sets one.
                if(origin != null)
                {
                    this.defaultClause.Value = origin.DefaultClause;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.SetColumnDefaultClause;
                }
            }

            /// <summary>
            /// Holds either a stored value or an attached builder, and BuildImpl checks Builder
            /// first.
            /// </summary>
            private Member<SqlDefaultClause> defaultClause;
            public SqlDefaultClause DefaultClause{
                get {
                    return this.defaultClause.Value;
                }
                // Null is rejected with an ArgumentNullException, so this property can never store
                // a null default clause.
                set {
                    this.defaultClause.SetValue(
                        value ?? throw new ArgumentNullException("value", "DefaultClause value can't be null."),
                        this
                    );
                }
            }

            /// <summary>
            /// Gets a nested builder for the default clause from the given factory through the base
            /// builder interface. The member is passed by reference so the helper can update the
            /// member itself.
            /// </summary>
            public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : SqlDefaultClause
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDefaultClause, TNode, TBuilder>(factory, ref this.defaultClause);
            }

            /// <summary>
            /// Attaches an existing builder. At build time its Build result takes precedence over
            /// any value set through DefaultClause.
            /// </summary>
            public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDefaultClause
            {
                this.defaultClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the member through a lambda that returns a reference to the field,
            /// not a copy of it.
            /// </summary>
            public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
            {
                return CreateMemberProxy(this, obj => ref obj.defaultClause);
            }

            /// <summary>
            /// With both a stored clause A and an attached builder that yields B, the result uses
            /// B. With no builder, it uses A. With neither, the emitter receives null and its
            /// ArgumentNullException becomes a missing-member exception.
            /// </summary>
            protected override SqlSetColumnDefaultClause BuildImpl()
            {    
                if (Origin != null)
                {
                    // For an origin, this keeps the origin's Set and passes the resolved default
                    // clause to Copy. If that clause is null, Copy falls back to the origin's own.
                    return Origin.Copy(defaultClause: this.defaultClause.Builder?.Build() ?? this.defaultClause.Value,
    CopyTrackerToken);
                }
                try{
                    // Only the resolved default clause and the comments are passed; the Set
                    // keyword is not taken from this builder.
                    return SqlEmit.Instance.SetColumnDefaultClause(
                        this.defaultClause.Builder?.Build() ?? this.defaultClause.Value,
                        base.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
