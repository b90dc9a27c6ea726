/*
 * Models a BEGIN ... END block as an immutable syntax-tree node with five children: the BEGIN
 * keyword, a statement sequence, an optional exception-handler section, the END keyword and an
 * optional end label. The internal constructors check the three required members for null before
 * delegating to protected constructors that only assign fields. The error-node constructors keep a
 * location or raw text instead. GetSlot and SlotCount expose the children in one fixed order,
 * which the nested Serializer also uses to write and read them. Copy, Replace and the nested
 * Builder all produce new nodes through SqlEmit, so an existing instance is never modified.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("BEGIN...END")]
    [Category("Statement - Control of Flow")]
    public class SqlCompoundStat : SqlStat, ISqlTopLevelStatement, ISqlCompound, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement, ISqlStatementBlock
    {
        public readonly SqlKeyword Begin;
        /// <summary>
        /// Required: a null sequence is rejected by MemberValidation in the internal constructors.
        /// </summary>
        public readonly Sequence<ISqlStatement> Statements;
        /// <summary>
        /// Absent when the block has no exception-handler section; Copy, Replace and the Builder
        /// all keep it optional.
        /// </summary>
        public readonly Option<SqlExceptionHandlerSection> Exception;
        public readonly SqlKeyword End_;
        /// <summary>
        /// Optional label after END; like Exception, it is not checked by MemberValidation.
        /// </summary>
        public readonly Option<SqlName> EndLabelName;

        public const string NodeName = "CompoundStat";
        /// <summary>
        /// Created lazily on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723486463980L;

        #region ISqlCodeUnit IMPLEMENTATION

        public string CodeUnitCategory
        {
            // Every instance reports the same category, whatever its statements or label.
            get { return "ANONYMOUS BLOCK"; }
        }

        #endregion

        #region ISqlStatementBlock IMPLEMENTATION

        /// <inheritdoc />
        public ElementKind GetElementKind() => ElementKind.BeginEnd;

        /// <inheritdoc />
        public System.Collections.Generic.IList<ISqlStatement> GetStatements() => Statements;

        #endregion

        /// <summary>
        /// Validation runs inside the this(...) argument list because an initializer cannot execute
        /// statements first. MemberValidation either throws or returns true, so begin passes
        /// through unchanged. The trailing 0 selects the protected overload, which otherwise has
        /// the same leading parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCompoundStat(SqlKeyword begin, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName)
            : this(MemberValidation(begin, statements, end_) ? begin : null, statements, exception, end_, endLabelName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword begin, Sequence<ISqlStatement> statements, SqlKeyword end_)
        {
            // Only the first null is reported, checked in the order Begin, Statements, End_. For
            // example, if begin and end_ are both null, the exception names Begin.
            string missing = begin is null ? "Begin" : statements is null ? "Statements" : end_ is null ? "End_" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlCompoundStat must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns members without any check; the Serializer's CreateObject calls this overload
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCompoundStat(SqlKeyword begin, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName, int __filler)
            : base(0)
        {
            Begin = begin;
            Statements = statements;
            Exception = exception;
            End_ = end_;
            EndLabelName = endLabelName;
        }

        /// <summary>
        /// Same validation as the location-free constructor, then the location is passed on with
        /// isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCompoundStat(SqlKeyword begin, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(begin, statements, end_) ? begin : null, statements, exception, end_, endLabelName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCompoundStat(ref LocationInfo locationInfo, SqlKeyword begin, Sequence<ISqlStatement> statements, Option<SqlExceptionHandlerSection> exception, SqlKeyword end_, Option<SqlName> endLabelName)
            : base(ref locationInfo, false)
        {
            Begin = begin;
            Statements = statements;
            Exception = exception;
            End_ = end_;
            EndLabelName = endLabelName;
        }

        /// <summary>
        /// Lets derived types choose whether the node at this location is an error node, without
        /// assigning any members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCompoundStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it when parsing could not produce the
        /// structured members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCompoundStat(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: isError is passed as true and the members stay at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCompoundStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCompoundStat(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.CompoundStat; }
        }

        /// <summary>
        /// Indices 0 to 4 follow declaration order, matching SlotCount. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The keywords are cast to Atom to select that Fill overload, while the
                    // sequence and the optionals fill the slot themselves.
                    return slot.Fill((Atom)Begin);
                case 1:
                    return Statements.Fill(ref slot);
                case 2:
                    return Exception.Fill(ref slot);
                case 3:
                    return slot.Fill((Atom)End_);
                case 4:
                    return EndLabelName.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCompoundStat, Builder> Factory
        {
            // The same NodeFactory instance is returned on every later read.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Begin and End_ cannot change through Copy. A null argument keeps the current value, so
        /// to clear an optional member you must pass an empty Option rather than null. For example,
        /// Copy(endLabelName: Option.None-like value) drops the label but keeps Statements and
        /// Exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCompoundStat Copy(Sequence<ISqlStatement> statements = null, Option<SqlExceptionHandlerSection>? exception = null, Option<SqlName>? endLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlCompoundStat copy = SqlEmit.Instance.CreateCompoundStat(Begin, statements ?? Statements, exception ?? Exception, End_, endLabelName ?? EndLabelName);
            // Runs after creation so that the new node is handed to TrackCopy with the optional
            // token source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every member, including both keywords, goes through the replacer
            // context, so a replacement can also reach BEGIN and END.
            return SqlEmit.Instance.CreateCompoundStat(ctx.Apply<SqlKeyword>(Begin), ctx.Apply<ISqlStatement>(Statements), ctx.Apply<SqlExceptionHandlerSection>(Exception), ctx.Apply<SqlKeyword>(End_), ctx.Apply<SqlName>(EndLabelName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCompoundStat, Builder>
        {
            protected override SqlCompoundStat CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCompoundStat(ref location);
            }

            protected override SqlCompoundStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCompoundStat(text);
            }

            public override Builder CreateBuilder(SqlCompoundStat node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCompoundStat>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlCompoundStat node, SerializerContext ctx)
            {
                // The write order must stay identical to the read order in CreateObject, since
                // children are read back positionally.
                ctx.Write<SqlKeyword>(node.Begin);
                node.Statements.Serialize(ctx);
                node.Exception.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.End_);
                node.EndLabelName.Serialize(ctx);
            }

            protected override SqlCompoundStat CreateObject(SerializerContext ctx)
            {
                // Reads the members in the order WriteChildren wrote them and uses the protected
                // constructor, which skips MemberValidation.
                return new SqlCompoundStat((SqlKeyword)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), Option<SqlExceptionHandlerSection>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Start from an existing node to edit it, or from null to
        /// build a new one; BuildImpl turns it back into an immutable node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCompoundStat>
        {
            /// <summary>
            /// The current statement value. statementsBuilder, once created, takes precedence over
            /// it at build time.
            /// </summary>
            private Sequence<ISqlStatement> statements;
            private SequenceBuilder<ISqlStatement> statementsBuilder;
            private BaseBuilder.Member<SqlExceptionHandlerSection> exception;
            private BaseBuilder.Member<SqlName> endLabelName;

            public Builder(SqlCompoundStat origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    statements = origin.Statements;
                    // Only present optional members are copied, so an absent Exception or label
                    // leaves the member unset.
                    if (origin.Exception.HasValue)
                    {
                        exception.Value = origin.Exception.Value;
                    }
                    if (origin.EndLabelName.HasValue)
                    {
                        endLabelName.Value = origin.EndLabelName.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.CompoundStat; }
            }

            public SequenceBuilder<ISqlStatement> StatementsBuilder
            {
                // Created on first use from the current statements, so edits made through it start
                // from that sequence.
                get { return statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder<ISqlStatement>(statements)); }
            }

            public Sequence<ISqlStatement> Statements
            {
                get { return statements; }
                set
                {
                    statements = value;
                    SetModified();
                    // The builder is discarded so that the newly assigned sequence wins at build
                    // time instead of a builder seeded from the old one.
                    statementsBuilder = null;
                }
            }

            public SqlExceptionHandlerSection Exception
            {
                get { return exception.Value; }
                set { exception.SetValue(value, this); }
            }

            public TBuilder GetExceptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExceptionHandlerSection
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The sub-builder is stored in the exception member, so BuildImpl picks up its
                // result.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExceptionHandlerSection, TNode, TBuilder>(factory, ref exception);
            }

            public SqlExceptionHandlerSection.Builder GetExceptionBuilder()
            {
                return GetExceptionBuilder<SqlExceptionHandlerSection, SqlExceptionHandlerSection.Builder>(SqlExceptionHandlerSection.Factory);
            }

            public void SetExceptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExceptionHandlerSection
            {
                exception.SetBuilder((IAstBuilder<SqlExceptionHandlerSection>)builder, this);
            }

            public MemberProxy<SqlExceptionHandlerSection> GetExceptionSlot()
            {
                // The proxy is bound by ref to the exception field, so reads and writes through it
                // act on this builder's member.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExceptionHandlerSection>(this, builder => ref builder.exception);
            }

            public SqlName EndLabelName
            {
                get { return endLabelName.Value; }
                set { endLabelName.SetValue(value, this); }
            }

            public TBuilder GetEndLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref endLabelName);
            }

            public void SetEndLabelNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                endLabelName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetEndLabelNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.endLabelName);
            }

            /// <summary>
            /// For each member, the result of its sub-builder is preferred over the stored value.
            /// With an origin, the node is rebuilt through Copy, which keeps the origin's BEGIN and
            /// END keywords and passes CopyTrackerToken. Without an origin, SqlEmit.CompoundStat
            /// receives no keywords and gets the builder's Comments.
            /// </summary>
            protected override SqlCompoundStat BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        statementsBuilder?.Build() ?? statements,
                        Option.New<SqlExceptionHandlerSection>(exception.Builder?.Build() ?? exception.Value),
                        Option.New<SqlName>(endLabelName.Builder?.Build() ?? endLabelName.Value),
                        CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.CompoundStat(
                        statementsBuilder?.Build() ?? statements,
                        exception.Builder?.Build() ?? exception.Value,
                        endLabelName.Builder?.Build() ?? endLabelName.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
