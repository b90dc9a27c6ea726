/*
 * Defines two generated syntax-tree node types for a T-SQL restore statement: a standby recovery
 * clause made of a keyword, an operator and a value expression with an optional following recovery
 * option, and a WITH keyword followed by a comma-separated list of restore options. Each node
 * keeps its children in readonly fields and exposes them by index through GetSlot, whose order
 * matches the serializer's write order and the constructor's read order. Copy, Replace and the
 * Builder all make new nodes through TSqlEmit.Instance rather than changing an existing node. A
 * nested NodeFactory makes error nodes and builders, and a nested Serializer, exported for
 * composition, writes and reads the children under a fixed type key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using boolean = System.Boolean;

namespace Miberia.Transact.Sql.Ast
{
    #region Constructs

    #region TSqlStandByClause - A
    public class TSqlStandByClause : TSqlRestoreRecoveryOption
    {
        /// <summary>
        /// Node name string for this clause; AstType uses the separate numeric
        /// TSqlConstants.StandByClause instead.
        /// </summary>
        public const string NodeName = "StandByClause";

        /// <summary>
        /// Created on first access to Factory and kept for the life of the process.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type to the serializer; changing it would stop data written earlier
        /// from being matched to this type.
        /// </summary>
        private const long uniqueKey = 639276723842388042L;

        /// <summary>
        /// The First and After attributes give the member order Standby, Equal, Value, the same
        /// order GetSlot, WriteChildren and CreateObject use.
        /// </summary>
        [Zenletia.Common.AST.Compound.First()]
        public readonly TSqlKeyword Standby;

        [Zenletia.Common.AST.Compound.After("Standby")]
        public readonly SqlOperator Equal;

        [Zenletia.Common.AST.Compound.After("Equal")]
        public readonly SqlExpr Value;

        #region TSqlStandByClause constructor methods

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null member throws before any
        /// chained constructor or base constructor runs; it returns true or throws, so the ternary
        /// always passes standby through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlStandByClause(TSqlKeyword standby, SqlOperator equal, SqlExpr value, Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption> recoveryOption) : this(MemberValidation(standby, equal, value) ? standby : null, equal, value, recoveryOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static boolean MemberValidation(TSqlKeyword standby, SqlOperator equal, SqlExpr value)
        {
            // Members are checked in declared order and only the first null is reported, so with
            // both Standby and Value null the exception names "Standby".
            string nullMemberName = standby is null ? "Standby" : equal is null ? "Equal" : value is null ? "Value" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "TSqlStandByClause must not contain null members.");
            }

            return true;
        }
        
        /// <summary>
        /// The unused int parameter gives this unchecked overload a signature apart from the
        /// internal validating one; the serializer calls it directly, so deserialized nodes skip
        /// the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlStandByClause(TSqlKeyword standby, SqlOperator equal, SqlExpr value, Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption> recoveryOption, int __filler) : base(recoveryOption, 0)
        {
            Standby = standby;
            Equal = equal;
            Value = value;
        }

        /// <summary>
        /// Same check as the other internal constructor, but the node also records a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlStandByClause(TSqlKeyword standby, SqlOperator equal, SqlExpr value, Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption> recoveryOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(standby, equal, value) ? standby : null, equal, value, recoveryOption)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlStandByClause(ref LocationInfo locationInfo, TSqlKeyword standby, SqlOperator equal, SqlExpr value, Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption> recoveryOption) : base(ref locationInfo, recoveryOption)
        {
            Standby = standby;
            Equal = equal;
            Value = value;
        }
        
        /// <summary>
        /// Builds a node with only a location and an error flag, leaving every member field null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlStandByClause(ref LocationInfo locationInfo, boolean isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw atoms of text, used by NodeFactory when the input could not be
        /// parsed into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlStandByClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag, so a node built here is always marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlStandByClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlStandByClause(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.StandByClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 3 is the inherited RecoveryOption; adding or reordering a member means
            // changing this switch, SlotCount, WriteChildren and CreateObject together.
            switch (index)
            {
                case 0: return slot.Fill(Standby);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(Value);
                case 3: return RecoveryOption.Fill(ref slot);
                // Any index outside 0 to 3 throws, so callers must stay below SlotCount.
                default:throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 4; }
        }

        #region Static factory reference
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<TSqlStandByClause, Builder> Factory
        {
            // The static field is filled on first access; later calls return the same NodeFactory.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copy/Replace code

        [ExcludeFromCodeCoverage]
        protected override TSqlRestoreRecoveryOption CopyRestoreRecoveryOption(Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption>? recoveryOption, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for value makes Copy keep the current Value, so only the recovery
            // option can change through this path.
            return Copy(null, recoveryOption, trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        protected override TSqlRestoreOption CopyRestoreOption(Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption>? recoveryOption, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, recoveryOption, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlStandByClause Copy(SqlExpr value = null, Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption>? recoveryOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null value keeps the current one, so Copy cannot clear Value; recoveryOption is a
            // nullable Option so that "not given" keeps RecoveryOption while a given Option, even
            // an empty one, replaces it.
            var result = TSqlEmit.Instance.CreateStandByClause(Standby, Equal, value ?? Value, recoveryOption.HasValue ? recoveryOption.Value : RecoveryOption);
            // Records the new node as a copy of this one through the token source given, which may
            // be null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every member including Standby and Equal passes through the replacer,
            // so any child can be swapped.
            return TSqlEmit.Instance.CreateStandByClause(ctx.Apply(Standby), ctx.Apply(Equal), ctx.Apply(Value), ctx.Apply(RecoveryOption));
        }
        #endregion

        #region NodeFactory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlStandByClause, Builder>
        {
            /// <summary>
            /// Both overloads return error nodes so the generic factory can stand in a node of this
            /// exact type where parsing failed.
            /// </summary>
            protected override TSqlStandByClause CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlStandByClause(ref location);
            }

            protected override TSqlStandByClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlStandByClause(text);
            }

            public override Builder CreateBuilder(TSqlStandByClause node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlStandByClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlStandByClause node, SerializerContext ctx)
            {
                // Write order is Standby, Equal, Value, then the option; CreateObject must read in
                // exactly this order.
                ctx.Write(node.Standby);
                ctx.Write(node.Equal);
                ctx.Write(node.Value);
                node.RecoveryOption.Serialize(ctx);
            }

            protected override TSqlStandByClause CreateObject(SerializerContext ctx)
            {
                // Reads and casts children in write order and wraps them through the unchecked
                // constructor, so a stream holding a different type at a position fails at the
                // cast.
                return new TSqlStandByClause((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), Zenletia.Common.AST.Option<TSqlRestoreRecoveryOption>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder class
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlStandByClause>
        {
            /// <summary>
            /// Only Value and RecoveryOption are held here; Standby and Equal come from the origin
            /// when copying and are not passed when building a fresh node.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> value;

            private BaseBuilder.Member<TSqlRestoreRecoveryOption> recoveryOption;

            public Builder(TSqlStandByClause origin = null)
                : base(origin)
            {
                // A builder with no origin starts empty, and BuildImpl then emits a fresh node
                // instead of copying.
                if (origin == null)
                {
                    return;
                }

                value.Value = origin.Value;

                // RecoveryOption is copied only when present, so an empty option leaves the
                // member's default value.
                if (origin.RecoveryOption.HasValue)
                {
                    recoveryOption.Value = origin.RecoveryOption.Value;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.StandByClause; }
            }

            public SqlExpr Value
            {
                get { return value.Value; }
                // Null is rejected at once, while RecoveryOption below accepts null because that
                // member is optional.
                set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the Value member made by the given factory, so edits can
                // go through a child builder in place of a finished node.
                return GetBuilder(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                value.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own member storage.
                return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.value);
            }

            public TSqlRestoreRecoveryOption RecoveryOption
            {
                get { return recoveryOption.Value; }
                set { recoveryOption.SetValue(value, this); }
            }

            public TBuilder GetRecoveryOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlRestoreRecoveryOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref recoveryOption);
            }

            public void SetRecoveryOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlRestoreRecoveryOption
            {
                recoveryOption.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot()
            {
                return CreateMemberProxy<Builder, TSqlRestoreRecoveryOption>(this, static builder => ref builder.recoveryOption);
            }

            protected override TSqlStandByClause BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin the node is copied, and the option is always wrapped in
                    // Option.New, so even a null result is given as an explicit option and
                    // replaces the origin's one instead of keeping it.
                    var copy = Origin.Copy(value.GetValue(), Zenletia.Common.AST.Option.New(recoveryOption.Builder?.Build() ?? recoveryOption.Value), CopyTrackerToken);
                    return copy;
                }

                try
                {
                    // A child builder, when set, wins over a directly set node; the builder's
                    // comments go onto the new node.
                    return TSqlEmit.Instance.StandByClause(value.GetValue(), recoveryOption.Builder?.Build() ?? recoveryOption.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null argument from the emitter is turned into a missing-member error for
                    // this builder.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
    #endregion

    #region TSqlWithRestoreOption - A
    public class TSqlWithRestoreOption : TSqlCompound
    {
        /// <summary>
        /// Node name string for this node; AstType uses TSqlConstants.WithRestoreOption instead.
        /// </summary>
        public const string NodeName = "WithRestoreOption";

        private static NodeFactory factory;

        /// <summary>
        /// Serializer type key for this node; it must differ from the key of every other node type.
        /// </summary>
        private const long uniqueKey = 639276723842389119L;

        public readonly SqlKeyword With;

        /// <summary>
        /// Restore options interleaved with comma separators, held as one sequence child.
        /// </summary>
        public readonly Sequence<TSqlRestoreOption, SqlComma> RestoreOption;

        #region TSqlWithRestoreOption constructor methods

        [ExcludeFromCodeCoverage]
        internal TSqlWithRestoreOption(SqlKeyword with, Sequence<TSqlRestoreOption, SqlComma> restoreOption) : this(MemberValidation(with, restoreOption) ? with : null, restoreOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static boolean MemberValidation(SqlKeyword with, Sequence<TSqlRestoreOption, SqlComma> restoreOption)
        {
            // With is checked before RestoreOption, so when both are null only "With" is named.
            string nullMemberName = with is null ? "With" : restoreOption is null ? "RestoreOption" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "TSqlWithRestoreOption must not contain null members.");
            }

            return true;
        }
        
        /// <summary>
        /// Unchecked overload told apart by the int parameter; the serializer uses it to rebuild
        /// nodes without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithRestoreOption(SqlKeyword with, Sequence<TSqlRestoreOption, SqlComma> restoreOption, int __filler) : base(0)
        {
            With = with;
            RestoreOption = restoreOption;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlWithRestoreOption(SqlKeyword with, Sequence<TSqlRestoreOption, SqlComma> restoreOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(with, restoreOption) ? with : null, restoreOption)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so a node made from members is not an error node, unlike
        /// the location-only constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithRestoreOption(ref LocationInfo locationInfo, SqlKeyword with, Sequence<TSqlRestoreOption, SqlComma> restoreOption) : base(ref locationInfo, false)
        {
            With = with;
            RestoreOption = restoreOption;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlWithRestoreOption(ref LocationInfo locationInfo, boolean isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithRestoreOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithRestoreOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithRestoreOption(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.WithRestoreOption; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(With);
                // The sequence fills the slot itself, so the whole comma-separated list sits at
                // index 1.
                case 1: return RestoreOption.Fill(ref slot);
                default:throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Two slots: the keyword and the option list.
            get { return 2; }
        }

        #region Static factory reference
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlWithRestoreOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copy/Replace code

        [ExcludeFromCodeCoverage]
        public TSqlWithRestoreOption Copy(Sequence<TSqlRestoreOption, SqlComma> restoreOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current list, so Copy cannot replace it with null.
            var result = TSqlEmit.Instance.CreateWithRestoreOption(With, restoreOption ?? RestoreOption);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the keyword and the whole sequence, so either may be
            // swapped.
            return TSqlEmit.Instance.CreateWithRestoreOption(ctx.Apply(With), ctx.Apply(RestoreOption));
        }
        #endregion

        #region NodeFactory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlWithRestoreOption, Builder>
        {
            protected override TSqlWithRestoreOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithRestoreOption(ref location);
            }

            protected override TSqlWithRestoreOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithRestoreOption(text);
            }

            public override Builder CreateBuilder(TSqlWithRestoreOption node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlWithRestoreOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlWithRestoreOption node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                // The sequence writes itself after the keyword; CreateObject reads it back with
                // Sequence.Read in the same place.
                node.RestoreOption.Serialize(ctx);
            }

            protected override TSqlWithRestoreOption CreateObject(SerializerContext ctx)
            {
                return new TSqlWithRestoreOption((SqlKeyword)ctx.Read(), Sequence<TSqlRestoreOption, SqlComma>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder class
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlWithRestoreOption>
        {
            private Sequence<TSqlRestoreOption, SqlComma> restoreOption;

            /// <summary>
            /// Made lazily from the current sequence and dropped when RestoreOption is set, so at
            /// most one source of the list is live.
            /// </summary>
            private SequenceBuilder<TSqlRestoreOption, SqlComma> restoreOptionBuilder;

            public Builder(TSqlWithRestoreOption origin = null)
                : base(origin)
            {
                if (origin == null)
                {
                    return;
                }

                restoreOption = origin.RestoreOption;
            }

            public override int TypeId
            {
                get { return TSqlConstants.WithRestoreOption; }
            }

            public SequenceBuilder<TSqlRestoreOption, SqlComma> RestoreOptionBuilder
            {
                // The first call builds a sequence builder over the current list; later calls
                // return the same one until RestoreOption is set again.
                get { return restoreOptionBuilder ?? (restoreOptionBuilder = CreateSequenceBuilder(restoreOption)); }
            }

            public Sequence<TSqlRestoreOption, SqlComma> RestoreOption
            {
                get { return restoreOption; }
                set
                {
                    restoreOption = value;
                    // Marks the builder changed and clears the sequence builder, so BuildImpl uses
                    // the new list instead of stale edits made through the old builder.
                    SetModified();
                    restoreOptionBuilder = null;
                }
            }

            protected override TSqlWithRestoreOption BuildImpl()
            {
                if (Origin != null)
                {
                    // Edits made through RestoreOptionBuilder win over the stored sequence; if
                    // neither was touched, the origin's list is copied back.
                    var copy = Origin.Copy(restoreOptionBuilder?.Build() ?? restoreOption, CopyTrackerToken);
                    return copy;
                }

                try
                {
                    // Without an origin a fresh node is emitted from the list and the builder's
                    // comments.
                    return TSqlEmit.Instance.WithRestoreOption(restoreOptionBuilder?.Build() ?? restoreOption, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null list from the emitter is reported as a missing member of this
                    // builder.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
    #endregion

    #endregion
}
