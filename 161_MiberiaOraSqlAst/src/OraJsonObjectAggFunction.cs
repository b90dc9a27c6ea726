using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// <para>Represents any of the following Oracle grammar elements:</para>
    /// <code>
    /// JsonObjectAggFunction := Json_Objectagg Lpar RegularEntry FormatClause? (KeyValueSeparator RegularExpression FormatClause?)? JsonOnNullClause? JsonValueReturningClause? Strict? WithUniqueKeysClause? Rpar ;
    /// </code>
    /// </summary>
    /// <remarks>
    /// <para>Can be build using the <see cref="Builder">OraJsonObjectAggFunction.Builder</see>.</para>
    /// <para>Instances of this class are immutable.</para>
    /// <para><em>Note: This API is provided for analysis purposes. Changes can be made in the future.</em></para>
    /// </remarks>
    /// <threadsafety instance="true" static="true" />
    public class OraJsonObjectAggFunction
        : SqlExpr, 
          IOraAst
    {
        public readonly OraKeyword                               Json_Objectagg;
        public readonly SqlPunctuator                 Lpar;
        public readonly OraRegularEntryWithFormatClause          Entry;
        public readonly Option<OraJsonOnNullClause>              OnNullClause;
        public readonly Option<OraJsonValueReturningClause>      ReturningClause;
        public readonly Option<SqlKeyword>                       Strict;
        public readonly Option<OraJsonObjectWithUniqueKeysClause>WithUniqueKeysClause;
        public readonly SqlPunctuator                 Rpar;

        public const string NodeName = "JsonObjectAggFunction";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// This value is returned as the serializer Key for this node type. It is a fixed constant,
        /// so changing it alters how serialized instances of this node are identified.
        /// </summary>
        private const long uniqueKey = 639276723779794722L;

        static OraJsonObjectAggFunction()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal OraJsonObjectAggFunction(OraKeyword json_Objectagg, SqlPunctuator lpar, OraRegularEntryWithFormatClause entry, Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause, SqlPunctuator rpar)
            : this(MemberValidation(json_Objectagg, lpar, entry, rpar) ? json_Objectagg : default, lpar, entry, onNullClause, returningClause, strict, withUniqueKeysClause, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword json_Objectagg, SqlPunctuator lpar, OraRegularEntryWithFormatClause entry, SqlPunctuator rpar)
        {
            // Only the first null member is reported, checked in the order Json_Objectagg, Lpar,
            // Entry, Rpar. The optional clauses are Option values and are never checked here.
            string name =
                json_Objectagg == null ? nameof(Json_Objectagg) :
                lpar == null ? nameof(Lpar) :
                entry == null ? nameof(Entry) :
                rpar == null ? nameof(Rpar) :
                null;

            if (name != null) throw new ArgumentNullException(name, "OraJsonObjectAggFunction must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectAggFunction(OraKeyword json_Objectagg, SqlPunctuator lpar, OraRegularEntryWithFormatClause entry, Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            // Reading InitToken makes sure the static constructor, and so
            // OraLanguageServices.InitToken, has run before any instance exists, whichever
            // constructor is used.
            _ = InitToken;
            this.Json_Objectagg = json_Objectagg;
            this.Lpar = lpar;
            this.Entry = entry;
            this.OnNullClause = onNullClause;
            this.ReturningClause = returningClause;
            this.Strict = strict;
            this.WithUniqueKeysClause = withUniqueKeysClause;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraJsonObjectAggFunction(OraKeyword json_Objectagg, SqlPunctuator lpar, OraRegularEntryWithFormatClause entry, Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(json_Objectagg, lpar, entry, rpar) ? json_Objectagg : default, lpar, entry, onNullClause, returningClause, strict, withUniqueKeysClause, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectAggFunction(ref LocationInfo locationInfo, OraKeyword json_Objectagg, SqlPunctuator lpar, OraRegularEntryWithFormatClause entry, 
Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Json_Objectagg = json_Objectagg;
            this.Lpar = lpar;
            this.Entry = entry;
            this.OnNullClause = onNullClause;
            this.ReturningClause = returningClause;
            this.Strict = strict;
            this.WithUniqueKeysClause = withUniqueKeysClause;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectAggFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectAggFunction(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectAggFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonObjectAggFunction(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion
        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.JsonObjectAggFunction; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the grammar order and match the serializer order. SlotCount must
            // stay equal to the number of cases, which is 8. An absent optional clause is filled
            // through its Option.
            switch (index)
            {
            case 0: return slot.Fill(this.Json_Objectagg);
            case 1: return slot.Fill(this.Lpar);
            case 2: return slot.Fill(this.Entry);
            case 3: return this.OnNullClause.Fill(ref slot);
            case 4: return this.ReturningClause.Fill(ref slot);
            case 5: return this.Strict.Fill(ref slot);
            case 6: return this.WithUniqueKeysClause.Fill(ref slot);
            case 7: return slot.Fill(this.Rpar);
            // Any index outside 0..7 is rejected.
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The node binds as a function call when its surrounding expression is printed or compared
        /// by precedence.
        /// </summary>
        protected override Precedence Precedence
        {
            get { return Precedence.Primary; }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 8; }
        }

        /// <summary>
        /// The factory is created lazily on first access, and the same instance is returned
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraJsonObjectAggFunction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraJsonObjectAggFunction, Builder>
        {
            /// <summary>
            /// Error nodes are built through the constructors that mark the node as an error,
            /// carrying only a location or raw text.
            /// </summary>
            protected override OraJsonObjectAggFunction CreateErrorNode(ref LocationInfo location)
            {
                return new OraJsonObjectAggFunction(ref location);
            }

            protected override OraJsonObjectAggFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraJsonObjectAggFunction(text);
            }

            public override Builder CreateBuilder(OraJsonObjectAggFunction node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonObjectAggFunction>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, because the
            /// reader pulls values positionally. Reordering, adding or dropping a line on one side
            /// only corrupts every later field.
            /// </summary>
            protected override void WriteChildren(OraJsonObjectAggFunction node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Json_Objectagg);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<OraRegularEntryWithFormatClause>(node.Entry);
                node.OnNullClause.Serialize(ctx);
                node.ReturningClause.Serialize(ctx);
                node.Strict.Serialize(ctx);
                node.WithUniqueKeysClause.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override OraJsonObjectAggFunction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This uses the non-validating constructor, so the node is rebuilt from the stream
                // as-is, without the null checks the internal constructors apply.
                return new OraJsonObjectAggFunction(
                    json_Objectagg: (OraKeyword)ctx.Read(),
                    lpar: (SqlPunctuator)ctx.Read(),
                    entry: (OraRegularEntryWithFormatClause)ctx.Read(),
                    onNullClause: Option<OraJsonOnNullClause>.Read(ctx),
                    returningClause: Option<OraJsonValueReturningClause>.Read(ctx),
                    strict: Option<SqlKeyword>.Read(ctx),
                    withUniqueKeysClause: Option<OraJsonObjectWithUniqueKeysClause>.Read(ctx),
                    rpar: (SqlPunctuator)ctx.Read(),
                    __filler: 0);
            }
        }

        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder
        : CompoundBuilder<OraJsonObjectAggFunction>
        {
            private Member<OraRegularEntryWithFormatClause>     entry;
            private Member<OraJsonOnNullClause>                 onNullClause;
            private Member<OraJsonValueReturningClause>         returningClause;
            /// <summary>
            /// Strict is a bare keyword with no children, so the builder keeps only a flag: null
            /// means unset, and true or false is passed to Copy or OraEmit as the strict argument.
            /// </summary>
            private bool?   strict;
            private Member<OraJsonObjectWithUniqueKeysClause>   withUniqueKeysClause;

            public Builder(OraJsonObjectAggFunction origin = null) : base(origin)
            {
            	if(origin != null)
            	{
            		// Entry is always present on a built node, so it is copied without a HasValue
            		// check.
            		entry.Value = origin.Entry;
            		if(origin.OnNullClause.HasValue) { this.onNullClause.Value = origin.OnNullClause.Value; }
            		if(origin.ReturningClause.HasValue) { this.returningClause.Value = origin.ReturningClause.Value; }
            		// Only presence matters, so a present STRICT keyword becomes true. An absent
            		// one leaves strict null.
            		if(origin.Strict.HasValue) { strict = origin.Strict.HasValue; }
            		if(origin.WithUniqueKeysClause.HasValue) { this.withUniqueKeysClause.Value = origin.WithUniqueKeysClause.Value; }
            	}
            }

            public override int TypeId { get { return OraConstants.JsonObjectAggFunction; } }

            public OraRegularEntryWithFormatClause Entry
            {
                get { return entry.Value; }
                // Entry is the only required member the builder exposes, so null is rejected
                // immediately rather than at Build time.
                set { entry.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Entry value can't be null."), this); }
            }

            /// <summary>
            /// Gets a <see cref="IBuilder{OraRegularEntryWithFormatClause}">OraRegularEntryWithFormatClause.Builder</see> for the <see cref="Entry"/>
            /// slot. If the slot already had a builder defined, it will be returned instead.
            /// </summary>
            /// <typeparam name="TNode">The type of the child node.</typeparam>
            /// <typeparam name="TBuilder">The type of the child node builder.</typeparam>
            /// <param name="factory">The factory that will be used to create the builder.</param>
            /// <returns>Returns the requested builder.</returns>
            /// <exception cref="InvalidCastException">If the type is not the expected for the slot.</exception>
            public TBuilder GetEntryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraRegularEntryWithFormatClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref entry);
            }

            /// <summary>
            /// Replaces any previous builder for the <see cref="Entry"/> slot with the given one.
            /// </summary>
            /// <typeparam name="TNode">The type of the child node.</typeparam>
            /// <param name="builder">The builder to use for the child.</param>
            /// <exception cref="InvalidCastException">If the type is not the expected for the slot.</exception>
            public void SetEntryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraRegularEntryWithFormatClause
            {
                entry.SetBuilder(builder, this);
            }

            public MemberProxy<OraRegularEntryWithFormatClause> GetEntrySlot()
            {
                return CreateMemberProxy(this, x => ref x.entry);
            }

            public OraJsonOnNullClause OnNullClause
            {
                get { return onNullClause.Value; }
                set { onNullClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a <see cref="IBuilder{OraJsonOnNullClause}">OraJsonOnNullClause.Builder</see> for the <see cref="OnNullClause"/>
            /// slot. If the slot already had a builder defined, it will be returned instead.
            /// </summary>
            /// <typeparam name="TNode">The type of the child node.</typeparam>
            /// <typeparam name="TBuilder">The type of the child node builder.</typeparam>
            /// <param name="factory">The factory that will be used to create the builder.</param>
            /// <returns>Returns the requested builder.</returns>
            /// <exception cref="InvalidCastException">If the type is not the expected for the slot.</exception>
            public TBuilder GetOnNullClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraJsonOnNullClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref onNullClause);
            }

            /// <summary>
            /// Replaces any previous builder for the <see cref="OnNullClause"/> slot with the given one.
            /// </summary>
            /// <typeparam name="TNode">The type of the child node.</typeparam>
            /// <param name="builder">The builder to use for the child.</param>
            /// <exception cref="InvalidCastException">If the type is not the expected for the slot.</exception>
            public void SetOnNullClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraJsonOnNullClause
            {
                onNullClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraJsonOnNullClause> GetOnNullClauseSlot()
            {
                return CreateMemberProxy(this, x => ref x.onNullClause);
            }

            public OraJsonValueReturningClause ReturningClause
            {
                get { return returningClause.Value; }
                set { returningClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a <see cref="IBuilder{OraJsonValueReturningClause}">OraJsonValueReturningClause.Builder</see> for the <see cref="ReturningClause"/>
            /// slot. If the slot already had a builder defined, it will be returned instead.
            /// </summary>
            /// <typeparam name="TNode">The type of the child node.</typeparam>
            /// <typeparam name="TBuilder">The type of the child node builder.</typeparam>
            /// <param name="factory">The factory that will be used to create the builder.</param>
            /// <returns>Returns the requested builder.</returns>
            /// <exception cref="InvalidCastException">If the type is not the expected for the slot.</exception>
            public TBuilder GetReturningClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraJsonValueReturningClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref returningClause);
            }

            /// <summary>
            /// Replaces any previous builder for the <see cref="ReturningClause"/> slot with the given one.
            /// </summary>
            /// <typeparam name="TNode">The type of the child node.</typeparam>
            /// <param name="builder">The builder to use for the child.</param>
            /// <exception cref="InvalidCastException">If the type is not the expected for the slot.</exception>
            public void SetReturningClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraJsonValueReturningClause
            {
                returningClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraJsonValueReturningClause> GetReturningClauseSlot()
            {
                return CreateMemberProxy(this, x => ref x.returningClause);
            }

            public bool? Strict
            {
                get { return strict; }
                // Strict has no Member wrapper, so SetModified must be called explicitly for the
                // change to be recorded.
                set { strict = value; SetModified(); }
            }

            public OraJsonObjectWithUniqueKeysClause WithUniqueKeysClause
            {
                get { return withUniqueKeysClause.Value; }
                set { withUniqueKeysClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a <see cref="IBuilder{OraJsonObjectWithUniqueKeysClause}">OraJsonObjectWithUniqueKeysClause.Builder</see> for the <see cref="WithUniqueKeysClause"/>
            /// slot. If the slot already had a builder defined, it will be returned instead.
            /// </summary>
            /// <typeparam name="TNode">The type of the child node.</typeparam>
            /// <typeparam name="TBuilder">The type of the child node builder.</typeparam>
            /// <param name="factory">The factory that will be used to create the builder.</param>
            /// <returns>Returns the requested builder.</returns>
            /// <exception cref="InvalidCastException">If the type is not the expected for the slot.</exception>
            public TBuilder GetWithUniqueKeysClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraJsonObjectWithUniqueKeysClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref withUniqueKeysClause);
            }

            /// <summary>
            /// Replaces any previous builder for the <see cref="WithUniqueKeysClause"/> slot with the given one.
            /// </summary>
            /// <typeparam name="TNode">The type of the child node.</typeparam>
            /// <param name="builder">The builder to use for the child.</param>
            /// <exception cref="InvalidCastException">If the type is not the expected for the slot.</exception>
            public void SetWithUniqueKeysClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraJsonObjectWithUniqueKeysClause
            {
                withUniqueKeysClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraJsonObjectWithUniqueKeysClause> GetWithUniqueKeysClauseSlot()
            {
                return CreateMemberProxy(this, x => ref x.withUniqueKeysClause);
            }

            protected override OraJsonObjectAggFunction BuildImpl()
            {
                // With an origin, the node is produced through Copy, so the origin's keyword,
                // parentheses and unchanged parts are reused. A pending child builder wins over a
                // stored value. Option.New wraps the result, so a slot that yields null passes an
                // empty Option and clears that clause.
                if(Origin != null)
                {
                    // CopyTrackerToken is passed so that the rebuilt node is tracked as a copy of
                    // Origin.
                    return Origin.Copy(
                         entry: entry.GetValue(),
                         onNullClause: Option.New<OraJsonOnNullClause>(((IBuilder<OraJsonOnNullClause>)onNullClause.Builder)?.Build() ?? onNullClause.Value),
                         returningClause: Option.New<OraJsonValueReturningClause>(((IBuilder<OraJsonValueReturningClause>)returningClause.Builder)?.Build() ?? returningClause.Value),
                         strict: strict,
                         withUniqueKeysClause: Option.New<OraJsonObjectWithUniqueKeysClause>(((IBuilder<OraJsonObjectWithUniqueKeysClause>)withUniqueKeysClause.Builder)?.Build() ?? withUniqueKeysClause.Value),
                         trackerTokenSource: CopyTrackerToken);
                }

                // Without an origin, the node is emitted from scratch with builder comments
                // attached. An ArgumentNullException from emission, which presumably marks a
                // missing required member such as Entry, is turned into the builder's
                // missing-member exception.
                try
                {
                    return OraEmit.Instance.JsonObjectAggFunction(
                        entry: entry.GetValue(),
                        onNullClause: ((IBuilder<OraJsonOnNullClause>)onNullClause.Builder)?.Build() ?? onNullClause.Value,
                        returningClause: ((IBuilder<OraJsonValueReturningClause>)returningClause.Builder)?.Build() ?? returningClause.Value,
                        strict: strict,
                        withUniqueKeysClause: ((IBuilder<OraJsonObjectWithUniqueKeysClause>)withUniqueKeysClause.Builder)?.Build() ?? withUniqueKeysClause.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
        #region Auto Generated Members

        [ExcludeFromCodeCoverage]
        public OraJsonObjectAggFunction Copy(OraRegularEntryWithFormatClause entry = null, Option<OraJsonOnNullClause>? onNullClause = null, Option<OraJsonValueReturningClause>? returningClause = null, bool? strict = null, Option<OraJsonObjectWithUniqueKeysClause>? withUniqueKeysClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Json_Objectagg, Lpar and Rpar are always taken from this node, because only the
            // entry and the optional clauses can be changed through Copy.
            var newNode = OraEmit.Instance.CreateJsonObjectAggFunction(
                json_Objectagg: Json_Objectagg,
                lpar: Lpar,
                entry: entry ?? Entry,
                onNullClause: onNullClause != null ? onNullClause.Value : OnNullClause,
                returningClause: returningClause != null ? returningClause.Value : ReturningClause,
                strict: strict != null ? strict.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Strict : Option.Empty : Strict,
                withUniqueKeysClause: withUniqueKeysClause != null ? withUniqueKeysClause.Value : WithUniqueKeysClause,
                rpar: Rpar);
            // This links the new node to this one through the optional token source before it is
            // returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the fixed tokens and each optional clause, goes through the
            // replacer context in slot order, so replacements can reach any part of the node.
            return OraEmit.Instance.CreateJsonObjectAggFunction(
                json_Objectagg: ctx.Apply<OraKeyword>(this.Json_Objectagg),
                lpar: ctx.Apply<SqlPunctuator>(this.Lpar),
                entry: ctx.Apply<OraRegularEntryWithFormatClause>(this.Entry),
                onNullClause: ctx.Apply<OraJsonOnNullClause>(this.OnNullClause),
                returningClause: ctx.Apply<OraJsonValueReturningClause>(this.ReturningClause),
                strict: ctx.Apply<SqlKeyword>(this.Strict),
                withUniqueKeysClause: ctx.Apply<OraJsonObjectWithUniqueKeysClause>(this.WithUniqueKeysClause),
                rpar: ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        #endregion

        #region Language Services

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        #endregion

    }
}
