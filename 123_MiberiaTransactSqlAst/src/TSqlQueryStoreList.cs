/*
 * Represents a parenthesized, comma-separated list of query store options as an immutable syntax
 * node with three slots: the opening punctuator, the option sequence and the closing punctuator.
 * Validating constructors reject null members. The serializer writes the two punctuators around
 * the sequence's own serialized form and reads them back in that order. Copy and Replace rebuild
 * the node through TSqlEmit. The nested Builder edits only the option list, either as a whole
 * sequence or through a lazily created sequence builder, so the parentheses are never set by the
 * builder.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Initial implementation of QueryStoreList
    /// </summary>
    public class TSqlQueryStoreList : TSqlCompound, ITSqlQueryStoreOption
    {
        /// <summary>
        /// Shared NodeFactory, allocated on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Key that the serializer reports to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723841961088;

        public const string NodeName = "QueryStoreList";
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Holds ITSqlQueryStoreOptionList elements, such as TSqlQueryStoreKeywordEqual nodes,
        /// separated by SqlComma items.
        /// </summary>
        public readonly Sequence<ITSqlQueryStoreOptionList, SqlComma> OptionList;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Validates all three members first; because MemberValidation returns true or throws, lpar
        /// is always forwarded unchanged. An empty OptionList passes, since only null is checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlQueryStoreList(
            SqlPunctuator lpar,
            Sequence<ITSqlQueryStoreOptionList, SqlComma> optionList,
            SqlPunctuator rpar
        )
            : this(MemberValidation(lpar, optionList, rpar) ? lpar : default, optionList, rpar, 0 /* dumb value just to differentiate from the other constructor */)
        { }

        /// <summary>
        /// Variant that carries location information and runs the same validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlQueryStoreList(
            SqlPunctuator lpar, Sequence<ITSqlQueryStoreOptionList, SqlComma> optionList, SqlPunctuator rpar,
            ref LocationInfo locationInfo
        )
            : this(ref locationInfo, MemberValidation(lpar, optionList, rpar) ? lpar : default, optionList, rpar)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlPunctuator lpar, Sequence<ITSqlQueryStoreOptionList, SqlComma> optionList, SqlPunctuator rpar
        )
        {
            // Checks Lpar, OptionList and Rpar in that order and names only the first null one in
            // the exception.
            var flag = lpar == null ? "Lpar" : optionList == null ? "OptionList" : rpar == null ? "Rpar" : default;
            if (flag != null)
                throw new System.ArgumentNullException(flag, "TSqlQueryStoreList must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns members without validation and is called directly by the serializer's
        /// CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreList(
            SqlPunctuator lpar, Sequence<ITSqlQueryStoreOptionList, SqlComma> optionList, SqlPunctuator rpar,
            int __filler
        )
            : base(0)
        {
            this.Lpar = lpar;
            this.OptionList = optionList;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreList(
            ref LocationInfo locationInfo,
            SqlPunctuator lpar, Sequence<ITSqlQueryStoreOptionList, SqlComma> optionList, SqlPunctuator rpar
        )
            : base(ref locationInfo)
        {
            this.Lpar = lpar;
            this.OptionList = optionList;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryStoreList(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node built from a location; Lpar, OptionList and Rpar remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryStoreList(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreList(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.QueryStoreList;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    // The sequence fills the slot itself instead of going through slot.Fill, and
                    // its return value is passed straight back.
                    return this.OptionList.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rpar);
                default:
                    // Only indexes 0, 1 and 2 exist, matching SlotCount.
                    throw new System.ArgumentException("Index out of bounds");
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

        #region Factory

        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlQueryStoreList, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        /// <summary>
        /// A null optionList keeps this node's list, so Copy cannot clear it, while an empty
        /// non-null sequence does replace it. Lpar and Rpar always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlQueryStoreList Copy(
            Sequence<ITSqlQueryStoreOptionList, SqlComma> optionList = default,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var res = TSqlEmit.Instance.CreateQueryStoreList(
                this.Lpar,
                optionList == null ? this.OptionList : optionList,
                this.Rpar
            );
            base.TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, both punctuators included, passes through ctx.Apply, and no TrackCopy
            // call is made here.
            return TSqlEmit.Instance.CreateQueryStoreList(
                ctx.Apply(this.Lpar),
                ctx.Apply(this.OptionList),
                ctx.Apply(this.Rpar)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlQueryStoreList, Builder>
        {
            protected override TSqlQueryStoreList CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlQueryStoreList(ref location);
            }

            protected override TSqlQueryStoreList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlQueryStoreList(text);
            }

            public override Builder CreateBuilder(TSqlQueryStoreList node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlQueryStoreList>
        {
            public override long Key
            {
                get
                {
                    return TSqlQueryStoreList.uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlQueryStoreList node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                // The sequence serializes itself between the two punctuators. CreateObject must
                // read in exactly this order, using Sequence.Read for the middle part.
                node.OptionList.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TSqlQueryStoreList CreateObject(SerializerContext ctx)
            {
                return new TSqlQueryStoreList(
                    (SqlPunctuator)ctx.Read(),
                    Sequence<ITSqlQueryStoreOptionList, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    __filler: 0
                );
            }
        }

        /// <summary>
        /// Builder for editing an existing list or creating a new one; only the option list can be
        /// changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlQueryStoreList>
        {
            /// <summary>
            /// Whole-sequence value, preloaded from the origin; at build time a non-null result
            /// from optionListBuilder takes its place.
            /// </summary>
            private Sequence<ITSqlQueryStoreOptionList, SqlComma> optionList;
            /// <summary>
            /// Created on demand by OptionListBuilder and cleared whenever OptionList is assigned.
            /// </summary>
            private SequenceBuilder<ITSqlQueryStoreOptionList, SqlComma> optionListBuilder;

            public Builder(TSqlQueryStoreList origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    this.optionList = origin.OptionList;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.QueryStoreList;
                }
            }

            public SequenceBuilder<ITSqlQueryStoreOptionList, SqlComma> OptionListBuilder
            {
                get
                {
                    // On first access the sequence builder is created from the current optionList,
                    // and the same instance is returned until OptionList is set again.
                    return optionListBuilder ?? (optionListBuilder = CreateSequenceBuilder<ITSqlQueryStoreOptionList, SqlComma>(optionList));
                }
            }

            public Sequence<ITSqlQueryStoreOptionList, SqlComma> OptionList
            {
                get { return optionList; }
                set
                {
                    optionList = value;
                    SetModified();
                    // Clearing the builder lets the newly assigned sequence win in BuildImpl;
                    // otherwise edits made through an earlier builder would override it.
                    optionListBuilder = default;
                }
            }

            protected override TSqlQueryStoreList BuildImpl()
            {
                // Edits made through the sequence builder take precedence over the plain field.
                // With an origin, a null result leaves the origin's list in place through Copy.
                if (Origin != null)
                {
                    return Origin.Copy(
                        optionListBuilder?.Build() ?? optionList,
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        // Creates a new node from the option list and Comments only. Any
                        // ArgumentNullException raised here is rethrown as the builder's
                        // missing-member exception.
                        return TSqlEmit.Instance.QueryStoreList(
                            optionListBuilder?.Build() ?? optionList,
                            Comments
                        );
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
