/*
 * Defines the immutable T-SQL table-hint node that holds a column name, a data type and a sequence
 * of column-definition options. Public constructors reject null members, while the protected
 * constructor with a filler argument skips those checks, and so does the serializer's rebuild path
 * that uses it. GetSlot and SlotCount expose the three children by index in a fixed order, and the
 * serializer relies on that same order. Edits go through Copy, Replace or the nested Builder, and
 * each of these produces a new node through TSqlEmit.Instance. A lazily created NodeFactory
 * supplies error nodes and builders.
 */
namespace Miberia.Transact.Sql.Ast
{
    using AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    
    public class TSqlColumnDefinitionTableHint : TSqlTableHint
    {
        /// <summary>
        /// Child slot 0, also written first by the serializer.
        /// </summary>
        public readonly SqlName ColumnName;
        
        public readonly SqlDataType DataType;
        
        /// <summary>
        /// Child slot 2. It is never null on a node built by the validating constructors, but it
        /// may be an empty sequence.
        /// </summary>
        public readonly Sequence<ISqlColumnDefinitionOption> Options;
        
        public const string NodeName = "ColumnDefinitionTableHint";
        
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842455404L;
        /// <summary>
        /// The validation runs inside the argument expression, so a null member throws before the
        /// base constructor is reached. The int overload then assigns the fields without any
        /// further checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TSqlColumnDefinitionTableHint(SqlName columnName, SqlDataType dataType, Sequence<ISqlColumnDefinitionOption> options) : 
                this(MemberValidation(columnName, dataType, options) ? columnName : default, dataType, options, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlName columnName, SqlDataType dataType, Sequence<ISqlColumnDefinitionOption> options)
        {
            // Only the first null member in the order ColumnName, DataType, Options is reported.
            // For example, if both dataType and options are null, the exception names "DataType".
            string errorText = columnName == null ? "ColumnName" : dataType == null ? "DataType" : options == null ? "Options" : null;
            if (errorText != null)
            {
                throw new System.ArgumentNullException(errorText, "TSqlColumnDefinitionTableHint must not contain null members.");
            }
            // This always returns true when it returns at all, so the conditional in the callers
            // always passes columnName through unchanged.
            return true;
        }
        
        /// <summary>
        /// The unused __filler parameter exists only to set this overload apart from the validating
        /// internal one that has the same member parameters. Calling it bypasses the null checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlColumnDefinitionTableHint(SqlName columnName, SqlDataType dataType, Sequence<ISqlColumnDefinitionOption> options, int __filler) : 
                base(0)
        {
            this.ColumnName = columnName;
            this.DataType = dataType;
            this.Options = options;
        }
        
