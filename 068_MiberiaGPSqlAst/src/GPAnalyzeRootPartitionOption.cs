/*
 * An immutable syntax-tree node with three children in fixed order: a GPKeyword, a choice between
 * a SqlKeyword and a SqlName, and an optional SqlColumnNameList. The internal constructors check
 * the two required children for null and then hand off to protected constructors that only store
 * fields. Error constructors build placeholder nodes from a location or raw text. Copy and Replace
 * rebuild the node through GPEmit, and the nested Serializer writes and reads the children in slot
 * order. The nested Builder gathers edits and either copies an origin node or asks the emitter for
 * a new one.
 */
namespace Miberia.GP.Sql.Ast
{
    using Pg = Miberia.Pg.Sql.Ast;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System;
    using System.ComponentModel.Composition;
    
    
    public class GPAnalyzeRootPartitionOption : GPCompound, Miberia.Pg.Sql.Ast.IPgAnalyzeTableColumn
    {
        /// <summary>
        /// Required leading keyword, exposed as slot 0; the Builder never sets it directly.
        /// </summary>
        public readonly GPKeyword Rootpartition;
        
        /// <summary>
        /// Slot 1: either a keyword or a name, and it must hold a non-null value when built through
        /// the validating constructors.
        /// </summary>
        public readonly Choice<SqlKeyword, SqlName> AllOrName;
        
        /// <summary>
        /// Slot 2: may be empty, and it is never null-checked.
        /// </summary>
        public readonly Option<SqlColumnNameList> Columns;
        
        public const string NodeName = "AnalyzeRootPartitionOption";
        
        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723827867029L;
        
