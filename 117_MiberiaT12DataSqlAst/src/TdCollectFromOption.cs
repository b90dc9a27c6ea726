/*
 * Represents a syntax-tree node with a required keyword, a required TdTemporary child and an
 * optional TdCollectColumn child. It also has a nested Builder, a factory for builders and error
 * nodes, and a serializer. Validated constructors check the two required members inside the
 * constructor initializer and throw ArgumentNullException naming the first null one. The builder
 * edits only TableOrIndex and Column; From has no builder member, so the origin path keeps the
 * origin's keyword through Copy. GetSlot, Copy, Replace and the serializer all handle the children
 * in the order From, TableOrIndex, Column.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCollectFromOption : TdCompound
    {
        /// <summary>
        /// The builder has no member for this field, so edits through Builder never change it.
        /// </summary>
        public readonly SqlKeyword From;
        public readonly TdTemporary TableOrIndex;
        /// <summary>
        /// Option separates an absent column from a present one. Only From and TableOrIndex are
        /// checked for null.
        /// </summary>
        public readonly Option<TdCollectColumn> Column;

        public const string NodeName = "CollectFromOption";
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<TdCollectFromOption>
        {
            private Member<TdTemporary> tableOrIndex;
            /// <summary>
            /// Unlike tableOrIndex, this member may stay unset, which matches the optional Column
            /// field.
            /// </summary>
            private Member<TdCollectColumn> column;
            public Builder(TdCollectFromOption origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    tableOrIndex.Value = origin.TableOrIndex;
                    // The column is copied only when present, so an origin without one leaves this
                    // member unset.
                    if (origin.Column.HasValue)
                    {
                        column.Value = origin.Column.Value;
                    }
                }
            }

            public override int TypeId => TdConstants.CollectFromOption;
            public TdTemporary TableOrIndex
            {
                get => tableOrIndex.Value;
                // Null is rejected at assignment because the node requires this child.
                set => tableOrIndex.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableOrIndex value can't be null."), this);
            }

            public TBuilder GetTableOrIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : TdTemporary
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableOrIndex);
            }

            public void SetTableOrIndexBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : TdTemporary
            {
                tableOrIndex.SetBuilder(builder, this);
            }

            public MemberProxy<TdTemporary> GetTableOrIndexSlot()
            {
                // The ref-returning lambda gives the proxy a reference to the builder's own field,
                // so proxy writes reach tableOrIndex directly.
                return CreateMemberProxy(this, (TdCollectFromOption.Builder p) => ref p.tableOrIndex);
            }
            public TdCollectColumn Column
            {
                get => column.Value;
                // Null is accepted here because the column is optional.
                set => column.SetValue(value, this);
            }

            public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : TdCollectColumn
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref column);
            }

            public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : TdCollectColumn
            {
                column.SetBuilder(builder, this);
            }

            public MemberProxy<TdCollectColumn> GetColumnSlot()
            {
                // Same ref-returning pattern as the table slot, so the proxy acts on the column
                // field itself.
                return CreateMemberProxy(this, (TdCollectFromOption.Builder p) => ref p.column);
            }

            protected override TdCollectFromOption BuildImpl()
            {
                if (Origin != null)
                {
                    // The column comes from its attached builder's Build() when one is set,
                    // otherwise from the stored value. It is then wrapped in an Option, so Copy
                    // sees a supplied Option and uses it instead of the origin's Column. For
                    // example, an origin with a column whose builder never touched Column keeps
                    // that same column, because the constructor seeded it.
                    return Origin.Copy(tableOrIndex: tableOrIndex.GetValue(), column: Option.New<TdCollectColumn>(((IBuilder<TdCollectColumn>)this.column.Builder)
                      ?.Build()
                      ?? column.Value), trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // No keyword is passed on this path. The column is resolved by the same
                    // builder-then-value fallback, and any Comments collected on the builder are
                    // handed to the emitter.
                    return TdEmit.Instance.CollectFromOption(tableOrIndex: tableOrIndex.GetValue(), column: ((IBuilder<TdCollectColumn>)this.column.Builder)
                      ?.Build()
                      ?? column.Value, comments: Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // The emitter's ArgumentNullException is replaced by the exception
                    // GetMissingMemberException returns.
                    throw GetMissingMemberException(exception);
                }
            }
        }
#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdCollectFromOption(SqlKeyword from, TdTemporary tableOrIndex, Option<TdCollectColumn> column)
            : this((MemberValidation(from, tableOrIndex) ? from : null), tableOrIndex, column, 0)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword @from, TdTemporary tableOrIndex)
        {
            // From is checked before TableOrIndex. With both null the exception names "From"; with
            // a keyword and a null table it names "TableOrIndex".
            string missing = (@from is null) ? "From" : (tableOrIndex is null) ? "TableOrIndex" : null;
            if (missing != null)
            {
                throw new System.ArgumentNullException(missing, "TdCollectFromOption must not contain null members.");
            }

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectFromOption(SqlKeyword from, TdTemporary tableOrIndex, Option<TdCollectColumn> column, int __filler)
          : base(0)
        {
            From = from;
            TableOrIndex = tableOrIndex;
            Column = column;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdCollectFromOption(SqlKeyword from, TdTemporary tableOrIndex, Option<TdCollectColumn> column, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(from, tableOrIndex) ? from : null), tableOrIndex, column)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectFromOption(ref LocationInfo locationInfo, SqlKeyword from, TdTemporary tableOrIndex, Option<TdCollectColumn> column)
          : base(ref locationInfo, false)
        {
            From = from;
            TableOrIndex = tableOrIndex;
            Column = column;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectFromOption(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdCollectFromOption(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdCollectFromOption(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectFromOption(PlainAtom node)
          : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdConstants.CollectFromOption;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.From);
                case 1:
                    return slot.Fill(this.TableOrIndex);
                case 2:
                    return Column.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdCollectFromOption, Builder>
        {
            protected override TdCollectFromOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdCollectFromOption(ref location);
            }

            protected override TdCollectFromOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCollectFromOption(text);
            }

            public override Builder CreateBuilder(TdCollectFromOption node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<TdCollectFromOption, Builder> Factory
        {
            get
            {
                return factory
                  ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdCollectFromOption Copy(TdTemporary tableOrIndex = default, Option<TdCollectColumn>? column = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            TdCollectFromOption copy = TdEmit.Instance.CreateCollectFromOption(from: From, tableOrIndex: tableOrIndex ?? TableOrIndex, column: column.HasValue ? column.Value : Column);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCollectFromOption(from: ctx.Apply(this.From), tableOrIndex: ctx.Apply(this.TableOrIndex), column: ctx.Apply(this.Column));
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723623959520L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCollectFromOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdCollectFromOption node, SerializerContext ctx)
            {
                // The write order here must match CreateObject's reads. C# evaluates arguments
                // left to right, so the casts there read From, TableOrIndex and then Column.
                ctx.Write(node.From);
                ctx.Write(node.TableOrIndex);
                node.Column.Serialize(ctx);
            }

            protected override TdCollectFromOption CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so the values read are stored without
                // MemberValidation's null checks.
                return new TdCollectFromOption(((SqlKeyword)(ctx.Read()))
                    , ((TdTemporary)(ctx.Read())), Option<TdCollectColumn>.Read(ctx), 0);
            }
        }
    }
}
