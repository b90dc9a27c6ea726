/*
 * Defines three composite SQL syntax-tree nodes and one punctuator token. These are a WITH list of
 * aliased aggregate functions, a PRESERVE ROWS commit action and a PRIMARY KEY constraint. Each
 * composite node follows the same pattern: validating constructors reject null members, child
 * slots are exposed by index, a lazily created factory makes error nodes and builders, and a
 * nested serializer writes and reads the children in a fixed order. Copies and replacements are
 * created through SqlEmit.Instance, and builders either copy an origin node or ask SqlEmit for a
 * fresh one. The punctuator stores its kind in a 16-bit field and compares by kind alone.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.AnsiSql.AST
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Composite node holding the WITH keyword followed by a comma-separated sequence of aliased
    /// aggregate functions; both members are required when built through the validating
    /// constructors.
    /// </summary>
    public class SqlWithAggregateFunctionList : SqlCompound
    {
        public readonly SqlKeyword With; /*Name: WITH, Assigned: 1*/
        public readonly Sequence<SqlAliasedAggregateFunction, SqlComma> AggrFunctionList;
        public const string NodeName = "WithAggregateFunctionList";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlWithAggregateFunctionList(SqlKeyword @with, Sequence<SqlAliasedAggregateFunction, SqlComma> aggrFunctionList)
                                                  : this(MemberValidation(@with, aggrFunctionList) ? @with : null, aggrFunctionList, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with, Sequence<SqlAliasedAggregateFunction, SqlComma> aggrFunctionList)
        {
            // With is tested before AggrFunctionList, so when both are null the exception names
            // With only.
            var memberName = @with is null ? nameof(With) : aggrFunctionList is null ? nameof(AggrFunctionList) : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, $"{nameof(SqlWithAggregateFunctionList)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the internal two-argument
        /// one; this path stores members without the null check and is the one
        /// Serializer.CreateObject uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlWithAggregateFunctionList(SqlKeyword @with, Sequence<SqlAliasedAggregateFunction, SqlComma> aggrFunctionList, int __filler)
                                              : base(0)
        {
            With = @with;
            AggrFunctionList = aggrFunctionList;
        }

        /// <summary>
        /// Same null check as the two-argument constructor, but records source location instead of
        /// passing 0 to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlWithAggregateFunctionList(SqlKeyword @with, Sequence<SqlAliasedAggregateFunction, SqlComma> aggrFunctionList, ref LocationInfo locationInfo)
                                                  : this(ref locationInfo, MemberValidation(@with, aggrFunctionList) ? @with : null, aggrFunctionList)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlWithAggregateFunctionList(ref LocationInfo locationInfo, SqlKeyword @with, Sequence<SqlAliasedAggregateFunction, SqlComma> aggrFunctionList)
                                              : base(ref locationInfo)
        {
            With = @with;
            AggrFunctionList = aggrFunctionList;
        }

        /// <summary>
        /// Passes isError through so a caller can build a node with a location whose error state it
        /// chooses, leaving both members unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlWithAggregateFunctionList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds a node from raw atom text, leaving With and AggrFunctionList null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlWithAggregateFunctionList(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor used by NodeFactory: the location is kept, isError is forced to
        /// true and members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlWithAggregateFunctionList(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlWithAggregateFunctionList(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.WithAggregateFunctionList; }
        }

        /// <summary>
        /// Maps slot 0 to the WITH keyword and slot 1 to the function list; any other index throws,
        /// which must stay in step with SlotCount returning 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(@With);
                // The sequence fills the slot itself rather than being passed as a single child,
                // since it carries both items and separators.
                case 1: return AggrFunctionList.Fill(ref slot);

                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Created on first access and reused afterwards for every later call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlWithAggregateFunctionList, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Supplies error nodes for both location-based and text-based failures and wraps an
        /// existing node in a Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWithAggregateFunctionList, Builder>
        {
            protected override SqlWithAggregateFunctionList CreateErrorNode(ref LocationInfo location) { return new SqlWithAggregateFunctionList(ref location); }
            protected override SqlWithAggregateFunctionList CreateErrorNode(Sequence<PlainAtom> text) { return new SqlWithAggregateFunctionList(text); }
            public override Builder CreateBuilder(SqlWithAggregateFunctionList node) { return new Builder(node); }
        }

        /// <summary>
        /// Keeps this node's With keyword and substitutes only the list when one is given; passing
        /// null reuses the current AggrFunctionList, so Copy() with no arguments rebuilds an equal
        /// node and records the copy through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlWithAggregateFunctionList Copy(Sequence<SqlAliasedAggregateFunction, SqlComma> aggrFunctionList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var value1 = SqlEmit.Instance.CreateWithAggregateFunctionList(@With, aggrFunctionList ?? AggrFunctionList);
            TrackCopy(value1, trackerTokenSource);
            return value1;
        }

        /// <summary>
        /// Unlike Copy, the replacer context is applied to both members, so the WITH keyword can be
        /// swapped as well.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateWithAggregateFunctionList(ctx.Apply(@With), ctx.Apply(AggrFunctionList));
        }


        #region Serialization

        /// <summary>
        /// Exported as a serializer delegate through composition; Key ties stored data to this node
        /// type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithAggregateFunctionList>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlWithAggregateFunctionList node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order is the contract with CreateObject: keyword first, then the sequence.
                ctx.Write(node.With);
                node.AggrFunctionList.Serialize(ctx);
            }

            /// <summary>
            /// Reads the keyword and then the sequence, matching WriteChildren, and uses the filler
            /// constructor so deserialized members skip the null check.
            /// </summary>
            protected override SqlWithAggregateFunctionList CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) { return new SqlWithAggregateFunctionList((SqlKeyword)ctx.Read(), Sequence<SqlAliasedAggregateFunction, SqlComma>.Read(ctx), 0); }
        }
        private const long uniqueKey = 639276723486355609L;
        #endregion
        #region Builder

        /// <summary>
        /// Mutable counterpart used to edit or create the node; only the function list can be
        /// changed, the WITH keyword comes from the origin or from SqlEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithAggregateFunctionList>
        {
            private Sequence<SqlAliasedAggregateFunction, SqlComma> aggrFunctionList;
            /// <summary>
            /// Created lazily from aggrFunctionList; when present, its output takes precedence over
            /// aggrFunctionList in BuildImpl.
            /// </summary>
            private SequenceBuilder<SqlAliasedAggregateFunction, SqlComma> aggrFunctionListBuilder;
            public Builder(SqlWithAggregateFunctionList origin = null) : base(origin)
            {
                if (origin != null) {
                    aggrFunctionList = origin.AggrFunctionList;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.WithAggregateFunctionList; }
            }

            /// <summary>
            /// First access seeds the builder from the current list, so edits made through it start
            /// from the origin's items.
            /// </summary>
            public SequenceBuilder<SqlAliasedAggregateFunction, SqlComma> AggrFunctionListBuilder
            {
                get
                {
                    return aggrFunctionListBuilder
                           ?? (aggrFunctionListBuilder = CreateSequenceBuilder(aggrFunctionList));
                }
            }

            public Sequence<SqlAliasedAggregateFunction, SqlComma> AggrFunctionList
            {
                get
                {
                    return aggrFunctionList;
                }
                // Assigning a whole list marks the builder modified and drops any sequence
                // builder, otherwise the stale sequence builder would override this value at build
                // time.
                set
                {
                    aggrFunctionList = value;
                    SetModified();
                    aggrFunctionListBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the result is a copy that keeps the origin's WITH keyword; without
            /// one, SqlEmit creates the node with the collected comments.
            /// </summary>
            protected override SqlWithAggregateFunctionList BuildImpl()
            {
                if (Origin != null) {
                    // The sequence builder's result wins when one was created; otherwise the
                    // stored list, which may still be the origin's own list, is used.
                    return Origin.Copy(aggrFunctionListBuilder?.Build() ?? aggrFunctionList, CopyTrackerToken);
                }
                try {
                    // A missing list surfaces from SqlEmit as ArgumentNullException and is
                    // rethrown as the builder's missing-member exception.
                    return SqlEmit.Instance.WithAggregateFunctionList(aggrFunctionListBuilder?.Build() ?? aggrFunctionList, base.Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }

        #endregion
    }

    /// <summary>
    /// Commit action made of the PRESERVE and ROWS keywords; it has no other content, so its
    /// builder has nothing to set.
    /// </summary>
    public class SqlPreserveCommitAction : SqlCompound, ISqlCommitAction
    {
        public readonly SqlKeyword Preserve, /*Name: Preserve, Assigned: 1*/
                                   Rows;
        public const string NodeName = "PreserveCommitAction";
        /// <summary>
        /// Gets the friendly name of this element in case that it is
        /// the Ast itself or the root of a composition.
        /// </summary>
        public string GetFriendlyName() {
            // Returns fixed text whatever keyword atoms the node holds, including an error node
            // whose members are null.
            return "PRESERVE ROWS";
        }

        /// <summary>
        /// Throws ArgumentNullException naming Preserve first, then Rows, before the base
        /// constructor runs; the ternary always yields preserve when it returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPreserveCommitAction(SqlKeyword preserve, SqlKeyword rows)
                                             : this(MemberValidation(preserve, rows) ? preserve : null, rows, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword preserve, SqlKeyword rows)
        {
            var memberName = preserve is null ? nameof(Preserve) : rows is null ? nameof(Rows) : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, $"{nameof(SqlPreserveCommitAction)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Filler-distinguished constructor that stores both keywords without validation; used by
        /// deserialization.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPreserveCommitAction(SqlKeyword preserve, SqlKeyword rows, int __filler)
                                              : base(0)
        {
            Preserve = preserve;
            Rows = rows;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPreserveCommitAction(SqlKeyword preserve, SqlKeyword rows, ref LocationInfo locationInfo)
                                              : this(ref locationInfo, MemberValidation(preserve, rows) ? preserve : null, rows)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPreserveCommitAction(ref LocationInfo locationInfo, SqlKeyword preserve, SqlKeyword rows)
                                              : base(ref locationInfo)
        {
            Preserve = preserve;
            Rows = rows;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPreserveCommitAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPreserveCommitAction(Sequence<PlainAtom> text) : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPreserveCommitAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPreserveCommitAction(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.PreserveCommitAction; }
        }

        /// <summary>
        /// Slot 0 is PRESERVE and slot 1 is ROWS; other indexes throw, matching SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Preserve);
                case 1: return slot.Fill(Rows);

                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlPreserveCommitAction, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPreserveCommitAction, Builder>
        {
            protected override SqlPreserveCommitAction CreateErrorNode(ref LocationInfo location) { return new SqlPreserveCommitAction(ref location); }
            protected override SqlPreserveCommitAction CreateErrorNode(Sequence<PlainAtom> text) { return new SqlPreserveCommitAction(text); }
            public override Builder CreateBuilder(SqlPreserveCommitAction node) { return new Builder(node); }
        }

        /// <summary>
        /// Rebuilds the node from its current keywords through SqlEmit and records the copy with
        /// the optional tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPreserveCommitAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var value = SqlEmit.Instance.CreatePreserveCommitAction(Preserve, Rows);
            TrackCopy(value, trackerTokenSource);
            return value;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Both keywords pass through the replacer context, so either can be swapped.
            return SqlEmit.Instance.CreatePreserveCommitAction(ctx.Apply(Preserve), ctx.Apply(Rows));
        }


        #region Serialization

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPreserveCommitAction>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlPreserveCommitAction node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Preserve);
                ctx.Write(node.Rows);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read yields Preserve and the
            /// second Rows, matching the order in WriteChildren.
            /// </summary>
            protected override SqlPreserveCommitAction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) { return new SqlPreserveCommitAction((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0); }
        }
        private const long uniqueKey = 639276723486356692L;
        #endregion
        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPreserveCommitAction>
        {
            public Builder(SqlPreserveCommitAction origin = null) : base(origin) { }

            public override int TypeId
            {
                get { return SqlConstants.PreserveCommitAction; }
            }

            /// <summary>
            /// With an origin the builder returns a tracked copy; otherwise SqlEmit produces the
            /// node from the accumulated comments alone.
            /// </summary>
            protected override SqlPreserveCommitAction BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.PreserveCommitAction(base.Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }

        #endregion
    }
    /// <summary>
    /// Primary-key form of a unique specification, made of the PRIMARY and KEY keywords.
    /// </summary>
    [GrammarElement("PRIMARY KEY COLUMN", true, false), Category("DDL Content", true, false)]
    public class SqlPrimaryKey : SqlUniqueSpecification
    {
        public readonly SqlKeyword Primary, /*Name: PRIMARY, Assigned: 1*/
                                   Key;      /*Name: KEY, Assigned: 1*/
        public const string NodeName = "PrimaryKey";
        /// <summary>
        /// Fixed constraint type, so code that switches on ConstraintType sees a primary key
        /// regardless of keyword contents.
        /// </summary>
        public override SqlConstraintType ConstraintType { get { return SqlConstraintType.PrimaryKey; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPrimaryKey(SqlKeyword primary, SqlKeyword key)
                                  : this(MemberValidation(primary, key) ? primary : null, key, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword primary, SqlKeyword key)
        {
            // Primary is reported before Key when both are null.
            var memberName = primary is null ? nameof(Primary) : key is null ? nameof(Key) : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, $"{nameof(SqlPrimaryKey)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the keywords without checks; the int parameter only selects this overload and is
        /// what the serializer calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrimaryKey(SqlKeyword primary, SqlKeyword key, int __filler)
                                   : base(0)
        {
            Primary = primary;
            Key = key;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPrimaryKey(SqlKeyword primary, SqlKeyword key, ref LocationInfo locationInfo)
                                   : this(ref locationInfo, MemberValidation(primary, key) ? primary : null, key)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrimaryKey(ref LocationInfo locationInfo, SqlKeyword primary, SqlKeyword key)
                                   : base(ref locationInfo)
        {
            Primary = primary;
            Key = key;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrimaryKey(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPrimaryKey(Sequence<PlainAtom> text) : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPrimaryKey(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPrimaryKey(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.PrimaryKey; }
        }

        /// <summary>
        /// Slot 0 is PRIMARY and slot 1 is KEY; any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Primary);
                case 1: return slot.Fill(Key);

                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlPrimaryKey, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPrimaryKey, Builder>
        {
            protected override SqlPrimaryKey CreateErrorNode(ref LocationInfo location) { return new SqlPrimaryKey(ref location); }
            protected override SqlPrimaryKey CreateErrorNode(Sequence<PlainAtom> text) { return new SqlPrimaryKey(text); }
            public override Builder CreateBuilder(SqlPrimaryKey node) { return new Builder(node); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPrimaryKey Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Reuses the existing keyword atoms and tracks the copy when a token source is given.
            var value = SqlEmit.Instance.CreatePrimaryKey(Primary, Key);
            TrackCopy(value, trackerTokenSource);
            return value;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreatePrimaryKey(ctx.Apply(Primary), ctx.Apply(Key));
        }


        #region Serialization

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPrimaryKey>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlPrimaryKey node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Primary);
                ctx.Write(node.Key);
            }

            protected override SqlPrimaryKey CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Reads PRIMARY then KEY, in the same order WriteChildren wrote them.
                return new SqlPrimaryKey((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723486357800L;
        #endregion
        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPrimaryKey>
        {
            public Builder(SqlPrimaryKey origin = null) : base(origin) { }

            public override int TypeId
            {
                get { return SqlConstants.PrimaryKey; }
            }

            /// <summary>
            /// Copies the origin if there is one; otherwise SqlEmit supplies the node with the
            /// builder's comments, and a null-argument failure becomes a missing-member exception.
            /// </summary>
            protected override SqlPrimaryKey BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.PrimaryKey(base.Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }

        #endregion
    }

    /// <summary>
    /// Leaf token for a punctuation mark; the Punctuator enum value is passed to the base atom as
    /// an int and stored here as a ushort.
    /// </summary>
    public class SqlPunctuator : SqlAtom, ISqlSynAtom
    {
        /// <summary>
        /// Only the low 16 bits of a kind are kept, so Punctuator values must fit in 0 to 65535 to
        /// survive the cast in SetKind.
        /// </summary>
        private ushort kind;

        protected SqlPunctuator() : base() { }

        internal SqlPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md) { }

        internal SqlPunctuator(Punctuator kind, ref AtomMetadata md) : base((int)kind, ref md) { }

        internal SqlPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

        /// <summary>
        /// Lets a Punctuator enum value be used directly where a node is expected; the node is
        /// created through SqlEmit with empty comments.
        /// </summary>
        public static implicit operator SqlPunctuator(Punctuator value)
        {
            return SqlEmit.Instance.Punctuator(value, default(Comments));
        }

        #region Excluded

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.Punctuator; }
        }

        /// <summary>
        /// Computed once per type when the class is initialized, then returned by NodeIndex for
        /// every instance.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Retrieves the index of the property that holds the atoms
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {

                return nodeIndex;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Punctuator Kind
        {
            get { return (Punctuator)this.kind; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return this.kind; }
        }

        /// <summary>
        /// Stores the kind and, only when getText is true, returns its text form; with false it
        /// returns null and skips the text lookup.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // A value of 65536 would be stored as 0 here, since the cast keeps only the low 16
            // bits.
            this.kind = (ushort)value;
            if (!getText)
                return null;
            return EnumValues.ToText((Punctuator)this.kind);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var node = other as SqlPunctuator;
            // Equality looks at kind only, so two punctuators with different text or comments but
            // the same kind compare equal; null or a different node type gives false.
            return (node != null && node.kind == this.kind);
        }

        #endregion

        #region Serialization

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlPunctuator>
        {
            /// <summary>
            /// Creates the node through the protected parameterless constructor, so its kind starts
            /// at 0.
            /// </summary>
            protected override SqlPunctuator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlPunctuator();
            }

            public override long Key { get { return uniqueKey; } }
        }
        private const long uniqueKey = 639276723486652440L;
        #endregion
    }
}
