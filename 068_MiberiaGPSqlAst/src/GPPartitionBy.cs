/*
 * Represents a PARTITION BY clause as a syntax-tree node: the Postgres base node's keywords,
 * parenthesised element list and partition method, plus a trailing sequence of partition options.
 * The internal constructors check that no member is null and then chain to protected constructors,
 * which assign the members without checks; the error constructors build a node without members.
 * GetSlot, the Serializer's write order and CreateObject's read order all list the children in the
 * same seven-member order. Copy, Replace and the Builder produce new nodes through GPEmit rather
 * than changing an existing one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast
{
    public class GPPartitionBy : PgPartitionBy, IGPCompound
    {
        /// <summary>
        /// Options is the only member this class adds to its base. The error and text constructors
        /// never assign it, so on those nodes it stays null.
        /// </summary>
        [After(@"Rpar")]
        public readonly Sequence<IGPPartitionOption> Options;

        public new const string NodeName = @"PartitionBy";

        /// <summary>
        /// Every constructor reads this field, so GPLanguageServices.InitToken is fetched before
        /// any instance of this node is built.
        /// </summary>
        private static readonly Nil InitToken = GPLanguageServices.InitToken;

        /// <summary>
        /// Created lazily by the Factory property on first access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723828028076L;

        /// <summary>
        /// MemberValidation runs as an argument expression of the chained call, so a null member
        /// throws before any base constructor runs. Because it returns true or throws, the
        /// conditional always passes partition through. The trailing 0 picks the unchecked
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPPartitionBy(
      SqlKeyword partition,
      SqlKeyword by,
      PgRangeOrListOrHashKeyword byOption,
      SqlPunctuator lpar,
      Sequence<ISqlPartitionByElement, SqlComma> elements,
      SqlPunctuator rpar,
      Sequence<IGPPartitionOption> options
      )
      : this(
        MemberValidation(
          partition, by, byOption, lpar, elements, rpar, options) ?
            partition : null,
        by, byOption, lpar, elements, rpar, options, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one as
        /// paramName. If both by and rpar are null, the exception names "By".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
      SqlKeyword partition,
      SqlKeyword by,
      PgRangeOrListOrHashKeyword byOption,
      SqlPunctuator lpar,
      Sequence<ISqlPartitionByElement, SqlComma> elements,
      SqlPunctuator rpar,
      Sequence<IGPPartitionOption> options
      )
        {
            var @null =
                partition == null ? @"Partition" :
                    @by == null ? @"By" :
                        byOption == null ? @"ByOption" :
                            lpar == null ? @"Lpar" :
                                elements == null ? @"Elements" :
                                    rpar == null ? @"Rpar" :
                                        options == null ? @"Options" :
                                            null;
            if (@null != null)
            {
                throw new ArgumentNullException(
            paramName: @null,
            message: "GPPartitionBy must not contain null members."
            );
            }
            // The result is always true; it exists so the check can sit inside a
            // constructor-chaining expression.
            return true;
        }

        /// <summary>
        /// Assigns the members without null checks; the Serializer uses this overload. The __filler
        /// parameter only tells this overload apart from the internal one with the same member
        /// list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionBy(
      SqlKeyword partition,
      SqlKeyword by,
      PgRangeOrListOrHashKeyword byOption,
      SqlPunctuator lpar,
      Sequence<ISqlPartitionByElement, SqlComma> elements,
      SqlPunctuator rpar,
      Sequence<IGPPartitionOption> options,
      int __filler
      )
      : base(
          partition: partition,
          by: by,
          byOption: byOption,
          lpar: lpar,
          elements: elements,
          rpar: rpar,
          __filler: 0
          )
        {
            _ = InitToken;

            Options = options;
        }

        /// <summary>
        /// Same null check as the other internal constructor. The location info is passed on by ref
        /// to the protected location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPPartitionBy(
      SqlKeyword partition,
      SqlKeyword by,
      PgRangeOrListOrHashKeyword byOption,
      SqlPunctuator lpar,
      Sequence<ISqlPartitionByElement, SqlComma> elements,
      SqlPunctuator rpar,
      Sequence<IGPPartitionOption> options,
      ref LocationInfo locationInfo
      )
      : this(ref locationInfo, MemberValidation(
        partition, by, byOption, lpar, elements, rpar, options) ?
            partition : null,
        by, byOption, lpar, elements, rpar, options)
        {
        }

        /// <summary>
        /// Unchecked counterpart that records source location in the base and then assigns Options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionBy(
      ref LocationInfo locationInfo,
      SqlKeyword partition,
      SqlKeyword by,
      PgRangeOrListOrHashKeyword byOption,
      SqlPunctuator lpar,
      Sequence<ISqlPartitionByElement, SqlComma> elements,
      SqlPunctuator rpar,
      Sequence<IGPPartitionOption> options
      )
      : base(
          ref locationInfo,
          partition: partition,
          by: by,
          byOption: byOption,
          lpar: lpar,
          elements: elements,
          rpar: rpar
          )
        {
            _ = InitToken;

            Options = options;
        }

        /// <summary>
        /// Error-node constructor. No members are set here, so Options remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) => _ = InitToken;

        /// <summary>
        /// Builds an error node from raw plain atoms; NodeFactory uses it for text-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPPartitionBy(
        Sequence<PlainAtom> text
        )
            : base(text) =>
          _ = InitToken;

        /// <summary>
        /// Always passes isError true to the base, so this overload makes an error node at the
        /// given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPPartitionBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected GPPartitionBy(PlainAtom node)
            : base(node) =>
            _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.PartitionBy;

        /// <summary>
        /// Maps slot indexes 0 to 6 to the children in source order. Single tokens fill the slot
        /// directly, while the two sequences fill it themselves. Indexes outside this range throw,
        /// and the case list must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Partition);
                case 1: return slot.Fill(By);
                case 2: return slot.Fill(ByOption);
                case 3: return slot.Fill(Lpar);
                case 4: return Elements.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
                case 6: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        [ExcludeFromCodeCoverage]
        public static new Factory<GPPartitionBy, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only byOption, elements and options can be replaced. A null argument means keep the
        /// current value, so Copy cannot clear a member. Partition, By, Lpar and Rpar are always
        /// carried over unchanged. The new node is passed to TrackCopy together with the optional
        /// tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPPartitionBy Copy(
      PgRangeOrListOrHashKeyword byOption = null,
      Sequence<ISqlPartitionByElement, SqlComma> elements = null,
      Sequence<IGPPartitionOption> options = null,
      ICopyTrackerTokenSource trackerTokenSource = null
      )
        {
            var result = GPEmit.Instance.CreatePartitionBy(
          partition: Partition,
          by: By,
          byOption: byOption ?? ByOption,
          lpar: Lpar,
          elements: elements ?? Elements,
          rpar: Rpar,
          options: options ?? Options
          );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this passes every child through the replacer context, including the
        /// keywords and parentheses, and then rebuilds the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
        GPEmit.Instance.CreatePartitionBy(
          partition: ctx.Apply(Partition),
          by: ctx.Apply(By),
          byOption: ctx.Apply(ByOption),
          lpar: ctx.Apply(Lpar),
          elements: ctx.Apply(Elements),
          rpar: ctx.Apply(Rpar),
          options: ctx.Apply(Options)
          );

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => GPLanguageServices.Instance;

        /// <summary>
        /// Produces error nodes from either a location or raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPPartitionBy, Builder>
        {

            protected override GPPartitionBy CreateErrorNode(ref LocationInfo location)
            =>
                new GPPartitionBy(ref location);


            protected override GPPartitionBy CreateErrorNode(Sequence<PlainAtom> text)
            =>
          new GPPartitionBy(text);


            public override Builder CreateBuilder(GPPartitionBy node)
            =>
                new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
        /// the same member order, or deserialisation will cast the wrong values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPPartitionBy>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(GPPartitionBy node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);

                ctx.Write(node.By);

                ctx.Write(node.ByOption);

                ctx.Write(node.Lpar);

                node.Elements.Serialize(ctx);

                ctx.Write(node.Rpar);

                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in the order WriteChildren wrote them. The filler overload
            /// means deserialised members are not null-checked.
            /// </summary>
            protected override GPPartitionBy CreateObject(SerializerContext ctx)
            =>
        new GPPartitionBy(
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (PgRangeOrListOrHashKeyword)ctx.Read(),
          (SqlPunctuator)ctx.Read(),
          Sequence<
            ISqlPartitionByElement,
            SqlComma>.Read(ctx),
          (SqlPunctuator)ctx.Read(),
          Sequence<
            IGPPartitionOption>.Read(ctx),
          0);
        }

        /// <summary>
        /// Tracks only byOption, elements and options. Partition, By, Lpar and Rpar cannot be set
        /// here: they come from the origin on copy, and they are not passed to GPEmit.PartitionBy
        /// on a fresh build.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<GPPartitionBy>
        {
            private PgRangeOrListOrHashKeyword byOption;

            private Sequence<ISqlPartitionByElement, SqlComma> elements;

            private
                    SequenceBuilder<ISqlPartitionByElement, SqlComma> elementsBuilder;

            private Sequence<IGPPartitionOption> options;

            private
                    SequenceBuilder<IGPPartitionOption> optionsBuilder;

            public Builder(GPPartitionBy origin = null)
        : base(origin)
            {
                // Without an origin, all three members start null and must be set before a fresh
                // build.
                if (origin != null)
                {
                    byOption = origin.ByOption;

                    elements = origin.Elements;

                    options = origin.Options;
                }
            }

            public override int TypeId => GPConstants.PartitionBy;

            public new PgRangeOrListOrHashKeyword ByOption
            {
                get
                {
                    return byOption;
                }

                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // byOption reaches Copy, which then keeps the origin's ByOption.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(
                "value", "ByOption value can't be null."
                );
                    }

                    byOption = value;

                    SetModified();
                }
            }

            /// <summary>
            /// Created on first access from the current elements. Once it exists, BuildImpl uses
            /// its built sequence instead of the elements field.
            /// </summary>
            public new SequenceBuilder<ISqlPartitionByElement, SqlComma>
            ElementsBuilder
            =>
                    elementsBuilder ??
                        (elementsBuilder = CreateSequenceBuilder(elements));

            public new Sequence<ISqlPartitionByElement, SqlComma> Elements
            {
                get
                {
                    return elements;
                }

                set
                {
                    elements = value;

                    SetModified();

                    // Drops any existing sequence builder so that BuildImpl uses the value just
                    // assigned rather than the builder's older contents.
                    elementsBuilder = null;
                }
            }

            public SequenceBuilder<IGPPartitionOption> OptionsBuilder
            =>
        optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));

            public Sequence<IGPPartitionOption> Options
            {
                get
                {
                    return options;
                }

                set
                {
                    options = value;

                    SetModified();

                    // Same reason as for Elements: a stale options builder would otherwise win
                    // over the new value.
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is copied and any member left null keeps the origin's
            /// value. Without one, a fresh node is emitted with the builder's comments. An
            /// ArgumentNullException from that path is turned into the builder's missing-member
            /// exception.
            /// </summary>
            protected override GPPartitionBy BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
              byOption: byOption,
              elements: elementsBuilder?.Build() ?? elements,
              options: optionsBuilder?.Build() ?? options,
              trackerTokenSource: CopyTrackerToken
              );
                }

                try
                {
                    return GPEmit.Instance.PartitionBy(
              byOption: byOption,
              elements: elementsBuilder?.Build() ?? elements,
              options: optionsBuilder?.Build() ?? options,
              comments: Comments
              );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