        [ExcludeFromCodeCoverage()]
        internal GPAnalyzeRootPartitionOption(GPKeyword rootpartition, Choice<SqlKeyword, SqlName> allOrName, Option<SqlColumnNameList> columns) : 
                this(MemberValidation(rootpartition, allOrName) ? rootpartition : null, allOrName, columns, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(GPKeyword rootpartition, Choice<SqlKeyword, SqlName> allOrName)
        {
            // Checks Rootpartition first and AllOrName second, so only the first null is reported;
            // with both null, the exception names "Rootpartition".
            string parameterName = rootpartition == null ? "Rootpartition" : 
                    (allOrName.Value == null ? "AllOrName" : null);
            if ((parameterName != null))
            {
                throw new System.ArgumentNullException(parameterName, "GPAnalyzeRootPartitionOption must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores fields without validation; the Serializer's CreateObject uses this overload, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected GPAnalyzeRootPartitionOption(GPKeyword rootpartition, Choice<SqlKeyword, SqlName> allOrName, Option<SqlColumnNameList> columns, int __filler) : 
                base(0)
        {
            this.Rootpartition = rootpartition;
            this.AllOrName = allOrName;
            this.Columns = columns;
        }
        
        [ExcludeFromCodeCoverage()]
        internal GPAnalyzeRootPartitionOption(GPKeyword rootpartition, Choice<SqlKeyword, SqlName> allOrName, Option<SqlColumnNameList> columns, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(rootpartition, allOrName) ? rootpartition : null, allOrName, columns)
        {
        }
        
        /// <summary>
        /// Passes false as the base isError flag, which marks this as a normal node carrying
        /// location data.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected GPAnalyzeRootPartitionOption(ref LocationInfo locationInfo, GPKeyword rootpartition, Choice<SqlKeyword, SqlName> allOrName, Option<SqlColumnNameList> columns) : 
                base(ref locationInfo, false)
        {
            this.Rootpartition = rootpartition;
            this.AllOrName = allOrName;
            this.Columns = columns;
        }
        
        /// <summary>
        /// Lets subclasses choose the error flag themselves; none of the three children are
        /// assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected GPAnalyzeRootPartitionOption(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text, which NodeFactory.CreateErrorNode(text) returns.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal GPAnalyzeRootPartitionOption(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Passes true as isError; NodeFactory.CreateErrorNode(location) uses this for an error
        /// node at a location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal GPAnalyzeRootPartitionOption(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected GPAnalyzeRootPartitionOption(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return GPConstants.AnalyzeRootPartitionOption;
            }
        }
        
        /// <summary>
        /// Index 0, 1 and 2 map to Rootpartition, AllOrName and Columns, matching SlotCount. The
        /// choice and the option fill the slot themselves, so an empty Columns is handled by
        /// Option.Fill. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Rootpartition);
                case 1:
                    return this.AllOrName.Fill(ref slot);
                case 2:
                    return this.Columns.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases GetSlot accepts.
                return 3;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<GPAnalyzeRootPartitionOption, GPAnalyzeRootPartitionOption.Builder>
        {
            protected override GPAnalyzeRootPartitionOption CreateErrorNode(ref LocationInfo location)
            {
                return new GPAnalyzeRootPartitionOption(ref location);
            }
            
            protected override GPAnalyzeRootPartitionOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPAnalyzeRootPartitionOption(text);
            }
            
            public override GPAnalyzeRootPartitionOption.Builder CreateBuilder(GPAnalyzeRootPartitionOption node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Created on first access to Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<GPAnalyzeRootPartitionOption, Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Rootpartition is always kept from this node. A default allOrName (Kind None) keeps the
        /// current choice. A null columns keeps the current columns, but passing an empty Option
        /// clears them. For example, Copy(columns: Option&lt;SqlColumnNameList&gt; with no value)
        /// yields a node without columns.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public GPAnalyzeRootPartitionOption Copy(Choice<SqlKeyword, SqlName> allOrName = default(Choice<SqlKeyword, SqlName>), System.Nullable<Option<SqlColumnNameList>> columns = default(System.Nullable<Option<SqlColumnNameList>>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            GPAnalyzeRootPartitionOption copy = GPEmit.Instance.CreateAnalyzeRootPartitionOption(this.Rootpartition, ((allOrName.Kind == ChoiceKind.None) ? this.AllOrName : allOrName), (columns.HasValue ? columns.Value : this.Columns));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each child through the replacer context and re-emits the node, keeping the
            // children in slot order.
            return GPEmit.Instance.CreateAnalyzeRootPartitionOption(ctx.Apply(this.Rootpartition), ctx.Apply<SqlKeyword, SqlName>(this.AllOrName), ctx.Apply(this.Columns));
        }
        
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage()]
        internal class Serializer : Compound.CompoundSerializer<GPAnalyzeRootPartitionOption>
        {
            public override long Key
            {
                get
                {
                    return GPAnalyzeRootPartitionOption.uniqueKey;
                }
            }
            
            /// <summary>
            /// Write order must match the read order in CreateObject: keyword, then choice, then
            /// option.
            /// </summary>
            protected override void WriteChildren(GPAnalyzeRootPartitionOption node, SerializerContext ctx)
            {
                ctx.Write(node.Rootpartition);
                node.AllOrName.Serialize(ctx);
                node.Columns.Serialize(ctx);
            }
            
            protected override GPAnalyzeRootPartitionOption CreateObject(SerializerContext ctx)
            {
                // Reads the keyword, choice and option in write order and uses the unvalidated
                // overload.
                return new GPAnalyzeRootPartitionOption(((GPKeyword)(ctx.Read())), Choice<SqlKeyword, SqlName>.Read(ctx), Option<SqlColumnNameList>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<GPAnalyzeRootPartitionOption>
        {
            private Choice<SqlKeyword, SqlName> allOrName;
            
            private ChoiceBuilder<SqlKeyword, SqlName> allOrNameBuilder;
            
            private BaseBuilder.Member<SqlColumnNameList> columns;
            
            public Builder(GPAnalyzeRootPartitionOption origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.allOrName = origin.AllOrName;
                    // Columns are copied only when the origin has them, so the member otherwise
                    // stays at its default.
                    if (origin.Columns.HasValue)
                    {
                        this.columns.Value = origin.Columns.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return GPConstants.AnalyzeRootPartitionOption;
                }
            }
            
            public ChoiceBuilder<SqlKeyword, SqlName> AllOrNameBuilder
            {
                get
                {
                    // Created from the current allOrName on first access; once it exists,
                    // BuildImpl takes the choice from it instead of the field.
                    return (this.allOrNameBuilder ?? (this.allOrNameBuilder = this.CreateChoiceBuilder(this.allOrName)));
                }
            }
            
            public Choice<SqlKeyword, SqlName> AllOrName
            {
                get
                {
                    return this.allOrName;
                }
                set
                {
                    // A null choice value is rejected only when building a fresh node; with an
                    // origin, the assignment is accepted.
                    if ((this.Origin == null)
                                && (value.Value == null))
                    {
                        throw new System.ArgumentNullException("value", "AllOrName value can\'t be null.");
                    }
                    this.allOrName = value;
                    this.SetModified();
                    // Drops any sub-builder so that BuildImpl uses the value just assigned instead
                    // of rebuilding the old one.
                    this.allOrNameBuilder = null;
                }
            }
            
            public SqlColumnNameList Columns
            {
                get
                {
                    return this.columns.Value;
                }
                set
                {
                    this.columns.SetValue(value, this);
                }
            }
            
            public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlColumnNameList
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.columns);
            }
            
            public SqlColumnNameList.Builder GetColumnsBuilder()
            {
                return this.GetColumnsBuilder(SqlColumnNameList.Factory);
            }
            
            public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : SqlColumnNameList
            {
                this.columns.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlColumnNameList> GetColumnsSlot()
            {
                // The accessor returns a reference to the columns field, so the proxy reads and
                // writes this builder's own storage.
                return CreateMemberProxy<GPAnalyzeRootPartitionOption.Builder, SqlColumnNameList>(this, new MemberAccessor<SqlColumnNameList, GPAnalyzeRootPartitionOption.Builder>(ao => ref ao.columns));
            }
            
            /// <summary>
            /// With an origin, builds by copying it; otherwise asks the emitter for a new node
            /// along with the builder's comments.
            /// </summary>
            protected override GPAnalyzeRootPartitionOption BuildImpl()
            {
                if ((this.Origin != null))
                {
                    GPAnalyzeRootPartitionOption origin = this.Origin;
                    Choice<SqlKeyword, SqlName> allOrName;
                    if ((this.allOrNameBuilder != null))
                    {
                        // Writes the built choice back into the field, so AllOrName reflects it
                        // after the build.
                        allOrName = (this.allOrName = this.allOrNameBuilder.Build());
                    }
                    else
                    {
                        allOrName = this.allOrName;
                    }
                    // A columns builder takes precedence over a stored value. The result is always
                    // passed as a present Nullable, so Copy replaces the origin's columns with the
                    // builder's state instead of keeping them.
                    return origin.Copy(allOrName, Option.New(this.columns.Builder?.Build()?? this.columns.Value), this.CopyTrackerToken);
                }
                try
                {
                    GPEmit emitter = GPEmit.Instance;
                    Choice<SqlKeyword, SqlName> allOrName;
                    if ((this.allOrNameBuilder != null))
                    {
                        allOrName = (this.allOrName = this.allOrNameBuilder.Build());
                    }
                    else
                    {
                        allOrName = this.allOrName;
                    }
                    // The emitter takes no keyword argument, so it supplies Rootpartition for a
                    // fresh node.
                    return emitter.AnalyzeRootPartitionOption(allOrName, this.columns.Builder?.Build()?? this.columns.Value, this.Comments);
                }
                catch (System.ArgumentNullException unhandledExceptionParam)
                {
                    // A missing required member, such as an AllOrName that was never set, surfaces
                    // as the builder's missing-member exception instead of a bare
                    // ArgumentNullException.
                    throw this.GetMissingMemberException(unhandledExceptionParam);
                }
            }
        }
    }
}
