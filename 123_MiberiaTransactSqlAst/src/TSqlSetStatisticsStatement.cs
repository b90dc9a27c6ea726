/*
 * Represents a T-SQL SET STATISTICS statement as an immutable syntax node with four children: the
 * SET keyword held by the TSqlSetStatement base, the STATISTICS keyword, a comma-separated name
 * list and a trailing expression. The internal constructors check that no child is null and then
 * chain to protected constructors that only assign fields. The serializer and the error paths call
 * those protected constructors directly. GetSlot exposes the children by index in the same order
 * the serializer writes and reads them. New variants come from Copy, Replace or the nested
 * Builder, and all of them go through TSqlEmit.Instance.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlSetStatisticsStatement : TSqlSetStatement
    {
        /// <summary>
        /// The STATISTICS keyword, marked as following Set, which is the keyword stored in the base
        /// class.
        /// </summary>
        [After("Set")]
        public readonly SqlKeyword Statistics;
        /// <summary>
        /// Names separated by commas, held as a Sequence whose element and separator types are
        /// SqlName and SqlComma.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> Value;
        public readonly SqlExpr Argument;

        public const string NodeName = "SetStatisticsStatement";

        #region Original constructors

        internal TSqlSetStatisticsStatement(SqlKeyword @set, SqlKeyword statistics, Sequence<SqlName, SqlComma> value, SqlExpr argument)
            : this((MemberValidation(@set, statistics, value, argument)) ? @set : null, statistics, value, argument, 0)
        {
        }

        /// <summary>
        /// Checks the children in the order Set, Statistics, Value, Argument and reports only the
        /// first null one. For example, when both Value and Argument are null, the exception names
        /// Value.
        /// </summary>
        private static bool MemberValidation(SqlKeyword @set, SqlKeyword statistics, Sequence<SqlName, SqlComma> value, SqlExpr argument)
        {
            string ex = null;
            if (@set == null)
            {
                ex = nameof(Set);
            }
            else if (statistics == null)
            {
                ex = nameof(Statistics);
            }
            else if (value == null)
            {
                ex = nameof(Value);
            }
            else if (argument == null)
            {
                ex = nameof(Argument);
            }

            if (ex != null)
            {
                throw new System.ArgumentNullException(ex, "TSqlSetStatisticsStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating constructor. The unused __filler argument only gives it a different
        /// signature from the validating overload. The serializer's CreateObject calls it, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlSetStatisticsStatement(SqlKeyword @set, SqlKeyword statistics, Sequence<SqlName, SqlComma> value, SqlExpr argument, int __filler)
            : base(@set, 0)
        {
            Statistics = statistics;
            Value = value;
            Argument = argument;
        }

        /// <summary>
        /// Same validation as the first constructor, but the chained constructor also receives the
        /// source location.
        /// </summary>
        internal TSqlSetStatisticsStatement(SqlKeyword @set, SqlKeyword statistics, Sequence<SqlName, SqlComma> value, SqlExpr argument, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(@set, statistics, value, argument)) ? @set : null, statistics, value, argument)
        {
        }

        /// <summary>
        /// Location-carrying counterpart of the non-validating constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlSetStatisticsStatement(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword statistics, Sequence<SqlName, SqlComma> value, SqlExpr argument)
            : base(ref locationInfo, @set)
        {
            Statistics = statistics;
            Value = value;
            Argument = argument;
        }

        /// <summary>
        /// The constructors from here on build error or placeholder nodes from a location or raw
        /// text. None of them assigns Statistics, Value or Argument, so those fields stay null on
        /// such nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlSetStatisticsStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected TSqlSetStatisticsStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true; NodeFactory uses this constructor for error nodes at a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal protected TSqlSetStatisticsStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlSetStatisticsStatement(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Node implementation

        protected override int AstType
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return TSqlConstants.SetStatisticsStatement;
            }
        }

        /// <summary>
        /// Maps indexes 0 to 3 to the children in source order. The list in slot 2 fills the slot
        /// through its own Fill rather than slot.Fill. Any other index throws ArgumentException, so
        /// callers must stay below SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Set);
                case 1:
                    return slot.Fill(Statistics);
                case 2:
                    return Value.Fill(ref slot);
                case 3:
                    return slot.Fill(Argument);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 4;
            }
        }

        #endregion

        #region Factory implementation

        public static Factory<TSqlSetStatisticsStatement, Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                // Created on first access and cached in the static factory field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSetStatisticsStatement, Builder>
        {
            protected override TSqlSetStatisticsStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetStatisticsStatement(ref location);
            }

            protected override TSqlSetStatisticsStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetStatisticsStatement(text);
            }

            public override Builder CreateBuilder(TSqlSetStatisticsStatement node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Static support

        private static NodeFactory factory;

        #endregion

        #region Whole class copy

        /// <summary>
        /// Base-class copy hook. It delegates to Copy with the current Argument, so every child is
        /// kept.
        /// </summary>
        protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(argument: Argument, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Set and Statistics are always carried over. A null value or argument means the current
        /// one is kept, so Copy can replace these children but not clear them. The new node comes
        /// from TSqlEmit and is then passed to TrackCopy with the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlSetStatisticsStatement Copy(Sequence<SqlName, SqlComma> value = null, SqlExpr argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlSetStatisticsStatement node = TSqlEmit.Instance.CreateSetStatisticsStatement(Set, Statistics,
                value ?? Value,
                argument ?? Argument);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node with each of the four children passed through the replacer context, in
        /// slot order.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetStatisticsStatement(ctx.Apply(Set),
                ctx.Apply(Statistics),
                ctx.Apply(Value),
                ctx.Apply(Argument));
        }

        #endregion

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSetStatisticsStatement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(TSqlSetStatisticsStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Statistics);
                node.Value.Serialize(ctx);
                ctx.Write(node.Argument);
            }

            protected override TSqlSetStatisticsStatement CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so no null check runs on the values read.
                return new TSqlSetStatisticsStatement((SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Sequence<SqlName, SqlComma>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723842586049L;
        #endregion

        #region Semantic Building
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSetStatisticsStatement>
        {
            /// <summary>
            /// Seeds the builder from an existing node. Only Value and Argument are editable here.
            /// Set and Statistics reach the result only through Origin.Copy in BuildImpl.
            /// </summary>
            public Builder(TSqlSetStatisticsStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    value = origin.Value;
                    argument.Value = origin.Argument;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.SetStatisticsStatement;
                }
            }

            #region Value

            #region Slot updaters

            public SequenceBuilder<SqlName, SqlComma> ValueBuilder
            {
                get
                {
                    // Created lazily from the current value. The Value setter discards it, so a
                    // later access starts from the newly assigned sequence.
                    return valueBuilder ?? (valueBuilder = CreateSequenceBuilder(value));
                }
            }

            #endregion

            public Sequence<SqlName, SqlComma> Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    this.value = value;
                    SetModified();
                    // Drops any pending sequence builder, so that BuildImpl uses the assigned
                    // value rather than output from an older builder.
                    valueBuilder = null;
                }
            }

            private Sequence<SqlName, SqlComma> value;
            private SequenceBuilder<SqlName, SqlComma> valueBuilder;

            #endregion

            #region Argument

            #region Slot updaters

            public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                         where TNode : SqlExpr
                         where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref argument);
            }

            public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder)
                         where TNode : SqlExpr
            {
                argument.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetArgumentSlot()
            {
                // Returns a proxy over the argument field taken by reference, so edits through the
                // proxy change this builder's member directly.
                return CreateMemberProxy<Builder, SqlExpr>(this, static (Builder builder) => ref builder.argument);
            }

            #endregion

            public SqlExpr Argument
            {
                get
                {
                    return argument.Value;
                }
                set
                {
                    // Rejects null at once, whereas the Value setter stores whatever it is given.
                    argument.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Argument value can't be null."), this);
                }
            }

            private Member<SqlExpr> argument;

            #endregion

            /// <summary>
            /// With an origin, the node comes from Origin.Copy, which keeps the origin's Set and
            /// Statistics, and a pending value builder takes precedence over the stored sequence.
            /// Without an origin, TSqlEmit builds a new statement from the argument, the list and
            /// the comments.
            /// </summary>
            protected override TSqlSetStatisticsStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(valueBuilder?.Build() ?? value,
                        argument.GetValue(),
                        CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.SetStatisticsStatement(argument.GetValue(),
                        valueBuilder?.Build() ?? value,
                        Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null required child reported by TSqlEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
