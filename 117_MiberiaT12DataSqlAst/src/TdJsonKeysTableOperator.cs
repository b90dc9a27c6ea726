/*
 * Represents one table-operator syntax node as a fixed, ordered set of seven children: an optional
 * prefix, a keyword, an opening punctuator, an on-expression, an optional using clause, a closing
 * punctuator and an as-clause. The base class reads the children through GetSlot and SlotCount,
 * the Serializer writes and reads them, and Copy and Replace rebuild the node through TdEmit. The
 * nested Builder holds only the four replaceable children and turns them back into a node, through
 * Copy when it starts from an existing node and through TdEmit otherwise. The lazily created
 * NodeFactory and InitToken are static and shared by every instance. The child order in GetSlot,
 * WriteChildren and CreateObject is the same everywhere and must stay that way.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdJsonKeysTableOperator: 
        SqlTableReference, IT12DataAst
    {
        /// <summary>
        /// Optional child at slot 0. When it is absent, the Option itself still fills the slot and
        /// is still serialized, so the positions of later children do not shift.
        /// </summary>
        public readonly Option<TdSysFnLibDot> TdSysfnlibDot;
        public readonly TdKeyword JsonKeys;
        public readonly SqlPunctuator Lpar;
        public readonly TdOnExpression OnExpression;
        public readonly Option<TdJsonKeysUsingClause> UsingNameValues;
        public readonly SqlPunctuator Rpar;
        public readonly SqlAsClause AsClause;

        public const string NodeName = "JsonKeysTableOperator";

        /// <summary>
        /// Throws ArgumentNullException, named after the member, for the first of the five required
        /// children that is null. It returns true only so it can run inside a constructor-chaining
        /// expression. The two Option children are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword jsonKeys, SqlPunctuator lpar, TdOnExpression onExpression, SqlPunctuator rpar, SqlAsClause asClause)
        {
            if (jsonKeys == null)
                throw new System.ArgumentNullException("JsonKeys", "TdJsonKeysTableOperator must not contain null members.");
            if (lpar == null)
                throw new System.ArgumentNullException("Lpar", "TdJsonKeysTableOperator must not contain null members.");
            if (onExpression == null)
                throw new System.ArgumentNullException("OnExpression", "TdJsonKeysTableOperator must not contain null members.");
            if (rpar == null)
                throw new System.ArgumentNullException("Rpar", "TdJsonKeysTableOperator must not contain null members.");
            if (asClause == null)
                throw new System.ArgumentNullException("AsClause", "TdJsonKeysTableOperator must not contain null members.");
            return true;
        }

        /// <summary>
        /// The ternary forces MemberValidation to run before the field-setting constructor. Its
        /// default branch is never taken, because validation either returns true or throws. The
        /// trailing 0 selects the overload that calls base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdJsonKeysTableOperator(Option<TdSysFnLibDot> tdSysfnlibDot, TdKeyword jsonKeys, SqlPunctuator lpar, TdOnExpression onExpression, Option<TdJsonKeysUsingClause> usingNameValues, SqlPunctuator rpar, SqlAsClause asClause) : this(MemberValidation(jsonKeys, lpar, onExpression, rpar, asClause) ? tdSysfnlibDot : default, jsonKeys, lpar, onExpression, usingNameValues, rpar, asClause, 0) { }

        /// <summary>
        /// Same validation path as the constructor above, but it keeps the caller's source location
        /// by chaining to the locationInfo overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdJsonKeysTableOperator(Option<TdSysFnLibDot> tdSysfnlibDot, TdKeyword jsonKeys, SqlPunctuator lpar, TdOnExpression onExpression, Option<TdJsonKeysUsingClause> usingNameValues, SqlPunctuator rpar, SqlAsClause asClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(jsonKeys, lpar, onExpression, rpar, asClause) ? tdSysfnlibDot : default, jsonKeys, lpar, onExpression, usingNameValues, rpar, asClause) { }

        /// <summary>
        /// Assigns the fields without validation. The __filler argument only tells this signature
        /// apart from the internal overload and is not read. CreateObject reaches this overload
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonKeysTableOperator(
            Option<TdSysFnLibDot> tdSysfnlibDot, TdKeyword jsonKeys, SqlPunctuator lpar, TdOnExpression onExpression, Option<TdJsonKeysUsingClause> usingNameValues, SqlPunctuator rpar, SqlAsClause asClause, int __filler)
            : base(0)
        {
            // Reads the static InitToken and discards the value. Nothing about this node changes.
            _ = InitToken;

            this.TdSysfnlibDot = tdSysfnlibDot;
            this.JsonKeys = jsonKeys;
            this.Lpar = lpar;
            this.OnExpression = onExpression;
            this.UsingNameValues = usingNameValues;
            this.Rpar = rpar;
            this.AsClause = asClause;
        }
        /// <summary>
        /// Location-carrying counterpart of the filler constructor, passing false as the base
        /// class's error flag. It assigns all seven children unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonKeysTableOperator(
            ref LocationInfo locationInfo, Option<TdSysFnLibDot> tdSysfnlibDot, TdKeyword jsonKeys, SqlPunctuator lpar, TdOnExpression onExpression, Option<TdJsonKeysUsingClause> usingNameValues, SqlPunctuator rpar, SqlAsClause asClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.TdSysfnlibDot = tdSysfnlibDot;
            this.JsonKeys = jsonKeys;
            this.Lpar = lpar;
            this.OnExpression = onExpression;
            this.UsingNameValues = usingNameValues;
            this.Rpar = rpar;
            this.AsClause = asClause;
        }

        /// <summary>
        /// Leaves every child field at its default: null references and default Options. Only the
        /// error flag supplied by the caller reaches the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonKeysTableOperator(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text with no children assigned. NodeFactory uses this overload
        /// for error nodes created from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdJsonKeysTableOperator(Sequence<PlainAtom> text): base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag and assigns no children. NodeFactory uses this overload
        /// for error nodes created from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdJsonKeysTableOperator(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a PlainAtom and assigns no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdJsonKeysTableOperator(PlainAtom node): base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.JsonKeysTableOperator; } }

        /// <summary>
        /// Maps indexes 0 to 6 to the children in source order. For example, index 4 returns what
        /// the using clause's Option fills, and index 6 fills the as-clause. Any other index throws
        /// ArgumentException, so this switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.TdSysfnlibDot.Fill(ref slot);
                case 1: return slot.Fill(this.JsonKeys);
                case 2: return slot.Fill(this.Lpar);
                case 3: return slot.Fill(this.OnExpression);
                case 4: return this.UsingNameValues.Fill(ref slot);
                case 5: return slot.Fill(this.Rpar);
                case 6: return slot.Fill(this.AsClause);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 7; }
        }

        /// <summary>
        /// Creates the NodeFactory on the first read and returns the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdJsonKeysTableOperator, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each argument left null keeps this node's current child, while the keyword and both
        /// punctuators are always reused. For example, Copy(onExpression: e) returns a new node
        /// that differs only in its on-expression. TrackCopy then records the new node against the
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public  TdJsonKeysTableOperator Copy(Option<TdSysFnLibDot>? tdSysfnlibDot = default(Option<TdSysFnLibDot>?), TdOnExpression? onExpression = null, Option<TdJsonKeysUsingClause>? usingNameValues = default(Option<TdJsonKeysUsingClause>?), SqlAsClause? asClause = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateJsonKeysTableOperator(tdSysfnlibDot: tdSysfnlibDot ?? this.TdSysfnlibDot, jsonKeys: this.JsonKeys, lpar: this.Lpar, onExpression: onExpression ?? this.OnExpression, usingNameValues: usingNameValues ?? this.UsingNameValues, rpar: this.Rpar, asClause: asClause ?? this.AsClause);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Unlike Copy, this applies the replacer context to all seven children, including the
        /// keyword and punctuators, and emits a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateJsonKeysTableOperator(tdSysfnlibDot: ctx.Apply(this.TdSysfnlibDot), jsonKeys: ctx.Apply(this.JsonKeys), lpar: ctx.Apply(this.Lpar), onExpression: ctx.Apply(this.OnExpression), usingNameValues: ctx.Apply(this.UsingNameValues), rpar: ctx.Apply(this.Rpar), asClause: ctx.Apply(this.AsClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }


        /// <summary>
        /// Supplies error nodes built from a location or from text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdJsonKeysTableOperator, Builder>
        {
            protected override TdJsonKeysTableOperator CreateErrorNode(ref LocationInfo location)
            {
                return new TdJsonKeysTableOperator(ref location);
            }
            protected override TdJsonKeysTableOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonKeysTableOperator(text);
            }
            public override Builder CreateBuilder(TdJsonKeysTableOperator node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by the constant uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdJsonKeysTableOperator>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order is the read order used by CreateObject, so reordering either one
            /// breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(TdJsonKeysTableOperator node, SerializerContext ctx)
            {
                node.TdSysfnlibDot.Serialize(ctx);
                ctx.Write(node.JsonKeys);
                ctx.Write(node.Lpar);
                ctx.Write(node.OnExpression);
                node.UsingNameValues.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.AsClause);
            }

            /// <summary>
            /// Reads the children back in write order. Passing 0 picks the filler constructor,
            /// which skips MemberValidation, so null children read from the stream are not rejected
            /// here.
            /// </summary>
            protected override TdJsonKeysTableOperator CreateObject(SerializerContext ctx)
            {
                return new TdJsonKeysTableOperator(
                    tdSysfnlibDot: Option<TdSysFnLibDot>.Read(ctx), jsonKeys: (TdKeyword)ctx.Read(), lpar: (SqlPunctuator)ctx.Read(), onExpression: (TdOnExpression)ctx.Read(), usingNameValues: Option<TdJsonKeysUsingClause>.Read(ctx), rpar: (SqlPunctuator)ctx.Read(), asClause: (SqlAsClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Backing field for Factory. It stays null until Factory is first read.
        /// </summary>
        static NodeFactory factory;
        static readonly Nil InitToken;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723623915192L;

        /// <summary>
        /// Sets InitToken once, before the type is first used.
        /// </summary>
        static TdJsonKeysTableOperator()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Mutable counterpart of the node. Only the prefix, on-expression, using clause and
        /// as-clause can be edited; the keyword and punctuators come from the origin node or from
        /// TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdJsonKeysTableOperator>
        {
            /// <summary>
            /// When an origin is given, this seeds the four members from it. The optional children
            /// are copied only when their Option holds a value, so an absent child stays unset.
            /// </summary>
            public Builder(TdJsonKeysTableOperator? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.TdSysfnlibDot.HasValue)
                        this.tdSysfnlibDot.Value = origin.TdSysfnlibDot.Value;
                    this.onExpression.Value = origin.OnExpression;
                    if (origin.UsingNameValues.HasValue)
                        this.usingNameValues.Value = origin.UsingNameValues.Value;
                    this.asClause.Value = origin.AsClause;
                }
            }

            public override int TypeId { get => TdConstants.JsonKeysTableOperator; }
            /// <summary>
            /// Unlike OnExpression and AsClause, this setter does not reject null, which matches
            /// the optional child it holds.
            /// </summary>
            public TdSysFnLibDot TdSysfnlibDot { get => this.tdSysfnlibDot.Value; set => this.tdSysfnlibDot.SetValue(value, this); }
            /// <summary>
            /// Hands back a child builder for the prefix from the given factory, working through a
            /// reference to the member.
            /// </summary>
            public TBuilder GetTdSysfnlibDotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdSysFnLibDot where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdSysFnLibDot, TNode, TBuilder>(factory, ref this.tdSysfnlibDot);
            }
            public void SetTdSysfnlibDotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdSysFnLibDot
            {
                this.tdSysfnlibDot.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the member through a static ref-returning lambda, so it edits this
            /// builder's own field rather than a copy.
            /// </summary>
            public MemberProxy<TdSysFnLibDot> GetTdSysfnlibDotSlot()
            {
                return CreateMemberProxy<TdJsonKeysTableOperator.Builder, TdSysFnLibDot>(this, static (Builder builder) => ref builder.tdSysfnlibDot);
            }
            
            /// <summary>
            /// Rejects null right away, because the built node requires this child.
            /// </summary>
            public TdOnExpression OnExpression { get => this.onExpression.Value; set => this.onExpression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "OnExpression value can't be null."), this); }
            public TBuilder GetOnExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdOnExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdOnExpression, TNode, TBuilder>(factory, ref this.onExpression);
            }
            public void SetOnExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOnExpression
            {
                this.onExpression.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdOnExpression> GetOnExpressionSlot()
            {
                return CreateMemberProxy<TdJsonKeysTableOperator.Builder, TdOnExpression>(this, static (Builder builder) => ref builder.onExpression);
            }
            
            public TdJsonKeysUsingClause UsingNameValues { get => this.usingNameValues.Value; set => this.usingNameValues.SetValue(value, this); }
            public TBuilder GetUsingNameValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdJsonKeysUsingClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdJsonKeysUsingClause, TNode, TBuilder>(factory, ref this.usingNameValues);
            }
            /// <summary>
            /// Shortcut that uses TdJsonKeysUsingClause's own Factory, so callers do not have to
            /// supply one.
            /// </summary>
            public TdJsonKeysUsingClause.Builder GetUsingNameValuesBuilder()
            {
                return this.GetUsingNameValuesBuilder<TdJsonKeysUsingClause, TdJsonKeysUsingClause.Builder>(TdJsonKeysUsingClause.Factory);
            }
            public void SetUsingNameValuesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdJsonKeysUsingClause
            {
                this.usingNameValues.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdJsonKeysUsingClause> GetUsingNameValuesSlot()
            {
                return CreateMemberProxy<TdJsonKeysTableOperator.Builder, TdJsonKeysUsingClause>(this, static (Builder builder) => ref builder.usingNameValues);
            }
            
            /// <summary>
            /// Rejects null for the same reason as OnExpression.
            /// </summary>
            public SqlAsClause AsClause { get => this.asClause.Value; set => this.asClause.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "AsClause value can't be null."), this); }
            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlAsClause, TNode, TBuilder>(factory, ref this.asClause);
            }
            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause
            {
                this.asClause.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlAsClause> GetAsClauseSlot()
            {
                return CreateMemberProxy<TdJsonKeysTableOperator.Builder, SqlAsClause>(this, static (Builder builder) => ref builder.asClause);
            }
            

            /// <summary>
            /// For each member, a child builder's result takes precedence over a stored value. With
            /// an origin, Copy keeps the origin's keyword and punctuators and tracks the copy.
            /// Without one, TdEmit builds the node from the four members and the builder's
            /// comments, and an ArgumentNullException from that path is rethrown as a
            /// missing-member exception.
            /// </summary>
            protected override TdJsonKeysTableOperator BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.tdSysfnlibDot.Builder?.Build() ?? this.tdSysfnlibDot.GetValueOrDefault(), this.onExpression.GetValue(), this.usingNameValues.Builder?.Build() ?? this.usingNameValues.GetValueOrDefault(), this.asClause.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.JsonKeysTableOperator(onExpression: this.onExpression.GetValue(), asClause: this.asClause.GetValue(), tdSysfnlibDot: this.tdSysfnlibDot.Builder?.Build() ?? this.tdSysfnlibDot.GetValueOrDefault(), usingNameValues: this.usingNameValues.Builder?.Build() ?? this.usingNameValues.GetValueOrDefault(), comments: this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            /// <summary>
            /// Nullable members hold the optional children, while the required ones are declared
            /// non-nullable.
            /// </summary>
            private Member<TdSysFnLibDot?> tdSysfnlibDot;
            private Member<TdOnExpression> onExpression;
            private Member<TdJsonKeysUsingClause?> usingNameValues;
            private Member<SqlAsClause> asClause;
        }
    }
}
