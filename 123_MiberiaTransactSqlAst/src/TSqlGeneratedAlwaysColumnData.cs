/*
 * Defines an immutable syntax-tree node for a T-SQL generated-always column: a column name, data
 * type, three keywords (Generated, Always, Aas), a kind keyword and a start/end keyword. Public
 * constructors check that none of the seven children is null. Protected constructors store the
 * children without checks, and other overloads build error nodes. The seven children keep one
 * fixed order, which is shared by GetSlot, Replace, the serializer's write and read, and the Copy
 * and emit calls. A nested Builder edits the column name, data type, kind keyword and start/end
 * keyword, and builds either through Copy of an origin node or through a fresh emit call.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TSqlGeneratedAlwaysColumnData : TSqlCompound
    {
        public readonly SqlName ColumnName;

        public readonly SqlDataType DataType;

        public readonly SqlKeyword Generated;

        public readonly SqlKeyword Always;

        public readonly SqlKeyword Aas;

        public readonly TSqlGeneratedAlwaysKindKeyword GeneratedAlwaysAssKeyword;

        public readonly SqlStartEndKeyword StartEndKeyword;

        /// <summary>
        /// Validation runs inside the argument list so that it happens before the chained
        /// constructor stores anything. MemberValidation either throws or returns true, so
        /// columnName passes through unchanged. The trailing 0 picks the unchecked overload.
        /// </summary>
        internal TSqlGeneratedAlwaysColumnData(SqlName columnName, SqlDataType dataType, SqlKeyword generated, SqlKeyword always, SqlKeyword aas, TSqlGeneratedAlwaysKindKeyword generatedAlwaysAssKeyword, SqlStartEndKeyword startEndKeyword) : this(MemberValidation(columnName, dataType, generated, always, aas, generatedAlwaysAssKeyword, startEndKeyword) ? columnName : null, dataType, generated, always, aas, generatedAlwaysAssKeyword, startEndKeyword, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one. For
        /// example, if both dataType and aas are null, the exception's parameter name is
        /// "DataType".
        /// </summary>
        private static bool MemberValidation(SqlName columnName, SqlDataType dataType, SqlKeyword generated, SqlKeyword always, SqlKeyword aas, TSqlGeneratedAlwaysKindKeyword generatedAlwaysAssKeyword, SqlStartEndKeyword startEndKeyword)
        {
            string key = columnName == null ? "ColumnName" : dataType == null ? "DataType" : generated == null ? "Generated" : always == null ? "Always" : aas == null ? "Aas" : generatedAlwaysAssKeyword == null ? "GeneratedAlwaysAssKeyword" : startEndKeyword == null ? "StartEndKeyword" : null;
            if ((object)key != null)
            {
                throw new ArgumentNullException(key, "TSqlGeneratedAlwaysColumnData must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the children without any null check; the int parameter exists only to tell this
        /// overload apart from the checked one. The serializer's CreateObject uses this
        /// constructor, so deserialized nodes skip MemberValidation.
        /// </summary>
        protected TSqlGeneratedAlwaysColumnData(SqlName columnName, SqlDataType dataType, SqlKeyword generated, SqlKeyword always, SqlKeyword aas, TSqlGeneratedAlwaysKindKeyword generatedAlwaysAssKeyword, SqlStartEndKeyword startEndKeyword, int __filler) : base(0)
        {
            ColumnName = columnName;
            DataType = dataType;
            Generated = generated;
            Always = always;
            Aas = aas;
            GeneratedAlwaysAssKeyword = generatedAlwaysAssKeyword;
            StartEndKeyword = startEndKeyword;
        }

        /// <summary>
        /// Same validation trick as the other checked constructor, but the location is forwarded,
        /// so the node carries source position info.
        /// </summary>
        internal TSqlGeneratedAlwaysColumnData(SqlName columnName, SqlDataType dataType, SqlKeyword generated, SqlKeyword always, SqlKeyword aas, TSqlGeneratedAlwaysKindKeyword generatedAlwaysAssKeyword, SqlStartEndKeyword startEndKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName, dataType, generated, always, aas, generatedAlwaysAssKeyword, startEndKeyword) ? columnName : null, dataType, generated, always, aas, generatedAlwaysAssKeyword, startEndKeyword)
        {
        }

        /// <summary>
        /// Passes false for the error flag, so the base records a normal node at the given
        /// location.
        /// </summary>
        protected TSqlGeneratedAlwaysColumnData(ref LocationInfo locationInfo, SqlName columnName, SqlDataType dataType, SqlKeyword generated, SqlKeyword always, SqlKeyword aas, TSqlGeneratedAlwaysKindKeyword generatedAlwaysAssKeyword, SqlStartEndKeyword startEndKeyword) : base(ref locationInfo, false)
        {
            ColumnName = columnName;
            DataType = dataType;
            Generated = generated;
            Always = always;
            Aas = aas;
            GeneratedAlwaysAssKeyword = generatedAlwaysAssKeyword;
            StartEndKeyword = startEndKeyword;
        }

        /// <summary>
        /// Leaves all seven child fields null; only the error flag and location go to the base.
        /// </summary>
        protected TSqlGeneratedAlwaysColumnData(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node form built from raw text; the child fields stay null.
        /// </summary>
        protected internal TSqlGeneratedAlwaysColumnData(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base receives true for the error flag and no children are
        /// set.
        /// </summary>
        protected internal TSqlGeneratedAlwaysColumnData(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected TSqlGeneratedAlwaysColumnData(PlainAtom node) : base(node)
        {
        }

        public const string NodeName = "GeneratedAlwaysColumnData";

        /// <summary>
        /// Type id shared with Builder.TypeId, so a builder and the node it produces report the
        /// same constant.
        /// </summary>
        protected override int AstType => TSqlConstants.GeneratedAlwaysColumnData;

        /// <summary>
        /// Index order must match the field order used by Replace, the serializer and Copy. Any
        /// index outside 0 to 6 throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ColumnName);
                case 1: return slot.Fill(DataType);
                case 2: return slot.Fill(Generated);
                case 3: return slot.Fill(Always);
                case 4: return slot.Fill(Aas);
                case 5: return slot.Fill(GeneratedAlwaysAssKeyword);
                case 6: return slot.Fill(StartEndKeyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        protected override int SlotCount => 7;

        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery; normal nodes come
        /// from the emit calls instead.
        /// </summary>
        class NodeFactory : Factory<TSqlGeneratedAlwaysColumnData, TSqlGeneratedAlwaysColumnData.Builder>
        {
            protected override TSqlGeneratedAlwaysColumnData CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlGeneratedAlwaysColumnData(ref location);
            }

            protected override TSqlGeneratedAlwaysColumnData CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlGeneratedAlwaysColumnData(text);
            }

            public override TSqlGeneratedAlwaysColumnData.Builder CreateBuilder(TSqlGeneratedAlwaysColumnData node)
            {
                return new TSqlGeneratedAlwaysColumnData.Builder(node);
            }
        }

        /// <summary>
        /// Created lazily by the Factory getter on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null;

        public static Factory<TSqlGeneratedAlwaysColumnData, TSqlGeneratedAlwaysColumnData.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current child. Generated, Always and Aas cannot be replaced
        /// here and are always taken from this node. A non-null startEndKeyword is turned into a
        /// new keyword node with an empty Comments. The result is then registered through TrackCopy
        /// with the optional token source.
        /// </summary>
        public TSqlGeneratedAlwaysColumnData Copy(SqlName columnName = null, SqlDataType dataType = null, TSqlGeneratedAlwaysKindKeyword generatedAlwaysAssKeyword = null, StartEndKeyword ? startEndKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlGeneratedAlwaysColumnData copyResult = TSqlEmit.Instance.CreateGeneratedAlwaysColumnData(columnName ?? this.ColumnName, dataType ?? this.DataType, Generated, Always, Aas, generatedAlwaysAssKeyword == null ? GeneratedAlwaysAssKeyword : generatedAlwaysAssKeyword, startEndKeyword == null ? StartEndKeyword : Miberia.AnsiSql.AST.SqlEmit.Instance.StartEndKeyword(startEndKeyword.Value, new Comments()));
            this.TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        /// <summary>
        /// Each child goes through ctx.Apply in slot order, and a new node is emitted from the
        /// results, including the three plain keywords that Copy keeps fixed.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateGeneratedAlwaysColumnData(ctx.Apply(this.ColumnName), ctx.Apply(this.DataType), ctx.Apply(this.Generated), ctx.Apply(this.Always), ctx.Apply(this.Aas), ctx.Apply(this.GeneratedAlwaysAssKeyword), ctx.Apply(this.StartEndKeyword));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it; Key identifies this node type in serialized data.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TSqlGeneratedAlwaysColumnData>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, since
            /// reading is purely positional.
            /// </summary>
            protected override void WriteChildren(TSqlGeneratedAlwaysColumnData node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                ctx.Write(node.DataType);
                ctx.Write(node.Generated);
                ctx.Write(node.Always);
                ctx.Write(node.Aas);
                ctx.Write(node.GeneratedAlwaysAssKeyword);
                ctx.Write(node.StartEndKeyword);
            }

            /// <summary>
            /// The casts assume the stream holds the seven children in the order written by
            /// WriteChildren. The filler overload means null children are not rejected.
            /// </summary>
            protected override TSqlGeneratedAlwaysColumnData CreateObject(SerializerContext ctx)
            {
                return new TSqlGeneratedAlwaysColumnData((SqlName)ctx.Read(), (SqlDataType)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TSqlGeneratedAlwaysKindKeyword)ctx.Read(), (SqlStartEndKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key. It has to stay stable for earlier serialized data to stay
        /// readable.
        /// </summary>
        private const long uniqueKey = 639276723842074081L;

        public class Builder: CompoundBuilder<TSqlGeneratedAlwaysColumnData>
        {
            /// <summary>
            /// Only four children are copied from the origin. The start/end keyword is stored as
            /// its Kind cast to the enum, and the other three keywords live only on the origin
            /// node.
            /// </summary>
            public Builder(TSqlGeneratedAlwaysColumnData origin = null) : base(origin)
            {
                if(origin is not null)
                {
                    columnName.Value = origin.ColumnName;
                    dataType.Value = origin.DataType;
                    generatedAlwaysAssKeyword = origin.GeneratedAlwaysAssKeyword;
                    startEndKeyword = (StartEndKeyword)origin.StartEndKeyword.Kind;
                }
            }

            public override int TypeId => TSqlConstants.GeneratedAlwaysColumnData;

            /// <summary>
            /// Member wrapper that can hold either a finished SqlName or a nested builder, through
            /// the Set and Get builder methods below.
            /// </summary>
            Member<SqlName> columnName;
            
            public SqlName ColumnName
            {
                get
                {
                    return columnName.Value;
                }

                set
                {
                    // Null is rejected here even when an origin exists, unlike
                    // GeneratedAlwaysAssKeyword.
                    columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this);
                }
            }

            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                columnName.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumnNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own Member storage instead of a copy.
                return CreateMemberProxy<TSqlGeneratedAlwaysColumnData.Builder, Miberia.AnsiSql.AST.SqlName>(this, static (builder) => ref builder.columnName);
            }

            Member<SqlDataType> dataType;
            
            public SqlDataType DataType
            {
                get
                {
                    return dataType.Value;
                }

                set
                {
                    dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
                }
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlDataType, TNode, TBuilder>(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlDataType
            {
                dataType.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlDataType> GetDataTypeSlot()
            {
                return CreateMemberProxy<TSqlGeneratedAlwaysColumnData.Builder, Miberia.AnsiSql.AST.SqlDataType>(this, static (builder) => ref builder.dataType);
            }

            TSqlGeneratedAlwaysKindKeyword generatedAlwaysAssKeyword;
            
            public TSqlGeneratedAlwaysKindKeyword GeneratedAlwaysAssKeyword
            {
                get
                {
                    return generatedAlwaysAssKeyword;
                }

                // Null is allowed only when editing an origin, where Copy reads null as "keep the
                // origin's kind keyword". A builder with no origin must get a value.
                set
                {
                    if(Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "GeneratedAlwaysAssKeyword value can't be null.");
                    }

                    generatedAlwaysAssKeyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// A non-nullable enum, so it always holds a value; without an origin it keeps the enum
            /// default unless set.
            /// </summary>
            StartEndKeyword startEndKeyword;
            
            public StartEndKeyword StartEndKeyword
            {
                get
                {
                    return startEndKeyword;
                }

                set
                {
                    startEndKeyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the build goes through Copy. Null member values keep the origin's
            /// children, but the start/end keyword is always rebuilt from the enum. Without an
            /// origin, the node is emitted from scratch.
            /// </summary>
            protected override TSqlGeneratedAlwaysColumnData BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(columnName.GetValue(), dataType.GetValue(), generatedAlwaysAssKeyword, startEndKeyword, CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.GeneratedAlwaysColumnData(columnName.GetValue(), dataType.GetValue(), generatedAlwaysAssKeyword, startEndKeyword, Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
