/*
 * Defines an immutable syntax-tree node that holds a keyword and a two-way statement choice, plus
 * what a tree framework needs to walk, rewrite, copy, serialize and rebuild it. Each constructor
 * that takes members without the int argument first runs MemberValidation. MemberValidation throws
 * ArgumentNullException naming the first null member, and only then do the protected constructors
 * assign the fields. GetSlot and SlotCount expose the children as Keyword then StatementOption,
 * and the Serializer writes and reads them in that same order. Replace and Copy produce new nodes
 * through TdsEmit instead of changing this one. The nested Builder keeps pending edits, and
 * BuildImpl turns them into either a Copy of its origin or a fresh node.
 */
#pragma warning disable

using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Node definition for the tpt, T12Data production T12Data:TPT:MarkIgnore:TptMarkIgnore.
    /// {{MarkIgnore T12Data:MarkIgnore:MarkIgnore} T12Data:TPT:MarkIgnore:StatementOption:StatementOption}<br/>
    /// * T12Data:MarkIgnore:MarkIgnore
    ///&nbsp;&nbsp;&nbsp;&nbsp;An isolated keyword.<br/>
    /// * T12Data:TPT:MarkIgnore:StatementOption:StatementOption = TdsTptDmlMissingExtra | TdsDmlDuplicate
    ///&nbsp;&nbsp;&nbsp;&nbsp;A DML statement choice.
    /// </summary>
    public class TdsTptMarkIgnore : TdsCompound, ITptAst
    {
        /// <summary>
        /// The node name as it is accessed from the AST.
        /// </summary>
        public const string NodeName = "TptMarkIgnore";

        /// <summary>
        /// MarkIgnore
        /// </summary>
        public readonly TdsMarkIgnoreKeyword Keyword;

        /// <summary>
        /// DML statement choice
        /// </summary>
        public readonly Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> StatementOption;

        #region Node definition members

        /// <summary>
        /// Validation runs inside the constructor-initializer argument because statements can't run
        /// before a chained this(...) call. MemberValidation either throws or returns true, so
        /// keyword always passes through unchanged. The trailing 0 selects the overload that
        /// assigns fields without checking again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptMarkIgnore(
            TdsMarkIgnoreKeyword keyword,
            Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOption
            )
            : this(MemberValidation(keyword, statementOption) ? keyword : default, statementOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsMarkIgnoreKeyword keyword,
            Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOption
            )
        {
            // Members are checked in declaration order, so when both are null the exception names
            // Keyword. The choice is rejected when its held Value is null, even if the Choice
            // itself was supplied.
            string paramName =
                keyword is null ? "Keyword" :
                statementOption.Value is null ? "StatementOption" : null;

            if (paramName is not null)
                throw new ArgumentNullException(
                     paramName,
                     "TdsTptMarkIgnore must not contain null members."
                     );

            return true;
        }

        /// <summary>
        /// Assigns fields with no null checks, and the int parameter only makes this signature
        /// distinct. Serializer.CreateObject uses this overload, so deserialized members skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptMarkIgnore(
            TdsMarkIgnoreKeyword keyword,
            Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOption,
            int __filler
            )
            : base(0)
        {
            this.Keyword = keyword;
            this.StatementOption = statementOption;
        }

        /// <summary>
        /// Uses the same validate-then-chain pattern as the first constructor and also carries the
        /// source location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptMarkIgnore(
            TdsMarkIgnoreKeyword keyword,
            Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOption,
            ref LocationInfo locationInfo
            )
            : this(ref locationInfo, MemberValidation(keyword, statementOption) ? keyword : default, statementOption)
        {
        }

        /// <summary>
        /// Location comes first so this signature differs from the internal one. The base is told
        /// the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptMarkIgnore(
            ref LocationInfo locationInfo,
            TdsMarkIgnoreKeyword keyword,
            Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOption
            )
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.StatementOption = statementOption;
        }

        /// <summary>
        /// Creates a node with a location but no members, and the caller decides whether it counts
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptMarkIgnore(
            ref LocationInfo locationInfo,
            bool isError
            )
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptMarkIgnore(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptMarkIgnore(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Prototype constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptMarkIgnore(PlainAtom node) : base(node)
        {
        }

        #endregion Node definition members

        #region Structural services implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TptMarkIgnore; } }

        /// <summary>
        /// Index 0 yields Keyword and index 1 lets the Choice fill the slot from whichever
        /// alternative it holds. Any other index throws, which keeps GetSlot consistent with
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return StatementOption.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Each child goes through the replacer context, and a new node is emitted from the
        /// results, so this node is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptMarkIgnore(
                ctx.Apply<TdsMarkIgnoreKeyword>(this.Keyword),
                ctx.Apply<TdsTptDmlMissingExtra, TdsDmlDuplicate>(StatementOption)
                );
        }

        #endregion Structural services implementation

        #region Node factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<TdsTptMarkIgnore, Builder> Factory
        {
            // The factory is created on first access and cached in the static field. The new
            // modifier hides the base class's Factory member.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates an updated copy of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptMarkIgnore Copy(
            TdsMarkIgnoreKeyword keyword = default,
            Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOption = default,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null keyword or a choice whose Kind is 0, the default, means keep the current
            // value, so Copy can replace members but never clear them.
            var node = TdsEmit.Instance.CreateTptMarkIgnore(
                keyword is null ? this.Keyword : keyword,
                statementOption.Kind == 0 ? this.StatementOption : statementOption
                );

            // TrackCopy links the new node to this one, using the optional token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Supplies the error-node and builder creation that the generic Factory delegates to this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptMarkIgnore, Builder>
        {
            protected override TdsTptMarkIgnore CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptMarkIgnore(ref location);
            }

            protected override TdsTptMarkIgnore CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptMarkIgnore(text);
            }

            public override Builder CreateBuilder(TdsTptMarkIgnore node)
            {
                return new Builder(node);
            }
        }

        #endregion Node factory

        #region Source serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptMarkIgnore>
        {
            /// <summary>
            /// The fixed key is returned by Key, and the child order that WriteChildren writes must
            /// match the order CreateObject reads.
            /// </summary>
            const long uniqueKey = 639276723739217655L;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Keyword is written first, then the choice serializes itself, and CreateObject reads
            /// them back in that order.
            /// </summary>
            protected override void WriteChildren(TdsTptMarkIgnore node, SerializerContext ctx)
            {
                ctx.Write<TdsMarkIgnoreKeyword>(node.Keyword);
                node.StatementOption.Serialize(ctx);
            }

            protected override TdsTptMarkIgnore CreateObject(SerializerContext ctx)
            {
                // Reads in write order and uses the non-validating constructor, so null children
                // in the stream are not rejected here.
                return new TdsTptMarkIgnore(
                    (TdsMarkIgnoreKeyword)ctx.Read(),
                    Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate>.Read(ctx),
                    0
                    );
            }
        }

        #endregion Source serialization

        #region Node mutator

        /// <summary>
        /// Defines a node with potential pending changes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptMarkIgnore>
        {
            /// <summary>
            /// Without an origin the fields start null or default and must be set before building.
            /// With an origin they start as the origin's members.
            /// </summary>
            public Builder(TdsTptMarkIgnore origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    this.keyword = origin.Keyword;
                    this.statementOption = origin.StatementOption;
                }
            }

            public override int TypeId { get { return TdsConstants.TptMarkIgnore; } }

            #region Dirty tracked members

            private TdsMarkIgnoreKeyword keyword;
            private Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOption;
            private ChoiceBuilder<TdsTptDmlMissingExtra, TdsDmlDuplicate> statementOptionBuilder;

            public TdsMarkIgnoreKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is rejected only for a fresh builder. With an origin, null is stored
                    // and later makes Copy keep the origin's keyword.
                    if (Origin is null && value is null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }

            public Choice<TdsTptDmlMissingExtra, TdsDmlDuplicate> StatementOption
            {
                get { return statementOption; }
                set
                {
                    // Same null rule as Keyword. Setting a value also drops any nested choice
                    // builder, so BuildImpl uses this explicit value instead of the builder's
                    // result.
                    if (Origin is null && value.Value is null)
                        throw new ArgumentNullException("value", "StatementOption value can't be null.");
                    statementOption = value;
                    SetModified();
                    statementOptionBuilder = null;
                }
            }

            /// <summary>
            /// Created on first use from the current choice. Once it exists, BuildImpl builds from
            /// it and writes the result back into statementOption.
            /// </summary>
            public ChoiceBuilder<TdsTptDmlMissingExtra, TdsDmlDuplicate> StatementOptionBuilder
                => statementOptionBuilder ??= CreateChoiceBuilder(statementOption);

            #endregion Dirty tracked members

            #region Factory methods

            protected override TdsTptMarkIgnore BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, building goes through Copy, so a null keyword or default
                    // choice keeps the origin's values. The copy tracker token is passed along for
                    // tracking.
                    return Origin.Copy(keyword, statementOptionBuilder is not null ? statementOption = statementOptionBuilder.Build() : statementOption, CopyTrackerToken);
                }
                else try
                {
                    // A fresh node is emitted from the builder's fields, and any
                    // ArgumentNullException raised while building is replaced by the exception
                    // GetMissingMemberException produces.
                    return TdsEmit.Instance.TptMarkIgnore(keyword, statementOptionBuilder is not null ? statementOption = statementOptionBuilder.Build() : statementOption);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }

            #endregion Factory methods
        }

        #endregion Node mutator
    }
}

#pragma warning restore
