// WARNING 

// This file has been generated automatically. 

#pragma warning disable 162,219,114,108,618,168,109,414,649,1591 

namespace Miberia.Transact.Sql.Ast{
    using System;
    using System.Text;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;
    
    using Atom = Zenletia.Common.AST.Atom;
    using Bool = System.Boolean;
    using BaseBuilder = Zenletia.Common.AST.BaseBuilder;
    using FactoryAttribute = Zenletia.Common.AST.FactoryAttribute;
    using Hash = System.Int32;
    using IAst = Zenletia.Common.AST.IAst;
    using ILocatable = Zenletia.Common.AST.ILocatable;
    using Int = System.Int32;
    using Int64 = System.Int64;
    using LanguageServices = Zenletia.Common.AST.LanguageServices;
    using LocationInfo = Zenletia.Common.AST.LocationInfo;
    using NonterminalKey = System.Int32;
    using Nil = Zenletia.Common.Nil;
    using NotSupportedException = System.NotSupportedException;
    using Sequence = Zenletia.Common.AST.Sequence;
    using String = System.String;
    using StringBuilder = System.Text.StringBuilder;
    using Compound = Zenletia.Common.AST.Compound;
    
    ///<summary>
    ///Represents a AST node for alter partition function.
    ///<para>syntax</para>
    ///<code>alter partition function partition_function_name ( [ argument ] ) [ , &#8230; ] split range ( boundary_value )</code>
    ///</summary>
    
    public class TSqlAlterPartitionFunction : SqlDataDefinitionLanguage, ITSqlAst
    {
        
        /// <summary>
        /// Node <see cref="SqlKeyword"/> for alter.
        /// </summary>
        public readonly SqlKeyword Alter;
        
        /// <summary>
        /// Node <see cref="SqlKeyword"/> for partition.
        /// </summary>
        public readonly SqlKeyword Partition;
        
        /// <summary>
        /// Node <see cref="SqlKeyword"/> for function.
        /// </summary>
        public readonly SqlKeyword Function;
        
        /// <summary>
        /// Node <see cref="SqlName"/> for name.
        /// </summary>
        public readonly SqlName Name;
        
        /// <summary>
        /// Node <see cref="SqlArgumentList"/> for agumentList.
        /// </summary>
        public readonly SqlArgumentList AgumentList;
        
        /// <summary>
        /// Node <see cref="TSqlRangeOptionStatement"/> for rangeOption.
        /// </summary>
        public readonly TSqlRangeOptionStatement RangeOption;
        
        /// <summary>
        /// Constant for the node name.
        /// </summary>
        public const global::System.String NodeName = "AlterPartitionFunction";
        
        
        /// <summary>
        /// Assigned once, in the static constructor, from TSqlLanguageServices.InitToken. Every
        /// instance constructor reads it into a local before doing anything else.
        /// </summary>
        static readonly global::Zenletia.Common.Nil InitToken;
        
        /// <summary>
        /// Created on the first read of the Factory property and reused after that. It stays null
        /// until that first read.
        /// </summary>
        static TSqlAlterPartitionFunction.NodeFactory factory;
        
        /// <summary>
        /// Returned by Serializer.Key to tag the serialized data of this node type. It has to stay
        /// distinct from the keys of other node types.
        /// </summary>
        const global::System.Int64 uniqueKey = 639276723841922454L;
        
        /// <summary>Standard constructor.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        
        internal TSqlAlterPartitionFunction(SqlKeyword alter, SqlKeyword partition, SqlKeyword function, SqlName name, SqlArgumentList agumentList, TSqlRangeOptionStatement rangeOption)
            : this( (MemberValidation(alter, partition, function, name, agumentList, rangeOption)? alter: null),partition, function, name, agumentList, rangeOption, 0)
        {
        }
        
