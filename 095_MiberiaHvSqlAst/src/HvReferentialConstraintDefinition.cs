/*
 * Represents a FOREIGN KEY style referential constraint in a syntax tree. It extends the ANSI SQL
 * node with one optional disable option that follows the references specification. Nodes come from
 * several paths: validating constructors, the serializer, Copy and Replace (which rebuild through
 * HvEmit), and the mutable Builder, whose BuildImpl either copies an origin node or emits a new
 * one. Every instance constructor reads the static InitToken, so HvLanguageServices initialization
 * happens before any node exists. The nine children are exposed by index through GetSlot, in the
 * same order the serializer writes them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;


namespace Miberia.Hv.Sql.Ast
{
	public class HvReferentialConstraintDefinition : SqlReferentialConstraintDefinition
	{
        /// <summary>
        /// Optional member, so a constraint without a disable option keeps an empty Option. The
        /// attribute names the member it follows, which matches slot 8 coming directly after the
        /// references specification in slot 7.
        /// </summary>
        [AfterAttribute("ReferencesSpecification")]
        public readonly Option<HvDisableOption> DisableOption;

        public const string NodeName = "ReferentialConstraintDefinition";

        /// <summary>
        /// Assigned only in the static constructor from HvLanguageServices.InitToken. Copying that
        /// field makes HvLanguageServices initialize before this type's first instance is built.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer delegate.
        /// </summary>
        private const long uniqueKey = 639276723729379661L;

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null required member throws before
        /// any base constructor runs. Because it either throws or returns true, the conditional
        /// always passes foreign through. The trailing 0 selects the protected overload that does
        /// no checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvReferentialConstraintDefinition(SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, Option<SqlPunctuator> comma, Option<SqlReferencePeriodSpecification> referencingPeriodSpecification, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification, Option<HvDisableOption> disableOption) : this(MemberValidation(foreign, key, lpar, referencingColumnList, rpar, referencesSpecification) ? foreign : null, key, lpar, referencingColumnList, comma, referencingPeriodSpecification, rpar, referencesSpecification, disableOption, 0) { }

        /// <summary>
        /// Checks the required members in source order and reports only the first null one. For
        /// example, a non-null foreign with a null key throws with parameter name "Key", even if
        /// lpar is also null. The comma, period specification and disable option are Option values
        /// and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification) {
            string memberName = foreign is null ? "Foreign" : key is null ? "Key" : lpar is null ? "Lpar" : referencingColumnList is null ? "ReferencingColumnList" : rpar is null ? "Rpar" : referencesSpecification is null ? "ReferencesSpecification" : null;
            if(!(memberName is null)) {
                throw new ArgumentNullException(memberName, "HvReferentialConstraintDefinition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only separates this signature from the internal one. It is the
        /// non-validating path used by the validating constructor and by Serializer.CreateObject,
        /// so callers here must already guarantee non-null required members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvReferentialConstraintDefinition(SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, Option<SqlPunctuator> comma, Option<SqlReferencePeriodSpecification> referencingPeriodSpecification, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification, Option<HvDisableOption> disableOption, int __filler) : base(foreign, key, lpar, referencingColumnList, comma, referencingPeriodSpecification, rpar, referencesSpecification, 0)
        {
            _ = InitToken; // Just force the static constructor to run.
            DisableOption = disableOption;
        }

        /// <summary>
        /// Same null check as the first internal constructor, then hands the source location on to
        /// the protected location-carrying constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvReferentialConstraintDefinition(SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, Option<SqlPunctuator> comma, Option<SqlReferencePeriodSpecification> referencingPeriodSpecification, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification, Option<HvDisableOption> disableOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(foreign, key, lpar, referencingColumnList, rpar, referencesSpecification) ? foreign : null, key, lpar, referencingColumnList, comma, referencingPeriodSpecification, rpar, referencesSpecification, disableOption) { }

        [ExcludeFromCodeCoverage]
        protected HvReferentialConstraintDefinition(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, Option<SqlPunctuator> comma, Option<SqlReferencePeriodSpecification> referencingPeriodSpecification, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification, Option<HvDisableOption> disableOption) : base(ref locationInfo, foreign, key, lpar, referencingColumnList, comma, referencingPeriodSpecification, rpar, referencesSpecification)
        {
            _ = InitToken; // Just force the static constructor to run.
            DisableOption = disableOption;
        }

        /// <summary>
        /// Error-node constructor: DisableOption is left at its default value because no children
        /// are supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvReferentialConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken; // Just force the static constructor to run.
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvReferentialConstraintDefinition(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken; // Just force the static constructor to run.
        }

        /// <summary>
        /// Always marks the node as an error by passing true to the base; NodeFactory uses it for
        /// location-only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvReferentialConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken; // Just force the static constructor to run.
        }

        [ExcludeFromCodeCoverage]
        protected HvReferentialConstraintDefinition(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => HvConstants.ReferentialConstraintDefinition;

        /// <summary>
        /// Indices follow source order and agree with SlotCount of 9 and with the serializer's
        /// write order. Optional children fill the slot through their Option. Index 8 is the only
        /// child this subclass adds. Any index outside 0 to 8 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch {
            0  => slot.Fill(Foreign)
,
            1  => slot.Fill(Key)
,
            2  => slot.Fill(Lpar)
,
            3  => slot.Fill(ReferencingColumnList)
,
            4  => Comma.Fill(ref slot)
,
            5  => ReferencingPeriodSpecification.Fill(ref slot)
,
            6  => slot.Fill(Rpar)
,
            7  => slot.Fill(ReferencesSpecification)
,
            8  => DisableOption.Fill(ref slot)
,
            _ => throw new ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 9;

        /// <summary>
        /// The null-coalescing assignment creates the NodeFactory lazily, once per type in ordinary
        /// single-threaded use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<HvReferentialConstraintDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current child. Foreign, Key, Lpar and Rpar cannot be replaced
        /// and are always reused. Comma is three-state: true inserts a new comma punctuator, false
        /// removes it, and null keeps the existing Comma. For example, Copy(comma: false) returns a
        /// node equal to this one but with an empty Comma. The period specification and disable
        /// option are nullable Options, so passing an empty Option differs from passing null, which
        /// keeps the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvReferentialConstraintDefinition Copy(SqlNameList referencingColumnList = null, Nullable<bool> comma = null, Nullable<Option<SqlReferencePeriodSpecification>> referencingPeriodSpecification = null, SqlReferencesSpecification referencesSpecification = null, Nullable<Option<HvDisableOption>> disableOption = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var root = HvEmit.Instance.CreateReferentialConstraintDefinition(Foreign, Key, Lpar, referencingColumnList ?? ReferencingColumnList, comma == true ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Comma : comma == false ? Option<SqlPunctuator>.Empty : Comma, referencingPeriodSpecification ?? ReferencingPeriodSpecification, Rpar, referencesSpecification ?? ReferencesSpecification, disableOption ?? DisableOption);
            // Registers the new root as a copy of this node through the optional token source
            // before returning it.
            TrackCopy(root, trackerTokenSource);
            return root;
        }

        /// <summary>
        /// Applies the replacer to every child, the optional ones included, and rebuilds in slot
        /// order, so any replaced child yields a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return HvEmit.Instance.CreateReferentialConstraintDefinition(ctx.Apply(Foreign), ctx.Apply(Key), ctx.Apply(Lpar), ctx.Apply(ReferencingColumnList), ctx.Apply(Comma), ctx.Apply(ReferencingPeriodSpecification), ctx.Apply(Rpar), ctx.Apply(ReferencesSpecification), ctx.Apply(DisableOption));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => HvLanguageServices.Instance;

        static HvReferentialConstraintDefinition() {
            InitToken = HvLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies Factory with error nodes built from a location or from text, and with builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvReferentialConstraintDefinition, Builder>
        {
            protected override HvReferentialConstraintDefinition CreateErrorNode(ref LocationInfo location) {
                return new HvReferentialConstraintDefinition(ref location);
            }

            protected override HvReferentialConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text) {
                return new HvReferentialConstraintDefinition(text);
            }

            public override Builder CreateBuilder(HvReferentialConstraintDefinition node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute publishes this class through MEF as an ISerializerDelegate.
        /// WriteChildren and CreateObject must keep the same order: Foreign, Key, Lpar, column
        /// list, comma, period specification, Rpar, references specification, disable option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvReferentialConstraintDefinition>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(HvReferentialConstraintDefinition node, SerializerContext ctx) {
                ctx.Write(node.Foreign);
                ctx.Write(node.Key);
                ctx.Write(node.Lpar);
                ctx.Write(node.ReferencingColumnList);
                // Optional children serialize themselves through their Option, so their presence
                // or absence is part of the stream.
                node.Comma.Serialize(ctx);
                node.ReferencingPeriodSpecification.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.ReferencesSpecification);
                node.DisableOption.Serialize(ctx);
            }

            /// <summary>
            /// Reads in the exact order WriteChildren wrote and uses the filler constructor, so it
            /// skips the null check. A stream whose child types differ throws InvalidCastException
            /// at the casts.
            /// </summary>
            protected override HvReferentialConstraintDefinition CreateObject(SerializerContext ctx) {
                return new HvReferentialConstraintDefinition((SqlKeyword)ctx.Read()
, (SqlKeyword)ctx.Read()
, (SqlPunctuator)ctx.Read()
, (SqlNameList)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<SqlReferencePeriodSpecification>.Read(ctx), (SqlPunctuator)ctx.Read()
, (SqlReferencesSpecification)ctx.Read(), Option<HvDisableOption>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Only the column list, comma, period specification, references specification and disable
        /// option are editable. The FOREIGN, KEY and parenthesis tokens come from Origin when one
        /// is set, or from HvEmit otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvReferentialConstraintDefinition>
        {
            Member<SqlNameList> referencingColumnList;
            Nullable<bool> comma;
            Member<SqlReferencePeriodSpecification> referencingPeriodSpecification;
            Member<SqlReferencesSpecification> referencesSpecification;
            Member<HvDisableOption> disableOption;
            /// <summary>
            /// With an origin, each field is seeded from it. Optional members are seeded only when
            /// present, so their fields stay unset otherwise.
            /// </summary>
            public Builder(HvReferentialConstraintDefinition origin = null) : base(origin) {
                if(!(origin is null)) {
                    referencingColumnList.Value = origin.ReferencingColumnList;
                    // Comma is seeded as true only when the origin has one. Otherwise it stays
                    // null, which Copy treats as keeping the origin's empty comma.
                    if(origin.Comma.HasValue) { this.comma = origin.Comma.HasValue; }
                    if(origin.ReferencingPeriodSpecification.HasValue) { this.referencingPeriodSpecification.Value = origin.ReferencingPeriodSpecification.Value; }
                    referencesSpecification.Value = origin.ReferencesSpecification;
                    if(origin.DisableOption.HasValue) { this.disableOption.Value = origin.DisableOption.Value; }
                }
            }

            public override int TypeId => HvConstants.ReferentialConstraintDefinition;

            public SqlNameList ReferencingColumnList
			{
                get { return referencingColumnList.Value; }
                // The column list is a required child, so null is rejected at once rather than at
                // build time.
                set { referencingColumnList.SetValue(value ?? throw new ArgumentNullException("value", "ReferencingColumnList value can't be null."), this); }
            }

			public TBuilder GetReferencingColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
	            return GetBuilder(factory, ref referencingColumnList);
            }

			public SqlNameList.Builder GetReferencingColumnListBuilder() {
				return GetReferencingColumnListBuilder(SqlNameList.Factory);
			}

			public void SetReferencingColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
			{
	            referencingColumnList.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNameList> GetReferencingColumnListSlot() {
                return CreateMemberProxy(this, static builder => ref builder.referencingColumnList);
	        }

			/// <summary>
			/// Same three-state meaning as Copy's comma argument when an origin exists. SetModified
			/// is needed because this field is a plain Nullable, not a Member that records changes
			/// itself.
			/// </summary>
			public Nullable<bool> Comma
			{
                get { return comma; }
                set { 
                	comma = value;
					SetModified();
				}
            }

			public SqlReferencePeriodSpecification ReferencingPeriodSpecification
			{
                get { return referencingPeriodSpecification.Value; }
                // Null is accepted because the period specification is optional.
                set { referencingPeriodSpecification.SetValue(value, this); }
            }

			public TBuilder GetReferencingPeriodSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReferencePeriodSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
	            return GetBuilder(factory, ref referencingPeriodSpecification);
            }

			public void SetReferencingPeriodSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReferencePeriodSpecification
			{
	            referencingPeriodSpecification.SetBuilder(builder, this);
			}

			public MemberProxy<SqlReferencePeriodSpecification> GetReferencingPeriodSpecificationSlot() {
                return CreateMemberProxy(this, static builder => ref builder.referencingPeriodSpecification);
	        }

			public SqlReferencesSpecification ReferencesSpecification
			{
                get { return referencesSpecification.Value; }
                // Required child, so null is rejected here, just as for the column list.
                set { referencesSpecification.SetValue(value ?? throw new ArgumentNullException("value", "ReferencesSpecification value can't be null."), this); }
            }

			public TBuilder GetReferencesSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReferencesSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
	            return GetBuilder(factory, ref referencesSpecification);
            }

			public SqlReferencesSpecification.Builder GetReferencesSpecificationBuilder() {
				return GetReferencesSpecificationBuilder(SqlReferencesSpecification.Factory);
			}

			public void SetReferencesSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReferencesSpecification
			{
	            referencesSpecification.SetBuilder(builder, this);
			}

			public MemberProxy<SqlReferencesSpecification> GetReferencesSpecificationSlot() {
                return CreateMemberProxy(this, static builder => ref builder.referencesSpecification);
	        }

			public HvDisableOption DisableOption
			{
                get { return disableOption.Value; }
                // Null is accepted because the disable option is optional.
                set { disableOption.SetValue(value, this); }
            }

			public TBuilder GetDisableOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvDisableOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
	            return GetBuilder(factory, ref disableOption);
            }

			public void SetDisableOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvDisableOption
			{
	            disableOption.SetBuilder(builder, this);
			}

			public MemberProxy<HvDisableOption> GetDisableOptionSlot() {
                return CreateMemberProxy(this, static builder => ref builder.disableOption);
	        }

            /// <summary>
            /// A child builder, when set, takes precedence over the stored value for each member.
            /// With an origin, the result is an Origin.Copy that reuses its tokens and passes
            /// CopyTrackerToken for tracking.
            /// </summary>
            protected override HvReferentialConstraintDefinition BuildImpl() {
                if(!(Origin is null)) {
                    return Origin.Copy(referencingColumnList.Builder?.Build() ?? referencingColumnList.Value, comma, Option.New(referencingPeriodSpecification.Builder?.Build() ?? referencingPeriodSpecification.Value), referencesSpecification.GetValue(), Option.New(disableOption.Builder?.Build() ?? disableOption.Value), CopyTrackerToken);
                }
				// Without an origin, HvEmit supplies the tokens and receives the builder's
				// Comments. An ArgumentNullException from a missing required member is rethrown
				// through GetMissingMemberException.
				try {
                    return HvEmit.Instance.ReferentialConstraintDefinition(referencesSpecification.GetValue(), referencingColumnList.Builder?.Build() ?? referencingColumnList.Value, comma, referencingPeriodSpecification.Builder?.Build() ?? referencingPeriodSpecification.Value, disableOption.Builder?.Build() ?? disableOption.Value, Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
