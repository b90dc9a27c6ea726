/*
 * Defines the syntax tree node for a T-SQL UPDATETEXT statement, along with its factory,
 * serializer and mutable builder. Nodes are immutable: the internal constructors check the
 * required children through MemberValidation, while the serializer uses an unchecked protected
 * constructor. Copy, Replace and Builder.BuildImpl all create their results through the
 * TSqlEmit.Instance emitter rather than through constructors. Children are numbered 0 to 6 in the
 * same order in the constructors, GetSlot, Replace and the serializer, so that order must be kept
 * in step across all of them.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// updatetext_stmt = UPDATETEXT ['BULK'] ColumnPointer ( IntExpr | 'null' ) ( IntExpr | 'null' ) [ 'WITH' '(' 'LOG' ')' ] [ IntExpr | ColumnPointer ]
    /// </summary>
    public class TSqlUpdatetext : SqlStat
    {
        public const string NodeName = "Updatetext";

        /// <summary>
        /// Required keyword child; MemberValidation rejects null here, and the name NodeName is
        /// reported for it.
        /// </summary>
        public readonly TSqlKeyword Updatetext;
        /// <summary>
        /// Present only when the statement carries the BULK keyword; Copy and the builder treat it
        /// as a yes/no flag.
        /// </summary>
        public readonly Option<TSqlKeyword> Bulk;
        public readonly TSqlColumnPointer ColumnPointer;
        /// <summary>
        /// Holds either the 'null' keyword or an offset expression, matching the grammar's (
        /// IntExpr | 'null' ) alternative; a Choice whose Value is null counts as missing.
        /// </summary>
        public readonly Choice<SqlKeyword, SqlExpr> InsertOffset;
        /// <summary>
        /// Same keyword-or-expression shape as InsertOffset, and required in the same way.
        /// </summary>
        public readonly Choice<SqlKeyword, SqlExpr> DeleteLength;
        public readonly Option<TSqlWithLog> WithLog;
        public readonly Option<TSqlExprOrColumnPointer> Data;

        /// <summary>
        /// Checked entry point: MemberValidation runs inside the constructor initializer, so a null
        /// required child throws before the base constructor runs; the trailing 0 selects the
        /// unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdatetext(
            TSqlKeyword updatetext,
            Option<TSqlKeyword> bulk,
            TSqlColumnPointer columnPointer,
            Choice<SqlKeyword, SqlExpr> insertOffset,
            Choice<SqlKeyword, SqlExpr> deleteLength,
            Option<TSqlWithLog> withLog,
            Option<TSqlExprOrColumnPointer> data)
            : this(
                  MemberValidation(updatetext, columnPointer, insertOffset, deleteLength) ? updatetext : null,
                  bulk, columnPointer, insertOffset, deleteLength, withLog, data, 0)
        { }

        /// <summary>
        /// Returns true or throws, never false, so callers can use it inside a conditional
        /// expression within a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TSqlKeyword updatetext,
            TSqlColumnPointer columnPointer,
            Choice<SqlKeyword, SqlExpr> insertOffset,
            Choice<SqlKeyword, SqlExpr> deleteLength)
        {
            // Checks run in declaration order, and only the first null child is named; for
            // example, a null ColumnPointer together with a null DeleteLength reports
            // ColumnPointer.
            var nullChild =
                updatetext == null ? NodeName :
                columnPointer == null ? nameof(ColumnPointer) :
                insertOffset.Value == null ? nameof(InsertOffset) :
                deleteLength.Value == null ? nameof(DeleteLength) :
                null;

            if (nullChild != null)
            { throw new ArgumentNullException(nullChild, $"{nameof(TSqlUpdatetext)} must not contain null members."); }

            return true;
        }

        /// <summary>
        /// Unchecked overload with no location info; the unused __filler parameter only makes its
        /// signature differ from the internal one, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdatetext(
            TSqlKeyword updatetext,
            Option<TSqlKeyword> bulk,
            TSqlColumnPointer columnPointer,
            Choice<SqlKeyword, SqlExpr> insertOffset,
            Choice<SqlKeyword, SqlExpr> deleteLength,
            Option<TSqlWithLog> withLog,
            Option<TSqlExprOrColumnPointer> data,
            int __filler)
            : base(0)
        {
            // Reading the static field forces the static constructor, and so
            // TSqlLanguageServices.InitToken, to run before any node is built.
            _ = InitToken;
            Updatetext = updatetext;
            Bulk = bulk;
            ColumnPointer = columnPointer;
            InsertOffset = insertOffset;
            DeleteLength = deleteLength;
            WithLog = withLog;
            Data = data;
        }

        /// <summary>
        /// Same as the first internal constructor, but it records a source location and passes
        /// isError: false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdatetext(
            TSqlKeyword updatetext,
            Option<TSqlKeyword> bulk,
            TSqlColumnPointer columnPointer,
            Choice<SqlKeyword, SqlExpr> insertOffset,
            Choice<SqlKeyword, SqlExpr> deleteLength,
            Option<TSqlWithLog> withLog,
            Option<TSqlExprOrColumnPointer> data,
            [DisallowNull] ref LocationInfo locationInfo)
            : this(ref locationInfo,
                  MemberValidation(updatetext, columnPointer, insertOffset, deleteLength) ? updatetext : null,
                  bulk, columnPointer, insertOffset, deleteLength, withLog, data)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdatetext(
            [DisallowNull] ref LocationInfo locationInfo,
            TSqlKeyword updatetext,
            Option<TSqlKeyword> bulk,
            TSqlColumnPointer columnPointer,
            Choice<SqlKeyword, SqlExpr> insertOffset,
            Choice<SqlKeyword, SqlExpr> deleteLength,
            Option<TSqlWithLog> withLog,
            Option<TSqlExprOrColumnPointer> data)
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            Updatetext = updatetext;
            Bulk = bulk;
            ColumnPointer = columnPointer;
            InsertOffset = insertOffset;
            DeleteLength = deleteLength;
            WithLog = withLog;
            Data = data;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdatetext([DisallowNull] ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; used by NodeFactory.CreateErrorNode, and all child
        /// fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdatetext(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node: isError is fixed to true and the children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdatetext([DisallowNull] ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdatetext(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.Updatetext;

        /// <summary>
        /// Maps a slot index to a child: Option and Choice children fill the slot themselves, while
        /// plain nodes go through slot.Fill; index 3, for example, yields InsertOffset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, [DisallowNull] ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Updatetext);
                case 1: return Bulk.Fill(ref slot);
                case 2: return slot.Fill(ColumnPointer);
                case 3: return InsertOffset.Fill(ref slot);
                case 4: return DeleteLength.Fill(ref slot);
                case 5: return WithLog.Fill(ref slot);
                case 6: return Data.Fill(ref slot);
                // Valid indices are 0 through 6, matching SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        /// <summary>
        /// Error nodes from this factory come from the location and text constructors, so they
        /// carry no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUpdatetext, Builder>
        {
            protected override TSqlUpdatetext CreateErrorNode([DisallowNull] ref LocationInfo location)
            {
                return new TSqlUpdatetext(ref location);
            }

            protected override TSqlUpdatetext CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdatetext(text);
            }

            public override Builder CreateBuilder(TSqlUpdatetext node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlUpdatetext, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Arguments left at default keep this node's values: a null bulk keeps Bulk, true forces
        /// the BULK keyword and false removes it; a Choice of Kind 0 keeps the current one; a null
        /// Option keeps the current WithLog or Data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUpdatetext Copy(bool? bulk = default, TSqlColumnPointer columnPointer = default, Choice<SqlKeyword, SqlExpr> insertOffset = default, Choice<SqlKeyword, SqlExpr> deleteLength = default, Option<TSqlWithLog>? withLog = default, Option<TSqlExprOrColumnPointer>? data = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Updatetext is always reused from this node, because Copy offers no parameter for it.
            var cp = TSqlEmit.Instance.CreateUpdatetext(Updatetext, bulk.HasValue ? (bulk.Value ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Bulk : Option.Empty) : this.Bulk, columnPointer ?? this.ColumnPointer, insertOffset.Kind != 0 ? insertOffset : this.InsertOffset, deleteLength.Kind != 0 ? deleteLength : this.DeleteLength, withLog.HasValue ? withLog.Value : this.WithLog, data.HasValue ? data.Value : this.Data);

            // Records the copy through the optional tracker token source before returning it.
            base.TrackCopy(cp, trackerTokenSource);
            return cp;
        }

        /// <summary>
        /// Applies the replacer context to every child in slot order and rebuilds the node through
        /// the emitter, so each replaced child goes into the same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        => TSqlEmit.Instance.CreateUpdatetext(
                ctx.Apply(Updatetext)
                , ctx.Apply(Bulk)
                , ctx.Apply(ColumnPointer)
                , ctx.Apply(InsertOffset)
                , ctx.Apply(DeleteLength)
                , ctx.Apply(WithLog)
                , ctx.Apply(Data)
            );

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Filled once by the static constructor from TSqlLanguageServices.InitToken; the instance
        /// constructors read it only to force that initialization.
        /// </summary>
        static readonly Nil InitToken;
        static TSqlUpdatetext()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Stable identifier for this node type in serialized data; changing it would stop nodes
        /// that were already serialized from being matched to this serializer.
        /// </summary>
        const long uniqueKey = 639276723842618737L;
        /// <summary>
        /// Exported as an ISerializerDelegate so it can be discovered through MEF composition.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlUpdatetext>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject exactly, because the reader
            /// consumes values by position.
            /// </summary>
            protected override void WriteChildren(TSqlUpdatetext node, SerializerContext ctx)
            {
                ctx.Write(node.Updatetext);
                node.Bulk.Serialize(ctx);
                ctx.Write(node.ColumnPointer);
                node.InsertOffset.Serialize(ctx);
                node.DeleteLength.Serialize(ctx);
                node.WithLog.Serialize(ctx);
                node.Data.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children back in the order they were written and passes them to the
            /// unchecked constructor, so MemberValidation is not applied to deserialized data.
            /// </summary>
            protected override TSqlUpdatetext CreateObject(SerializerContext ctx)
            {
                return new TSqlUpdatetext(
                    (TSqlKeyword)ctx.Read()
                    , Option<TSqlKeyword>.Read(ctx)
                    , (TSqlColumnPointer)ctx.Read()
                    , Choice<SqlKeyword, SqlExpr>.Read(ctx)
                    , Choice<SqlKeyword, SqlExpr>.Read(ctx)
                    , Option<TSqlWithLog>.Read(ctx)
                    , Option<TSqlExprOrColumnPointer>.Read(ctx)
                    , 0
                );
            }
        }

        /// <summary>
        /// Mutable staging area for a node: each child is held either as a value or as a nested
        /// builder, and BuildImpl turns either form into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdatetext>
        {
            /// <summary>
            /// Null means the builder does not set BULK; because Copy also treats null as keep, an
            /// origin's BULK setting carries through.
            /// </summary>
            bool? bulk;
            BaseBuilder.Member<TSqlColumnPointer> columnPointer;
            Choice<SqlKeyword, SqlExpr> insertOffset;
            /// <summary>
            /// Created lazily from insertOffset; when it exists, BuildImpl builds from it instead
            /// of using insertOffset.
            /// </summary>
            ChoiceBuilder<SqlKeyword, SqlExpr> insertOffsetBuilder;
            Choice<SqlKeyword, SqlExpr> deleteLength;
            ChoiceBuilder<SqlKeyword, SqlExpr> deleteLengthBuilder;
            BaseBuilder.Member<TSqlWithLog> withLog;
            BaseBuilder.Member<TSqlExprOrColumnPointer> data;

            /// <summary>
            /// Seeds the builder from an existing node so that BuildImpl can later rebuild it
            /// through Origin.Copy; optional members are copied only when present.
            /// </summary>
            public Builder(TSqlUpdatetext origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Bulk.HasValue)
                    {
                        this.bulk = origin.Bulk.HasValue;
                    }
                    {
                        this.columnPointer.Value = origin.ColumnPointer;
                    }
                    this.insertOffset = origin.InsertOffset;
                    this.deleteLength = origin.DeleteLength;
                    if (origin.WithLog.HasValue)
                    {
                        this.withLog.Value = origin.WithLog.Value;
                    }
                    if (origin.Data.HasValue)
                    {
                        this.data.Value = origin.Data.Value;
                    }
                }
            }

            public override int TypeId => TSqlConstants.Updatetext;

            public bool? Bulk
            {
                get => this.bulk;
                set
                {
                    this.bulk = value;
                    SetModified();
                }
            }

            public TSqlColumnPointer ColumnPointer
            {
                get => this.columnPointer.Value;
                set
                {
                    // Null is rejected at assignment time, so a missing column pointer is reported
                    // here and not at build time.
                    this.columnPointer.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnPointer)} value can't be null."), this);
                }
            }

            public TBuilder GetColumnPointerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlColumnPointer
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.columnPointer);
            public void SetColumnPointerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlColumnPointer
                => columnPointer.SetBuilder(builder, this);
            public MemberProxy<TSqlColumnPointer> GetColumnPointerSlot() => CreateMemberProxy(this, b => ref b.columnPointer);

            /// <summary>
            /// Starts from the current insertOffset; later changes through this builder take effect
            /// only when BuildImpl runs.
            /// </summary>
            public ChoiceBuilder<SqlKeyword, SqlExpr> InsertOffsetBuilder => this.insertOffsetBuilder ??= CreateChoiceBuilder(this.insertOffset);

            public Choice<SqlKeyword, SqlExpr> InsertOffset
            {
                get => this.insertOffset;
                set
                {
                    // Null is allowed when there is an origin, because Copy then treats an empty
                    // Choice as keep the original.
                    if (this.Origin == null && value.Value == null) { throw new ArgumentNullException(nameof(value), $"{nameof(InsertOffset)} value can't be null."); }
                    this.insertOffset = value;
                    SetModified();
                    // Drops any existing choice builder so the value just assigned is not
                    // overwritten by a stale builder in BuildImpl.
                    this.insertOffsetBuilder = null;
                }
            }

            public ChoiceBuilder<SqlKeyword, SqlExpr> DeleteLengthBuilder => this.deleteLengthBuilder ??= CreateChoiceBuilder(this.deleteLength);

            public Choice<SqlKeyword, SqlExpr> DeleteLength
            {
                get => this.deleteLength;
                set
                {
                    // Same rule as InsertOffset: null is rejected only when the builder has no
                    // origin to fall back on.
                    if (this.Origin == null && value.Value == null) { throw new ArgumentNullException(nameof(value), $"{nameof(DeleteLength)} value can't be null."); }
                    this.deleteLength = value;
                    SetModified();
                    // Cleared for the same reason as insertOffsetBuilder, so a direct assignment
                    // wins over an earlier builder.
                    this.deleteLengthBuilder = null;
                }
            }

            public TSqlWithLog WithLog
            {
                get => this.withLog.Value;
                set
                {
                    this.withLog.SetValue(value, this);
                }
            }

            public TBuilder GetWithLogBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlWithLog
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.withLog);
            public void SetWithLogBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlWithLog
                => withLog.SetBuilder(builder, this);
            public MemberProxy<TSqlWithLog> GetWithLogSlot() => CreateMemberProxy(this, b => ref b.withLog);

            public TSqlExprOrColumnPointer Data
            {
                get => this.data.Value;
                set
                {
                    this.data.SetValue(value, this);
                }
            }

            public TBuilder GetDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlExprOrColumnPointer
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.data);
            /// <summary>
            /// Shortcut that uses the default TSqlExprOrColumnPointer factory.
            /// </summary>
            public TSqlExprOrColumnPointer.Builder GetDataBuilder() => GetDataBuilder(TSqlExprOrColumnPointer.Factory);

            public void SetDataBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlExprOrColumnPointer
                => data.SetBuilder(builder, this);
            public MemberProxy<TSqlExprOrColumnPointer> GetDataSlot() => CreateMemberProxy(this, b => ref b.data);

            /// <summary>
            /// For WithLog, Data and both Choices, a nested builder takes precedence over a stored
            /// value, and the built Choice values are written back into the fields.
            /// </summary>
            protected override TSqlUpdatetext BuildImpl()
            {
                // With an origin, the rebuild goes through Copy, so unset members keep the
                // origin's values and the copy is recorded with CopyTrackerToken.
                if (this.Origin != null) return Origin.Copy(bulk, columnPointer.GetValue(), insertOffsetBuilder != null ? (this.insertOffset = insertOffsetBuilder.Build()) : this.insertOffset, deleteLengthBuilder != null ? (this.deleteLength = deleteLengthBuilder.Build()) : this.deleteLength, Option.New(this.withLog.Builder?.Build() ?? this.withLog.Value), Option.New(this.data.Builder?.Build() ?? this.data.Value), CopyTrackerToken);
                // Without an origin, the emitter creates the Updatetext keyword itself; a null
                // required member surfaces as ArgumentNullException and is rethrown through
                // GetMissingMemberException as a missing-member error.
                try
                {
                    return TSqlEmit.Instance.Updatetext(
                            columnPointer.GetValue()
                            , insertOffsetBuilder != null ? (this.insertOffset = insertOffsetBuilder.Build()) : this.insertOffset
                            , deleteLengthBuilder != null ? (this.deleteLength = deleteLengthBuilder.Build()) : this.deleteLength
                            , this.bulk
                            , this.withLog.Builder?.Build() ?? this.withLog.Value
                            , this.data.Builder?.Build() ?? this.data.Value
                            , Comments
                        );
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
