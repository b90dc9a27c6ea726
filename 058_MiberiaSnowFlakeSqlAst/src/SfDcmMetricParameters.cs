/*
 * An immutable syntax-tree node with eight children in fixed order: an opening parenthesis, a
 * name, a keyword, a second opening parenthesis, a column name, a column data type and two closing
 * parentheses. Public-facing constructors check every child for null, while the protected ones
 * only assign fields, and the error-node constructors used by NodeFactory leave all children null.
 * GetSlot, the Serializer and Replace all walk the children in the same order. Changes go through
 * Copy, Replace or the nested Builder, and the Builder lets callers edit only the name, the column
 * name and the column type.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDcmMetricParameters : SfDcmSignature
    {
        #region Factory
        
        /// <summary>
        /// The field order here is the contract shared by GetSlot, WriteChildren and CreateObject,
        /// so adding or reordering a child means changing all three together.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        public readonly SqlName Name;
        public readonly SqlKeyword Table;
        public readonly SqlPunctuator Lpar2;
        public readonly SqlName ColumnName;
        public readonly SqlDataType ColumnType;
        public readonly SqlPunctuator Rpar;
        public readonly SqlPunctuator Rpar2;

        public const string NodeName = "DcmMetricParameters";

        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639300328274208865L;
        /// <summary>
        /// Validation runs inside the this(...) argument list because no statement can come before
        /// a chained constructor call. MemberValidation either throws or returns true, so the
        /// conditional always passes lpar on. The trailing 0 picks the protected overload, whose
        /// parameter types would otherwise be identical to this one's.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmMetricParameters(SqlPunctuator lpar, SqlName name, SqlKeyword table, SqlPunctuator lpar2, SqlName columnName, SqlDataType columnType, SqlPunctuator rpar, SqlPunctuator rpar2)
            : this(MemberValidation(lpar, name, table, lpar2, columnName, columnType, rpar, rpar2) ? lpar : null, name, table, lpar2, columnName, columnType, rpar, rpar2, 0)
        {}
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlName name, SqlKeyword table, SqlPunctuator lpar2, SqlName columnName, SqlDataType columnType, SqlPunctuator rpar, SqlPunctuator rpar2)
        {
            // The checks run in field order and report only the first null child. For example, if
            // both name and rpar are null, the exception names Name.
            string nullParamName = lpar == null
                ? nameof(Lpar)
                : name == null 
                    ? nameof(Name) 
                    : table == null 
                        ? nameof(Table) 
                        : lpar2 == null 
                            ? nameof(Lpar2) 
                            : columnName == null 
                                ? nameof(ColumnName) 
                                : columnType == null 
                                    ? nameof(ColumnType) 
                                    : rpar == null 
                                        ? nameof(Rpar) 
                                        : rpar2 == null 
                                            ? nameof(Rpar2) 
                                            : null;
            if(nullParamName != null) throw new ArgumentNullException(nullParamName, "SfDcmMetricParameters must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns the children without any null check and passes 0 to the base.
        /// Serializer.CreateObject uses this overload, so deserialized children are not validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmMetricParameters(SqlPunctuator lpar, SqlName name, SqlKeyword table, SqlPunctuator lpar2, SqlName columnName, SqlDataType columnType, SqlPunctuator rpar, SqlPunctuator rpar2, int __filler) : base(0)
        {
            Lpar = lpar;
            Name = name;
            Table = table;
            Lpar2 = lpar2;
            ColumnName = columnName;
            ColumnType = columnType;
            Rpar = rpar;
            Rpar2 = rpar2;
        }
        /// <summary>
        /// The same validation-in-arguments pattern as the constructor above, but it also carries
        /// the source location. The target overload passes false to the base, which marks the node
        /// as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmMetricParameters(SqlPunctuator lpar, SqlName name, SqlKeyword table, SqlPunctuator lpar2, SqlName columnName, SqlDataType columnType, SqlPunctuator rpar, SqlPunctuator rpar2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, name, table, lpar2, columnName, columnType, rpar, rpar2) ? lpar : null, name, table, lpar2, columnName, columnType, rpar, rpar2)
        {}
        [ExcludeFromCodeCoverage]
        protected SfDcmMetricParameters(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlName name, SqlKeyword table, SqlPunctuator lpar2, SqlName columnName, SqlDataType columnType, SqlPunctuator rpar, SqlPunctuator rpar2) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Name = name;
            Table = table;
            Lpar2 = lpar2;
            ColumnName = columnName;
            ColumnType = columnType;
            Rpar = rpar;
            Rpar2 = rpar2;
        }
        /// <summary>
        /// Lets derived types choose the error flag themselves while leaving every child null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmMetricParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}
        /// <summary>
        /// Builds an error node from raw text. NodeFactory.CreateErrorNode calls it, and all eight
        /// child fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmMetricParameters(Sequence<PlainAtom> text) : base(text)
        {}
        /// <summary>
        /// Builds an error node from a location alone. The true passed to the base flags it as an
        /// error, and the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmMetricParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}
        [ExcludeFromCodeCoverage]
        protected SfDcmMetricParameters(PlainAtom node) : base(node)
        {}
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DcmMetricParameters;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 to 7 map to the fields in declaration order. Any other index throws, which
            // matches SlotCount being 8.
            switch(index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return slot.Fill(Name);
                case 2: return slot.Fill(Table);
                case 3: return slot.Fill(Lpar2);
                case 4: return slot.Fill(ColumnName);
                case 5: return slot.Fill(ColumnType);
                case 6: return slot.Fill(Rpar);
                case 7: return slot.Fill(Rpar2);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmMetricParameters, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads return nodes with no children, so code reading an
            /// error node's fields must expect nulls.
            /// </summary>
            protected override SfDcmMetricParameters CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmMetricParameters(ref location);
            }
            protected override SfDcmMetricParameters CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmMetricParameters(text);
            }

            public override Builder CreateBuilder(SfDcmMetricParameters node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmMetricParameters, Builder> Factory
        {
            // The factory is created on the first access and then reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion
        
        #region Copy
        [ExcludeFromCodeCoverage]
        public SfDcmMetricParameters Copy(SqlName name = null, SqlName columnName = null, SqlDataType columnType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateDcmMetricParameters(Lpar, name ?? Name, Table, Lpar2, columnName ?? ColumnName, columnType ?? ColumnType, Rpar, Rpar2);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every child goes through ctx.Apply, including the punctuators and the
            // keyword, and the result is built through the validating SfEmit path.
            return SfEmit.Instance.CreateDcmMetricParameters(ctx.Apply(Lpar), ctx.Apply(Name), ctx.Apply(Table), ctx.Apply(Lpar2), ctx.Apply(ColumnName), ctx.Apply(ColumnType), ctx.Apply(Rpar), ctx.Apply(Rpar2));
        }
        #endregion
        
        #region Serialization
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfDcmMetricParameters>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(SfDcmMetricParameters node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly, or the casts
                // there will fail or children will be misassigned.
                ctx.Write(node.Lpar);
                ctx.Write(node.Name);
                ctx.Write(node.Table);
                ctx.Write(node.Lpar2);
                ctx.Write(node.ColumnName);
                ctx.Write(node.ColumnType);
                ctx.Write(node.Rpar);
                ctx.Write(node.Rpar2);
            }
            
	        protected override SfDcmMetricParameters CreateObject(SerializerContext ctx)
	        {
		        // The eight reads follow the order used in WriteChildren. Passing 0 selects the
		        // unvalidated constructor.
		        return new SfDcmMetricParameters((SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlDataType)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
	        }
        }
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmMetricParameters>
        {
            /// <summary>
            /// Only these three children are editable through the builder. The other five come
            /// either from the origin node or from SfEmit.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<SqlName> columnName;
            private BaseBuilder.Member<SqlDataType> columnType;
            
            /// <summary>
            /// Copying the origin's values up front makes the getters return the current children
            /// before any edit is made.
            /// </summary>
            public Builder(SfDcmMetricParameters origin = null) : base(origin)
            {
                if(origin != null)
                {
                    name.Value = origin.Name;
                    columnName.Value = origin.ColumnName;
                    columnType.Value = origin.ColumnType;
                }
            }
            
            public override int TypeId => SfConstants.DcmMetricParameters;
            
            public SqlName Name
            {
                get
			    {
			        return name.Value;
			    }
                set
			    {
			        // A null value is rejected here, so clearing a member has to go through the
			        // builder-based setters instead.
			        name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this);
			    }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName
            {
                // Passes the member by reference so the base class can attach a child builder to
                // this builder's own field.
                return GetBuilder(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>) builder, this);   
            }
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The accessor returns a reference to the field, so the proxy reads and writes
                // this builder's member directly rather than a copy of it.
                return CreateMemberProxy<Builder, SqlName>(this, new BaseBuilder.MemberAccessor<SqlName, Builder>((Builder b) => ref b.name));
            }
            public SqlName ColumnName
            {
                get
			    {
			        return columnName.Value;
			    }
                set
			    {
			        columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnName)} value can't be null."), this);
			    }
            }
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName
            {
                return GetBuilder(factory, ref columnName);
            }
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                columnName.SetBuilder((IAstBuilder<SqlName>) builder, this);   
            }
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, new BaseBuilder.MemberAccessor<SqlName, Builder>((Builder b) => ref b.columnName));
            }
            public SqlDataType ColumnType
            {
                get
			    {
			        return columnType.Value;
			    }
                set
			    {
			        columnType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnType)} value can't be null."), this);
			    }
            }
            public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlDataType
            {
                return GetBuilder(factory, ref columnType);
            }
            public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
            {
                columnType.SetBuilder((IAstBuilder<SqlDataType>) builder, this);   
            }
            public MemberProxy<SqlDataType> GetColumnTypeSlot()
            {
                return CreateMemberProxy<Builder, SqlDataType>(this, new BaseBuilder.MemberAccessor<SqlDataType, Builder>((Builder b) => ref b.columnType));
            }
            
            protected override SfDcmMetricParameters BuildImpl()
            {
                // With an origin, the build goes through Copy, which keeps the origin's
                // punctuators and keyword. Any member whose GetValue returns null falls back to
                // the origin's child.
                if(Origin != null)
                {
                    return Origin.Copy(name.GetValue(), columnName.GetValue(), columnType.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only the three editable members and the collected
                        // Comments are passed to SfEmit. An ArgumentNullException caused by an
                        // unset member is rethrown as the exception built by
                        // GetMissingMemberException.
                        return SfEmit.Instance.DcmMetricParameters(name.GetValue(), columnName.GetValue(), columnType.GetValue(), Comments);
                    }
                    catch(ArgumentNullException x)
                    {
                        throw GetMissingMemberException(x);
                    }
                }
            }
        }
        #endregion
    }
}
