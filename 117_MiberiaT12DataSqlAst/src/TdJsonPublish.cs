/*
 * Defines a syntax-tree node with seven read-only members: a keyword, an opening parenthesis, an
 * optional ON expression, optional USING name values, a closing parenthesis, a required AS clause
 * and an optional column name list. Validating constructors reject null required members and then
 * chain to storing constructors, while error constructors take only raw text or a location. Copy,
 * Replace and the Builder create new nodes through TdEmit.Instance instead of calling
 * constructors, so changed trees go through the shared node cache. GetSlot, the Serializer and
 * Replace all walk the seven members in the same field order, and that order must stay aligned
 * across them.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdJsonPublish : SqlExpr, IT12DataAst
    {
        /// <summary>
        /// Copied from TdLanguageServices in the static constructor. Every construction path reads
        /// it, either directly or through a chained constructor.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;

        /// <summary>
        /// Reading TdLanguageServices.InitToken here ties this type's initialization to that of
        /// TdLanguageServices.
        /// </summary>
        static TdJsonPublish()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdJsonPublish(Sequence<PlainAtom> text) : base(text)
        {
            // This constructor is used for error handling
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdJsonPublish(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            // This constructor is used for error handling
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdJsonPublish(PlainAtom node) : base(node)
        {
            // If not already initialized, will initialize current node and all language nodes
            _ = InitToken;
        }

        /// <summary>
        /// Json_Publish, Lpar, Rpar and AsClause are the required members checked by
        /// MemberValidation. The three Option fields below may hold no value.
        /// </summary>
        public readonly TdKeyword Json_Publish;
        public readonly SqlPunctuator Lpar;
        public readonly Option<TdOnExpression> OnExpression;
        public readonly Option<TdUsingNameValues> UsingNameValues;
        public readonly SqlPunctuator Rpar;
        public readonly SqlAsClause AsClause;
        public readonly Option<SqlColumnNameList> ColumnNameList;

        /// <summary>
        /// Validates before chaining: the initializer argument calls MemberValidation, which either
        /// throws or returns true, so the ternary always yields json_Publish and never default. The
        /// trailing 0 selects the storing overload, which has the same parameters plus a filler
        /// int.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdJsonPublish(
            TdKeyword json_Publish,
            SqlPunctuator lpar,
            Option<TdOnExpression> onExpression,
            Option<TdUsingNameValues> usingNameValues,
            SqlPunctuator rpar,
            SqlAsClause asClause,
            Option<SqlColumnNameList> columnNameList) : this(MemberValidation(json_Publish, lpar, rpar, asClause) ? json_Publish : default, lpar, onExpression, usingNameValues, rpar, asClause, columnNameList, 0)
        { }

        /// <summary>
        /// Checks the required members in field order and names only the first null one. For
        /// example, with both lpar and rpar null the exception names "Lpar". Option members are not
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TdKeyword json_Publish,
            SqlPunctuator lpar,
            SqlPunctuator rpar,
            SqlAsClause asClause)
        {
            string nullMember = json_Publish == null ? "Json_Publish" :
                lpar == null ? "Lpar" :
                rpar == null ? "Rpar" :
                asClause == null ? "AsClause" :
                null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, $"{nameof(TdJsonPublish)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members with no null checks. Both the internal validating constructor and
        /// Serializer.CreateObject reach this overload, so deserialized nodes skip
        /// MemberValidation. The int parameter only separates this overload from the validating one
        /// with the same member list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonPublish(
            TdKeyword json_Publish,
            SqlPunctuator lpar,
            Option<TdOnExpression> onExpression,
            Option<TdUsingNameValues> usingNameValues,
            SqlPunctuator rpar,
            SqlAsClause asClause,
            Option<SqlColumnNameList> columnNameList,
            int __filler) : base(0)
        {
            // If not already initialized, will initialize current node and all language nodes
            _ = InitToken;
            // Values are stored exactly as given, including null; null checks happen only in the
            // chaining constructors.
            Json_Publish = json_Publish;
            Lpar = lpar;
            OnExpression = onExpression;
            UsingNameValues = usingNameValues;
            Rpar = rpar;
            AsClause = asClause;
            ColumnNameList = columnNameList;
        } // ctor

        /// <summary>
        /// Location-carrying counterpart of the validating constructor. It runs the same
        /// MemberValidation before chaining to the storing overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdJsonPublish(
            TdKeyword json_Publish,
            SqlPunctuator lpar,
            Option<TdOnExpression> onExpression,
            Option<TdUsingNameValues> usingNameValues,
            SqlPunctuator rpar,
            SqlAsClause asClause,
            Option<SqlColumnNameList> columnNameList,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(json_Publish, lpar, rpar, asClause) ? json_Publish : default, lpar, onExpression, usingNameValues, rpar, asClause, columnNameList)
        { }

        /// <summary>
        /// Passes false as the base error flag, whereas the error constructors pass true or their
        /// isError argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonPublish(
            ref LocationInfo locationInfo,
            TdKeyword json_Publish,
            SqlPunctuator lpar,
            Option<TdOnExpression> onExpression,
            Option<TdUsingNameValues> usingNameValues,
            SqlPunctuator rpar,
            SqlAsClause asClause,
            Option<SqlColumnNameList> columnNameList) : base(ref locationInfo, false)
        {
            // If not already initialized, will initialize current node and all language nodes
            _ = InitToken;
            Json_Publish = json_Publish;
            Lpar = lpar;
            OnExpression = onExpression;
            UsingNameValues = usingNameValues;
            Rpar = rpar;
            AsClause = asClause;
            ColumnNameList = columnNameList;
        } // ctor

        [ExcludeFromCodeCoverage]
        protected TdJsonPublish(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // If not already initialized, will initialize current node and all language nodes
            _ = InitToken;
        } // ctor

        protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.JsonPublish;

        /// <summary>
        /// Maps slot indexes 0 to 6 to the members in field order, so index 2 is OnExpression and
        /// index 6 is ColumnNameList. Option members fill the slot through their own Fill instead
        /// of slot.Fill. Any other index throws, so SlotCount must stay at 7 to match these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Json_Publish);
                case 1: return slot.Fill(Lpar);
                case 2: return OnExpression.Fill(ref slot);
                case 3: return UsingNameValues.Fill(ref slot);
                case 4: return slot.Fill(Rpar);
                case 5: return slot.Fill(AsClause);
                case 6: return ColumnNameList.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        } // GetSlot

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        public const string NodeName = "JsonPublish";
        /// <summary>
        /// Used only as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723623627962L;

        /// <summary>
        /// Creates the NodeFactory on first access, stores it in the static field and returns the
        /// stored instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdJsonPublish, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdJsonPublish>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the members in field order, with Option members using their own Serialize.
            /// CreateObject must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(TdJsonPublish node, SerializerContext ctx)
            {
                ctx.Write(node.Json_Publish);
                ctx.Write(node.Lpar);
                node.OnExpression.Serialize(ctx);
                node.UsingNameValues.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.AsClause);
                node.ColumnNameList.Serialize(ctx);
            }

            /// <summary>
            /// Uses the storing constructor with the 0 filler, so members read back here are not
            /// null-checked.
            /// </summary>
            protected override TdJsonPublish CreateObject(SerializerContext ctx)
            {
                return new TdJsonPublish(
                    (TdKeyword)ctx.Read()!,
                    (SqlPunctuator)ctx.Read()!,
                    Option<TdOnExpression>.Read(ctx),
                    Option<TdUsingNameValues>.Read(ctx),
                    (SqlPunctuator)ctx.Read()!,
                    (SqlAsClause)ctx.Read()!,
                    Option<SqlColumnNameList>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Only the four members with parameters can change; the keyword and both parentheses
        /// always come from this node. Only a null argument keeps the current member. Any Option
        /// passed replaces it, so passing an Option without a value leaves that member empty in the
        /// copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdJsonPublish Copy(
            Option<TdOnExpression>? onExpression = default,
            Option<TdUsingNameValues>? usingNameValues = default,
            SqlAsClause asClause = default,
            Option<SqlColumnNameList>? columnNameList = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Built through the cache rather than a constructor. TrackCopy then records the copy
            // against the optional tracker token source.
            TdJsonPublish tdJsonPublish = TdEmit.Instance.CreateJsonPublish(
                this.Json_Publish,
                this.Lpar,
                onExpression ?? this.OnExpression,
                usingNameValues ?? this.UsingNameValues,
                this.Rpar,
                asClause ?? this.AsClause,
                columnNameList ?? this.ColumnNameList);
            TrackCopy(tdJsonPublish, trackerTokenSource);
            return tdJsonPublish;
        } // Copy

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each of the seven children in field order and builds
            // the result through the same cache that Copy uses.
            return TdEmit.Instance.CreateJsonPublish(
                /* Json_Publish: */ ctx.Apply(Json_Publish),
                /* Lpar: */ ctx.Apply(Lpar),
                /* OnExpression: */ ctx.Apply(OnExpression),
                /* UsingNameValues: */ ctx.Apply(UsingNameValues),
                /* Rpar: */ ctx.Apply(Rpar),
                /* AsClause: */ ctx.Apply(AsClause),
                /* ColumnNameList: */ ctx.Apply(ColumnNameList));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Node factory for <see cref="TdJsonPublish"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdJsonPublish, Builder>
        {
            /// <summary>
            /// Error nodes are built from either a location or raw text and leave every member
            /// field at its default.
            /// </summary>
            protected override TdJsonPublish CreateErrorNode(ref LocationInfo location)
            {
                return new TdJsonPublish(ref location);
            } // CreateErrorNode

            protected override TdJsonPublish CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonPublish(text);
            } // CreateErrorNode

            public override Builder CreateBuilder(TdJsonPublish node)
            {
                return new Builder(node);
            } // CreateBuilder
        } // NodeFactory

        /// <summary>
        /// Builder for nodes of type <see cref="TdJsonPublish"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdJsonPublish>
        {
            /// <summary>
            /// Preloads only the members the builder exposes; Copy takes the keyword and
            /// parentheses from Origin later. AsClause is copied unconditionally because the node
            /// requires it, and the Option members are copied only when they hold a value.
            /// </summary>
            public Builder(TdJsonPublish origin = default) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.OnExpression.HasValue)
                        onExpression.Value = origin.OnExpression.Value;

                    if (origin.UsingNameValues.HasValue)
                        usingNameValues.Value = origin.UsingNameValues.Value;

                    asClause.Value = origin.AsClause;

                    if (origin.ColumnNameList.HasValue)
                        columnNameList.Value = origin.ColumnNameList.Value;
                }
            }

            /// <summary>
            /// Same constant as the node's AstType.
            /// </summary>
            public override int TypeId => TdConstants.JsonPublish;

            /// <summary>
            /// Each member holds either a value or a child builder. BuildImpl uses the child
            /// builder's result when one is set and falls back to the stored value otherwise.
            /// </summary>
            Member<TdOnExpression> onExpression;
            public TdOnExpression OnExpression
            {
                get { return onExpression.Value; }
                set { onExpression.SetValue(value, this); }
            }
            public TBuilder GetOnExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdOnExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref onExpression);
            }
            public void SetOnExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOnExpression
            {
                onExpression.SetBuilder(builder, this);
            }
            public MemberProxy<TdOnExpression> GetOnExpressionSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own field
                // rather than a copy of it.
                return CreateMemberProxy(this, (Builder self) => ref self.onExpression);
            }

            Member<TdUsingNameValues> usingNameValues;
            public TdUsingNameValues UsingNameValues
            {
                get { return usingNameValues.Value; }
                set { usingNameValues.SetValue(value, this); }
            }
            public TBuilder GetUsingNameValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdUsingNameValues
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref usingNameValues);
            }
            /// <summary>
            /// Shortcut that passes the default TdUsingNameValues factory to the generic overload.
            /// </summary>
            public TdUsingNameValues.Builder GetUsingNameValuesBuilder()
            {
                return GetUsingNameValuesBuilder<TdUsingNameValues, TdUsingNameValues.Builder>(TdUsingNameValues.Factory);
            }
            public void SetUsingNameValuesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdUsingNameValues
            {
                usingNameValues.SetBuilder(builder, this);
            }
            public MemberProxy<TdUsingNameValues> GetUsingNameValuesSlot()
            {
                return CreateMemberProxy(this, (Builder self) => ref self.usingNameValues);
            }

            Member<SqlAsClause> asClause;
            public SqlAsClause AsClause
            {
                get { return asClause.Value; }
                // Unlike the optional members, AsClause rejects null at assignment, matching
                // MemberValidation on the node.
                set { asClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AsClause value can't be null."), this); }
            }
            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref asClause);
            }
            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause
            {
                asClause.SetBuilder(builder, this);
            }
            public MemberProxy<SqlAsClause> GetAsClauseSlot()
            {
                return CreateMemberProxy(this, (Builder self) => ref self.asClause);
            }

            Member<SqlColumnNameList> columnNameList;
            public SqlColumnNameList ColumnNameList
            {
                get { return columnNameList.Value; }
                set { columnNameList.SetValue(value, this); }
            }
            public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlColumnNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref columnNameList);
            }
            public SqlColumnNameList.Builder GetColumnNameListBuilder()
            {
                return GetColumnNameListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
            }
            public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList
            {
                columnNameList.SetBuilder(builder, this);
            }
            public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
            {
                return CreateMemberProxy(this, (Builder self) => ref self.columnNameList);
            }

            /// <summary>
            /// With an Origin, builds through Copy so the unchanged members and the copy tracker
            /// token carry over; each optional member is wrapped with Option.New. Without an
            /// Origin, TdEmit.Instance.JsonPublish builds the node from the AS clause, the optional
            /// members and Comments.
            /// </summary>
            protected override TdJsonPublish BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(
                        onExpression: Option.New(onExpression.Builder?.Build() ?? onExpression.Value),
                        usingNameValues: Option.New(usingNameValues.Builder?.Build() ?? usingNameValues.Value),
                        asClause: asClause.GetValue(),
                        columnNameList: Option.New(columnNameList.Builder?.Build() ?? columnNameList.Value),
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance
                        .JsonPublish(
                            asClause.GetValue(),
                            onExpression.Builder?.Build() ?? onExpression.Value,
                            usingNameValues.Builder?.Build() ?? usingNameValues.Value,
                            columnNameList.Builder?.Build() ?? columnNameList.Value,
                            Comments
                            );
                }
                catch (ArgumentNullException e)
                {
                    // Turns the ArgumentNullException into the builder's missing-member exception.
                    // The Origin path above has no such conversion and lets exceptions from Copy
                    // pass through.
                    throw this.GetMissingMemberException(e);
                }
            }
        } // Builder
    } // TdJsonPublish
} // Miberia.T12Data.Sql.Ast
