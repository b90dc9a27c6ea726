/*
 * Models an immutable syntax-tree node with six children in a fixed order: the Out and Table
 * keywords, a name, a left punctuator, an output-table name and a right punctuator. The internal
 * constructors reject null children, and the protected ones only store them. Slot reflection,
 * Serializer and Replace all walk the children in that same order, so they have to change
 * together. Copy and the Builder can change only Name and OutputTable, and the keywords and
 * punctuators come over unchanged from the source node. A lazily created NodeFactory supplies
 * error nodes and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdOutTable : TdCompound
    {
        /// <summary>
        /// Readonly fields in slot order, so a node cannot change after construction and edits go
        /// through Copy, Replace or Builder.
        /// </summary>
        public readonly SqlKeyword Out;
        public readonly SqlKeyword Table;
        public readonly SqlName Name;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName OutputTable;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "OutTable";
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer. TdOutTableSequence
        /// uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723623601966L;
        
        //--------------------------- Constructors ---------------------------//

        [ExcludeFromCodeCoverage]
        internal TdOutTable(SqlKeyword @out, SqlKeyword table, SqlName name, SqlPunctuator lpar, SqlName outputTable, SqlPunctuator rpar)
            : this(MemberValidation(@out, table, name, lpar, outputTable, rpar) ? @out : default(SqlKeyword), table, name, lpar, outputTable, rpar, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @out, SqlKeyword table, SqlName name, SqlPunctuator lpar, SqlName outputTable, SqlPunctuator rpar)
        {
            var __err__ = @out == null ? "Out" :
                          table == null ? "Table" :
                          name == null ? "Name" :
                          lpar == null ? "Lpar" :
                          outputTable == null ? "OutputTable" :
                          rpar == null ? "Rpar" :
                          null;
            if (__err__ != null) throw new ArgumentNullException(__err__, "TdOutTable must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler only separates this signature from the validating internal one. This
        /// constructor skips null checks, and Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOutTable(SqlKeyword @out, SqlKeyword table, SqlName name, SqlPunctuator lpar, SqlName outputTable, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Out = @out;
            this.Table = table;
            this.Name = name;
            this.Lpar = lpar;
            this.OutputTable = outputTable;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Location-aware variant: it validates the same way, then stores the children with isError
        /// set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOutTable(SqlKeyword @out, SqlKeyword table, SqlName name, SqlPunctuator lpar, SqlName outputTable, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@out, table, name, lpar, outputTable, rpar) ? @out : default(SqlKeyword), table, name, lpar, outputTable, rpar)
        { }

        [ExcludeFromCodeCoverage]
        protected TdOutTable(ref LocationInfo locationInfo, SqlKeyword @out, SqlKeyword table, SqlName name, SqlPunctuator lpar, SqlName outputTable, SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            this.Out = @out;
            this.Table = table;
            this.Name = name;
            this.Lpar = lpar;
            this.OutputTable = outputTable;
            this.Rpar = rpar;
        }

        //------------------------ Nullable Constructor ----------------------//

        [ExcludeFromCodeCoverage]
        protected TdOutTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// The error-node constructors below assign no child fields, so on such nodes all six
        /// readonly fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOutTable(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal TdOutTable(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage]
        protected TdOutTable(PlainAtom node) : base(node) { }

        //------------------------ Reflection Data ---------------------------//

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => TdConstants.OutTable; }

        /// <summary>
        /// Maps indices 0 to 5 to the children in declaration order, and any other index throws.
        /// SlotCount must stay equal to the number of cases here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Out);
                case 1: return slot.Fill(this.Table);
                case 2: return slot.Fill(this.Name);
                case 3: return slot.Fill(this.Lpar);
                case 4: return slot.Fill(this.OutputTable);
                case 5: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 6; }

        //----------------------------- Factory ------------------------------//

        static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdOutTable, TdOutTable.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOutTable, TdOutTable.Builder>
        {
            /// <summary>
            /// Error nodes use the nullable constructors, and builders are seeded from the given
            /// node.
            /// </summary>
            protected override TdOutTable CreateErrorNode(ref LocationInfo location) => new(ref location);
            protected override TdOutTable CreateErrorNode(Sequence<PlainAtom> text) => new(text);
            public override TdOutTable.Builder CreateBuilder(TdOutTable node) => new(node);
        }

        //--------------------------- Copy Method----------------------------//

        [ExcludeFromCodeCoverage]
        public TdOutTable Copy(SqlName name = null, SqlName outputTable = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child", so Copy cannot clear Name or
            // OutputTable. For example, Copy(outputTable: t) keeps this.Name and swaps only the
            // output table. The node is produced through TdEmit rather than a constructor.
            var __copy__ = TdEmit.Instance.CreateOutTable(
                this.Out,
                this.Table,
                name ?? this.Name,
                this.Lpar,
                outputTable ?? this.OutputTable,
                this.Rpar
            );
            // Passes the original and the new node, plus the optional token source, to TrackCopy
            // before returning.
            this.TrackCopy(__copy__, trackerTokenSource);
            return __copy__;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, this passes every child through ctx.Apply, keywords and punctuators
            // included.
            return TdEmit.Instance.CreateOutTable(
                ctx.Apply(this.Out),
                ctx.Apply(this.Table),
                ctx.Apply(this.Name),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.OutputTable),
                ctx.Apply(this.Rpar)
            );
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOutTable>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject exactly.
            /// </summary>
            protected override void WriteChildren(TdOutTable node, SerializerContext ctx)
            {
                ctx.Write(node.Out);
                ctx.Write(node.Table);
                ctx.Write(node.Name);
                ctx.Write(node.Lpar);
                ctx.Write(node.OutputTable);
                ctx.Write(node.Rpar);
            }
            protected override TdOutTable CreateObject(SerializerContext ctx)
            {
                // Reads and casts the six children in the same order they were written. It calls
                // the filler constructor, so no null validation runs.
                return new(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlPunctuator)ctx.Read()
                , 0);
            }
        }

        //----------------------------- Builder ------------------------------//
        //----->  Test Node Flavour: COPY--------------------------------------//

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdOutTable>
        {
            /// <summary>
            /// Only Name and OutputTable are tracked. The keywords and punctuators come from Origin
            /// or from TdEmit when the node is built.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<SqlName> outputTable;

            public Builder(TdOutTable origin = null) : base(origin)
            {
                // Seeds both members from origin, so an untouched builder reproduces its children.
                if(origin != null)
                {
                    this.name.Value = origin.Name;
                    this.outputTable.Value = origin.OutputTable;
                }
            }

            public override int TypeId => TdConstants.OutTable;

            //--------- node members ---------
            public SqlName Name
            {
                get => name.Value;
                set
                {
                    // Null is rejected at assignment rather than at build time.
                    name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the Name slot, created through the supplied factory
                // and bound by reference to the name member.
                return (this as IBaseBuilder).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy reaches the member through a ref accessor, so its writes land on this
                // builder's field.
                return CreateMemberProxy<Builder, SqlName>(this, self => ref self.name);
            }

            public SqlName OutputTable
            {
                get => outputTable.Value;
                set
                {
                    outputTable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OutputTable value can't be null."), this);
                }
            }

            public TBuilder GetOutputTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder<SqlName, TNode, TBuilder>(factory, ref outputTable);
            }

            public void SetOutputTableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                outputTable.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetOutputTableSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, self => ref self.outputTable);
            }

            /// <summary>
            /// With an Origin, the node is built through Copy, which keeps the origin's keywords
            /// and punctuators. Without one, TdEmit.OutTable receives only the two names and
            /// Comments.
            /// </summary>
            protected override TdOutTable BuildImpl()
            {
                if (this.Origin != null)
                {
                    return (this.Origin as TdOutTable).Copy(
                        name.GetValue(),
                        outputTable.GetValue(),
                        this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.OutTable(
                        name.GetValue(),
                        outputTable.GetValue(),
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised during emission, such as when Name was never
                    // set, is turned into this builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
