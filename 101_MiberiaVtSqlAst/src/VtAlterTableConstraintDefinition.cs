/*
 * A syntax-tree node for an ALTER TABLE constraint clause. It adds an enabled/disabled keyword to
 * the alter keyword, constraint name and characteristics that the base class already holds. The
 * public-facing constructors run MemberValidation first, so a null member throws before any field
 * is set. They then delegate to protected constructors that hand the shared members to the base
 * class and store Keyword. GetSlot exposes the four children in the fixed order alter, name,
 * keyword, characteristics, and Serializer writes and reads them in that same order. Edits go
 * through Builder, which either copies an existing node through Copy or creates a new one through
 * VtEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;

using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtAlterTableConstraintDefinition
        : SqlAlterTableConstraintDefinition, IVtAst
    {
        public const string NodeName = "AlterTableConstraintDefinition";

        /// <summary>
        /// The After attribute names ConstraintName, matching the slot and serializer order, where
        /// Keyword sits between ConstraintName and Characteristics.
        /// </summary>
        [Zenletia.Common.AST.Compound.After("ConstraintName")]
        public readonly SqlEnabledDisabledKeyword Keyword;

        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Evaluating VtLanguageServices.InitToken here makes sure VtLanguageServices is
        /// initialized before the first node of this type is built.
        /// </summary>
        static VtAlterTableConstraintDefinition()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation has to happen inside the constructor initializer, because no statement can
        /// run before the this(...) call. MemberValidation either throws or returns true, so the
        /// conditional always passes alter through. The trailing 0 picks the overload that skips
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtAlterTableConstraintDefinition(SqlKeyword alter, SqlConstraintNameDefinition constraintName, SqlEnabledDisabledKeyword keyword, Sequence<ISqlConstraintCharacteristics> characteristics)
            : this(MemberValidation(alter,constraintName,keyword,characteristics) ? alter : default(SqlKeyword), constraintName, keyword, characteristics, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlConstraintNameDefinition constraintName, SqlEnabledDisabledKeyword keyword, Sequence<ISqlConstraintCharacteristics> characteristics)
        {
            // Nulls are checked in declaration order and only the first is reported: with both
            // constraintName and keyword null, the exception's parameter name is "ConstraintName".
            var emptyName = (alter is null) ? "Alter" : (constraintName is null) ? "ConstraintName" : (keyword is null) ? "Keyword" : (characteristics is null) ? "Characteristics" : null;

            if (emptyName != null)
                throw new ArgumentNullException(emptyName, "VtAlterTableConstraintDefinition must not contain null members.");

            return true;
        }

        /// <summary>
        /// Does no null checks of its own. Serializer.CreateObject calls it directly, so
        /// deserialized members bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtAlterTableConstraintDefinition(SqlKeyword alter, SqlConstraintNameDefinition constraintName, SqlEnabledDisabledKeyword keyword, Sequence<ISqlConstraintCharacteristics> characteristics, int __filler)
            : base(alter, constraintName, characteristics, 0)
        {
            // Discarding the field only touches it; the static constructor has already run by this
            // point.
            _ = InitToken;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Same validation pattern as the first internal constructor, but it carries a source
        /// location to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtAlterTableConstraintDefinition(SqlKeyword alter, SqlConstraintNameDefinition constraintName, SqlEnabledDisabledKeyword keyword, Sequence<ISqlConstraintCharacteristics> characteristics, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter,constraintName,keyword,characteristics) ? alter : default(SqlKeyword), constraintName, keyword, characteristics)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtAlterTableConstraintDefinition(ref LocationInfo locationInfo, SqlKeyword alter, SqlConstraintNameDefinition constraintName, SqlEnabledDisabledKeyword keyword, Sequence<ISqlConstraintCharacteristics> characteristics)
            : base(ref locationInfo, alter, constraintName, characteristics)
        {
            _ = InitToken;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Error-node form: Keyword is left null here and no member is validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtAlterTableConstraintDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text, as NodeFactory.CreateErrorNode does; Keyword stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtAlterTableConstraintDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError as true to the base, so NodeFactory gets an error node with a location
        /// and no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtAlterTableConstraintDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtAlterTableConstraintDefinition(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.AlterTableConstraintDefinition;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Alter);
                case 1:
                    return slot.Fill(this.ConstraintName);
                case 2:
                    return slot.Fill(this.Keyword);
                case 3:
                    // Characteristics is a sequence, so it fills the slot through its own Fill
                    // method instead of slot.Fill.
                    return this.Characteristics.Fill(ref slot);
                default:
                    // Any index other than 0 to 3 lands here.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This count has to match the cases in GetSlot; slot walkers index from 0 to SlotCount -
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<VtAlterTableConstraintDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public VtAlterTableConstraintDefinition Copy(SqlConstraintNameDefinition constraintName = null, SqlEnabledDisabledKeyword keyword = null, Sequence<ISqlConstraintCharacteristics> characteristics = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Alter always comes from this node and cannot be replaced. A null argument means
            // "keep the current value", so Copy(keyword: null) keeps this.Keyword, and no member
            // can be cleared through Copy.
            var result = VtEmit.Instance.CreateAlterTableConstraintDefinition(this.Alter, constraintName ?? this.ConstraintName, keyword ?? this.Keyword, characteristics ?? this.Characteristics);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, the replacer context is applied to every child, including Alter.
            return VtEmit.Instance.CreateAlterTableConstraintDefinition(ctx.Apply(Alter), ctx.Apply(this.ConstraintName), ctx.Apply(this.Keyword), ctx.Apply(this.Characteristics));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723730507787;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtAlterTableConstraintDefinition, Builder>
        {
            protected override VtAlterTableConstraintDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new VtAlterTableConstraintDefinition(ref location);
            }

            protected override VtAlterTableConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtAlterTableConstraintDefinition(text);
            }

            public override Builder CreateBuilder(VtAlterTableConstraintDefinition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<VtAlterTableConstraintDefinition>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order has to mirror the read order in CreateObject: alter, name, keyword,
            /// then the characteristics sequence.
            /// </summary>
            protected override void WriteChildren(VtAlterTableConstraintDefinition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.ConstraintName);
                ctx.Write(node.Keyword);
                node.Characteristics.Serialize(ctx);
            }

            protected override VtAlterTableConstraintDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new VtAlterTableConstraintDefinition((SqlKeyword)ctx.Read(), (SqlConstraintNameDefinition)ctx.Read(), (SqlEnabledDisabledKeyword)ctx.Read(), Sequence<ISqlConstraintCharacteristics>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtAlterTableConstraintDefinition>
        {
            /// <summary>
            /// constraintName is a Member, which can hold either a finished node or a nested
            /// builder. Keyword and characteristics are plain fields.
            /// </summary>
            private Member<SqlConstraintNameDefinition> constraintName;
            private SqlEnabledDisabledKeyword keyword;
            private Sequence<ISqlConstraintCharacteristics> characteristics;
            private SequenceBuilder<ISqlConstraintCharacteristics> characteristicsBuilder;

            /// <summary>
            /// Alter is not carried by the builder. With an origin, Copy takes it from the origin;
            /// without one, VtEmit is called without it.
            /// </summary>
            public Builder(VtAlterTableConstraintDefinition origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.constraintName.Value = origin.ConstraintName;
                    this.keyword = origin.Keyword;
                    this.characteristics = origin.Characteristics;
                }
            }

            public override int TypeId => VtConstants.AlterTableConstraintDefinition;

            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConstraintNameDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.constraintName);
            }

            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlConstraintNameDefinition
            {
                this.constraintName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlConstraintNameDefinition> GetConstraintNameSlot()
            {
                // The proxy reaches the constraintName field by ref through a static lambda, so
                // slot edits change this builder's member directly.
                return CreateMemberProxy(this, static builder => ref builder.constraintName);
            }

            public SqlConstraintNameDefinition ConstraintName
            {
                get
                {
                    return constraintName.Value;
                }
                set
                {
                    // Null is always rejected here, even when an origin exists.
                    this.constraintName.SetValue(value ?? throw new ArgumentNullException("value", "ConstraintName value can't be null."), this);
                }
            }

            public SqlEnabledDisabledKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // Null is accepted only when there is an origin. BuildImpl then passes null to
                    // Copy, which falls back to the origin's Keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Created lazily and seeded from the current characteristics. Once it exists,
            /// BuildImpl uses its Build result instead of the field.
            /// </summary>
            public SequenceBuilder<ISqlConstraintCharacteristics> CharacteristicsBuilder => this.characteristicsBuilder ?? (this.characteristicsBuilder = CreateSequenceBuilder(this.characteristics));

            public Sequence<ISqlConstraintCharacteristics> Characteristics
            {
                get
                {
                    return this.characteristics;
                }
                set
                {
                    this.characteristics = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence win over any
                    // earlier edits made through CharacteristicsBuilder.
                    this.characteristicsBuilder = null;
                }
            }

            protected override VtAlterTableConstraintDefinition BuildImpl()
            {
                if (Origin != null)
                {
                    // Nulls passed here mean "keep the origin's value", so a member left unset in
                    // the builder is kept from the origin.
                    return Origin.Copy(constraintName.GetValue(), keyword, this.characteristicsBuilder?.Build() ?? characteristics, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, a member that was never set reaches VtEmit as null.
                        // The resulting ArgumentNullException is rethrown through
                        // GetMissingMemberException.
                        return VtEmit.Instance.AlterTableConstraintDefinition(constraintName.GetValue(), keyword, this.characteristicsBuilder?.Build() ?? characteristics, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
