using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
[assembly: System.CodeDom.Compiler.GeneratedCodeAttribute("Artinsoft.Common.AST.CodeDom.AstCodeGen", "1.0.0.0")]
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents the 'UniqueConstraintDefinition' compound node.
    /// <para>Syntax: Unique [Lpar] ColumnList [WithoutOverlapsSpecification] [Rpar]</para>
    /// </summary>
    public class SqlUniqueConstraintDefinition : SqlTableConstraint
    {
        /// <summary>
        /// Member containing the object that represents the 'Unique' child of this node.
        /// </summary>
        public readonly SqlUniqueSpecification Unique;

        /// <summary>
        /// Member containing the object that represents the 'Lpar' child of this node.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;

        /// <summary>
        /// Member containing the object that represents the 'ColumnList' child of this node.
        /// </summary>
        public readonly Sequence<SqlColumnNameElement, SqlComma> ColumnList;

        /// <summary>
        /// Member containing the object that represents the 'OverlapsSpecification' child of this node.
        /// </summary>
        public readonly Option<SqlWithoutOverlapSpecification> OverlapsSpecification;

        /// <summary>
        /// Member containing the object that represents the 'Rpar' child of this node.
        /// </summary>
        public readonly Option<SqlPunctuator> Rpar;

        public const string NodeName = "UniqueConstraintDefinition";

        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key. Every node type has its own value (SqlAfterActionTime
        /// differs only in the last digits), so keep it distinct from the other node keys.
        /// </summary>
        private const long uniqueKey = 639276723486502593L;

        /// <summary>
        /// Columns is a deferred Select, so the names are read again from ColumnList on each
        /// enumeration. The constraint type comes from the Unique child, not from this node's
        /// class.
        /// </summary>
        public override (SqlConstraintType Kind, IEnumerable<string> Columns) GetConstraintInfo()
        {
            // Full names are used so that qualified column references keep their qualifier in the
            // result.
            var columns = ColumnList.Select(col => col.ColumnName.GetName(NameFormat.Fullname));
            return (Unique.ConstraintType, columns);
        }


        /// <summary>
        /// MemberValidation runs inside the this(...) argument, so a null Unique or ColumnList
        /// throws before any base constructor runs. Lpar, OverlapsSpecification and Rpar are
        /// Options and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlUniqueConstraintDefinition(SqlUniqueSpecification unique, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar)
            : this(MemberValidation(unique, columnList) ? unique : null, lpar, columnList, overlapsSpecification, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlUniqueSpecification unique, Sequence<SqlColumnNameElement, SqlComma> columnList)
        {
            // When both required members are null, "Unique" is the one reported.
            string missingNode = unique == null ? "Unique" :
                                 columnList == null ? "ColumnList" :
                                 null;
            if (missingNode != null)
                throw new ArgumentNullException(missingNode, "SqlUniqueConstraintDefinition must not contain null members.");
            return true;
        }


        /// <summary>
        /// The unused __filler only tells this overload apart from the validating one. It skips the
        /// null checks and is the path the serializer takes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlUniqueConstraintDefinition(SqlUniqueSpecification unique, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, int __filler)
            : base(0)
        {
            Unique = unique;
            Lpar = lpar;
            ColumnList = columnList;
            OverlapsSpecification = overlapsSpecification;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage()]
        internal SqlUniqueConstraintDefinition(SqlUniqueSpecification unique, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(unique, columnList) ? unique : null, lpar, columnList, overlapsSpecification, rpar)
        {
        }

        /// <summary>
        /// Passing false to the base marks the node as a regular node, not an error node. Null
        /// checks are left to the internal caller.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlUniqueConstraintDefinition(ref LocationInfo locationInfo, SqlUniqueSpecification unique, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            Unique = unique;
            Lpar = lpar;
            ColumnList = columnList;
            OverlapsSpecification = overlapsSpecification;
            Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructors leave every child field null, so code reading Unique or
        /// ColumnList must first handle error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlUniqueConstraintDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SqlUniqueConstraintDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SqlUniqueConstraintDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlUniqueConstraintDefinition(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType => SqlConstants.UniqueConstraintDefinition;
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order follows the syntax order Unique, Lpar, ColumnList, OverlapsSpecification,
            // Rpar. It must stay in step with SlotCount and with the serializer order.
            switch (index)
            {
                case 0: return slot.Fill(Unique);
                case 1: return Lpar.Fill(ref slot);
                case 2: return ColumnList.Fill(ref slot);
                case 3: return OverlapsSpecification.Fill(ref slot);
                case 4: return Rpar.Fill(ref slot);
                // Any index outside 0..4 is rejected, matching SlotCount of 5.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount => 5;

        /// <summary>
        /// Created on first access with ??= and no lock, so concurrent first calls may each build a
        /// separate factory.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlUniqueConstraintDefinition, Builder> Factory => factory ??= new NodeFactory();
        /// <summary>
        /// A null argument keeps the current child. For the parentheses, true inserts a new
        /// punctuator and false removes it. For overlapsSpecification, null keeps it and an empty
        /// Option clears it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlUniqueConstraintDefinition Copy(SqlUniqueSpecification unique = null, bool? lpar = null, Sequence<SqlColumnNameElement, SqlComma> columnList = null, Option<SqlWithoutOverlapSpecification>? overlapsSpecification = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = SqlEmit.Instance.CreateUniqueConstraintDefinition(unique ?? Unique, lpar != null ? (lpar.Value ? Punctuator.Lpar : Option.Empty) : Lpar, columnList ?? ColumnList, overlapsSpecification != null ? overlapsSpecification.Value : OverlapsSpecification, rpar != null ? (rpar.Value ? Punctuator.Rpar : Option.Empty) : Rpar);
            // Records the replacement against this node through the optional tracker token source.
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer in slot order, and the node is rebuilt
            // even when nothing changes.
            return SqlEmit.Instance.CreateUniqueConstraintDefinition(ctx.Apply(Unique), ctx.Apply(Lpar), ctx.Apply(ColumnList), ctx.Apply(OverlapsSpecification), ctx.Apply(Rpar));
        }


        [ExcludeFromCodeCoverage()]
        private new class NodeFactory : Factory<SqlUniqueConstraintDefinition, Builder>
        {
            /// <summary>
            /// Error nodes come from the location-only and text-only constructors, which carry no
            /// children.
            /// </summary>
            protected override SqlUniqueConstraintDefinition CreateErrorNode(ref LocationInfo location)
                => new SqlUniqueConstraintDefinition(ref location);
            protected override SqlUniqueConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlUniqueConstraintDefinition(text);
            public override SqlUniqueConstraintDefinition.Builder CreateBuilder(SqlUniqueConstraintDefinition node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<SqlUniqueConstraintDefinition>
        {
            /// <summary>
            /// Identifies this serializer; it must not change while previously written data still
            /// has to be read.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(SqlUniqueConstraintDefinition node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject exactly. Optional children
                // are written through their own Option serializers, so an empty Option still takes
                // a place.
                ctx.Write(node.Unique);
                node.Lpar.Serialize(ctx);
                node.ColumnList.Serialize(ctx);
                node.OverlapsSpecification.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }
            /// <summary>
            /// Uses the non-validating constructor, so a stream holding a null Unique or ColumnList
            /// produces a node without throwing.
            /// </summary>
            protected override SqlUniqueConstraintDefinition CreateObject(SerializerContext ctx)
                => new SqlUniqueConstraintDefinition((SqlUniqueSpecification)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlColumnNameElement, SqlComma>.Read(ctx), Option<SqlWithoutOverlapSpecification>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
        }

        /// <summary>
        /// Represents the builder class for the 'UniqueConstraintDefinition' compound node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlUniqueConstraintDefinition>
        {
            // Member backing fields
            private BaseBuilder.Member<SqlUniqueSpecification> unique;
            /// <summary>
            /// A null bool? means "keep whatever the origin has" once passed to Copy, true means
            /// add the parenthesis, and false means drop it.
            /// </summary>
            private bool? lpar;
            private Sequence<SqlColumnNameElement, SqlComma> columnList;
            private SequenceBuilder<SqlColumnNameElement, SqlComma> columnListBuilder;
            private BaseBuilder.Member<SqlWithoutOverlapSpecification> overlapsSpecification;
            private bool? rpar;

            /// <summary>
            /// When starting from an existing node, children are copied into the backing fields
            /// without calling SetModified, so the builder starts unmodified.
            /// </summary>
            public Builder(SqlUniqueConstraintDefinition origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    unique.Value = origin.Unique;
                    // Parentheses are recorded as true only when present and otherwise left null.
                    // With an origin, null then keeps the origin's empty Option.
                    if (origin.Lpar.HasValue)
                        lpar = origin.Lpar.HasValue;
                    columnList = origin.ColumnList;
                    if (origin.OverlapsSpecification.HasValue)
                        overlapsSpecification.Value = origin.OverlapsSpecification.Value;
                    if (origin.Rpar.HasValue)
                        rpar = origin.Rpar.HasValue;
                }
            }
            /// <summary>
            /// Must equal the node's AstType so the builder and the node agree on type.
            /// </summary>
            public override int TypeId => SqlConstants.UniqueConstraintDefinition;

            /// <summary>
            /// Gets or sets the value of 'Unique' child of this node.
            /// </summary>
            public SqlUniqueSpecification Unique { get => unique.Value; set => unique.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Unique value can't be null."), this); }
            /// <summary>
            /// Gets the builder for the 'Unique' member; if the member is not using a builder, then it is created using the specified factory.
            /// </summary>
            public TBuilder GetUniqueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUniqueSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref unique);
            /// <summary>
            /// Assigns the builder of the 'Unique' member; if the member is not using a builder, it throws an exception.
            /// </summary>
            public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlUniqueSpecification => unique.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy object of the 'Unique' member that can be safely used after the node has been built.
            /// </summary>
            public MemberProxy<SqlUniqueSpecification> GetUniqueSlot() => CreateMemberProxy(this, b => ref b.unique);
            /// <summary>
            /// Gets or sets the value of 'Lpar' child of this node.
            /// </summary>
            public bool? Lpar { get => lpar; set { lpar = value; SetModified(); } }
            /// <summary>
            /// Gets the <see cref="SequenceBuilder&lt;SqlColumnNameElement,SqlComma&gt;"/> for the 'ColumnList' member; if the value is not a builder, it will be created using the current value.
            /// </summary>
            public SequenceBuilder<SqlColumnNameElement, SqlComma> ColumnListBuilder => columnListBuilder ??= CreateSequenceBuilder(columnList);
            /// <summary>
            /// Gets or sets the value of 'ColumnList' child of this node.
            /// </summary>
            public Sequence<SqlColumnNameElement, SqlComma> ColumnList
            {
                // ColumnList and ColumnListBuilder share one member. BuildImpl prefers the builder
                // when one exists.
                get => columnList;
                set
                {
                    columnList = value;
                    SetModified();
                    // Dropping the builder prevents a previously opened ColumnListBuilder from
                    // overriding the value just assigned.
                    columnListBuilder = null;
                }
            }
            /// <summary>
            /// Gets or sets the value of 'OverlapsSpecification' child of this node.
            /// </summary>
            public SqlWithoutOverlapSpecification OverlapsSpecification { get => overlapsSpecification.Value; set => overlapsSpecification.SetValue(value, this); }
            /// <summary>
            /// Gets the builder for the 'OverlapsSpecification' member; if the member is not using a builder, then it is created using the specified factory.
            /// </summary>
            public TBuilder GetOverlapsSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlWithoutOverlapSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref overlapsSpecification);
            /// <summary>
            /// Assigns the builder of the 'OverlapsSpecification' member; if the member is not using a builder, it throws an exception.
            /// </summary>
            public void SetOverlapsSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlWithoutOverlapSpecification => overlapsSpecification.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy object of the 'OverlapsSpecification' member that can be safely used after the node has been built.
            /// </summary>
            public MemberProxy<SqlWithoutOverlapSpecification> GetOverlapsSpecificationSlot() => CreateMemberProxy(this, b => ref b.overlapsSpecification);
            /// <summary>
            /// Gets or sets the value of 'Rpar' child of this node.
            /// </summary>
            public bool? Rpar { get => rpar; set { rpar = value; SetModified(); } }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so tracking and unchanged children
            /// carry over. Without one, a new node is emitted with the builder's comments.
            /// </summary>
            protected override SqlUniqueConstraintDefinition BuildImpl()
            {
                // A child builder, when present, takes precedence over a plain value for both
                // ColumnList and OverlapsSpecification.
                if (Origin != null)
                    return Origin.Copy(unique.GetValue(), lpar, columnListBuilder?.Build() ?? columnList, Option.New(overlapsSpecification.Builder?.Build() ?? overlapsSpecification.Value), rpar, CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.UniqueConstraintDefinition(unique.GetValue(), lpar, columnListBuilder?.Build() ?? columnList, overlapsSpecification.Builder?.Build() ?? overlapsSpecification.Value, rpar, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Null-argument failures from the emitter are turned into a missing-member
                    // error for the builder.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
