/*
 * Models a modify-constraint clause as a syntax-tree node with four readonly members: a MODIFY
 * keyword, a target that is one of a primary key, a constraint name or a unique-with-names list, a
 * constraint state, and an optional CASCADE keyword. The internal constructors check the required
 * members through MemberValidation and then chain to protected constructors that only assign
 * fields. GetSlot exposes the members as slots 0 to 3, and the Serializer writes and reads them in
 * that same order. Edits go through the nested Builder, which produces a new node by calling Copy
 * on an origin node or by calling OraEmit when there is none.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class OraModifyConstraintClause : OraConstraintClauses
    {
        public readonly SqlKeyword Modify;
        /// <summary>
        /// Exactly one of three alternatives is held here. MemberValidation rejects a Choice whose
        /// Value is null, while Cascade is never checked because an empty Option is legal.
        /// </summary>
        public readonly Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> NameOrPrimaryOrUnique;
        public readonly OraConstraintState State;
        public readonly Option<SqlKeyword> Cascade;

        public const string NodeName = "ModifyConstraintClause";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModifyConstraintClause(SqlKeyword modify, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique, OraConstraintState state, Option<SqlKeyword> cascade)
          : this(MemberValidation(modify, nameOrPrimaryOrUnique, state) ? modify : null, nameOrPrimaryOrUnique, state, cascade, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword modify, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique, OraConstraintState state)
        {
            // The members are checked in declaration order and only the first null one is named.
            // For example, if both the choice value and state are null, the exception's parameter
            // name is "NameOrPrimaryOrUnique".
            var __ERROR =
                modify == null ? "Modify" :
                nameOrPrimaryOrUnique.Value == null ? "NameOrPrimaryOrUnique" :
                state == null ? "State" :
                null;
            if (__ERROR != null)
                throw new ArgumentNullException(__ERROR, $"{nameof(OraModifyConstraintClause)} must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyConstraintClause(SqlKeyword modify, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique, OraConstraintState state, Option<SqlKeyword> cascade, int __filler)
          : base(0)
        {
            this.Modify = modify;
            this.NameOrPrimaryOrUnique = nameOrPrimaryOrUnique;
            this.State = state;
            this.Cascade = cascade;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModifyConstraintClause(SqlKeyword modify, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique, OraConstraintState state, Option<SqlKeyword> cascade, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(modify, nameOrPrimaryOrUnique, state) ? modify : null, nameOrPrimaryOrUnique, state, cascade)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyConstraintClause(ref LocationInfo locationInfo, SqlKeyword modify, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique, OraConstraintState state, Option<SqlKeyword> cascade)
          : base(ref locationInfo, false)
        {
            this.Modify = modify;
            this.NameOrPrimaryOrUnique = nameOrPrimaryOrUnique;
            this.State = state;
            this.Cascade = cascade;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyConstraintClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModifyConstraintClause(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModifyConstraintClause(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyConstraintClause(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The type constant must match Builder.TypeId, since both identify the same node kind.
            get { return OraConstants.ModifyConstraintClause; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow member order. The Choice and the Option fill the slot themselves
            // rather than going through slot.Fill. Any index other than 0 to 3 throws, which
            // matches SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(this.Modify);
                case 1: return this.NameOrPrimaryOrUnique.Fill(ref slot);
                case 2: return slot.Fill(this.State);
                case 3: return this.Cascade.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }


        /// <summary>
        /// The factory is created on first access through Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraModifyConstraintClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraModifyConstraintClause, Builder>
        {
            /// <summary>
            /// This factory supplies error nodes for a location or for raw text, and it supplies
            /// builders seeded from an existing node.
            /// </summary>
            protected override OraModifyConstraintClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraModifyConstraintClause(ref location);
            }

            protected override OraModifyConstraintClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraModifyConstraintClause(text);
            }

            public override Builder CreateBuilder(OraModifyConstraintClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Serializer reports this value as its Key to identify this node type's serialized
        /// form.
        /// </summary>
        private const long uniqueKey = 639276723778258474;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal new class Serializer : Compound.CompoundSerializer<OraModifyConstraintClause>
        {
            public override Int64 Key { get { return OraModifyConstraintClause.uniqueKey; } }

            protected override void WriteChildren(OraModifyConstraintClause node, SerializerContext ctx)
            {
                // The write order must stay in step with the read order in CreateObject, or a
                // round trip would hand members to the wrong constructor parameters.
                ctx.Write(node.Modify);
                node.NameOrPrimaryOrUnique.Serialize(ctx);
                ctx.Write(node.State);
                node.Cascade.Serialize(ctx);
            }

            protected override OraModifyConstraintClause CreateObject(SerializerContext ctx)
            {
                // The arguments are read in the same order WriteChildren wrote them, and the
                // __filler overload builds the node without validation.
                return new OraModifyConstraintClause((SqlKeyword)ctx.Read(), Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList>.Read(ctx), (OraConstraintState)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraModifyConstraintClause>
        {
            private Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlPrimaryKey, Miberia.AnsiSql.AST.SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique;
            private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlPrimaryKey, Miberia.AnsiSql.AST.SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUniqueBuilder;
            private Zenletia.Common.AST.BaseBuilder.Member<OraConstraintState> state;
            /// <summary>
            /// Here null means the cascade has not been set, true means CASCADE is present and
            /// false means it is absent.
            /// </summary>
            private Nullable<bool> cascade;

            public Builder(OraModifyConstraintClause origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.nameOrPrimaryOrUnique = origin.NameOrPrimaryOrUnique;
                    this.state.Value = origin.State;
                    // The constructor copies only presence, so an origin without CASCADE leaves
                    // this null rather than false. Copy then keeps the origin's Cascade unchanged.
                    if (origin.Cascade.HasValue)
                        this.cascade = new Nullable<bool>(origin.Cascade.HasValue);
                }
            }

            public override Int32 TypeId
            {
                get { return OraConstants.ModifyConstraintClause; }
            }

            public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlPrimaryKey, Miberia.AnsiSql.AST.SqlConstraintNameDefinition, OraUniqueWithNameList> NameOrPrimaryOrUniqueBuilder
            {
                // The choice builder is created lazily from the current choice. Once it exists,
                // BuildImpl takes its result in place of the stored field.
                get { return this.nameOrPrimaryOrUniqueBuilder ?? (this.nameOrPrimaryOrUniqueBuilder = this.CreateChoiceBuilder(this.nameOrPrimaryOrUnique)); }
            }

            public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlPrimaryKey, Miberia.AnsiSql.AST.SqlConstraintNameDefinition, OraUniqueWithNameList> NameOrPrimaryOrUnique
            {
                get { return this.nameOrPrimaryOrUnique; }
                set
                {
                    // A null choice is refused only when there is no origin. With an origin,
                    // BuildImpl goes through Copy, which keeps the origin's choice when the passed
                    // Kind is 0.
                    if (Origin == null && value.Value == null)
                        throw new System.ArgumentNullException(nameof(value), "NameOrPrimaryOrUnique value can't be null.");
                    this.nameOrPrimaryOrUnique = value;
                    this.SetModified();
                    // Any existing child builder is dropped so that a stale builder cannot
                    // overwrite the newly assigned value at build time.
                    this.nameOrPrimaryOrUniqueBuilder = null;
                }
            }

            public OraConstraintState State
            {
                get { return this.state.Value; }
                // Unlike the choice, State rejects null even when the builder has an origin.
                set { this.state.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "State value can't be null."), this); }
            }

            public TBuilder GetStateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraConstraintState where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The returned builder is stored in the state member, and BuildImpl prefers its
                // Build result over state.Value.
                return this.GetBuilder(factory, ref this.state);
            }

            public OraConstraintState.Builder GetStateBuilder()
            {
                return this.GetStateBuilder(OraConstraintState.Factory);
            }

            public void SetStateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraConstraintState
            {
                this.state.SetBuilder(builder, this);
            }

            public MemberProxy<OraConstraintState> GetStateSlot()
            {
                // The proxy reaches the state member by reference, so changes made through it land
                // in this builder.
                return CreateMemberProxy(this, x => ref x.state);
            }

            public Nullable<bool> Cascade
            {
                get { return this.cascade; }
                set
                {
                    this.cascade = value;
                    this.SetModified();
                }
            }

            protected override OraModifyConstraintClause BuildImpl()
            {
                // On the origin path the Modify keyword always comes from the origin, because Copy
                // reuses this.Modify and the builder has no setter for it.
                if (Origin != null)
                {
                    var origin = base.Origin;
                    // The built choice is written back to the field so that later reads of
                    // NameOrPrimaryOrUnique see it.
                    var nameOrPrimaryOrUnique = (this.nameOrPrimaryOrUniqueBuilder != null) ? this.nameOrPrimaryOrUnique = this.nameOrPrimaryOrUniqueBuilder.Build() : this.nameOrPrimaryOrUnique;
                    return origin.Copy(nameOrPrimaryOrUnique, (this.state.Builder?.Build() ?? this.state.Value), this.cascade, base.CopyTrackerToken);
                }

                try
                {
                    // On the fresh path the builder's comments are passed to OraEmit. Any
                    // ArgumentNullException raised while building is turned into the builder's
                    // missing-member exception.
                    var emit = OraEmit.Instance;
                    var nameOrPrimaryOrUnique = (this.nameOrPrimaryOrUniqueBuilder != null) ? this.nameOrPrimaryOrUnique = this.nameOrPrimaryOrUniqueBuilder.Build() : this.nameOrPrimaryOrUnique;
                    return emit.ModifyConstraintClause(nameOrPrimaryOrUnique, (this.state.Builder?.Build() ?? this.state.Value), this.cascade, base.Comments);
                }
                catch (System.ArgumentNullException __anex)
                {
                    throw base.GetMissingMemberException(__anex);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The context is applied to each of the four members, and the node is rebuilt from the
            // results.
            return OraEmit.Instance.CreateModifyConstraintClause(ctx.Apply(this.Modify), ctx.Apply(this.NameOrPrimaryOrUnique), ctx.Apply(this.State), ctx.Apply(this.Cascade));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraModifyConstraintClause Copy(Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> nameOrPrimaryOrUnique = default, OraConstraintState state = null, Nullable<bool> cascade = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each argument falls back to this node's value when it is left out: a Choice of Kind
            // 0, a null state or a null cascade. For example, cascade true gives Keyword.Cascade,
            // false gives Option.Empty, and null keeps this.Cascade.
            var __node = OraEmit.Instance.CreateModifyConstraintClause(this.Modify, (nameOrPrimaryOrUnique.Kind == 0) ? this.NameOrPrimaryOrUnique : nameOrPrimaryOrUnique, state ?? this.State, cascade.HasValue ? (cascade.Value ? (Option<SqlKeyword>)((SqlKeyword)AnsiSql.AST.Keyword.Cascade) : (Option<SqlKeyword>)Option.Empty) : this.Cascade);
            // The new node is recorded as a copy of this one through the optional token source.
            this.TrackCopy(__node, trackerTokenSource);
            return __node;
        }
    }
}
