/*
 * Defines a table-factor node made of a Table keyword, a parenthesized argument expression and the
 * inherited Options sequence. Construction checks all three for null in that order. GetSlot,
 * Replace and the Serializer all handle the children in the order Table, TableArguments, Options.
 * Copy and the Builder can replace TableArguments and Options but always keep this node's Table.
 * GetCorrelationName reads from Options through the base class lookup.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlTableFunctionFactor : SqlTableFactor,ISqlDerivedTableItem,global::Zenletia.Common.AST.ICompound,ISqlUpdateTarget
    {
        /// <summary>
        /// Filled into slot 0; neither Copy nor the Builder offers a way to change it.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.FirstAttribute]
        public readonly SqlKeyword Table;
        /// <summary>
        /// Filled into slot 1; Copy and the Builder can replace it.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.After("Table")]
        public readonly SqlParenthesizedExpr TableArguments;

        public const string NodeName = "TableFunctionFactor";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485855386;

        /// <summary>
        /// Returns the first SqlAsCorrelationName in Options, or the default when none is present.
        /// </summary>
        public Option<SqlAsCorrelationName> GetCorrelationName()
        {
            return GetOption<SqlAsCorrelationName>();
        }

        /// <summary>
        /// MemberValidation runs in the initializer and either throws or returns true, so table
        /// always passes through unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTableFunctionFactor(SqlKeyword table, SqlParenthesizedExpr tableArguments, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(table, tableArguments, options) ? table : default, tableArguments, options, default(int))
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword table, SqlParenthesizedExpr tableArguments, Sequence<ISqlTableFactorOption> options)
        {
            // Checked in the order Table, TableArguments, Options, so with TableArguments and
            // Options both null, the exception names "TableArguments".
            var attrName =
                table is null ? "Table" :
                tableArguments is null ? "TableArguments" :
                options is null ? "Options" :
                null;
            if (attrName != null)
                throw new ArgumentNullException(attrName,"SqlTableFunctionFactor must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns without validation; options goes to the base constructor, which stores it as
        /// Options.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTableFunctionFactor(SqlKeyword table, SqlParenthesizedExpr tableArguments, Sequence<ISqlTableFactorOption> options, int __filler)
            : base(options, default(int))
        {
            Table = table;
            TableArguments = tableArguments;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTableFunctionFactor(SqlKeyword table, SqlParenthesizedExpr tableArguments, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(table, tableArguments, options) ? table : default, tableArguments, options)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTableFunctionFactor(ref LocationInfo locationInfo, SqlKeyword table, SqlParenthesizedExpr tableArguments, Sequence<ISqlTableFactorOption> options)
            :
            base(ref locationInfo, options)
        {
            Table = table;
            TableArguments = tableArguments;
        }

        /// <summary>
        /// This and the error-node constructors below leave Table and TableArguments unassigned, so
        /// they stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlTableFunctionFactor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        // ctor(text) for error nodes
        protected internal SqlTableFunctionFactor(Sequence<PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // ctor(ref locationInfo) for error nodes
        protected internal SqlTableFunctionFactor(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected SqlTableFunctionFactor(PlainAtom node) : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.TableFunctionFactor; }
        }

        /// <summary>
        /// Slots 0 and 1 hold single nodes, while slot 2 defers to Options.Fill, which fills the
        /// slot from the sequence and supplies the return value; any other index throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Table);
                case 1:
                    return slot.Fill(TableArguments);
                case 2:
                    return Options.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlTableFunctionFactor, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passes null for tableArguments, so a copy made through the base class keeps this node's
        /// arguments and changes at most Options.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, options, trackerTokenSource);
        }

        /// <summary>
        /// Each null argument keeps the current value; for example, Copy(options: o) reuses Table
        /// and TableArguments and swaps in o, and TrackCopy then registers the new node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTableFunctionFactor Copy(SqlParenthesizedExpr tableArguments = default(SqlParenthesizedExpr), Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateTableFunctionFactor(Table, (tableArguments ?? this.TableArguments), (options ?? this.Options));
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs ctx.Apply over each child, Options included, in slot order, and always builds a
            // new node from the results.
            var replacementNode = SqlEmit.Instance.CreateTableFunctionFactor(ctx.Apply(Table)
, ctx.Apply(TableArguments)
, ctx.Apply(Options));
            return replacementNode;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTableFunctionFactor, Builder>
        {
            protected override SqlTableFunctionFactor CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTableFunctionFactor(ref location);
            }

            protected override SqlTableFunctionFactor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTableFunctionFactor(text);
            }

            public override Builder CreateBuilder(SqlTableFunctionFactor node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTableFunctionFactor>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The two node children go through ctx.Write, and Options writes itself; CreateObject
            /// reads back in exactly this order, with Sequence.Read for the options.
            /// </summary>
            protected override void WriteChildren(SqlTableFunctionFactor node, SerializerContext ctx)
            {
                ctx.Write(node.Table);
                ctx.Write(node.TableArguments);
                node.Options.Serialize(ctx);
            }

            protected override SqlTableFunctionFactor CreateObject(SerializerContext ctx)
            {
                return new SqlTableFunctionFactor(
                (SqlKeyword)ctx.Read()
                , (SqlParenthesizedExpr)ctx.Read()
                , Sequence<ISqlTableFactorOption>.Read(ctx), default(int));
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableFunctionFactor>
        {
            /// <summary>
            /// TableArguments is held as a value-or-nested-builder member, while options keeps a
            /// plain sequence plus an optional builder made from it.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlParenthesizedExpr> tableArguments;
            private Sequence<ISqlTableFactorOption> options;
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            public Builder(SqlTableFunctionFactor origin = default(SqlTableFunctionFactor))
                : base(origin)
            {
                // With no origin, both fields start empty, and BuildImpl hands those values on as
                // they are.
                if (origin != null)
                {
                    tableArguments.Value = origin.TableArguments;
                    options = origin.Options;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.TableFunctionFactor; }
            }

            public SqlParenthesizedExpr TableArguments
            {
                get
                {
                    return tableArguments.Value;
                }
                set
                {
                    // Null is rejected here, unlike the Options setter below, which accepts any
                    // value.
                    tableArguments.SetValue(value ?? throw new ArgumentNullException("value", "TableArguments value can't be null."), this);
                }
            }

            public TBuilder GetTableArgumentsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableArguments);
            }

            public SqlParenthesizedExpr.Builder GetTableArgumentsBuilder()
            {
                return GetTableArgumentsBuilder(SqlParenthesizedExpr.Factory);
            }

            public void SetTableArgumentsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
            {
                tableArguments.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParenthesizedExpr> GetTableArgumentsSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.tableArguments);
            }
            /// <summary>
            /// Created from the current options on first access; after that, edits made here win
            /// over the options field in BuildImpl.
            /// </summary>
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
            }

            public Sequence<ISqlTableFactorOption> Options
            {
                get
                {
                    return options;
                }
                set
                {
                    options = value;
                    SetModified();
                    // Dropping the old builder matters because BuildImpl prefers optionsBuilder's
                    // output; without this reset, setting Options after calling OptionsBuilder
                    // would be silently ignored.
                    optionsBuilder = null;
                }
            }

            protected override SqlTableFunctionFactor BuildImpl()
            {
                if (Origin != null)
                {
                    // A nested builder's output is preferred for each member, and otherwise the
                    // stored value is used; Origin.Copy then keeps the origin's Table.
                    return Origin.Copy(tableArguments.Builder?.Build() ?? tableArguments.Value, optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, Table is not passed on; only the arguments, options
                        // and Comments are. An ArgumentNullException from a missing member is
                        // rethrown through GetMissingMemberException.
                        return SqlEmit.Instance.TableFunctionFactor(tableArguments.Builder?.Build() ?? tableArguments.Value, optionsBuilder?.Build() ?? options, Comments);
                    }
                    catch (ArgumentNullException exc)
                    {
                        throw GetMissingMemberException(exc);
                    }
                }
            }
        }
    }
}
