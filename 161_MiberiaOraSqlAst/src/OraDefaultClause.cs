/*
 * Models an Oracle DEFAULT clause as a syntax-tree node: the inherited Default keyword and
 * DefaultOption, plus an optional ON NULL part held in OnNull. The internal constructors check
 * Default for null and then chain to the protected ones, which hand Default and DefaultOption to
 * the base class. GetSlot, the nested Serializer, Copy and Replace all walk the three children in
 * the same order: Default, OnNull, DefaultOption. New nodes come from OraEmit, either directly,
 * through Copy and Replace, or through the nested Builder, which collects members and then copies
 * an origin node or creates a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraDefaultClause : SqlDefaultClause, IOraAst
    {
        /// <summary>
        /// GetSlot and the serializer both place OnNull directly after Default, which matches this
        /// attribute.
        /// </summary>
        [AfterAttribute("Default")]
        public readonly Option<OraOnNull> OnNull;
        public const string NodeName = "DefaultClause";

        [ExcludeFromCodeCoverage]
        internal OraDefaultClause(
              SqlKeyword @default
            , Option<OraOnNull> onNull
            , Option<SqlDefaultOption> defaultOption
            ) : this(!MemberValidation(@default) ? null : @default, onNull, defaultOption, 0)
        {
        }

        /// <summary>
        /// Returns true only when Default is non-null, and throws ArgumentNullException naming
        /// "Default" otherwise. The result is used purely as a guard expression in constructor
        /// chains.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
              SqlKeyword @default
            )
        {
            string paramName = null;
            if ((@default == null)) paramName = "Default";
            if (paramName != null) throw new ArgumentNullException(paramName, "OraDefaultClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only gives this overload a different signature from the validating
        /// three-member one. This path skips MemberValidation, and the Serializer uses it when
        /// rebuilding nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDefaultClause(
              SqlKeyword @default
            , Option<OraOnNull> onNull
            , Option<SqlDefaultOption> defaultOption
            , Int32 __filler)
            : base(@default, defaultOption, 0)
        {
            // Reading the static field forces this class's static initializers to run, which pulls
            // OraLanguageServices.InitToken, before the node is used. The value itself is
            // discarded.
            _ = InitToken;
            this.OnNull = onNull;
        }

        [ExcludeFromCodeCoverage]
        internal OraDefaultClause(
              SqlKeyword @default
            , Option<OraOnNull> onNull
            , Option<SqlDefaultOption> defaultOption
            , ref LocationInfo locationInfo
            ) : this(ref locationInfo, !MemberValidation(@default) ? null : @default, onNull, defaultOption)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDefaultClause(
              ref LocationInfo locationInfo
            , SqlKeyword @default
            , Option<OraOnNull> onNull
            , Option<SqlDefaultOption> defaultOption
            )
            : base(ref locationInfo, @default, defaultOption)
        {
            _ = InitToken;
            this.OnNull = onNull;
        }

        /// <summary>
        /// Error-node constructors leave OnNull unassigned, so it keeps its field default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDefaultClause(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDefaultClause(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as isError, so nodes built here are error nodes. NodeFactory.CreateErrorNode
        /// uses it for location-only errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDefaultClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraDefaultClause(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return OraConstants.DefaultClause; } }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Valid indexes are 0 to 2, matching SlotCount. Any change here must be mirrored in
            // SlotCount, WriteChildren and CreateObject.
            switch (index)
            {
                case 0: return slot.Fill(Default);
                case 1: return OnNull.Fill(ref slot);
                case 2: return DefaultOption.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 3; } }

        /// <summary>
        /// The factory is created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDefaultClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps the current member, while a supplied Option, with or without a
        /// value, replaces it. For example, Copy(onNull: x) keeps DefaultOption. Default is always
        /// taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDefaultClause Copy(
              Option<OraOnNull>? onNull = null
            , Option<SqlDefaultOption>? defaultOption = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = OraEmit.Instance.CreateDefaultClause(this.Default
                , onNull != null ? onNull.Value : this.OnNull
                , defaultOption != null ? defaultOption.Value : this.DefaultOption);

            // Records the link between this node and the copy through the optional token source.
            this.TrackCopy(res, trackerTokenSource);

            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context before a new clause is built, so a
            // replaced child yields a new parent.
            return OraEmit.Instance.CreateDefaultClause(
                ctx.Apply(this.Default),
                ctx.Apply(this.OnNull),
                ctx.Apply(this.DefaultOption));
        }

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<OraDefaultClause, OraDefaultClause.Builder>
        {
            protected override OraDefaultClause CreateErrorNode(ref LocationInfo location) { return new OraDefaultClause(ref location); }

            protected override OraDefaultClause CreateErrorNode(Sequence<PlainAtom> text) { return new OraDefaultClause(text); }

            public override Builder CreateBuilder(OraDefaultClause node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<OraDefaultClause>
        {
            /// <summary>
            /// uniqueKey identifies this node type among the exported serializer delegates.
            /// </summary>
            public override Int64 Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraDefaultClause node, SerializerContext ctx)
            {
                // Writes must stay in the same order as the reads in CreateObject: Default,
                // OnNull, DefaultOption.
                ctx.Write(node.Default);
                node.OnNull.Serialize(ctx);
                node.DefaultOption.Serialize(ctx);
            }

            protected override OraDefaultClause CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized Default is cast but not
                // null-checked.
                return new OraDefaultClause(
                      (SqlKeyword)ctx.Read()
                    , Option<OraOnNull>.Read(ctx)
                    , Option<SqlDefaultOption>.Read(ctx)
                    , 0);
            }
        }

        /// <summary>
        /// The new modifier hides a same-named constant inherited from the base class.
        /// </summary>
        new const Int64 uniqueKey = 639276723778632785L;
        static readonly Nil InitToken = OraLanguageServices.InitToken;
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDefaultClause>
        {
            /// <summary>
            /// Only optional members that hold values are copied into the builder fields. Default
            /// has no field here and stays with the origin node.
            /// </summary>
            public Builder(OraDefaultClause origin = null)
                   : base(origin)
            {
                if (origin != null)
                {
                    if (origin.OnNull.HasValue) this.onNull.Value = origin.OnNull.Value;
                    if (origin.DefaultOption.HasValue) this.defaultOption.Value = origin.DefaultOption.Value;
                }
            }

            public override Int32 TypeId { get { return OraConstants.DefaultClause; } }

            /// <summary>
            /// The setter passes the builder as owner to SetValue.
            /// </summary>
            public OraOnNull OnNull { get { return onNull.Value; } set { onNull.SetValue(value, this); } }
            public TBuilder GetOnNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraOnNull
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the OnNull member, created through the given factory and
                // tied to the onNull field by reference.
                return GetBuilder(factory, ref onNull);
            }
            public void SetOnNullBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraOnNull
            {
                onNull.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes the field
            /// stored in this builder.
            /// </summary>
            public MemberProxy<OraOnNull> GetOnNullSlot()
            {
                return CreateMemberProxy<Builder, OraOnNull>(this,

                    ((Builder builder) => ref builder.onNull)

                );
            }
            public SqlDefaultOption DefaultOption { get { return defaultOption.Value; } set { defaultOption.SetValue(value, this); } }
            public TBuilder GetDefaultOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDefaultOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref defaultOption);
            }
            public void SetDefaultOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDefaultOption
            {
                defaultOption.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDefaultOption> GetDefaultOptionSlot()
            {
                return CreateMemberProxy<Builder, SqlDefaultOption>(this,

                    ((Builder builder) => ref builder.defaultOption)

                );
            }
            Member<OraOnNull> onNull;
            Member<SqlDefaultOption> defaultOption;

            /// <summary>
            /// With an origin, the result is a Copy of that node. For each member a nested
            /// builder's output wins over the stored value, and both members are always passed
            /// wrapped by Option.New, so neither falls back to the origin's value.
            /// </summary>
            protected override OraDefaultClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        onNull: Option.New(onNull.Builder?.Build() ?? onNull.Value),
                        defaultOption: Option.New(defaultOption.Builder?.Build() ?? defaultOption.Value),
                        trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a fresh clause is built from the two members and the
                    // builder's Comments.
                    return OraEmit.Instance.DefaultClause(
                        onNull.Builder?.Build() ?? onNull.Value,
                        defaultOption.Builder?.Build() ?? defaultOption.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing required member surfaces from OraEmit as ArgumentNullException,
                    // and is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }

            }
        }
    }
}
