/*
 * Models one syntax-tree node made of a keyword, an opening punctuator, a comma-separated list of
 * expressions, an optional TdNoCaseUnknown and a closing punctuator, and supplies its
 * construction, traversal, copying, rewriting and serialization. The validating constructors run
 * MemberValidation before chaining to protected constructors that store the members, while the
 * error-node constructors leave the members unassigned. GetSlot, Replace and the Serializer all
 * take the five members in the same order, and the slot indexes and the serialized layout depend
 * on that order. The nested Builder either edits an existing node or starts empty, and produces a
 * new node through Copy or TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    [GrammarElement("CASE N", true, false)]
    [Category("Functions & Expressions", true, false)]
    public class TdCaseN : SqlExpr, IT12DataAst
    {
        public const string NodeName = "CaseN";
        public readonly TdKeyword Case_N;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlExpr, SqlComma> ConditionalExpressions;
        /// <summary>
        /// This is the only optional member, and MemberValidation does not check it, so a node can
        /// be built without it.
        /// </summary>
        public readonly Option<TdNoCaseUnknown> NoCaseUnknown;
        public readonly SqlPunctuator Rpar;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        protected override Precedence Precedence => Precedence.Primary;


        /// <summary>
        /// MemberValidation sits inside the constructor initializer because that is the only place
        /// code can run before the chained constructor. It either throws or returns true, so the
        /// conditional always passes case_N through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCaseN(TdKeyword case_N, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> conditionalExpressions, Option<TdNoCaseUnknown> noCaseUnknown, SqlPunctuator rpar) : this(MemberValidation(case_N, lpar, conditionalExpressions, rpar) ? case_N : default, lpar, conditionalExpressions, noCaseUnknown, rpar, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword case_N, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> conditionalExpressions, SqlPunctuator rpar)
        {
                // Only the first null in declaration order is reported. For example, with both
                // Lpar and Rpar null, the exception names "Lpar". NoCaseUnknown is left out of the
                // check.
                var message = case_N is null ? "Case_N" : lpar is null ? "Lpar" : conditionalExpressions is null ? "ConditionalExpressions" : rpar is null ? "Rpar" : default;
                if (message is object) throw new System.ArgumentNullException(message, "TdCaseN must not contain null members.");
                return true;
        }

        /// <summary>
        /// The unused int parameter only sets this signature apart from the validating constructor.
        /// This constructor assigns the members as given with no null check, and the Serializer's
        /// CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCaseN(TdKeyword case_N, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> conditionalExpressions, Option<TdNoCaseUnknown> noCaseUnknown, SqlPunctuator rpar, int __filler) : base(0)
        {
            // Reading the static InitToken makes sure this class's static initializers, which read
            // TdLanguageServices.InitToken, have run before any instance is built.
            _ = InitToken;
            this.Case_N = case_N;
            this.Lpar = lpar;
            this.ConditionalExpressions = conditionalExpressions;
            this.NoCaseUnknown = noCaseUnknown;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Performs the same validation as the plain internal constructor, and also hands the
        /// location to the base through the protected location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCaseN(TdKeyword case_N, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> conditionalExpressions, Option<TdNoCaseUnknown> noCaseUnknown, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(case_N, lpar, conditionalExpressions, rpar) ? case_N : default, lpar, conditionalExpressions, noCaseUnknown, rpar) { }

        [ExcludeFromCodeCoverage]
        protected TdCaseN(ref LocationInfo locationInfo, TdKeyword case_N, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> conditionalExpressions, Option<TdNoCaseUnknown> noCaseUnknown, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Case_N = case_N;
            this.Lpar = lpar;
            this.ConditionalExpressions = conditionalExpressions;
            this.NoCaseUnknown = noCaseUnknown;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TdCaseN(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCaseN(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node for a location: true is passed as the error flag and none of the
        /// five members is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCaseN(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCaseN(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CaseN;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return slot.Fill(Case_N);
                    }

                case 1:
                    {
                        return slot.Fill(Lpar);
                    }

                case 2:
                    {
                        return this.ConditionalExpressions.Fill(ref slot);
                    }

                case 3:
                    {
                        return this.NoCaseUnknown.Fill(ref slot);
                    }

                case 4:
                    {
                        return slot.Fill(Rpar);
                    }

                default:
                    {
                        throw new System.ArgumentException("Index out of bounds");
                    }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCaseN, TdCaseN.Builder>
        {
            /// <summary>
            /// Error nodes come from the location and raw-text constructors, which set no members.
            /// CreateBuilder starts a Builder from an existing node.
            /// </summary>
            protected override TdCaseN CreateErrorNode(ref LocationInfo location)
            {
                return new TdCaseN(ref location);
            }

            protected override TdCaseN CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCaseN(text);
            }

            public override Builder CreateBuilder(TdCaseN node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdCaseN, TdCaseN.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdCaseN Copy(Sequence<SqlExpr, SqlComma> conditionalExpressions = default, Option<TdNoCaseUnknown>? noCaseUnknown = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = TdEmit.Instance.CreateCaseN(Case_N, Lpar, conditionalExpressions ?? ConditionalExpressions, noCaseUnknown.HasValue ? noCaseUnknown.Value : NoCaseUnknown, Rpar);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCaseN(ctx.Apply(Case_N), ctx.Apply(Lpar), ctx.Apply(ConditionalExpressions), ctx.Apply(NoCaseUnknown), ctx.Apply(Rpar));
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdCaseN>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order must match what CreateObject reads back: keyword, opening punctuator,
            /// list, option, closing punctuator.
            /// </summary>
            protected override void WriteChildren(TdCaseN node, SerializerContext ctx)
            {
                ctx.Write(node.Case_N);
                ctx.Write(node.Lpar);
                node.ConditionalExpressions.Serialize(ctx);
                node.NoCaseUnknown.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TdCaseN CreateObject(SerializerContext ctx)
            {
                return new TdCaseN((TdKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<TdNoCaseUnknown>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCaseN>
        {
            /// <summary>
            /// When the builder starts from a node, only the list and the option are loaded, and
            /// the option only if it has a value. The keyword and punctuators stay with Origin and
            /// reach the new node through Copy in BuildImpl.
            /// </summary>
            public Builder(TdCaseN origin = null) : base(origin)
            {
                if ((origin is object))
                {
                    conditionalExpressions = origin.ConditionalExpressions;
                    if ((origin.NoCaseUnknown.HasValue))
                    {
                        this.noCaseUnknown.Value = origin.NoCaseUnknown.Value;
                    }
                }
            }

            public override int TypeId { get { return TdConstants.CaseN; } }
            Sequence<SqlExpr, SqlComma> conditionalExpressions;
            SequenceBuilder<SqlExpr, SqlComma> conditionalExpressionsBuilder;
            /// <summary>
            /// The sequence builder is created lazily from the current list. Once it exists, its
            /// built result takes priority over conditionalExpressions in BuildImpl.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ConditionalExpressionsBuilder { get { return conditionalExpressionsBuilder ?? (conditionalExpressionsBuilder = this.CreateSequenceBuilder(conditionalExpressions)); } }
            /// <summary>
            /// Assigning the list marks the builder modified and drops any sequence builder, so the
            /// assigned value is the one that gets built.
            /// </summary>
            public Sequence<SqlExpr, SqlComma> ConditionalExpressions { get { return conditionalExpressions; } set { conditionalExpressions = value; SetModified(); conditionalExpressionsBuilder = default; } }
            Member<TdNoCaseUnknown> noCaseUnknown;
            public TdNoCaseUnknown NoCaseUnknown { get { return noCaseUnknown.Value; } set { noCaseUnknown.SetValue(value, this); } }
            public TBuilder GetNoCaseUnknownBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdNoCaseUnknown where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdNoCaseUnknown, TNode, TBuilder>(factory, ref noCaseUnknown); }
            public TdNoCaseUnknown.Builder GetNoCaseUnknownBuilder() { return this.GetNoCaseUnknownBuilder<TdNoCaseUnknown, TdNoCaseUnknown.Builder>(TdNoCaseUnknown.Factory); }
            public void SetNoCaseUnknownBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdNoCaseUnknown { noCaseUnknown.SetBuilder(builder, this); }
            public Zenletia.Common.AST.MemberProxy<TdNoCaseUnknown> GetNoCaseUnknownSlot() { return CreateMemberProxy<Builder, TdNoCaseUnknown>(this, __builder => ref __builder.noCaseUnknown); }

            protected override TdCaseN BuildImpl()
            {
                // With an origin, Copy always receives an option argument, so the builder's
                // NoCaseUnknown replaces the origin's instead of falling back to it. That value
                // comes from the nested builder if one is set, and otherwise from the stored
                // value.
                if (Origin is object)
                {
                    return Origin.Copy(conditionalExpressionsBuilder?.Build() ?? conditionalExpressions, Zenletia.Common.AST.Option.New<TdNoCaseUnknown>(((IBuilder<TdNoCaseUnknown>)(noCaseUnknown.Builder))?.Build() ?? noCaseUnknown.Value), CopyTrackerToken);
                }
                else
                {
                    // Without an origin, TdEmit builds the node from the list, the option and the
                    // builder's Comments. An ArgumentNullException for a missing member is
                    // rethrown as the builder's missing-member exception.
                    try
                    {
                        return TdEmit.Instance.CaseN(conditionalExpressionsBuilder?.Build() ?? conditionalExpressions, ((IBuilder<TdNoCaseUnknown>)(noCaseUnknown.Builder))?.Build() ?? noCaseUnknown.Value, Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723623944747L;
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
    }
}
