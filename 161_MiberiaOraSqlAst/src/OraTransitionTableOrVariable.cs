/*
 * An Oracle syntax tree node that pairs a referencing-option keyword with an AS clause, built on
 * the ANSI transition-table-or-variable node. The internal constructors check both members for
 * null before handing off to protected constructors that store them, while the error-node
 * constructors skip that check. Generic traversal reads the two children through GetSlot in a
 * fixed order: the option first, then the AS clause. The Serializer writes and reads them in that
 * same order. Copy, Replace and Builder.BuildImpl all produce new nodes through OraEmit.Instance,
 * and the readonly ReferencingOption is never reassigned after construction.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTransitionTableOrVariable : SqlTransitionTableOrVariable, IOraAst
    {
        public const string NodeName = "TransitionTableOrVariable";
        [FirstAttribute]
        public readonly OraReferencingOptionKeyword ReferencingOption;

        /// <summary>
        /// Every constructor reads this field, so the static initializer, and with it the read of
        /// OraLanguageServices.InitToken, has run before any instance is used.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTransitionTableOrVariable(OraReferencingOptionKeyword referencingOption, SqlAsClause asClause) : this(MemberValidation(referencingOption, asClause) ? referencingOption : null, asClause, 0) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(OraReferencingOptionKeyword referencingOption, SqlAsClause asClause)
        {
            // Only the first null member in this order is reported, so with both arguments null
            // the exception names ReferencingOption.
            var __ex =
                referencingOption is null ? nameof(ReferencingOption) :
                asClause is null ? nameof(AsClause) :
                null;
            if (__ex is not null) throw new ArgumentNullException(__ex, "OraTransitionTableOrVariable must not contain null members.");
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraTransitionTableOrVariable(OraReferencingOptionKeyword referencingOption, SqlAsClause asClause, int __filler) : base(asClause, 0)
        {
            _ = InitToken;
            this.ReferencingOption = referencingOption;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraTransitionTableOrVariable(OraReferencingOptionKeyword referencingOption, SqlAsClause asClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(referencingOption, asClause) ? referencingOption : null, asClause) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraTransitionTableOrVariable(ref LocationInfo locationInfo, OraReferencingOptionKeyword referencingOption, SqlAsClause asClause) : base(ref locationInfo, asClause)
        {
            _ = InitToken;
            this.ReferencingOption = referencingOption;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraTransitionTableOrVariable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraTransitionTableOrVariable(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraTransitionTableOrVariable(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraTransitionTableOrVariable(PlainAtom node) : base(node) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.TransitionTableOrVariable; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the child order, 0 for the option and 1 for the AS clause. Any
            // index other than those two, SlotCount's range, throws.
            if (index == 0) return slot.Fill(ReferencingOption);
            if (index == 1) return slot.Fill(AsClause);
            throw new System.ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<OraTransitionTableOrVariable, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlTransitionTableOrVariable CopyTransitionTableOrVariable(bool? aas, SqlName name, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource: trackerTokenSource); }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraTransitionTableOrVariable Copy(OraReferencingOptionKeyword referencingOption = null, SqlAsClause asClause = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) { var newNode = OraEmit.Instance.CreateTransitionTableOrVariable(referencingOption ?? this.ReferencingOption, asClause ?? this.AsClause); TrackCopy(newNode, trackerTokenSource); return newNode; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) { return OraEmit.Instance.CreateTransitionTableOrVariable(ctx.Apply<OraReferencingOptionKeyword>(this.ReferencingOption), ctx.Apply<SqlAsClause>(this.AsClause)); }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<OraTransitionTableOrVariable, Builder>
        {
            /// <summary>
            /// Both overloads build error nodes, one from a location and one from raw text.
            /// </summary>
            protected override OraTransitionTableOrVariable CreateErrorNode(ref LocationInfo location) { return new OraTransitionTableOrVariable(ref location); }
            protected override OraTransitionTableOrVariable CreateErrorNode(Sequence<PlainAtom> text) { return new OraTransitionTableOrVariable(text); }
            public override Builder CreateBuilder(OraTransitionTableOrVariable node) { return new Builder(node); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTransitionTableOrVariable>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Identifies this serializer among the exported ISerializerDelegate instances.
            /// Changing it changes which serialized data is matched to this node type.
            /// </summary>
            const long uniqueKey = 639276723778976591L;
            protected override void WriteChildren(OraTransitionTableOrVariable node, SerializerContext ctx)
            {
                ctx.Write(node.ReferencingOption);
                ctx.Write(node.AsClause);
            }
            /// <summary>
            /// Children are read in the order WriteChildren wrote them, option first and then AS
            /// clause.
            /// </summary>
            protected override OraTransitionTableOrVariable CreateObject(SerializerContext ctx) { return new OraTransitionTableOrVariable((OraReferencingOptionKeyword)ctx.Read(), (SqlAsClause)ctx.Read(), 0); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<OraTransitionTableOrVariable>
        {
            /// <summary>
            /// When an origin is given, the builder starts with that node's members, so only
            /// changed members need setting.
            /// </summary>
            public Builder(OraTransitionTableOrVariable origin = null) : base(origin) { if (origin is not null) { this.referencingOption = origin.ReferencingOption; this.asClause.Value = origin.AsClause; } }
            public override int TypeId { get { return OraConstants.TransitionTableOrVariable; } }
            OraReferencingOptionKeyword referencingOption;
            public OraReferencingOptionKeyword ReferencingOption
            {
                get { return this.referencingOption; }
                set
                {
                    // Null is accepted only when the builder has an Origin. In that case BuildImpl
                    // falls back to the origin's ReferencingOption.
                    if (this.Origin is null && value is null) throw new ArgumentNullException("value", "ReferencingOption value can't be null.");
                    this.referencingOption = value;
                    this.SetModified();
                }
            }
            Member<SqlAsClause> asClause;
            public SqlAsClause AsClause
            {
                get { return this.asClause.Value; }
                set
                {
                    // Unlike ReferencingOption, AsClause rejects null even when an origin exists.
                    this.asClause.SetValue(value ?? throw new ArgumentNullException("value", "AsClause value can't be null.")
                        , this);
                }
            }
            /// <summary>
            /// Returns a nested builder for the AS clause, created through the given factory and
            /// kept in the asClause member.
            /// </summary>
            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<SqlAsClause, TNode, TBuilder>(factory, ref asClause); }
            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause { this.asClause.SetBuilder(builder, this); }
            /// <summary>
            /// The proxy reaches the asClause member by reference, so changes made through it land
            /// in this builder.
            /// </summary>
            public MemberProxy<SqlAsClause> GetAsClauseSlot() { return CreateMemberProxy<Builder, SqlAsClause>(this, builder => ref builder.asClause); }
            protected override OraTransitionTableOrVariable BuildImpl()
            {
                // With an origin, the builder copies it. A null option falls back to the origin's
                // value, and Copy also keeps the origin's AS clause when GetValue yields null.
                if (base.Origin != null) return base.Origin.Copy(this.referencingOption ?? Origin.ReferencingOption, this.asClause.GetValue(), base.CopyTrackerToken);
                try
                {
                    // Without an origin, every member must have been set. An ArgumentNullException
                    // raised while creating the node is turned into the builder's missing-member
                    // exception.
                    return OraEmit.Instance.TransitionTableOrVariable(this.referencingOption, this.asClause.GetValue());
                }
                catch (ArgumentNullException __ex)
                {
                    throw this.GetMissingMemberException(__ex);
                }
            }
        }
    }
}
