/*
 * Defines the syntax-tree node for an INTO clause. It extends SqlInto, which receives the INTO
 * keyword and argument list, and adds optional local/global, temp/temporary, table and
 * on-commit-scope parts. The internal constructors null-check Into and Arguments, then chain to
 * protected constructors that only assign fields; serialization and error nodes use those
 * protected constructors directly. GetSlot orders the six children as Into, LocalGlobal,
 * TempTemporary, Table, Arguments, OnCommitScope, and the serializer writes them in that order.
 * Edits go through Copy or the nested Builder: its BuildImpl either copies the origin with the
 * staged changes or asks VtEmit for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class VtIntoClause: SqlInto, IVtAst
    {
        /// <summary>
        /// Marks this member as following the base class's Into member, which matches its slot 1
        /// between Into and TempTemporary.
        /// </summary>
        [Compound.After("Into")]
        public readonly Option<VtLocalGlobalKeyword> LocalGlobal;
        public readonly Option<SqlTempOrTemporaryKeyword> TempTemporary;
        public readonly Option<SqlKeyword> Table;
        /// <summary>
        /// Marks this member as following the base Arguments member, which matches slot 5, the last
        /// child.
        /// </summary>
        [Compound.After("Arguments")]
        public readonly Option<VtOnCommitScope> OnCommitScope;
        public const string NodeName = "IntoClause";
		private static readonly Nil InitToken;

        /// <summary>
        /// Reading VtLanguageServices.InitToken here forces VtLanguageServices' static
        /// initialization. Because this is an explicit static constructor, that happens before the
        /// first VtIntoClause is created or any of its static members are used.
        /// </summary>
        static VtIntoClause()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation runs inside the chained argument list, so a null Into or Arguments throws
        /// before the SqlInto constructor runs. Otherwise the conditional always forwards into
        /// unchanged.
        /// </summary>
        internal VtIntoClause
        (
            SqlKeyword into,
            Option<VtLocalGlobalKeyword> localGlobal,
            Option<SqlTempOrTemporaryKeyword> tempTemporary,
            Option<SqlKeyword> table,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            Option<VtOnCommitScope> onCommitScope
        )
        :this(MemberValidation( into, arguments ) ? into : null, localGlobal,  tempTemporary, table, arguments, onCommitScope, 0)
        {
        }

        /// <summary>
        /// Only Into and Arguments are required; if both are null, the exception names Into. The
        /// four Option members are not checked.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlKeyword into, Sequence<SqlArgumentBase, SqlComma> arguments)
        {    
            var memberName = 
                into == null ? "Into" :
                arguments == null ? "Arguments" :
                null;

            if(memberName != null)
                throw new ArgumentNullException(memberName, "VtIntoClause must not contain null members.");

			
            return true;
        }

                
        /// <summary>
        /// The serializer calls this overload directly, so deserialized nodes are not null-checked.
        /// Into and Arguments go to the SqlInto base, and only the four added members are assigned
        /// here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtIntoClause(
            SqlKeyword into,
            Option<VtLocalGlobalKeyword> localGlobal,
            Option<SqlTempOrTemporaryKeyword> tempTemporary,
            Option<SqlKeyword> table,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            Option<VtOnCommitScope> onCommitScope,
            int __filler
        ) :base(into, arguments, 0)
        {
       		// A discarded read of the static field. Every constructor repeats it, including the
       		// error and text constructors.
       		_ = InitToken;
       		LocalGlobal=localGlobal;
       		TempTemporary=tempTemporary;
       		Table=table;
       		OnCommitScope=onCommitScope;
        }        

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal VtIntoClause(
            SqlKeyword into,
            Option<VtLocalGlobalKeyword> localGlobal,
            Option<SqlTempOrTemporaryKeyword> tempTemporary,
            Option<SqlKeyword> table,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            Option<VtOnCommitScope> onCommitScope,
            ref LocationInfo locationInfo
        )
        :this(ref locationInfo, MemberValidation( into, arguments) ? into : null, localGlobal, tempTemporary, table, arguments, onCommitScope)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtIntoClause(
            ref LocationInfo locationInfo,
            SqlKeyword into,
            Option<VtLocalGlobalKeyword> localGlobal,
            Option<SqlTempOrTemporaryKeyword> tempTemporary,
            Option<SqlKeyword> table,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            Option<VtOnCommitScope> onCommitScope
        ) :base(ref locationInfo, into, arguments)
        {
       		_ = InitToken;
       		LocalGlobal=localGlobal;
       		TempTemporary=tempTemporary;
       		Table=table;
       		OnCommitScope=onCommitScope;
        }        
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtIntoClause(ref LocationInfo locationInfo, bool isError)
        :base(ref locationInfo, isError)
        {
			_ = InitToken;
        }

        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal VtIntoClause(Sequence<PlainAtom> text)
        :base(text)
        {    
			_ = InitToken;
        }

        /// <summary>
        /// Error constructor used by NodeFactory: it passes true as the base error flag and leaves
        /// the four added members unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal VtIntoClause(ref LocationInfo locationInfo)
        :base(ref locationInfo, true)
        {    
			_ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtIntoClause(PlainAtom node)
        :base(node)
        {
			_ = InitToken;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType { get { return VtConstants.IntoClause;}}
        
        /// <summary>
        /// Indices 0 and 4 return the base class's Into and Arguments, and the added members fill 1
        /// to 3 and 5. The range must stay consistent with SlotCount, which is 6; any other index
        /// throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {    
            switch(index)
            {
				case 0: return slot.Fill(Into);
				case 1: return LocalGlobal.Fill(ref slot);
				case 2: return TempTemporary.Fill(ref slot);
				case 3: return Table.Fill(ref slot);
				case 4: return Arguments.Fill(ref slot);
				case 5: return OnCommitScope.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount { get { return 6; } }
        
        private static Factory<VtIntoClause, Builder> factory;
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<VtIntoClause, Builder> Factory
        {
            // The factory is created on the first access and the same instance is returned
            // afterwards.
            get
            {
                if(factory == null)
                    factory = new NodeFactory();

                return factory;
            }
        }
               
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory: Factory<VtIntoClause, Builder>
        {
            protected override VtIntoClause CreateErrorNode(ref LocationInfo location)
            {
                return new VtIntoClause(ref location);
            }
            
            protected override VtIntoClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtIntoClause(text);
            }
            
            public override Builder CreateBuilder(VtIntoClause node)
            {
                return new Builder(node);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtIntoClause>
        {
        	public override long Key { get { return uniqueKey; } }
        	
			/// <summary>
			/// This order must be mirrored by the reads in CreateObject. Swapping any two entries
			/// on one side would misalign every member read after them.
			/// </summary>
			protected override void WriteChildren(VtIntoClause node, SerializerContext ctx)
			{
				ctx.Write(node.Into);
                node.LocalGlobal.Serialize(ctx);
                node.TempTemporary.Serialize(ctx);
                node.Table.Serialize(ctx);
                node.Arguments.Serialize(ctx);
                node.OnCommitScope.Serialize(ctx);
			}

			/// <summary>
			/// The reads run left to right in the written order, and the filler overload skips the
			/// Into and Arguments null check.
			/// </summary>
			protected override VtIntoClause CreateObject(SerializerContext ctx)
			{
				return new VtIntoClause((SqlKeyword)ctx.Read(), Option<VtLocalGlobalKeyword>.Read(ctx), Option<SqlTempOrTemporaryKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Sequence<SqlArgumentBase, SqlComma>.Read(ctx), Option<VtOnCommitScope>.Read(ctx), 0);
			}
        }

        private const long uniqueKey = 639276723730787755L;

        /// <summary>
        /// Into is always kept, and a null argument keeps the current member. tempTemporary can
        /// only set a keyword, never clear it, because null means keep. table is tri-state: true
        /// inserts the Table keyword, false empties it and null keeps it. For example, Copy(table:
        /// false) on a node with TABLE returns one whose Table is empty and whose other members are
        /// unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public VtIntoClause Copy
        (
            Option<VtLocalGlobalKeyword>? localGlobal = null,
            TempOrTemporaryKeyword? tempTemporary = null,
            bool? table = null,
            Sequence<SqlArgumentBase, SqlComma> arguments = null,
            Option<VtOnCommitScope>? onCommitScope = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            VtIntoClause copy = VtEmit.Instance.CreateIntoClause
            (
				Into,
				localGlobal.HasValue ? localGlobal.Value : LocalGlobal,
				tempTemporary.HasValue ? (Option<SqlTempOrTemporaryKeyword>)(SqlTempOrTemporaryKeyword)tempTemporary.Value : TempTemporary,
				table.HasValue ? table.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Table : Option.Empty : Table,
				arguments ?? Arguments,
				onCommitScope ?? OnCommitScope
            );

			TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        
        /// <summary>
        /// Applies the replacer context to all six children in slot order and builds a fresh node
        /// from the results through VtEmit.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateIntoClause
            (
                ctx.Apply(Into)
, 
ctx.Apply(LocalGlobal)
, 
ctx.Apply(TempTemporary)
, 
ctx.Apply(Table)
, 
ctx.Apply(Arguments)
, 
ctx.Apply(OnCommitScope)
            );
        }
        
        /// <summary>
        /// Returns the Vt language services instance for this node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public override LanguageServices Services { get { return VtLanguageServices.Instance ; } }

        
        /// <summary>
        /// Stages changes in builder-friendly forms. tempTemporary is kept as the keyword kind and
        /// table as bool?, and onCommitScope is a Member that can hold either a node or a nested
        /// builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder: CompoundBuilder<VtIntoClause>
        {

		
               
        	VtLocalGlobalKeyword localGlobal;
        	TempOrTemporaryKeyword? tempTemporary;
        	bool? table;
        	Sequence<SqlArgumentBase, SqlComma> arguments;
			SequenceBuilder<SqlArgumentBase, SqlComma> argumentsBuilder;
        	Member<VtOnCommitScope> onCommitScope;


            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
            public Builder(VtIntoClause origin = null)
            :base(origin)
            {
                // Copies each present optional member from the origin. tempTemporary keeps only
                // the keyword Kind, and table becomes true only when the origin has a Table
                // keyword. Absent members keep their defaults.
                if(origin != null)
                {
				    if(origin.LocalGlobal.HasValue)
				        localGlobal = origin.LocalGlobal.Value;
					if(origin.TempTemporary.HasValue)
						tempTemporary = (TempOrTemporaryKeyword)origin.TempTemporary.Value.Kind;
					if(origin.Table.HasValue)
						table = origin.Table.HasValue;
				    arguments = origin.Arguments;
				    
                    if(origin.OnCommitScope.HasValue)
                        onCommitScope.Value = origin.OnCommitScope.Value;
               }
            }
            
            public override int TypeId { get { return VtConstants.IntoClause;}}  
            
            public VtLocalGlobalKeyword LocalGlobal
            {
                get
                {
                    return localGlobal;
                }

                set
                {
                    localGlobal = value;
                    SetModified();
                }
            }    
            
            public TempOrTemporaryKeyword? TempTemporary
            {
                get
                {
                    return tempTemporary;
                }

                set
                {
                    tempTemporary = value;
                    SetModified();
                }
            }
            
            public bool? Table
            {
                get
                {
                    return table;
                }

                set
                {
                    table = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// Created lazily from the current arguments on first access. Once it exists, BuildImpl
            /// builds the argument list from it and ignores the arguments field.
            /// </summary>
            public SequenceBuilder<SqlArgumentBase, SqlComma> ArgumentsBuilder
            {
                get
                {
                    if(argumentsBuilder == null)
                    {
                        argumentsBuilder = CreateSequenceBuilder(arguments);
                    }

                    return argumentsBuilder;
                }
            }
            
            public Sequence<SqlArgumentBase, SqlComma> Arguments
            {
                get
                {
                    return arguments;
                }

                // Setting a sequence discards any sequence builder. Edits made through a
                // previously fetched ArgumentsBuilder are then lost, and the next ArgumentsBuilder
                // access starts from this value.
                set
                {
                    arguments = value;
                    SetModified();
                    argumentsBuilder = null;
                }
            }
            
            /// <summary>
            /// At build time, a nested builder set for this member takes precedence over the value
            /// stored here.
            /// </summary>
            public VtOnCommitScope OnCommitScope
            {
				get { return onCommitScope.Value; }
				set { onCommitScope.SetValue(value, this); }
            }            
            
            /// <summary>
            /// The returned builder is stored in the onCommitScope member, so BuildImpl builds it
            /// and uses its result.
            /// </summary>
            public TBuilder GetOnCommitScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: VtOnCommitScope
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref onCommitScope);
            }
			
			public void SetOnCommitScopeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: VtOnCommitScope
			{
                onCommitScope.SetBuilder(builder, this);
            }   
            
            /// <summary>
            /// Wraps a by-reference accessor to the onCommitScope field in a MemberProxy, so the
            /// member can be reached as a slot.
            /// </summary>
            public MemberProxy<VtOnCommitScope> GetOnCommitScopeSlot()
            {
                return CreateMemberProxy(this, t => ref t.onCommitScope);
            } 
            

            /// <summary>
            /// Nested builders win over stored values for Arguments and OnCommitScope. With an
            /// origin, the result is a Copy, so members left null keep the origin's values. Without
            /// one, VtEmit builds the node, and an ArgumentNullException becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override VtIntoClause BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy
                    (
                        localGlobal,
                        tempTemporary,
                        table,
                        argumentsBuilder?.Build() ?? arguments,
                        onCommitScope.Builder?.Build() ?? onCommitScope.Value,
                        CopyTrackerToken
                    );
				try
                {
                return VtEmit.Instance.IntoClause(localGlobal, tempTemporary, table, argumentsBuilder?.Build() ?? arguments, onCommitScope.Builder?.Build() ?? onCommitScope.Value, Comments
                    );
                }
                catch(ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
      	    }           
        }        
    }
}