        /// <summary>
        /// Acts as a guard inside the constructor-chaining expressions of the two internal
        /// constructors. It returns true, so the ternary there always passes alter through
        /// unchanged. It throws before any base constructor runs, which means the internal
        /// constructors reject null keywords. The protected constructors would instead fill those
        /// in with defaults.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword alter, SqlKeyword partition, SqlKeyword function, SqlName name, SqlArgumentList agumentList, TSqlRangeOptionStatement rangeOption)
        {
            // The conditional chain stops at the first null in declaration order. For example, if
            // alter, partition and function are set but name and rangeOption are null, the result
            // is "Name" and rangeOption is never reported.
            string nullMemberName = 
        	alter == null ? "Alter" :  
        	partition == null ? "Partition" :  
        	function == null ? "Function" :  
        	name == null ? "Name" :  
        	agumentList == null ? "AgumentList" :  
        	rangeOption == null ? "RangeOption" :  
        	null;
            // Only a single member is named per exception, so a caller with several nulls finds
            // them one at a time.
            if( nullMemberName != null) {
                throw new global::System.ArgumentNullException(nullMemberName, "TSqlAlterPartitionFunction must not contain null members.");
            }

        	// Reached only when all six arguments are non-null.
        	return true;
        }
        
        /// <summary>Standard constructor.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlAlterPartitionFunction(SqlKeyword alter, SqlKeyword partition, SqlKeyword function, SqlName name, SqlArgumentList agumentList, TSqlRangeOptionStatement rangeOption, global::System.Int32 __filler) : base(0)
        {
            // The int parameter has no other role than telling this overload apart from the
            // internal six-argument one. It passes 0 to base. The Serializer uses this overload,
            // so null keywords read back from a stream are replaced rather than rejected.
            global::Zenletia.Common.Nil token = InitToken;
            // Missing keywords are built from their fixed Keyword values through SqlEmit. The node
            // therefore always holds three keyword children even when the caller supplies only the
            // meaningful parts.
            if (alter == null)
                alter = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter);
            if (partition == null)
                partition = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition);
            if (function == null)
                function = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function);
            // Name has no sensible default, so a null here ends construction.
            if (name == null)
                throw new global::System.ArgumentNullException("name");
            // A null argument list becomes an empty list created by SqlEmit.ArgumentList(), so
            // AgumentList is never null on a node built here.
            if (agumentList == null)
                agumentList = SqlEmit.Instance.ArgumentList();
            // Like Name, the range option has no default and must be supplied.
            if (rangeOption == null)
                throw new global::System.ArgumentNullException("rangeOption");
            // Fields are assigned only after every check has passed, so no partly filled node
            // escapes a thrown exception.
            this.Alter = alter;
            this.Partition = partition;
            this.Function = function;
            this.Name = name;
            this.AgumentList = agumentList;
            this.RangeOption = rangeOption;
        }
        
        /// <summary>Standard constructor.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        
        internal TSqlAlterPartitionFunction(SqlKeyword alter, SqlKeyword partition, SqlKeyword function, SqlName name, SqlArgumentList agumentList, TSqlRangeOptionStatement rangeOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(alter, partition, function, name, agumentList, rangeOption)? alter: null), partition, function, name, agumentList, rangeOption)
        {
        }
        
        /// <summary>Standard constructor.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlAlterPartitionFunction(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword partition, SqlKeyword function, SqlName name, SqlArgumentList agumentList, TSqlRangeOptionStatement rangeOption) : base(ref locationInfo, false)
        {
            // Applies the same keyword defaults and required-member checks as the unlocated
            // protected constructor. The difference is that the location is passed to the base
            // constructor with a false flag.
            global::Zenletia.Common.Nil token = InitToken;
            if (alter == null)
                alter = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter);
            if (partition == null)
                partition = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition);
            if (function == null)
                function = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function);
            if (name == null)
                throw new global::System.ArgumentNullException("name");
            if (agumentList == null)
                agumentList = SqlEmit.Instance.ArgumentList();
            if (rangeOption == null)
                throw new global::System.ArgumentNullException("rangeOption");
            this.Alter = alter;
            this.Partition = partition;
            this.Function = function;
            this.Name = name;
            this.AgumentList = agumentList;
            this.RangeOption = rangeOption;
        }
        
        /// <summary>Standard constructor.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlAlterPartitionFunction(ref LocationInfo locationInfo, global::System.Boolean isError) : base(ref locationInfo, isError)
        {
            // Passes the caller's isError flag to the base and leaves all six member fields null.
            // Code reading Name or RangeOption on such a node must allow for null.
            global::Zenletia.Common.Nil token = InitToken;
        }
        
        /// <summary>Standard constructor.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlAlterPartitionFunction(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            // Used by NodeFactory.CreateErrorNode for a node made from raw text. All six member
            // fields stay null.
            global::Zenletia.Common.Nil token = InitToken;
        }
        
        /// <summary>Standard constructor.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlAlterPartitionFunction(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            // Used by NodeFactory.CreateErrorNode for a located node. It always passes true to the
            // base, and the six member fields stay null.
            global::Zenletia.Common.Nil token = InitToken;
        }
        
        /// <summary>Standard constructor.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlAlterPartitionFunction(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            // Builds the node from a single PlainAtom through the base constructor. The six member
            // fields stay null here too.
            global::Zenletia.Common.Nil token = InitToken;
        }
        
        /// <summary>
        /// Node type identifier. Builder.TypeId returns the same TSqlConstants value, so a node and
        /// its builder report the same type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::System.Int32 AstType
        {
            get
            {
                return TSqlConstants.AlterPartitionFunction;
            }
        }
        
        /// <summary>
        /// Exposes the children by position in source order: the three keywords, then the name, the
        /// argument list and the range option. For example, index 3 fills the slot with Name.
        /// Keywords are passed as Atom and the other members as ICompound, which selects the
        /// matching Fill overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::System.Int32 GetSlot(global::System.Int32 index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                
                // Slots 0 to 2 are the keyword tokens ALTER, PARTITION and FUNCTION, in the order
                // they appear in the statement.
                case 0:
                    return slot.Fill(((Zenletia.Common.AST.Atom)(this.Alter)));
                
                case 1:
                    return slot.Fill(((Zenletia.Common.AST.Atom)(this.Partition)));
                
                case 2:
                    return slot.Fill(((Zenletia.Common.AST.Atom)(this.Function)));
                
                case 3:
                    return slot.Fill(((Zenletia.Common.AST.ICompound)(this.Name)));
                
                case 4:
                    return slot.Fill(((Zenletia.Common.AST.ICompound)(this.AgumentList)));
                
                case 5:
                    return slot.Fill(((Zenletia.Common.AST.ICompound)(this.RangeOption)));
                default:
                    // Any index outside 0 to 5 is rejected, including negatives.
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::System.Int32 SlotCount
        {
            get
            {
                // Must stay equal to the number of cases handled in GetSlot, because slot-based
                // traversal presumably uses this count as its upper bound.
                return 6;
            }
        }
        
        ///<summary>
        ///<see cref="Factory"/> instance for <see cref="TSqlAlterPartitionFunction"/> and <see cref="TSqlAlterPartitionFunction.Builder"/>.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<TSqlAlterPartitionFunction, TSqlAlterPartitionFunction.Builder> Factory
        {
            get
            {
                // The null-coalescing assignment creates the NodeFactory only when none exists
                // yet.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>Returns a shallow copy of this node.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAlterPartitionFunction Copy(SqlName name = null, SqlArgumentList agumentList = null, TSqlRangeOptionStatement rangeOption = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only name, argument list and range option can be replaced. The three keywords always
            // come from this node. Passing null for a member keeps the current value, so Copy
            // cannot clear a member. For example, Copy(name: n) keeps the existing AgumentList and
            // RangeOption.
            var copy = TSqlEmit.Instance.CreateAlterPartitionFunction(this.Alter, this.Partition, this.Function, name ?? this.Name, agumentList ?? this.AgumentList, rangeOption ?? this.RangeOption);
            // Links the new node to this one through the optional tracker token source, so the
            // copy can be related back to its source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        ///<summary>
        ///Rebuilds this node with the replacer context applied to each of its members.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, this applies the replacer context to all six members, keywords
            // included. The node is rebuilt from whatever the context returns for each of them.
            return TSqlEmit.Instance.CreateAlterPartitionFunction(ctx.Apply(this.Alter), ctx.Apply(this.Partition), ctx.Apply(this.Function), ctx.Apply(this.Name), ctx.Apply(this.AgumentList), ctx.Apply(this.RangeOption));
        }
        
        ///<summary>
        ///Gets the <see cref="Zenletia.Common.AST.LanguageServices"/> associated with this node.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                // Every node of this type reports the same shared T-SQL services instance.
                return Miberia.Transact.Sql.Ast.TSqlLanguageServices.Instance;
            }
        }
        
        static TSqlAlterPartitionFunction()
        {
            // Runs once before the first use of the type, so InitToken is set before any
            // constructor reads it.
            InitToken = Miberia.Transact.Sql.Ast.TSqlLanguageServices.InitToken;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<TSqlAlterPartitionFunction, Builder>
        {
            /// <summary>
            /// Error-node creation goes through the constructors that leave all members null.
            /// </summary>
            protected override TSqlAlterPartitionFunction CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAlterPartitionFunction(ref location);
            }
            /// <summary>
            /// Text-based error nodes keep the raw atoms through the base constructor instead of
            /// parsed members.
            /// </summary>
            protected override TSqlAlterPartitionFunction CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlAlterPartitionFunction(text);
            }
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(TSqlAlterPartitionFunction node)
            {
                // The returned builder starts from the given node's Name, AgumentList and
                // RangeOption.
                return new Builder(node);
            }
        }
        
        #pragma warning disable
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can find it
        /// without an explicit registration.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlAlterPartitionFunction>
        {
            #pragma warning restore
            /// <summary>
            /// Returns the constant uniqueKey that pairs stored data with this serializer.
            /// </summary>
            public override Int64 Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order defines the stream layout. CreateObject must read the children back
            /// in exactly this order.
            /// </summary>
            protected override void WriteChildren(TSqlAlterPartitionFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Partition);
                ctx.Write(node.Function);
                ctx.Write(node.Name);
                ctx.Write(node.AgumentList);
                ctx.Write(node.RangeOption);
            }
            
            protected override TSqlAlterPartitionFunction CreateObject(SerializerContext ctx)
            {
                // The six Read calls run left to right, as C# argument evaluation guarantees,
                // matching the order in WriteChildren. A stream holding children in a different
                // order would fail with an InvalidCastException at the first cast that does not
                // fit.
                return new TSqlAlterPartitionFunction((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlArgumentList)ctx.Read(), (TSqlRangeOptionStatement)ctx.Read(), 0);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlAlterPartitionFunction>
        {
            
            /// <summary>
            /// The builder tracks only the three changeable members. The keywords are not editable
            /// here and come from the origin or from the emitter.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
            
            Zenletia.Common.AST.BaseBuilder.Member<SqlArgumentList> agumentList;
            
            Zenletia.Common.AST.BaseBuilder.Member<TSqlRangeOptionStatement> rangeOption;
            
            ///<summary>Standard constructor.</summary>
            public Builder(TSqlAlterPartitionFunction origin = null) : 
                    base(origin)
            {
                // Without an origin, the three members start unset, and BuildImpl relies on the
                // emitter to report what is missing.
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    this.agumentList.Value = origin.AgumentList;
                    this.rangeOption.Value = origin.RangeOption;
                }
            }
            
            /// <summary>
            /// Must match AstType on the node.
            /// </summary>
            public override Int32 TypeId
            {
                get
                {
                    return TSqlConstants.AlterPartitionFunction;
                }
            }
            
            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue runs, so the stored member
                    // is left unchanged when the exception is thrown.
                    this.name.SetValue(value ?? throw new global::System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for the name, created through the given factory and bound
            /// to the name member by reference.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }
            
            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Attaches an existing builder to the name member in place of a plain value.
                this.name.SetBuilder(builder,this);
            }
            
            public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy works through a ref-returning lambda, so it reads and writes the
                // builder's own name field rather than a copy of it.
                return CreateMemberProxy<TSqlAlterPartitionFunction.Builder, SqlName>(this, builder => ref builder.name);
            }
            
            public SqlArgumentList AgumentList
            {
                get
                {
                    // Returns only the stored value. A nested builder attached to this member is
                    // not built here.
                    return this.agumentList.Value;
                }
                set
                {
                    // Same null rule as Name. An empty list has to be supplied explicitly rather
                    // than as null.
                    this.agumentList.SetValue(value ?? throw new global::System.ArgumentNullException("value", "AgumentList value can't be null."), this);
                }
            }
            
            public TBuilder GetAgumentListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlArgumentList where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref agumentList);
            }
            
            /// <summary>
            /// Convenience overload that uses SqlArgumentList.Factory. The same call could be made
            /// on the generic overload with that factory.
            /// </summary>
            public SqlArgumentList.Builder GetAgumentListBuilder()
            {
                return this.GetAgumentListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
            }
            
            public void SetAgumentListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                this.agumentList.SetBuilder(builder,this);
            }
            
            /// <summary>
            /// Same ref-based proxy pattern as GetNameSlot, aimed at the argument list field.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlArgumentList> GetAgumentListSlot()
            {
                return CreateMemberProxy<TSqlAlterPartitionFunction.Builder, SqlArgumentList>(this, builder => ref builder.agumentList);
            }
            
            public TSqlRangeOptionStatement RangeOption
            {
                get
                {
                    return this.rangeOption.Value;
                }
                set
                {
                    // Same null rule as the other members. The range option is required when the
                    // node is finally built.
                    this.rangeOption.SetValue(value ?? throw new global::System.ArgumentNullException("value", "RangeOption value can't be null."), this);
                }
            }
            
            public TBuilder GetRangeOptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode : TSqlRangeOptionStatement where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Works like GetNameBuilder, but for the range option member.
                return this.GetBuilder<TSqlRangeOptionStatement, TNode, TBuilder>(factory, ref rangeOption);
            }
            
            public void SetRangeOptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TSqlRangeOptionStatement
            {
                this.rangeOption.SetBuilder(builder,this);
            }
            
            /// <summary>
            /// Same ref-based proxy pattern, aimed at the range option field.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TSqlRangeOptionStatement> GetRangeOptionSlot()
            {
                return CreateMemberProxy<TSqlAlterPartitionFunction.Builder, TSqlRangeOptionStatement>(this, builder => ref builder.rangeOption);
            }
            
            /// <summary>Standard build method that builds a node of type <see cref="TSqlAlterPartitionFunction"/>.</summary>
            protected override TSqlAlterPartitionFunction BuildImpl()
            {
                // With an origin, the build goes through Copy, so the origin's keywords are kept.
                // For the argument list, a nested builder's result takes precedence over the
                // stored value. The builder's Comments are not passed on this path.
                if (this.Origin != null)
                    return this.Origin.Copy(name.GetValue(), agumentList.Builder?.Build() ?? this.agumentList.Value, rangeOption.GetValue(), this.CopyTrackerToken);

                try
                {
                    // Without an origin, the node comes from the emitter along with the builder's
                    // Comments. The emitter takes the range option before the argument list, which
                    // differs from the node's field order.
                    return 
                        TSqlEmit.Instance.AlterPartitionFunction(name.GetValue(), rangeOption.GetValue(), agumentList.Builder?.Build() ?? this.agumentList.Value, Comments)
                    ;
                }
                catch (global::System.ArgumentNullException ex)
                {
                    // A null Name or RangeOption from the emitter is turned into the builder's
                    // missing-member exception, so the caller sees which member was never set.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}

#pragma warning restore 162,219,114,108,618,168,109,414,649,1591
