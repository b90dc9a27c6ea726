/*
 * Defines syntax-tree nodes for a SQL FOR loop and for the ELSE branch of a CASE statement, plus
 * an abstract base for loop bodies that holds a statement list and an optional END keyword and
 * label. The public constructors of the two concrete nodes check every required child for null
 * before storing it, while the error-node constructors leave the children unset. Each concrete
 * node repeats one fixed child order in GetSlot, in its serializer's write and read methods, and
 * in Replace, so changing one of them means changing all. Their builders keep editable children
 * seeded from an origin node. BuildImpl copies that origin when there is one and otherwise emits a
 * fresh node through SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using Sequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Statement - Control of Flow.
    /// </summary>
    [CategoryAttribute("Statement - Control of Flow", true, false), GrammarElementAttribute("FOR", true, false)]
    public class SqlForStatement : SqlStat, ISqlLoopStatement, ISqlControlOfFlowStatement, ISqlTopLevelStatement, IScriptTopLevelElement, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement, IScopeDefining
    {

        #region Node Members

        public const string NodeName = "ForStatement";

        /// <summary>
        /// The FOR keyword token; Copy and the builder never replace it, so every copy reuses the
        /// original keyword node.
        /// </summary>
        public readonly SqlKeyword For;

        public readonly SqlNameList NameList;

        /// <summary>
        /// Stored as a keyword node, but the builder and Copy handle it only as an AsInKeyword kind
        /// value.
        /// </summary>
        public readonly SqlAsInKeyword AsIn;

        public readonly SqlBaseForBody ForBody;

        /// <summary>
        /// The only child for which GetScope reports a scope.
        /// </summary>
        public readonly SqlBaseLoopBody LoopBody;

        #endregion

        /// <summary>
        /// Retruns the Code Unit Category.
        /// </summary>
        public string CodeUnitCategory => "FLOW CONTROL";

        /// <summary>
        /// Returns the Element type this element corresponds to.
        /// </summary>
        public ElementKind GetElementKind() => ElementKind.For;

        /// <summary>
        /// Returns the loop-body coverage scope with this statement as owner only when childBelow
        /// is this node's LoopBody. For NameList, AsIn, ForBody or any other node it returns null.
        /// </summary>
        public (CoverageKind, ICompound)? GetScope(ICompound childBelow)
        {
            if (childBelow != LoopBody)
                return null;
            return (CoverageKind.LOOP_BODY, this);
        }

        #region Constructors and Factories

        [ExcludeFromCodeCoverage]
        internal SqlForStatement(SqlKeyword @for, SqlNameList nameList, SqlAsInKeyword asIn, SqlBaseForBody forBody, SqlBaseLoopBody loopBody)
          : this(MemberValidation(@for, nameList, asIn, forBody, loopBody) ? @for : null, nameList, asIn, forBody, loopBody, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, SqlNameList nameList, SqlAsInKeyword asIn, SqlBaseForBody forBody, SqlBaseLoopBody loopBody)
        {
            // Checks the members in declaration order and names only the first null one: with both
            // asIn and loopBody null, the exception reports "AsIn". The casts to object force a
            // reference comparison with null, so no overloaded == on the node types is used.
            string msg = (object)@for == null ? "For"
                : ((object)nameList == null ? "NameList"
                : ((object)asIn == null ? "AsIn"
                : ((object)forBody == null ? "ForBody"
                : ((object)loopBody == null ? "LoopBody" : (string)null))));

            if (msg is not null) throw new ArgumentNullException(msg, "SqlForStatement must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the children without any null check. It is reached from the validating
        /// constructor and directly from the serializer's CreateObject. The unused __filler
        /// parameter only tells this overload apart from the others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForStatement(SqlKeyword @for, SqlNameList nameList, SqlAsInKeyword asIn, SqlBaseForBody forBody, SqlBaseLoopBody loopBody, int __filler)
          : base(0)
        {

            this.For = @for;
            this.NameList = nameList;
            this.AsIn = asIn;
            this.ForBody = forBody;
            this.LoopBody = loopBody;
        }

        /// <summary>
        /// Same validation as the first constructor, but it also passes the source location on to
        /// the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForStatement(SqlKeyword @for, SqlNameList nameList, SqlAsInKeyword asIn, SqlBaseForBody forBody, SqlBaseLoopBody loopBody, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(@for, nameList, asIn, forBody, loopBody) ? @for : null, nameList, asIn, forBody, loopBody)
        {
        }

        /// <summary>
        /// Stores the children with a location and passes false as the error flag, so the node is a
        /// normal parsed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForStatement(ref LocationInfo locationInfo, SqlKeyword @for, SqlNameList nameList, SqlAsInKeyword asIn, SqlBaseForBody forBody, SqlBaseLoopBody loopBody)
          : base(ref locationInfo, false)
        {

            this.For = @for;
            this.NameList = nameList;
            this.AsIn = asIn;
            this.ForBody = forBody;
            this.LoopBody = loopBody;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; no children are assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForStatement(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; all five child fields stay null. NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlForStatement(Sequence text) : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location: the base receives true as the error flag and every
        /// child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlForStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlForStatement(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Language Members
        /// <summary>
        /// The same constant is the builder's TypeId, so the node type and its builder type stay
        /// matched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ForStatement;

        /// <summary>
        /// Exposes the children by fixed index, 0 For through 4 LoopBody, in declaration order. Any
        /// other index, negative ones included, falls through the switch to the exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.For);
                case 1:
                    return slot.Fill(this.NameList);
                case 2:
                    return slot.Fill(this.AsIn);
                case 3:
                    return slot.Fill(this.ForBody);
                case 4:
                    return slot.Fill(this.LoopBody);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        #endregion

        #region Visits

        /// <summary>
        /// The factory is created on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlForStatement, SqlForStatement.Builder> Factory => factory ??= new NodeFactory();
        private static NodeFactory factory;
        /// <summary>
        /// The key this type's serializer reports; it differs from the key used by
        /// SqlCaseElseStatement.
        /// </summary>
        private const long uniqueKey = 639276723486458339L;

        /// <summary>
        /// Produces error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlForStatement, SqlForStatement.Builder>
        {

            protected override SqlForStatement CreateErrorNode(ref LocationInfo location) => new SqlForStatement(ref location);

            protected override SqlForStatement CreateErrorNode(Sequence text) => new SqlForStatement(text);

            public override SqlForStatement.Builder CreateBuilder(SqlForStatement node) => new SqlForStatement.Builder(node);
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlForStatement>
        {
            public override long Key => SqlForStatement.uniqueKey;

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlForStatement node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.NameList);
                ctx.Write(node.AsIn);
                ctx.Write(node.ForBody);
                ctx.Write(node.LoopBody);
            }

            protected override SqlForStatement CreateObject(SerializerContext ctx)
            {
                // Reads in write order and calls the non-validating constructor, so no null check
                // runs on deserialization. A child of the wrong type fails at its cast.
                return new SqlForStatement
                    ((SqlKeyword)ctx.Read(), (SqlNameList)ctx.Read(), (SqlAsInKeyword)ctx.Read(), (SqlBaseForBody)ctx.Read(), (SqlBaseLoopBody)ctx.Read(), 0);
            }
        }
        #endregion

        #region Copy

        /// <summary>
        /// Each argument left null keeps the current child, so a child can be swapped but never
        /// cleared. Example: Copy(loopBody: b) returns a node that shares For, NameList, AsIn and
        /// ForBody with this one and has b as its body. A given asIn kind becomes a new keyword
        /// node with default Comments. TrackCopy then records the link between the result and its
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlForStatement Copy(SqlNameList nameList = null, AsInKeyword? asIn = null, SqlBaseForBody forBody = null, SqlBaseLoopBody loopBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlForStatement result = SqlEmit.Instance.CreateForStatement(
                this.For,
                nameList ?? this.NameList,
                asIn == null ? this.AsIn : SqlEmit.Instance.AsInKeyword(asIn.Value, default(Comments)),
                forBody ?? this.ForBody,
                loopBody ?? this.LoopBody);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer context over every child, For included, and rebuilds the statement
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateForStatement(
                ctx.Apply(this.For), ctx.Apply(this.NameList), ctx.Apply(this.AsIn), ctx.Apply(this.ForBody), ctx.Apply(this.LoopBody));
        }
        #endregion

        #region Builder

        /// <summary>
        /// Holds the editable children of a FOR statement. The FOR keyword is not held; with an
        /// origin it comes back through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlForStatement>
        {

            /// <summary>
            /// Member fields can hold either a finished node or a nested builder, as the SetBuilder
            /// and Builder uses below show.
            /// </summary>
            private Member<SqlNameList> nameList;
            /// <summary>
            /// A plain value rather than a Member, so its setter must call SetModified itself.
            /// </summary>
            private AsInKeyword asIn;
            private Member<SqlBaseForBody> forBody;
            private Member<SqlBaseLoopBody> loopBody;

            public Builder(SqlForStatement origin = null) : base(origin)
            {

                if (origin is not null)
                {
                    this.nameList.Value = origin.NameList;
                    // Turns the origin's keyword node into its kind value by a cast.
                    this.asIn = (AsInKeyword)origin.AsIn.Kind;
                    this.forBody.Value = origin.ForBody;
                    this.loopBody.Value = origin.LoopBody;
                }
            }

            public override int TypeId => SqlConstants.ForStatement;

            public SqlNameList NameList
            {
                get => nameList.Value;
                // The throw expression rejects null before SetValue runs, so the stored name list
                // can't be cleared this way.
                set => nameList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NameList value can't be null."), this);
            }

            /// <summary>
            /// Gets or creates a nested builder of the requested node type through the factory. The
            /// member is passed by ref so the nested builder is stored in this builder's own field.
            /// </summary>
            public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref nameList);

            /// <summary>
            /// Shortcut that uses the default SqlNameList factory and builder.
            /// </summary>
            public SqlNameList.Builder GetNameListBuilder() => GetNameListBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);

            /// <summary>
            /// Installs an existing builder. The cast to the base member type is needed because the
            /// builder's generic parameter is the more specific TNode.
            /// </summary>
            public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
                => nameList.SetBuilder((IAstBuilder<SqlNameList>)builder, this);

            /// <summary>
            /// The ref-returning lambda gives the proxy direct access to this builder's field, not
            /// to a copy of it.
            /// </summary>
            public MemberProxy<SqlNameList> GetNameListSlot()
                => CreateMemberProxy<Builder, SqlNameList>(this, b => ref b.nameList);

            public AsInKeyword AsIn
            {
                get => asIn;
                set
                {
                    asIn = value;
                    SetModified();
                }
            }

            public SqlBaseForBody ForBody
            {
                get => forBody.Value;
                // Null is rejected, as for NameList.
                set => forBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ForBody value can't be null."), this);
            }

            /// <summary>
            /// Works as GetNameListBuilder, for the FOR body member.
            /// </summary>
            public TBuilder GetForBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlBaseForBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlBaseForBody, TNode, TBuilder>(factory, ref forBody);

            public void SetForBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlBaseForBody
                => forBody.SetBuilder((IAstBuilder<SqlBaseForBody>)builder, this);

            /// <summary>
            /// Proxy over the forBody field by ref, as for the name list.
            /// </summary>
            public MemberProxy<SqlBaseForBody> GetForBodySlot()
                => CreateMemberProxy<Builder, SqlBaseForBody>(this, b => ref b.forBody);

            public SqlBaseLoopBody LoopBody
            {
                get => loopBody.Value;
                // Null is rejected, as for NameList.
                set => loopBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LoopBody value can't be null."), this);
            }

            /// <summary>
            /// Works as GetNameListBuilder, for the loop body member.
            /// </summary>
            public TBuilder GetLoopBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlBaseLoopBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<SqlBaseLoopBody, TNode, TBuilder>(factory, ref loopBody);

            public void SetLoopBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlBaseLoopBody
                => loopBody.SetBuilder((IAstBuilder<SqlBaseLoopBody>)builder, this);

            public MemberProxy<SqlBaseLoopBody> GetLoopBodySlot()
                => CreateMemberProxy<Builder, SqlBaseLoopBody>(this, b => ref b.loopBody);

            /// <summary>
            /// A pending nested name-list builder wins over the stored value; otherwise the stored
            /// value is used.
            /// </summary>
            protected override SqlForStatement BuildImpl()
            {

                if (Origin is not null)
                {

                    // Copies the origin so its FOR keyword and copy tracking carry over. asIn is
                    // always passed as a value, so Copy always creates a new AS/IN keyword node,
                    // even when the kind is unchanged.
                    return Origin.Copy(
                        ((IBuilder<SqlNameList>)nameList.Builder)?.Build() ?? nameList.Value,
                        asIn,
                        forBody.GetValue(),
                        loopBody.GetValue(),
                        CopyTrackerToken);
                }
                try
                {

                    // Without an origin the statement is emitted fresh; this call takes the
                    // members in a different order from the node's slot order.
                    return SqlEmit.Instance.ForStatement(
                        asIn,
                        forBody.GetValue(),
                        loopBody.GetValue(),
                        ((IBuilder<SqlNameList>)nameList.Builder)?.Build() ?? nameList.Value,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting means a member was never set.
                    // It is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Base class for loops bodies like cursors, while, for, etc.
    /// </summary>
    public abstract class SqlBaseLoopBody : SqlCompound
    {

        #region Node Members

        public const string NodeName = "BaseLoopBody";

        /// <summary>
        /// The statements inside the loop; the constructors here don't check it for null.
        /// </summary>
        public readonly Sequence<ISqlStatement> Statements;

        /// <summary>
        /// Optional END keyword closing the body.
        /// </summary>
        public readonly Option<SqlKeyword> End_;

        /// <summary>
        /// Optional label name that follows END.
        /// </summary>
        public readonly Option<SqlName> EndLabelName;

        #endregion

        #region Visits

        /// <summary>
        /// Each derived body decides how these arguments apply; here END is given as a bool? rather
        /// than as a keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SqlBaseLoopBody CopyBaseLoopBody(Sequence<ISqlStatement> statements, bool? end_, Option<SqlName>? endLabelName, ICopyTrackerTokenSource trackerTokenSource);

        #endregion

        #region Copy
        [ExcludeFromCodeCoverage]
        public SqlBaseLoopBody Copy(Sequence<ISqlStatement> statements = null, bool? end_ = null, Option<SqlName>? endLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes every argument unchanged to the derived type's CopyBaseLoopBody.
            return CopyBaseLoopBody(statements, end_, endLabelName, trackerTokenSource);
        }
        #endregion

        #region Constructors and Factories

        /// <summary>
        /// Stores the members with no validation; derived constructors do any checking that is
        /// needed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBaseLoopBody(Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, Option<SqlName> endLabelName, int __filler) : base(0)
        {
            Statements = statements;
            End_ = end_;
            EndLabelName = endLabelName;
        }

        /// <summary>
        /// Same as the constructor above, but it also keeps a source location and marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBaseLoopBody(ref LocationInfo locationInfo, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, Option<SqlName> endLabelName) : base(ref locationInfo, false)
        {
            Statements = statements;
            End_ = end_;
            EndLabelName = endLabelName;
        }

        /// <summary>
        /// Error-node constructor; Statements, End_ and EndLabelName keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBaseLoopBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlBaseLoopBody(Sequence text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node; the base receives true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBaseLoopBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlBaseLoopBody(PlainAtom node) : base(node)
        {
        }

        #endregion
    }

    /// <summary>
    /// Defines a non expression branch of the Case Statement
    /// </summary>
    public class SqlCaseElseStatement : SqlCompound
    {

        #region Node Members

        public const string NodeName = "CaseElseStatement";

        /// <summary>
        /// The ELSE keyword; Copy and the builder never replace it.
        /// </summary>
        public readonly SqlKeyword Else;

        /// <summary>
        /// The statements that run in the ELSE branch; the public constructors require it to be
        /// non-null.
        /// </summary>
        public readonly Sequence<ISqlStatement> Stats;

        #endregion

        #region Constructors and Factories

        [ExcludeFromCodeCoverage]
        internal SqlCaseElseStatement(SqlKeyword @else, Sequence<ISqlStatement> stats)
          : this(MemberValidation(@else, stats) ? @else : null, stats, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @else, Sequence<ISqlStatement> stats)
        {
            // Else is checked first, so when both are null only "Else" is reported.
            string msg = (object)@else == null ? "Else" : ((object)stats == null ? "Stats" : (string)null);

            if (msg is not null) throw new ArgumentNullException(msg, "SqlCaseElseStatement must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores without checks; the serializer's CreateObject calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseElseStatement(SqlKeyword @else, Sequence<ISqlStatement> stats, int __filler)
          : base(0)
        {

            this.Else = @else;
            this.Stats = stats;
        }

        [ExcludeFromCodeCoverage]
        internal SqlCaseElseStatement(SqlKeyword @else, Sequence<ISqlStatement> stats, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(@else, stats) ? @else : null, stats)
        {
        }

        /// <summary>
        /// Stores with a location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCaseElseStatement(ref LocationInfo locationInfo, SqlKeyword @else, Sequence<ISqlStatement> stats)
          : base(ref locationInfo, false)
        {

            this.Else = @else;
            this.Stats = stats;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCaseElseStatement(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCaseElseStatement(Sequence text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node; Else and Stats stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCaseElseStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCaseElseStatement(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Language Members
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CaseElseStatement;

        /// <summary>
        /// Slot 0 is the keyword. Slot 1 is filled by the sequence itself rather than by slot.Fill,
        /// so the statement list is exposed through the sequence's own Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Else);
                case 1:
                    return this.Stats.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Visits

        /// <summary>
        /// The factory is created on first access and cached, as for SqlForStatement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCaseElseStatement, SqlCaseElseStatement.Builder> Factory => factory ??= new NodeFactory();
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486459757L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCaseElseStatement, SqlCaseElseStatement.Builder>
        {

            protected override SqlCaseElseStatement CreateErrorNode(ref LocationInfo location) => new SqlCaseElseStatement(ref location);

            protected override SqlCaseElseStatement CreateErrorNode(Sequence text) => new SqlCaseElseStatement(text);

            public override SqlCaseElseStatement.Builder CreateBuilder(SqlCaseElseStatement node) => new SqlCaseElseStatement.Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCaseElseStatement>
        {
            public override long Key => SqlCaseElseStatement.uniqueKey;

            protected override void WriteChildren(SqlCaseElseStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Else);
                // The statements are written through the sequence's own serializer. CreateObject
                // reads them back with Sequence<ISqlStatement>.Read in the same position.
                node.Stats.Serialize(ctx);
            }

            protected override SqlCaseElseStatement CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so the members read back are not
                // null-checked.
                return new SqlCaseElseStatement
                    ((SqlKeyword)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), 0);
            }
        }
        #endregion

        #region Copy

        /// <summary>
        /// Only the statement list can be swapped; passing null keeps the current list, and Else is
        /// always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCaseElseStatement Copy(Sequence<ISqlStatement> stats = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlCaseElseStatement result = SqlEmit.Instance.CreateCaseElseStatement(this.Else, stats == null ? this.Stats : stats);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer over both the keyword and the statement sequence, then rebuilds the
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCaseElseStatement(
                ctx.Apply(this.Else), ctx.Apply(this.Stats));
        }
        #endregion

        #region Builder

        /// <summary>
        /// Holds the statement list and a lazily created sequence builder; the ELSE keyword is not
        /// held.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCaseElseStatement>
        {

            private Sequence<ISqlStatement> stats;
            private SequenceBuilder<ISqlStatement> statsBuilder;

            public Builder(SqlCaseElseStatement origin = null) : base(origin)
            {

                if (origin is not null)
                {
                    this.stats = origin.Stats;
                }
            }

            public override int TypeId => SqlConstants.CaseElseStatement;

            /// <summary>
            /// The first access creates a sequence builder seeded from the current stats, and later
            /// accesses return that same builder.
            /// </summary>
            public SequenceBuilder<ISqlStatement> StatsBuilder => statsBuilder ??= this.CreateSequenceBuilder(stats);
            public Sequence<ISqlStatement> Stats
            {
                get => stats;
                // Assigning a list discards any pending sequence builder. Example: edit
                // StatsBuilder, then set Stats = s, and the build uses s and drops those edits.
                set
                {
                    stats = value;
                    SetModified();
                    statsBuilder = null;
                }
            }

            /// <summary>
            /// A pending sequence builder's result wins over the stored list.
            /// </summary>
            protected override SqlCaseElseStatement BuildImpl()
            {

                if (Origin is not null)
                {

                    // With an origin, Copy keeps its ELSE keyword and records copy tracking.
                    return Origin.Copy(
                        statsBuilder?.Build() ?? stats,
                        CopyTrackerToken);
                }
                try
                {

                    // Without an origin a fresh node is emitted from the statements and comments
                    // alone. An ArgumentNullException from emitting, such as for unset stats,
                    // becomes a missing-member exception.
                    return SqlEmit.Instance.CaseElseStatement(
                        statsBuilder?.Build() ?? stats,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
