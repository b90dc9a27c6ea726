/*
 * Defines the syntax-tree node for an insert that lists column names, a VALUES keyword and a
 * sequence of value expressions, held in three readonly fields. Ordinary construction goes through
 * constructors that run MemberValidation before assigning, while the serializer and error-node
 * paths use protected overloads that skip it. The three children are exposed in a fixed order
 * through GetSlot, and the serializer writes and reads them in that same order. Changed trees come
 * from Copy, Replace or the nested Builder, each of which hands children to TdEmit rather than
 * mutating this node. The ISqlInsertColumnsAndValues members expose the columns and values to
 * shared SQL code.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Insert form with explicit column names and one VALUES expression sequence; after normal
    /// construction all three fields are non-null, but the error-node forms leave them null.
    /// </summary>
    public class TdInsertColumnsValuesSequence : TdInsertIntoValues, ISqlInsertColumnsAndValues
    {
        public readonly TdColumnNamesSequence ColumnNamesSequence;
        public readonly SqlKeyword Values;
        public readonly TdExpressionSequence ValuesSequence;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// columnNamesSequence through and its default branch is never reached; the conditional is
        /// only where the check runs inside the initializer. The trailing 0 selects the unchecked
        /// overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdInsertColumnsValuesSequence(
            TdColumnNamesSequence columnNamesSequence,
            SqlKeyword values,
            TdExpressionSequence valuesSequence)
            : this(
            MemberValidation(columnNamesSequence, values, valuesSequence) ? columnNamesSequence : default,
            values,
            valuesSequence,
            0)
        {
        }

        /// <summary>
        /// Tests the members in field order and reports only the first null one, so with both
        /// values and valuesSequence null the exception names Values; on success it returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TdColumnNamesSequence columnNamesSequence,
            SqlKeyword values,
            TdExpressionSequence valuesSequence)
        {
            var __parameterName__ = columnNamesSequence is null ? nameof(ColumnNamesSequence) : values is null ? nameof(Values) : valuesSequence is null ? nameof(ValuesSequence) : default;
            if (__parameterName__ is not null)
            {
                throw new System.ArgumentNullException(__parameterName__, $"{"TdInsertColumnsValuesSequence"} must not contain null members.");
            }
            {
                return true;
            }
        }
        /// <summary>
        /// Assigns without any null check; the int parameter only tells this overload apart from
        /// the internal three-argument one, and the deserializer calls it to rebuild nodes as read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdInsertColumnsValuesSequence(
            TdColumnNamesSequence columnNamesSequence,
            SqlKeyword values,
            TdExpressionSequence valuesSequence,
            int __filler) : base(0)
        {
            ColumnNamesSequence = columnNamesSequence;
            Values = values;
            ValuesSequence = valuesSequence;
        }

        /// <summary>
        /// Same validation as the three-argument constructor, but the node also records the source
        /// location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdInsertColumnsValuesSequence(
            TdColumnNamesSequence columnNamesSequence,
            SqlKeyword values,
            TdExpressionSequence valuesSequence,
            ref LocationInfo locationInfo)
            : this(ref locationInfo,
            MemberValidation(columnNamesSequence, values, valuesSequence) ? columnNamesSequence : default,
            values,
            valuesSequence)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a well-formed node with a location; like the
        /// filler overload it does not validate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdInsertColumnsValuesSequence(
            ref LocationInfo locationInfo,
            TdColumnNamesSequence columnNamesSequence,
            SqlKeyword values,
            TdExpressionSequence valuesSequence) : base(ref locationInfo, isError: false)
        {
            ColumnNamesSequence = columnNamesSequence;
            Values = values;
            ValuesSequence = valuesSequence;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; the three fields stay null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdInsertColumnsValuesSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node form built from raw text, used by the factory's text overload; the child
        /// fields are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdInsertColumnsValuesSequence(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node form for a location only: isError is forced to true and no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdInsertColumnsValuesSequence(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdInsertColumnsValuesSequence(PlainAtom node) : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.InsertColumnsValuesSequence;

        /// <summary>
        /// Index 0 to 2 maps to columns, keyword and values, the same order WriteChildren uses; any
        /// other index throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ColumnNamesSequence);
                case 1: return slot.Fill(Values);
                case 2: return slot.Fill(ValuesSequence);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Builds a fresh SqlInsertColumnList from ColumnNamesSequence.ColumnNames with a default
        /// second argument, so it needs a node whose members are set rather than an error node.
        /// </summary>
        SqlInsertColumnList ISqlInsertColumnsAndValues.GetColumnList()
        {
            return SqlEmit.Instance.InsertColumnList(this.ColumnNamesSequence.ColumnNames, default);
        }

        /// <summary>
        /// Returns ValuesSequence.Expressions, so like GetColumnList it relies on ValuesSequence
        /// being set.
        /// </summary>
        Sequence<SqlExpr, SqlComma> ISqlInsertColumnsAndValues.GetValues()
        {
            return this.ValuesSequence.Expressions;
        }

        static Factory<TdInsertColumnsValuesSequence, TdInsertColumnsValuesSequence.Builder> factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<TdInsertColumnsValuesSequence, TdInsertColumnsValuesSequence.Builder> Factory
        {
            // Created on first read and cached in the static field, so later reads return the same
            // NodeFactory.
            get { return factory ?? (factory = new TdInsertColumnsValuesSequence.NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current child, so a member can't be cleared this way; the
        /// Values keyword has no parameter and is always reused. The new node is passed to
        /// TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdInsertColumnsValuesSequence Copy(
            TdColumnNamesSequence columnNamesSequence = null,
            TdExpressionSequence valuesSequence = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateInsertColumnsValuesSequence(
                columnNamesSequence ?? this.ColumnNamesSequence,
                this.Values,
                valuesSequence ?? this.ValuesSequence
            );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Unlike Copy, every child including the Values keyword passes through the replacer
        /// context, and the result is a new node from TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateInsertColumnsValuesSequence(
                ctx.Apply<TdColumnNamesSequence>(this.ColumnNamesSequence),
                ctx.Apply<SqlKeyword>(this.Values),
                ctx.Apply<TdExpressionSequence>(this.ValuesSequence)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        #region Builder

        /// <summary>
        /// Mutable builder for this node; only the two sequences are builder members, and the
        /// Values keyword is not held here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdInsertColumnsValuesSequence>
        {
            BaseBuilder.Member<TdColumnNamesSequence> columnNamesSequence;
            BaseBuilder.Member<TdExpressionSequence> valuesSequence;

            /// <summary>
            /// With an origin, both members start from the origin's children, so unchanged ones
            /// carry over into BuildImpl.
            /// </summary>
            public Builder(TdInsertColumnsValuesSequence origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    columnNamesSequence.Value = origin.ColumnNamesSequence;
                    valuesSequence.Value = origin.ValuesSequence;
                }
            }
            public override int TypeId { get => TdConstants.InsertColumnsValuesSequence; }

            public TdColumnNamesSequence ColumnNamesSequence
            {
                get { return columnNamesSequence.Value; }
                // Rejects null, so the member can only be replaced, not cleared, through this
                // setter.
                set
                {
                    columnNamesSequence.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "ColumnNamesSequence value can't be null."),
                        this
                    );
                }
            }

            /// <summary>
            /// Returns a nested builder for the column-name child through GetBuilder on the member;
            /// BuildImpl prefers that builder's result over the stored value.
            /// </summary>
            public TBuilder GetColumnNamesSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdColumnNamesSequence
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref columnNamesSequence);

            public TdColumnNamesSequence.Builder GetColumnNamesSequenceBuilder()
                => GetColumnNamesSequenceBuilder(TdColumnNamesSequence.Factory);

            public void SetColumnNamesSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdColumnNamesSequence
                => columnNamesSequence.SetBuilder(builder, this);

            /// <summary>
            /// The proxy is given a by-ref accessor to this builder's columnNamesSequence field.
            /// </summary>
            public MemberProxy<TdColumnNamesSequence> GetColumnNamesSequenceSlot()
                => CreateMemberProxy<Builder, TdColumnNamesSequence>(this, (builder) => ref builder.columnNamesSequence);

            public TdExpressionSequence ValuesSequence
            {
                get { return valuesSequence.Value; }
                set
                {
                    valuesSequence.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "ValuesSequence value can't be null."),
                        this
                    );
                }
            }

            public TBuilder GetValuesSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdExpressionSequence
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref valuesSequence);

            public TdExpressionSequence.Builder GetValuesSequenceBuilder()
                => GetValuesSequenceBuilder(TdExpressionSequence.Factory);

            public void SetValuesSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdExpressionSequence
                => valuesSequence.SetBuilder(builder, this);

            public MemberProxy<TdExpressionSequence> GetValuesSequenceSlot()
                => CreateMemberProxy<Builder, TdExpressionSequence>(this, (builder) => ref builder.valuesSequence);

            /// <summary>
            /// For each child a nested builder, when present, wins: its Build result is used, and
            /// the stored Value is the fallback only when there is no builder or it builds null.
            /// </summary>
            protected override TdInsertColumnsValuesSequence BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin the result is a Copy of it, which keeps the origin's Values
                    // keyword and passes CopyTrackerToken as the tracker source.
                    return Origin.Copy(columnNamesSequence.Builder?.Build() ?? columnNamesSequence.Value, valuesSequence.Builder?.Build() ?? valuesSequence.Value, CopyTrackerToken);
                }
                try
                {
                    // Without an origin only the two sequences and Comments go to TdEmit; no
                    // keyword is supplied from here.
                    return TdEmit.Instance.InsertColumnsValuesSequence(columnNamesSequence.Builder?.Build() ?? columnNamesSequence.Value, valuesSequence.Builder?.Build() ?? valuesSequence.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised for a missing member is turned into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as a serializer delegate; Key exposes the fixed constant below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdInsertColumnsValuesSequence>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdInsertColumnsValuesSequence node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnNamesSequence);
                ctx.Write(node.Values);
                ctx.Write(node.ValuesSequence);
            }

            /// <summary>
            /// Reads the three children in the order WriteChildren wrote them and casts each; it
            /// uses the unchecked filler constructor, so any null child read back is stored as is.
            /// </summary>
            protected override TdInsertColumnsValuesSequence CreateObject(SerializerContext ctx)
            {
                return new TdInsertColumnsValuesSequence(
                    (TdColumnNamesSequence)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (TdExpressionSequence)ctx.Read(),
                    0
                );
            }

            private const long uniqueKey = 639276723623902005L;
        }
        #endregion

        /// <summary>
        /// Supplies error nodes for a location or for raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdInsertColumnsValuesSequence, TdInsertColumnsValuesSequence.Builder>
        {
            protected override TdInsertColumnsValuesSequence CreateErrorNode(ref LocationInfo location)
            {
                return new TdInsertColumnsValuesSequence(ref location);
            }

            protected override TdInsertColumnsValuesSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdInsertColumnsValuesSequence(text);
            }
            public override Builder CreateBuilder(TdInsertColumnsValuesSequence node)
            {
                return new Builder(node);
            }
        }
        public const string NodeName = "InsertColumnsValuesSequence";

        static readonly Nil InitToken;

        /// <summary>
        /// Reading TdLanguageServices.InitToken here makes that type initialize as part of this
        /// type's static setup.
        /// </summary>
        static TdInsertColumnsValuesSequence()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