        /// <summary>
        /// This is the validating overload that carries source location. It reuses MemberValidation
        /// in the same way as the constructor above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TSqlColumnDefinitionTableHint(SqlName columnName, SqlDataType dataType, Sequence<ISqlColumnDefinitionOption> options, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(columnName, dataType, options) ? columnName : default, dataType, options)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlColumnDefinitionTableHint(ref LocationInfo locationInfo, SqlName columnName, SqlDataType dataType, Sequence<ISqlColumnDefinitionOption> options) : 
                base(ref locationInfo, false)
        {
            this.ColumnName = columnName;
            this.DataType = dataType;
            this.Options = options;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlColumnDefinitionTableHint(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TSqlColumnDefinitionTableHint(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// This builds an error node with location but without members, so ColumnName, DataType and
        /// Options stay null here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TSqlColumnDefinitionTableHint(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlColumnDefinitionTableHint(PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.ColumnDefinitionTableHint;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.ColumnName);
                case 1:
                    return slot.Fill(this.DataType);
                case 2:
                    return this.Options.Fill(ref slot);
                default:
                    // Any index other than 0, 1 or 2 ends up here.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // This count must match the cases in GetSlot.
                return 3;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<TSqlColumnDefinitionTableHint, TSqlColumnDefinitionTableHint.Builder> Factory
        {
            get
            {
                // The factory is created on first access and the same instance is returned
                // afterward.
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        
        /// <summary>
        /// A null argument means "keep the current value", so Copy cannot clear a member. It
        /// creates a fresh node through TSqlEmit rather than changing this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TSqlColumnDefinitionTableHint Copy(
                    SqlName columnName = null, 
                    SqlDataType dataType = null, 
                    Sequence<ISqlColumnDefinitionOption> options = null, 
                    ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlColumnDefinitionTableHint node = TSqlEmit.Instance.CreateColumnDefinitionTableHint((columnName ?? this.ColumnName), (dataType ?? this.DataType), (options ?? this.Options));
            // This links the new node to the current one, using the caller's token source when one
            // is given.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new node is built from the
            // results.
            return TSqlEmit.Instance.CreateColumnDefinitionTableHint(ctx.Apply(this.ColumnName), ctx.Apply(this.DataType), ctx.Apply(this.Options));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TSqlColumnDefinitionTableHint, TSqlColumnDefinitionTableHint.Builder>
        {
            /// <summary>
            /// Both overloads create error nodes through the constructors that set no members.
            /// </summary>
            protected override TSqlColumnDefinitionTableHint CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlColumnDefinitionTableHint(ref location);
            }
            
            protected override TSqlColumnDefinitionTableHint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlColumnDefinitionTableHint(text);
            }
            
            public override TSqlColumnDefinitionTableHint.Builder CreateBuilder(TSqlColumnDefinitionTableHint node)
            {
                return new TSqlColumnDefinitionTableHint.Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlColumnDefinitionTableHint>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order ColumnName, DataType, Options must match the read order in
            /// CreateObject, or the members would be read into the wrong fields.
            /// </summary>
            protected override void WriteChildren(TSqlColumnDefinitionTableHint node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                ctx.Write(node.DataType);
                node.Options.Serialize(ctx);
            }
            
            protected override TSqlColumnDefinitionTableHint CreateObject(SerializerContext ctx)
            {
                // This uses the filler constructor, so the values that are read back are not
                // null-checked again.
                return new TSqlColumnDefinitionTableHint(((SqlName)(ctx.Read())), ((SqlDataType)(ctx.Read())), Sequence<ISqlColumnDefinitionOption>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TSqlColumnDefinitionTableHint>
        {
            /// <summary>
            /// Member wrappers store either a plain value or a child builder, as used by the
            /// Get/Set...Builder methods.
            /// </summary>
            private Member<SqlName> columnName;
            
            private Member<SqlDataType> dataType;
            
            /// <summary>
            /// Options is kept in two forms. It is either the plain sequence or, once requested, a
            /// SequenceBuilder started from it.
            /// </summary>
            private Sequence<ISqlColumnDefinitionOption> options;
            
            private SequenceBuilder<ISqlColumnDefinitionOption> optionsBuilder;
            
            public Builder(TSqlColumnDefinitionTableHint origin = null) : 
                    base(origin)
            {
                // Seeding from origin lets a build with no changes reproduce the origin's members.
                if ((origin != null))
                {
                    this.columnName.Value = origin.ColumnName;
                    this.dataType.Value = origin.DataType;
                    this.options = origin.Options;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.ColumnDefinitionTableHint;
                }
            }
            
            public SqlName ColumnName
            {
                get
                {
                    return this.columnName.Value;
                }
                set
                {
                    // Null is rejected here, which keeps the builder consistent with the node's
                    // own null checks.
                    this.columnName.SetValue((value != null ? value : throw new System.ArgumentNullException("value", "ColumnName" + " value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.columnName);
            }
            
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own columnName storage.
                return CreateMemberProxy<TSqlColumnDefinitionTableHint.Builder, SqlName>(this, new MemberAccessor<SqlName, TSqlColumnDefinitionTableHint.Builder>(static builder => ref builder.columnName));
            }
            
            public SqlDataType DataType
            {
                get
                {
                    return this.dataType.Value;
                }
                set
                {
                    this.dataType.SetValue((value != null ? value : throw new System.ArgumentNullException("value", "DataType" + " value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDataType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.dataType);
            }
            
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlDataType
            {
                this.dataType.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlDataType> GetDataTypeSlot()
            {
                return CreateMemberProxy<TSqlColumnDefinitionTableHint.Builder, SqlDataType>(this, new MemberAccessor<SqlDataType, TSqlColumnDefinitionTableHint.Builder>(static builder => ref builder.dataType));
            }
            
            public SequenceBuilder<ISqlColumnDefinitionOption> OptionsBuilder
            {
                get
                {
                    // The builder is created on first use from whatever options holds at that
                    // moment, and later calls return the same builder.
                    return (optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)));
                }
            }
            
            public Sequence<ISqlColumnDefinitionOption> Options
            {
                get
                {
                    return this.options;
                }
                set
                {
                    // The options builder is dropped so that BuildImpl uses this new sequence
                    // instead of an older builder's contents.
                    this.options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }
            
            protected override TSqlColumnDefinitionTableHint BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // A pending optionsBuilder takes precedence over the stored options. Any null
                    // that reaches Copy keeps the origin's value for that member.
                    return this.Origin.Copy(columnName.GetValue(), dataType.GetValue(), (optionsBuilder?.Build() ?? this.options), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is created, and a missing member surfaces as
                    // an ArgumentNullException from the node's validation.
                    return TSqlEmit.Instance.ColumnDefinitionTableHint(columnName.GetValue(), dataType.GetValue(), (optionsBuilder?.Build() ?? this.options));
                }
                catch (System.ArgumentNullException e)
                {
                    // The null-argument error is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
