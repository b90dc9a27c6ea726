/*
 * An immutable node (readonly fields) for one index or exclude element: a required
 * name-or-expression choice, plus an optional operator class, sort direction and nulls ordering.
 * Nodes come from validating constructors, from PgEmit (through Copy and Replace), from the
 * serializer, or from the nested Builder. The Builder holds editable member values and turns them
 * into a node again, through Copy when it started from an existing node or through PgEmit
 * otherwise. GetSlot, SlotCount, Replace and the serializer all visit the four children in the
 * same fixed order.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents the grammar:
    ///     index_elem:
    ///             ColId opt_collate opt_class opt_asc_desc opt_nulls_order
    ///             | func_expr_windowless opt_collate opt_class opt_asc_desc opt_nulls_order
    ///             | '(' a_expr ')' opt_collate opt_class opt_asc_desc opt_nulls_order
    ///     opt_asc_desc: ASC|DESC|
    ///     opt_nulls_order: NULLS_P FIRST|NULLS_P LAST|
    ///     
    /// AST Sentences that include the node:
    ///     - CREATE_INDEX_STATEMENT
    /// </summary>
    public class PgExcludeElement : PgCompound
    {
        /// <summary>
        /// The choice is the only required member: MemberValidation rejects a choice whose Value is
        /// null. The other three are Option wrappers and may be empty.
        /// </summary>
        public readonly Choice<SqlName, SqlExpr> ExcludeElementOption;
        public readonly Option<SqlName> Opclass;
        public readonly Option<SqlDirection> AscOrDesc;
        public readonly Option<PgNullsClause> Nulls;

        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "ExcludeElement";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Unique, non-sequential identifier used in serialized languages and tree deserialization.
        /// </summary>
        private const long uniqueKey = 639276723731770689L;

        /// <summary>
        /// Returns true or throws, so it can sit inside a conditional in a constructor initializer.
        /// That way it runs before the chained constructor assigns any field. The false branch of
        /// that conditional is never reached.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlName, SqlExpr> excludeElementOption)
        {
            // Only the choice is checked; empty options are valid.
            string nullArgName =
                excludeElementOption.Value == null ? "ExcludeElementOption" :
                null;

            if (nullArgName != null)
            {
                throw new ArgumentNullException(nullArgName, "PgExcludeElement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgExcludeElement(Choice<SqlName, SqlExpr> excludeElementOption, Option<SqlName> opclass, Option<SqlDirection> ascOrDesc, Option<PgNullsClause> nulls) : this(MemberValidation(excludeElementOption) ? excludeElementOption : default, opclass, ascOrDesc, nulls, 0) { }

        /// <summary>
        /// Same validation as the plain overload, but this one chains to the location-carrying
        /// constructor. The node then records its source position and is marked as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgExcludeElement(Choice<SqlName, SqlExpr> excludeElementOption, Option<SqlName> opclass, Option<SqlDirection> ascOrDesc, Option<PgNullsClause> nulls, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(excludeElementOption) ? excludeElementOption : default, opclass, ascOrDesc, nulls) { }

        /// <summary>
        /// The unused __filler argument only keeps this signature apart from the validating
        /// internal overload. This path skips MemberValidation, and the serializer depends on that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeElement(
            Choice<SqlName, SqlExpr> excludeElementOption,
            Option<SqlName> opclass,
            Option<SqlDirection> ascOrDesc,
            Option<PgNullsClause> nulls, int __filler) : base(0)
        {

            this.ExcludeElementOption = excludeElementOption;
            this.Opclass = opclass;
            this.AscOrDesc = ascOrDesc;
            this.Nulls = nulls;
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeElement(
            ref LocationInfo locationInfo,
            Choice<SqlName, SqlExpr> excludeElementOption,
            Option<SqlName> opclass,
            Option<SqlDirection> ascOrDesc,
            Option<PgNullsClause> nulls) : base(ref locationInfo, false)
        {

            // Same assignments as the position-free constructor; only the base initialisation
            // differs.
            this.ExcludeElementOption = excludeElementOption;
            this.Opclass = opclass;
            this.AscOrDesc = ascOrDesc;
            this.Nulls = nulls;
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgExcludeElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgExcludeElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Do not use directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgExcludeElement(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// The same constant is returned by the Builder's TypeId, which ties a builder to this node
        /// kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int AstType
        {
            get
            {
                return PgConstants.ExcludeElement;
            }
        }

        /// <summary>
        /// Indices 0 to 3 follow field order, matching SlotCount and the serializer. For example,
        /// index 2 fills the slot from AscOrDesc, and index 4 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return ExcludeElementOption.Fill(ref slot);
                case 1: return Opclass.Fill(ref slot);
                case 2: return AscOrDesc.Fill(ref slot);
                case 3: return Nulls.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        override protected int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Hides the base class's static Factory so callers get a factory typed to this node and
        /// its Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<PgExcludeElement, PgExcludeElement.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// An argument left at its default keeps this node's value. The choice counts as unset when
        /// its Kind is None; an option counts as unset only when the nullable is null. So Copy()
        /// keeps all four members, while Copy(nulls: an empty Option) clears Nulls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgExcludeElement Copy(Choice<SqlName, SqlExpr> excludeElementOption = default(Choice<SqlName, SqlExpr>), Option<SqlName>? opclass = null, Option<SqlDirection>? ascOrDesc = null, Option<PgNullsClause>? nulls = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateExcludeElement(
                excludeElementOption.Kind != ChoiceKind.None ? excludeElementOption : this.ExcludeElementOption,
                opclass.HasValue ? opclass.Value : this.Opclass,
                ascOrDesc.HasValue ? ascOrDesc.Value : this.AscOrDesc,
                nulls.HasValue ? nulls.Value : this.Nulls
);
            // Records the new node as a copy of this one, using the given token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through the replacer context in slot order, and a fresh node is built
        /// from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateExcludeElement(
                ctx.Apply(this.ExcludeElementOption),
                ctx.Apply(this.Opclass),
                ctx.Apply(this.AscOrDesc),
                ctx.Apply(this.Nulls)
);
        }

        /// <summary>
        /// Error nodes are built with the location constructor (which passes isError true) or the
        /// raw-text constructor. Builders are seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgExcludeElement, PgExcludeElement.Builder>
        {
            protected override PgExcludeElement CreateErrorNode(ref LocationInfo location)
            {
                return new PgExcludeElement(ref location);
            }
            protected override PgExcludeElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgExcludeElement(text);
            }

            override public PgExcludeElement.Builder CreateBuilder(PgExcludeElement node)
            {
                return new PgExcludeElement.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. The Key tells this node type apart in
        /// serialized data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgExcludeElement>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject exactly: choice, opclass,
            /// direction, nulls.
            /// </summary>
            protected override void WriteChildren(PgExcludeElement node, SerializerContext ctx)
            {
                node.ExcludeElementOption.Serialize(ctx);
                node.Opclass.Serialize(ctx);
                node.AscOrDesc.Serialize(ctx);
                node.Nulls.Serialize(ctx);
            }

            /// <summary>
            /// Uses the __filler constructor, so deserialized nodes bypass MemberValidation.
            /// </summary>
            protected override PgExcludeElement CreateObject(SerializerContext ctx)
            {
                return new PgExcludeElement(
                    Choice<SqlName, SqlExpr>.Read(ctx),
                    Option<SqlName>.Read(ctx),
                    Option<SqlDirection>.Read(ctx),
                    Option<PgNullsClause>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// The choice is held directly, with an optional choice builder beside it. Each of the
        /// three optional members is a Member that can hold either a finished value or a child
        /// builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgExcludeElement>
        {
            private Choice<SqlName, SqlExpr> excludeElementOption;
            /// <summary>
            /// Created lazily by ExcludeElementOptionBuilder, and dropped whenever the choice
            /// setter assigns a new value.
            /// </summary>
            private ChoiceBuilder<SqlName, SqlExpr> excludeElementOptionBuilder;
            private BaseBuilder.Member<SqlName> opclass;
            private BaseBuilder.Member<SqlDirection> ascOrDesc;
            private BaseBuilder.Member<PgNullsClause> nulls;

            /// <summary>
            /// Copies the origin's choice and fills only those optional Members whose option has a
            /// value; the rest stay at their default.
            /// </summary>
            public Builder(PgExcludeElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.excludeElementOption = origin.ExcludeElementOption;
                    if (origin.Opclass.HasValue)
                    {
                        this.opclass.Value = origin.Opclass.Value;
                    }
                    if (origin.AscOrDesc.HasValue)
                    {
                        this.ascOrDesc.Value = origin.AscOrDesc.Value;
                    }
                    if (origin.Nulls.HasValue)
                    {
                        this.nulls.Value = origin.Nulls.Value;
                    }
                }
            }

            public override int TypeId => PgConstants.ExcludeElement;

            /// <summary>
            /// The first access creates a choice builder from the current choice. Later accesses
            /// return the same builder until the setter clears it.
            /// </summary>
            public ChoiceBuilder<SqlName, SqlExpr> ExcludeElementOptionBuilder => excludeElementOptionBuilder ??= CreateChoiceBuilder(excludeElementOption);

            public Choice<SqlName, SqlExpr> ExcludeElementOption
            {
                get => excludeElementOption;
                set
                {
                    // The null check applies only when building from scratch; with an origin, a
                    // choice whose Value is null is accepted here.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "ExcludeElementOption value can't be null.");
                    }
                    this.excludeElementOption = value;
                    SetModified();
                    // Clearing the builder makes BuildImpl use the choice just set instead of
                    // output from an older builder.
                    excludeElementOptionBuilder = null;
                }
            }

            public SqlName Opclass
            {
                get => opclass.Value;
                set => opclass.SetValue(value, this);
            }

            public TBuilder GetOpclassBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref opclass);
            }

            public void SetOpclassBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                opclass.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetOpclassSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.opclass);
            }

            public SqlDirection AscOrDesc
            {
                get => ascOrDesc.Value;
                set => ascOrDesc.SetValue(value, this);
            }

            public TBuilder GetAscOrDescBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDirection where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref ascOrDesc);
            }

            public void SetAscOrDescBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDirection
            {
                ascOrDesc.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDirection> GetAscOrDescSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.ascOrDesc);
            }

            public PgNullsClause Nulls
            {
                get => nulls.Value;
                set => nulls.SetValue(value, this);
            }

            public TBuilder GetNullsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgNullsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref nulls);
            }

            public void SetNullsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgNullsClause
            {
                nulls.SetBuilder(builder, this);
            }

            public MemberProxy<PgNullsClause> GetNullsSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.nulls);
            }

            /// <summary>
            /// A child builder's output, when present, takes priority over the stored value for
            /// every member.
            /// </summary>
            protected override PgExcludeElement BuildImpl()
            {
                if (Origin != null)
                {
                    // The built choice is also written back into the field. Each option is passed
                    // as a value rather than null, so Copy takes it in place of the origin's own
                    // value.
                    return Origin.Copy(
                        excludeElementOptionBuilder != null ? this.excludeElementOption = excludeElementOptionBuilder.Build() : this.excludeElementOption,
                        Option.New((opclass.Builder as IBuilder<SqlName>)?.Build() ?? opclass.Value),
                        Option.New((ascOrDesc.Builder as IBuilder<SqlDirection>)?.Build() ?? ascOrDesc.Value),
                        Option.New((nulls.Builder as IBuilder<PgNullsClause>)?.Build() ?? nulls.Value),
                        trackerTokenSource: base.CopyTrackerToken
                    );
                }
                // Without an origin, the node is assembled from scratch by PgEmit, and missing
                // required members surface as ArgumentNullException.
                try
                {
                    var em = PgEmit.Instance;
                    return em.ExcludeElement(
                        excludeElementOptionBuilder != null ? this.excludeElementOption = excludeElementOptionBuilder.Build() : this.excludeElementOption,
                        (this.opclass.Builder as IBuilder<SqlName>)?.Build() ?? this.opclass.Value,
                        (this.ascOrDesc.Builder as IBuilder<SqlDirection>)?.Build() ?? this.ascOrDesc.Value,
                        (this.nulls.Builder as IBuilder<PgNullsClause>)?.Build() ?? this.nulls.Value
);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
