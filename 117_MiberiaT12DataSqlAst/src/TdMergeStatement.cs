/*
 * Represents one parsed MERGE statement as a syntax-tree node: it extends the base merge statement
 * with an optional isolated-loading clause right after the MERGE keyword and an optional
 * error-logging clause after the match operations. The internal constructors check the seven
 * required members and then chain to the protected ones, which store the two extra members.
 * GetSlot, Serializer.WriteChildren and Serializer.CreateObject all walk the same eleven children
 * in the same order, so that order must stay the same in all three. New nodes come from Copy,
 * Replace or Builder.BuildImpl, which all go through TdEmit rather than calling a constructor
 * directly.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("DML", true, false)]
    public class TdMergeStatement : SqlMergeStatement, IDynamicGrammarElement
    {
        /// <summary>
        /// Optional clause that holds slot 1, between Merge (slot 0) and Into (slot 2), in GetSlot
        /// and in the serializer's read and write order.
        /// </summary>
        [After("Merge")]
        public readonly Option<TdWithIsolatedLoading> WithIsolatedLoading;

        /// <summary>
        /// Optional clause that holds the last slot (10), directly after the MergeOperation
        /// sequence, in GetSlot and in the serializer order.
        /// </summary>
        [After("MergeOperation")]
        public readonly Option<TdLoggingErrors> MergeLogging;

        /// <summary>
        /// Picks the leading keyword text from whether the isolated-loading clause is present: a
        /// node with WithIsolatedLoading set gives "MERGE WITH ISOLATED LOADING", and one without
        /// it gives "MERGE". The elementsContext argument is not read.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return !WithIsolatedLoading.HasValue ? "MERGE" : "MERGE WITH ISOLATED LOADING";
        }

        #region Node generated code

        public const string NodeName = "MergeStatement";
        /// <summary>
        /// Every constructor reads this field. That read makes the runtime initialize the class's
        /// static fields before a node is used.
        /// </summary>
        static readonly Nil InitToken = TdLanguageServices.InitToken;
        /// <summary>
        /// Set lazily by the Factory property the first time it is read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key so serialized data for this node type can be matched back to
        /// this serializer.
        /// </summary>
        private const long uniqueKey = 639276723624130587L;

        /// <summary>
        /// Validation runs inside the this(...) argument list, so the null checks happen before any
        /// base constructor runs. The ternary always yields merge, because MemberValidation either
        /// throws or returns true. The trailing 0 selects the protected overload that takes
        /// __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMergeStatement(SqlKeyword merge, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<TdLoggingErrors> mergeLogging)
            : this(MemberValidation(merge, target, @using, mergeUsing, on, searchCondition, mergeOperation) ? merge : null, withIsolatedLoading, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, mergeLogging, 0)
        {
        }

        /// <summary>
        /// Checks the seven required members in syntax order and reports only the first null one.
        /// For example, if both target and on are null, the ArgumentNullException names "Target".
        /// Into, AsCorrelationName, WithIsolatedLoading and MergeLogging are Option values and are
        /// not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword merge, SqlMergeTarget target, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation)
        {
            var nullMemberName = merge == null ? "Merge" : target == null ? "Target" : @using == null ? "Using" : mergeUsing == null ? "MergeUsing" : on == null ? "On" : searchCondition == null ? "SearchCondition" : mergeOperation == null ? "MergeOperation" : null;
            if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "TdMergeStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores members without validation. The unused int only gives this overload a signature
        /// distinct from the internal one. Serializer.CreateObject calls it with 0, so deserialized
        /// children are not re-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMergeStatement(SqlKeyword merge, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<TdLoggingErrors> mergeLogging, int __filler)
            : base(merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, 0)
        {
            _ = InitToken;
            WithIsolatedLoading = withIsolatedLoading;
            MergeLogging = mergeLogging;
        }

        /// <summary>
        /// Same validation as the location-free internal constructor, but it also forwards source
        /// location info by ref. Putting the ref parameter first in the protected overload is what
        /// separates the two signatures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMergeStatement(SqlKeyword merge, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<TdLoggingErrors> mergeLogging, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(merge, target, @using, mergeUsing, on, searchCondition, mergeOperation) ? merge : null, withIsolatedLoading, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, mergeLogging)
        {
        }

        /// <summary>
        /// Non-validating counterpart that passes the location to the base and stores the two extra
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMergeStatement(ref LocationInfo locationInfo, SqlKeyword merge, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<TdLoggingErrors> mergeLogging)
            : base(ref locationInfo, merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation)
        {
            _ = InitToken;
            WithIsolatedLoading = withIsolatedLoading;
            MergeLogging = mergeLogging;
        }

        /// <summary>
        /// Error-node constructor; WithIsolatedLoading and MergeLogging are left at their default
        /// Option values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMergeStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory.CreateErrorNode(text) uses it, and the
        /// two extra members keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMergeStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as the base isError flag; NodeFactory.CreateErrorNode(ref location)
        /// uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMergeStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single plain atom through the base constructor; the two extra members keep their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMergeStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same constant as Builder.TypeId, so the node and its builder report one node kind.
        /// </summary>
        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.MergeStatement; }
        }

        /// <summary>
        /// Maps indexes 0–10 to children in statement order. Required members fill the slot through
        /// slot.Fill, while Option and Sequence members fill it themselves. Any other index throws
        /// ArgumentException, so SlotCount must match the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Merge);
                case 1: return WithIsolatedLoading.Fill(ref slot);
                case 2: return Into.Fill(ref slot);
                case 3: return slot.Fill(Target);
                case 4: return AsCorrelationName.Fill(ref slot);
                case 5: return slot.Fill(Using);
                case 6: return slot.Fill(MergeUsing);
                case 7: return slot.Fill(On);
                case 8: return slot.Fill(SearchCondition);
                case 9: return MergeOperation.Fill(ref slot);
                case 10: return MergeLogging.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Equals the number of cases in GetSlot; adding a child means updating both.
        /// </summary>
        protected override int SlotCount
        {
            [ExcludeFromCodeCoverage]
            get { return 11; }
        }

        /// <summary>
        /// Hides the base Factory so callers get one typed to this node and its Builder. The
        /// instance is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdMergeStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies error nodes for a location or for raw text, and creates builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdMergeStatement, Builder>
        {
            protected override TdMergeStatement CreateErrorNode(ref LocationInfo location) { return new TdMergeStatement(ref location); }
            protected override TdMergeStatement CreateErrorNode(Sequence<PlainAtom> text) { return new TdMergeStatement(text); }
            public override Builder CreateBuilder(TdMergeStatement node) { return new Builder(node); }
        }

        /// <summary>
        /// The MEF Export attribute lets a composition container find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))] internal class Serializer : CompoundSerializer<TdMergeStatement>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the eleven children in GetSlot order. Required ones go through ctx.Write, and
            /// Option and Sequence members write themselves, presumably including their empty
            /// state.
            /// </summary>
            protected override void WriteChildren(TdMergeStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Merge);
                node.WithIsolatedLoading.Serialize(ctx);
                node.Into.Serialize(ctx);
                ctx.Write(node.Target);
                node.AsCorrelationName.Serialize(ctx);
                ctx.Write(node.Using);
                ctx.Write(node.MergeUsing);
                ctx.Write(node.On);
                ctx.Write(node.SearchCondition);
                node.MergeOperation.Serialize(ctx);
                node.MergeLogging.Serialize(ctx);
            }

            /// <summary>
            /// Reads children back in exactly the order WriteChildren wrote them, casting each
            /// required one. Swapping two reads or writes would put values into the wrong members
            /// or make a cast fail.
            /// </summary>
            protected override TdMergeStatement CreateObject(SerializerContext ctx)
            {
                return new TdMergeStatement((SqlKeyword)ctx.Read(), Option<TdWithIsolatedLoading>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlMergeTarget)ctx.Read(), Option<SqlAsCorrelationName>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlMergeUsing)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Sequence<ISqlMergeMatchOperation>.Read(ctx), Option<TdLoggingErrors>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// A null argument keeps this node's current value. A supplied Option, even an empty one,
        /// replaces it, so passing an empty Option clears that clause. For into, true adds the INTO
        /// keyword, false removes it and null keeps it. Merge, Using and On cannot be changed here
        /// and are reused. For example, Copy(into: false) returns the same statement without INTO.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdMergeStatement Copy(Option<TdWithIsolatedLoading>? withIsolatedLoading = default(Option<TdWithIsolatedLoading>?), bool? into = default(bool?), SqlMergeTarget target = default(SqlMergeTarget), Option<SqlAsCorrelationName>? asCorrelationName = default(Option<SqlAsCorrelationName>?), SqlMergeUsing mergeUsing = default(SqlMergeUsing), SqlExpr searchCondition = default(SqlExpr), Sequence<ISqlMergeMatchOperation> mergeOperation = default(Sequence<ISqlMergeMatchOperation>), Option<TdLoggingErrors>? mergeLogging = default(Option<TdLoggingErrors>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateMergeStatement(Merge, withIsolatedLoading.HasValue ? withIsolatedLoading.Value : WithIsolatedLoading, into.HasValue ? into.Value ? global::Miberia.AnsiSql.AST.Keyword.Into : Option<SqlKeyword>.Empty : Into, target ?? Target, asCorrelationName.HasValue ? asCorrelationName.Value : AsCorrelationName, Using, mergeUsing ?? MergeUsing, On, searchCondition ?? SearchCondition, mergeOperation ?? MergeOperation, mergeLogging.HasValue ? mergeLogging.Value : MergeLogging);
            // Passes the new node and the optional token source to TrackCopy before the copy is
            // returned; the token source defaults to null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node by running every child through the replacer context, keywords
        /// included, in slot order, then creates the result through TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateMergeStatement(ctx.Apply(Merge), ctx.Apply(WithIsolatedLoading), ctx.Apply(Into), ctx.Apply(Target), ctx.Apply(AsCorrelationName), ctx.Apply(Using), ctx.Apply(MergeUsing), ctx.Apply(On), ctx.Apply(SearchCondition), ctx.Apply(MergeOperation), ctx.Apply(MergeLogging));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        /// <summary>
        /// Mutable staging area for a node. It has no fields for the Merge, Using and On keywords,
        /// so BuildImpl either reuses the origin's keywords through Copy or calls
        /// TdEmit.MergeStatement, which takes none.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdMergeStatement>
        {
            Member<TdWithIsolatedLoading> withIsolatedLoading;
            /// <summary>
            /// Tri-state value: null leaves the origin's Into unchanged when copying, true adds the
            /// keyword and false removes it.
            /// </summary>
            bool? into;
            Member<SqlMergeTarget> target;
            Member<SqlAsCorrelationName> asCorrelationName;
            Member<SqlMergeUsing> mergeUsing;
            Member<SqlExpr> searchCondition;
            Sequence<ISqlMergeMatchOperation> mergeOperation;
            /// <summary>
            /// Created on demand from mergeOperation. When it exists, BuildImpl uses its Build()
            /// result instead of the raw sequence.
            /// </summary>
            SequenceBuilder<ISqlMergeMatchOperation> mergeOperationBuilder;
            Member<TdLoggingErrors> mergeLogging;

            /// <summary>
            /// When seeded from a node, optional members are copied only if present, so an absent
            /// clause leaves its Member field unset instead of holding an empty value.
            /// </summary>
            public Builder(TdMergeStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.WithIsolatedLoading.HasValue) withIsolatedLoading.Value = origin.WithIsolatedLoading.Value;
                    // Stores true when the origin has INTO. When it has none, the field stays
                    // null, which Copy reads as "keep as is".
                    if (origin.Into.HasValue) into = origin.Into.HasValue;
                    target.Value = origin.Target;
                    if (origin.AsCorrelationName.HasValue) asCorrelationName.Value = origin.AsCorrelationName.Value;
                    mergeUsing.Value = origin.MergeUsing;
                    searchCondition.Value = origin.SearchCondition;
                    mergeOperation = origin.MergeOperation;
                    if (origin.MergeLogging.HasValue) mergeLogging.Value = origin.MergeLogging.Value;
                }
            }

            public override int TypeId { get { return TdConstants.MergeStatement; } }

            /// <summary>
            /// The setter has no null check, unlike the required Target, MergeUsing and
            /// SearchCondition setters, which throw ArgumentNullException.
            /// </summary>
            public TdWithIsolatedLoading WithIsolatedLoading
            {
                get
                {
                    return withIsolatedLoading.Value;
                }
                set
                {
                    withIsolatedLoading.SetValue(value, this);
                }
            }

            /// <summary>
            /// Hands back a nested builder made by the given factory for this member. The field is
            /// passed by ref so the member slot itself can be updated.
            /// </summary>
            public TBuilder GetWithIsolatedLoadingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdWithIsolatedLoading where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref withIsolatedLoading);
            }

            public void SetWithIsolatedLoadingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdWithIsolatedLoading
            {
                withIsolatedLoading.SetBuilder(builder, this);
            }

            public MemberProxy<TdWithIsolatedLoading> GetWithIsolatedLoadingSlot()
            {
                // The ref-returning lambda lets the proxy reach the builder's own field storage
                // instead of a copy of the struct.
                return CreateMemberProxy(this, a => ref a.withIsolatedLoading);
            }

            /// <summary>
            /// Unlike the Member-backed properties, this plain bool? must call SetModified itself
            /// to record a change.
            /// </summary>
            public bool? Into
            {
                get
                {
                    return into;
                }
                set
                {
                    into = value;
                    SetModified();
                }
            }

            public SqlMergeTarget Target
            {
                get
                {
                    return target.Value;
                }
                set
                {
                    // Null is rejected at assignment time, so a missing target shows up here
                    // rather than only when the node is built.
                    target.SetValue(value ?? throw new ArgumentNullException("value", "Target value can't be null."), this);
                }
            }

            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlMergeTarget where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref target);
            }

            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlMergeTarget
            {
                target.SetBuilder(builder, this);
            }

            public MemberProxy<SqlMergeTarget> GetTargetSlot()
            {
                return CreateMemberProxy(this, a => ref a.target);
            }

            public SqlAsCorrelationName AsCorrelationName
            {
                get
                {
                    return asCorrelationName.Value;
                }
                set
                {
                    asCorrelationName.SetValue(value, this);
                }
            }

            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref asCorrelationName);
            }

            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAsCorrelationName
            {
                asCorrelationName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return CreateMemberProxy(this, a => ref a.asCorrelationName);
            }

            public SqlMergeUsing MergeUsing
            {
                get
                {
                    return mergeUsing.Value;
                }
                set
                {
                    mergeUsing.SetValue(value ?? throw new ArgumentNullException("value", "MergeUsing value can't be null."), this);
                }
            }

            public TBuilder GetMergeUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlMergeUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref mergeUsing);
            }

            public void SetMergeUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlMergeUsing
            {
                mergeUsing.SetBuilder(builder, this);
            }

            public MemberProxy<SqlMergeUsing> GetMergeUsingSlot()
            {
                return CreateMemberProxy(this, a => ref a.mergeUsing);
            }

            public SqlExpr SearchCondition
            {
                get
                {
                    return searchCondition.Value;
                }
                set
                {
                    searchCondition.SetValue(value ?? throw new ArgumentNullException("value", "SearchCondition value can't be null."), this);
                }
            }

            public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref searchCondition);
            }

            public void SetSearchConditionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                searchCondition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetSearchConditionSlot()
            {
                return CreateMemberProxy(this, a => ref a.searchCondition);
            }

            /// <summary>
            /// Lazily wraps the current sequence. After the first read, edits made through this
            /// builder override the MergeOperation property when BuildImpl runs.
            /// </summary>
            public SequenceBuilder<ISqlMergeMatchOperation> MergeOperationBuilder
            {
                get
                {
                    return mergeOperationBuilder ?? (mergeOperationBuilder = CreateSequenceBuilder(mergeOperation));
                }
            }

            public Sequence<ISqlMergeMatchOperation> MergeOperation
            {
                get
                {
                    return mergeOperation;
                }
                // Assigning a new sequence discards any existing sequence builder, so earlier
                // edits made through it cannot override the new value at build time.
                set
                {
                    mergeOperation = value;
                    SetModified();
                    mergeOperationBuilder = null;
                }
            }

            public TdLoggingErrors MergeLogging
            {
                get
                {
                    return mergeLogging.Value;
                }
                set
                {
                    mergeLogging.SetValue(value, this);
                }
            }

            public TBuilder GetMergeLoggingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdLoggingErrors where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref mergeLogging);
            }

            public void SetMergeLoggingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdLoggingErrors
            {
                mergeLogging.SetBuilder(builder, this);
            }

            public MemberProxy<TdLoggingErrors> GetMergeLoggingSlot()
            {
                return CreateMemberProxy(this, a => ref a.mergeLogging);
            }

            /// <summary>
            /// With an origin, it calls Copy with each member's pending value, and Copy falls back
            /// to the origin's member wherever it receives null. Without an origin, it builds from
            /// scratch through TdEmit with the three required members first and passes the
            /// builder's Comments along.
            /// </summary>
            protected override TdMergeStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(withIsolatedLoading.GetValue(), into, target.GetValue(), asCorrelationName.GetValue(), mergeUsing.GetValue(), searchCondition.GetValue(), mergeOperationBuilder?.Build() ?? mergeOperation, mergeLogging.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.MergeStatement(target.GetValue(), mergeUsing.GetValue(), searchCondition.GetValue(), withIsolatedLoading.GetValue(), into, asCorrelationName.GetValue(), mergeOperationBuilder?.Build() ?? mergeOperation, mergeLogging.GetValue(), Comments);
                }
                catch (ArgumentNullException ae)
                {
                    // A required member left unset reaches TdEmit as null, and the resulting
                    // ArgumentNullException is converted here into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ae);
                }
            }
        }
        #endregion
    }
}
