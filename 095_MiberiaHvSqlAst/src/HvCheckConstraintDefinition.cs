/*
 * Models a CHECK constraint node for the Hv SQL dialect: the base check keyword, parentheses and
 * optional search condition, plus an optional enable/disable clause after the closing parenthesis.
 * The nested Serializer writes the five children in a fixed order and CreateObject reads them back
 * in that same order. The slot members expose the same five children by index. Copy and Replace
 * rebuild the node through HvEmit.Instance. The mutable Builder either copies an origin node or
 * emits a fresh one through HvEmit.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// A compound node.
    /// </summary>
    public class HvCheckConstraintDefinition : SqlCheckConstraintDefinition
    {
        /// <summary>
        /// The optional clause sits after Rpar, matching its last place in serialization, in slot
        /// index 4 and in Replace.
        /// </summary>
        [After("Rpar")]
        public readonly Option<HvEnableOrDisable> EnableOrDisableOption;

        public const string NodeName = "CheckConstraintDefinition";
        private static readonly Nil InitToken;
        private static NodeFactory factory;

        #region (De)Serialization support

        /// <summary>
        /// Serializer.Key returns this value, so it is what ties serialized data to this
        /// serializer.
        /// </summary>
        private const long uniqueKey = 639276723729377195L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvCheckConstraintDefinition>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order Check, Lpar, SearchCondition, Rpar, EnableOrDisableOption must match
            /// the read order in CreateObject, or the children are read into the wrong constructor
            /// parameters.
            /// </summary>
            protected override void WriteChildren(HvCheckConstraintDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.Check);
                ctx.Write(node.Lpar);
                node.SearchCondition.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.EnableOrDisableOption.Serialize(ctx);
            }

            protected override HvCheckConstraintDefinition CreateObject(SerializerContext ctx)
            {
                // The trailing 0 picks the protected overload with the filler parameter, so
                // deserialization skips the MemberValidation null check.
                return new HvCheckConstraintDefinition((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<SqlSearchCondition>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<HvEnableOrDisable>.Read(ctx), 0);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor chain call. It either returns true or
        /// throws, so the conditional always passes check on when it returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvCheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar, Option<HvEnableOrDisable> enableOrDisableOption) : this((MemberValidation(check, lpar, rpar)) ? (check) : (null), lpar, searchCondition, rpar, enableOrDisableOption, 0)
        {

        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword check, SqlPunctuator lpar, SqlPunctuator rpar)
        {
            // The first null member found, in the order Check, Lpar, Rpar, is named in the
            // exception. If both lpar and rpar are null, the message reports "Lpar". The two
            // Option members are not checked.
            var memberNull = (check is null) ? "Check" : (lpar is null) ? "Lpar" : (rpar is null) ? "Rpar" : null;
            if (memberNull != null)
            {
                throw new ArgumentNullException(memberNull, "HvCheckConstraintDefinition must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter only sets this overload apart from the internal one with the
        /// same first five parameters. It passes 0 to the matching base overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvCheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar, Option<HvEnableOrDisable> enableOrDisableOption, int __filler) : base(check, lpar, searchCondition, rpar, 0)
        {
            var initToken = InitToken;

            EnableOrDisableOption = enableOrDisableOption;
        }

        /// <summary>
        /// Validates like the first internal constructor, then chains to the overload that records
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvCheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar, Option<HvEnableOrDisable> enableOrDisableOption, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(check, lpar, rpar)) ? (check) : (null), lpar, searchCondition, rpar, enableOrDisableOption)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvCheckConstraintDefinition(ref LocationInfo locationInfo, SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar, Option<HvEnableOrDisable> enableOrDisableOption) : base(ref locationInfo, check, lpar, searchCondition, rpar)
        {
            var initToken = InitToken;

            EnableOrDisableOption = enableOrDisableOption;
        }

        /// <summary>
        /// Error-node constructor that leaves EnableOrDisableOption at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvCheckConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Builds the node from raw text atoms. NodeFactory uses this for error nodes created from
        /// text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvCheckConstraintDefinition(Sequence<PlainAtom> text) : base(text)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Always passes isError as true. NodeFactory uses this for error nodes created at a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvCheckConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvCheckConstraintDefinition(PlainAtom node) : base(node)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// Copies the dialect's InitToken into the static field that every constructor reads.
        /// </summary>
        static HvCheckConstraintDefinition()
        {
            InitToken = HvLanguageServices.InitToken;
        }

        #endregion

        #region Slots

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return HvConstants.CheckConstraintDefinition;
            }
        }

        /// <summary>
        /// Slot indexes follow the serialization order, 0 through 4, matching SlotCount 5. Any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Check);
                case 1:
                    return slot.Fill((Atom)Lpar);
                case 2:
                    // Optional children fill the slot through their own Option.Fill, unlike the
                    // three required atoms, which fill it directly.
                    var searchConditionOption = SearchCondition;
                    return searchConditionOption.Fill(ref slot);
                case 3:
                    return slot.Fill((Atom)Rpar);
                case 4:
                    return EnableOrDisableOption.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return HvLanguageServices.Instance;
            }
        }

        #endregion

        #region Factory

        /// <summary>
        /// Supplies error nodes for both location-based and text-based recovery, and builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvCheckConstraintDefinition, Builder>
        {
            protected override HvCheckConstraintDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new HvCheckConstraintDefinition(ref location);
            }

            protected override HvCheckConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvCheckConstraintDefinition(text);
            }

            public override Builder CreateBuilder(HvCheckConstraintDefinition node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<HvCheckConstraintDefinition, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Copy-Replace methods

        /// <summary>
        /// A null argument keeps the current value, and a supplied Option replaces it. Check, Lpar
        /// and Rpar are always reused. For example, Copy(enableOrDisableOption: x) keeps
        /// SearchCondition and swaps only the trailing clause. TrackCopy links the copy to the
        /// original through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvCheckConstraintDefinition Copy(Option<SqlSearchCondition>? searchCondition = null, Option<HvEnableOrDisable>? enableOrDisableOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = HvEmit.Instance.CreateCheckConstraintDefinition(Check, Lpar, (searchCondition == null)?(SearchCondition):(searchCondition.Value), Rpar, (enableOrDisableOption == null)?(EnableOrDisableOption):(enableOrDisableOption.Value));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each of the five children in slot order and emits a
            // new node from the results.
            return HvEmit.Instance.CreateCheckConstraintDefinition(ctx.Apply(Check), ctx.Apply(Lpar), ctx.Apply(SearchCondition), ctx.Apply(Rpar), ctx.Apply(EnableOrDisableOption));
        }

        #endregion

        #region Builder extensions

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvCheckConstraintDefinition>
        {
            /// <summary>
            /// Each member holds either a plain value or a nested builder. BuildImpl prefers the
            /// builder when one is set.
            /// </summary>
            private Member<SqlSearchCondition> searchCondition;
            private Member<HvEnableOrDisable> enableOrDisableOption;

            /// <summary>
            /// Seeds the members only from Options that have a value, so absent children stay unset
            /// in the builder.
            /// </summary>
            public Builder(HvCheckConstraintDefinition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.SearchCondition.HasValue)
                    {
                        this.searchCondition.Value = origin.SearchCondition.Value;
                    }

                    if (origin.EnableOrDisableOption.HasValue)
                    {
                        this.enableOrDisableOption.Value = origin.EnableOrDisableOption.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return HvConstants.CheckConstraintDefinition;
                }
            }

            public SqlSearchCondition SearchCondition
            {
                get { return searchCondition.Value; }
                set { searchCondition.SetValue(value, this); }
            }

            public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSearchCondition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains or creates the nested builder for searchCondition through the given
                // factory, passing the field by reference so the member records it.
                return ((IBaseBuilder)this).GetBuilder<SqlSearchCondition, TNode, TBuilder>(factory, ref searchCondition);
            }

            public void SetSearchConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSearchCondition
            {
                searchCondition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSearchCondition> GetSearchConditionSlot()
            {
                // The proxy reaches the searchCondition field by reference, so edits through it
                // change this builder.
                return CreateMemberProxy(this, b => ref b.searchCondition);
            }

            public HvEnableOrDisable EnableOrDisableOption
            {
                get { return enableOrDisableOption.Value; }
                set { enableOrDisableOption.SetValue(value, this); }
            }

            public TBuilder GetEnableOrDisableOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvEnableOrDisable where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same nested-builder handling as for the search condition, applied to the
                // enable/disable clause.
                return ((IBaseBuilder)this).GetBuilder<HvEnableOrDisable, TNode, TBuilder>(factory, ref enableOrDisableOption);
            }

            public void SetEnableOrDisableOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvEnableOrDisable
            {
                enableOrDisableOption.SetBuilder(builder, this);
            }

            public MemberProxy<HvEnableOrDisable> GetEnableOrDisableOptionSlot()
            {
                // Gives by-reference access to the enableOrDisableOption field, in the same way as
                // the search condition slot.
                return CreateMemberProxy(this, b => ref b.enableOrDisableOption);
            }

            /// <summary>
            /// With an origin, building goes through Copy. That keeps the origin's Check, Lpar and
            /// Rpar tokens and passes CopyTrackerToken so the result is tracked as a copy.
            /// </summary>
            protected override HvCheckConstraintDefinition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New<SqlSearchCondition>((searchCondition.Builder == null) ? (searchCondition.Value) : (searchCondition.Builder.Build())), Option.New<HvEnableOrDisable>((enableOrDisableOption.Builder == null) ? (enableOrDisableOption.Value) : (enableOrDisableOption.Builder.Build())), CopyTrackerToken);
                }
                // Without an origin, HvEmit builds the node from the two members and the builder's
                // Comments.
                try
                {
                    return HvEmit.Instance.CheckConstraintDefinition((searchCondition.Builder == null) ? (searchCondition.Value) : (searchCondition.Builder.Build()), (enableOrDisableOption.Builder == null) ? (enableOrDisableOption.Value) : (enableOrDisableOption.Builder.Build()), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null required argument from HvEmit is rethrown through
                    // GetMissingMemberException instead of the raw ArgumentNullException.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
