/*
 * Models a whole UPDATE statement as an AST node with four children: the start node, a sequence of
 * targets, the SET clause and a sequence of options. Besides the usual node plumbing, it answers
 * analysis questions: the alias of the first target, whether a FROM option exists, the first named
 * write target, and fixed category, kind and coverage values. Nodes come from the validating
 * internal constructors, the Serializer, or the Builder. The Builder's BuildImpl prefers pending
 * sub-builders over stored values before copying or emitting through SqlEmit.Instance.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.AnsiSql.AST
{
	[CategoryAttribute("DML")]
	[GrammarElementAttribute("UPDATE")]
	public class SqlUpdateStatement:SqlDataManipulationLanguage,ISqlUpdateStatement,ISqlCoverableElement
	{
		public readonly SqlUpdateStart UpdateStart;
		public readonly Sequence<ISqlUpdateTarget> TargetTable;
		public readonly SqlUpdateSetClause SetClause;
		public readonly Sequence<SqlUpdateOption> UpdateOptions;
		public const string NodeName = "UpdateStatement";
		/// <summary>
		/// Gets the Correlation Name for ALIAS
		/// </summary>
	    public SqlAsCorrelationName AsCorrelationName {
	       get 
	       {
	            // Reads only the first target. The ?. yields null when TargetTable.First is null,
	            // and in that case GetCorrelationName is never called.
	            return TargetTable.First?.GetCorrelationName().GetValueOrDefault();
	       }
	    }
		
	    /// <summary>
	    /// These are fixed values; the category string matches the DML CategoryAttribute on the
	    /// class.
	    /// </summary>
	    public string CodeUnitCategory
		{
			get { return "DML"; }
		}
		public RelationKind RelationKind
		{
	        get { return RelationKind.Update; }
		}
	    public virtual bool HasFromClause() {
			// True when at least one option is a SqlUpdateFromOption, and an empty UpdateOptions
			// gives false.
			return UpdateOptions.Any( option => option is SqlUpdateFromOption );
		}
        public ElementKind GetElementKind()
        {
            return ElementKind.Update;
        }
        public CoverageKind? CoverageKind =>Miberia.AnsiSql.AST.CoverageKind.DML_UPDATE;
        public CoverageTraits CoverageTraits => Miberia.AnsiSql.AST.CoverageTraits.WritesTable;
        /// <summary>
        /// Scans targets in order and returns the name of the first SqlUpdateTargetName, skipping
        /// other target kinds. For example, with targets [X, t1, t2], where only t1 and t2 are name
        /// targets, it returns t1's name. It returns null when nothing matches, including when
        /// TargetTable is empty.
        /// </summary>
        public ISqlName GetWriteTarget()
        {
            foreach (var target in TargetTable)
            {
                if (target is SqlUpdateTargetName nameTarget)
                {
                    return nameTarget.GetName();
                }
            }
            return null;
        }

	#region Node
	
	    /// <summary>
	    /// Validates all four members first. Since MemberValidation returns true or throws,
	    /// updateStart passes through unchanged.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		internal SqlUpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions):this(MemberValidation(updateStart, targetTable, setClause, updateOptions) ? updateStart : null, targetTable, setClause, updateOptions,0)
		{
		}
		
	    [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
		{
		    // Checks run in member order, so the exception names the first null member. With both
		    // TargetTable and SetClause null, the parameter name is "TargetTable".
		    var errorNullName = updateStart == null ? "UpdateStart" : targetTable == null ? "TargetTable" : setClause == null ? "SetClause" : updateOptions == null ? "UpdateOptions" : null;
		    if (errorNullName != null) 
		        throw new ArgumentNullException(errorNullName,"SqlUpdateStatement must not contain null members.");
		    return true;
		}
		
	    /// <summary>
	    /// The int parameter only selects this non-validating overload, which the Serializer calls
	    /// directly.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected SqlUpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions,int __filler):base(0)
		{
		    UpdateStart = updateStart;
		    TargetTable = targetTable;
		    SetClause = setClause;
		    UpdateOptions = updateOptions;
		}
		
	    [ExcludeFromCodeCoverage]
		internal SqlUpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions, ref LocationInfo locationInfo):this(ref locationInfo,MemberValidation(updateStart, targetTable, setClause, updateOptions) ? updateStart : null, targetTable, setClause, updateOptions)
		{
		}
		
	    /// <summary>
	    /// Located variant that stores the four members and marks the node as not an error.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected SqlUpdateStatement(ref LocationInfo locationInfo,SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions):base(ref locationInfo,false)
		{
		    UpdateStart = updateStart;
		    TargetTable = targetTable;
		    SetClause = setClause;
		    UpdateOptions = updateOptions;
		}
		
	    [ExcludeFromCodeCoverage]
		protected SqlUpdateStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
	    [ExcludeFromCodeCoverage]
		protected internal SqlUpdateStatement(Sequence<PlainAtom> text)
			: base(text)
		{
		}

	    /// <summary>
	    /// Error node at a location with all four members left unset; NodeFactory returns it for
	    /// location-based errors.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected internal SqlUpdateStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo,true)
		{
		}

	    [ExcludeFromCodeCoverage]
		protected SqlUpdateStatement(PlainAtom node)
			: base(node)
		{
		}

	    [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.UpdateStatement; }
		}

	    /// <summary>
	    /// Slots follow field order. Slots 1 and 3 are sequences and fill the slot through the
	    /// sequence's own Fill, and other indices throw, matching SlotCount of 4.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(UpdateStart);
				case 1: return TargetTable.Fill(ref slot);
				case 2: return slot.Fill(SetClause);
				case 3: return UpdateOptions.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

	    [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

	    [ExcludeFromCodeCoverage]
		public static Factory<SqlUpdateStatement,Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	    /// <summary>
	    /// Each null argument keeps the current member, so Copy(setClause: s) replaces only the SET
	    /// clause and keeps UpdateStart, TargetTable and UpdateOptions.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		public SqlUpdateStatement Copy(SqlUpdateStart updateStart=null, Sequence<ISqlUpdateTarget> targetTable=null, SqlUpdateSetClause setClause=null, Sequence<SqlUpdateOption> updateOptions=null,ICopyTrackerTokenSource trackerTokenSource=null)
		{
			var newNode=SqlEmit.Instance.CreateUpdateStatement( updateStart ?? UpdateStart, targetTable ?? TargetTable, setClause ?? SetClause, updateOptions ?? UpdateOptions );
			TrackCopy( newNode, trackerTokenSource);
			return newNode;
		}

	    [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child, sequences included, and emits a new
			// statement from the results.
			return SqlEmit.Instance.CreateUpdateStatement( ctx.Apply(UpdateStart), ctx.Apply(TargetTable), ctx.Apply(SetClause), ctx.Apply(UpdateOptions) );
		}
		
	    [ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SqlUpdateStatement, Builder>
		{
			protected override SqlUpdateStatement CreateErrorNode(ref LocationInfo location)
			{
				return new SqlUpdateStatement(ref location);
			}

			protected override SqlUpdateStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlUpdateStatement(text);
			}

			public override Builder CreateBuilder(SqlUpdateStatement node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlUpdateStatement>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes start, targets, SET clause and options in this order. The casts and
			/// Sequence.Read calls in CreateObject depend on reading them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(SqlUpdateStatement node, SerializerContext ctx)
			{
				ctx.Write(node.UpdateStart);
				node.TargetTable.Serialize(ctx);
				ctx.Write(node.SetClause);
				node.UpdateOptions.Serialize(ctx);
			}

			protected override SqlUpdateStatement CreateObject(SerializerContext ctx)
			{
				return new SqlUpdateStatement((SqlUpdateStart)ctx.Read(), Sequence<ISqlUpdateTarget>.Read(ctx),(SqlUpdateSetClause)ctx.Read(), Sequence<SqlUpdateOption>.Read(ctx),0);
			}
		}
		static NodeFactory factory;
		const long uniqueKey=639276723486576451L; 
		
	    [ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlUpdateStatement>
		{
			/// <summary>
			/// Single children are held as Member values, which can carry either a value or an
			/// attached sub-builder. Each sequence is held as a raw Sequence plus an optional
			/// SequenceBuilder.
			/// </summary>
			Member<SqlUpdateStart> updateStart;
			Sequence<ISqlUpdateTarget> targetTable;
			SequenceBuilder<ISqlUpdateTarget> targetTableBuilder;
			Member<SqlUpdateSetClause> setClause;
			Sequence<SqlUpdateOption> updateOptions;
			SequenceBuilder<SqlUpdateOption> updateOptionsBuilder;
		
			public Builder(SqlUpdateStatement origin=null):base(origin)
			{
				if (origin!=null)
				{
		 			updateStart.Value=origin.UpdateStart;
					targetTable=origin.TargetTable;
		 			setClause.Value=origin.SetClause;
					updateOptions=origin.UpdateOptions;
				}
			}
			public override int TypeId {get { return SqlConstants.UpdateStatement; } }
			public SqlUpdateStart UpdateStart {get{ return updateStart.Value;} set{ updateStart.SetValue(value ?? throw new ArgumentNullException("value","UpdateStart value can't be null."),this) ;} } 
			public TBuilder GetUpdateStartBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlUpdateStart where TBuilder:BaseBuilder,IAstBuilder<TNode>
			{
				return GetBuilder(factory,ref updateStart);
			}
			public void SetUpdateStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlUpdateStart
			{
				updateStart.SetBuilder(builder,this);
			}
			public MemberProxy<SqlUpdateStart> GetUpdateStartSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.updateStart);
			}
			
			
			public SequenceBuilder<ISqlUpdateTarget> TargetTableBuilder { 
			 // Lazily wraps the current targetTable in a SequenceBuilder. Once it exists,
			 // BuildImpl uses its Build output instead of targetTable.
			 get {return targetTableBuilder ?? (targetTableBuilder=CreateSequenceBuilder(targetTable));}
			}
			public Sequence<ISqlUpdateTarget> TargetTable { 
			 get
			 {
				 return targetTable;
			 }
			 set
			 {
				 // Assigning a new sequence marks the builder modified and discards any
				 // SequenceBuilder. Edits made through the old TargetTableBuilder are dropped
				 // rather than overriding the new value.
				 targetTable=value;
				 SetModified();
				 targetTableBuilder=null;
			}
			}
			public SqlUpdateSetClause SetClause {get{ return setClause.Value;} set{ setClause.SetValue(value ?? throw new ArgumentNullException("value","SetClause value can't be null."),this) ;} } 
			public TBuilder GetSetClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlUpdateSetClause where TBuilder:BaseBuilder,IAstBuilder<TNode>
			{
				return GetBuilder(factory,ref setClause);
			}
			/// <summary>
			/// Shortcut that passes SqlUpdateSetClause.Factory to the generic overload.
			/// </summary>
			public SqlUpdateSetClause.Builder GetSetClauseBuilder()
			{
				return GetSetClauseBuilder(SqlUpdateSetClause.Factory);
			}
			public void SetSetClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlUpdateSetClause
			{
				setClause.SetBuilder(builder,this);
			}
			public MemberProxy<SqlUpdateSetClause> GetSetClauseSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.setClause);
			}
			
			public SequenceBuilder<SqlUpdateOption> UpdateOptionsBuilder { 
			 get {return updateOptionsBuilder ?? (updateOptionsBuilder=CreateSequenceBuilder(updateOptions));}
			}
			public Sequence<SqlUpdateOption> UpdateOptions { 
			 get
			 {
				 return updateOptions;
			 }
			 set
			 {
				 // Same rule as TargetTable: replacing the sequence discards any edits pending in
				 // UpdateOptionsBuilder.
				 updateOptions=value;
				 SetModified();
				 updateOptionsBuilder=null;
			}
			}
			
			
			/// <summary>
			/// A SequenceBuilder's result takes precedence over the stored sequence, and for
			/// SetClause an attached sub-builder's result takes precedence over its value. With an
			/// origin, any member that is still null falls back to the origin's value through Copy,
			/// and CopyTrackerToken records the copy. Without an origin, the node is emitted fresh,
			/// and an ArgumentNullException from a missing member becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override SqlUpdateStatement BuildImpl()
			{
				if (Origin!=null)
				{
					return Origin.Copy( updateStart.GetValue(), targetTableBuilder?.Build() ?? targetTable , setClause.Builder?.Build() ?? setClause.GetValue() , updateOptionsBuilder?.Build() ?? updateOptions, CopyTrackerToken );
				}
				try
				{
					return  SqlEmit.Instance.UpdateStatement( updateStart.GetValue(), targetTableBuilder?.Build() ?? targetTable , setClause.Builder?.Build() ?? setClause.GetValue() , updateOptionsBuilder?.Build() ?? updateOptions );
				}
				catch (ArgumentNullException exception)
				{
					throw this.GetMissingMemberException(exception);
				}
			}
		}
	#endregion
	}
}
