/*
 * Holds a composite range partitioning clause as an immutable syntax tree node with five children:
 * a partition-by-range part, a subpartition option, an opening punctuator, a comma-separated
 * sequence of range partition descriptions and a closing punctuator. The internal constructors
 * check that no child is null and then chain to protected constructors that only assign the
 * fields. Error nodes are made from raw text or from a location alone. GetSlot exposes the
 * children as slots 0 to 4, and the serializer writes and reads them in that same order, so the
 * two lists must stay aligned. The nested Builder keeps editable child state and produces a new
 * node either by copying an origin node or through OraEmit.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using AST = Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast{
	/// <remarks/>
	public class OraCompositeRangePartitions: OraTablePartitioningClause
	{
		/// <remarks/>
		public readonly OraPartitionByRange PartitionByRange;
		/// <remarks/>
		public readonly OraSubPartitionOption SubpartitionOption;
		/// <remarks/>
		public readonly AST.SqlPunctuator Lpar;
		/// <remarks/>
		public readonly Sequence<OraRangePartitionDesc,AST.SqlComma> RangePartitionDescSequence;
		/// <remarks/>
		public readonly AST.SqlPunctuator Rpar;

		/// <remarks/>
		public const string NodeName="CompositeRangePartitions";

		/// <summary>
		/// Stays null until the Factory property first reads it, and then holds the shared
		/// NodeFactory.
		/// </summary>
		static Factory<OraCompositeRangePartitions,OraCompositeRangePartitions.Builder> factory = null;

		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized output.
		/// </summary>
		private const long uniqueKey=639276723778810644L;

		#region Constructors

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		internal protected OraCompositeRangePartitions (
			Sequence<PlainAtom> text
		) : base (text)
		{}

		#region Simple
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		internal protected OraCompositeRangePartitions (
			ref LocationInfo locationInfo
		) : base (ref locationInfo, true)
		{}
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected OraCompositeRangePartitions(
			PlainAtom node
		) : base (node)
		{}
		#endregion //Simple

		#region CommonData
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		internal OraCompositeRangePartitions (
			OraPartitionByRange partitionByRange, 
			OraSubPartitionOption subpartitionOption, 
			AST.SqlPunctuator lpar, 
			Sequence<OraRangePartitionDesc,AST.SqlComma> rangePartitionDescSequence, 
			AST.SqlPunctuator rpar
		):this
		(
			MemberValidation(partitionByRange, subpartitionOption, lpar, rangePartitionDescSequence, rpar) ? partitionByRange : null, //Apply MemberValidatation
			subpartitionOption,
			lpar,
			rangePartitionDescSequence,
			rpar,
			0
		)
		{}	

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			OraPartitionByRange partitionByRange, 
			OraSubPartitionOption subpartitionOption, 
			AST.SqlPunctuator lpar, 
			Sequence<OraRangePartitionDesc,AST.SqlComma> rangePartitionDescSequence, 
			AST.SqlPunctuator rpar
		)
		{
			// Checks the members in declaration order and reports only the first null one; for
			// example, if both lpar and rpar are null, the exception names "Lpar".
			string missedMemberName=
				(partitionByRange==null)? "PartitionByRange"
			:	(subpartitionOption==null)? "SubpartitionOption"
			:	(lpar==null)? "Lpar"
			:	(rangePartitionDescSequence==null)? "RangePartitionDescSequence"
			:	(rpar==null)? "Rpar"
			:	null;
			if (missedMemberName!=null)
			{
				// The member name goes into the exception's parameter name, and the Builder's
				// BuildImpl catch passes ArgumentNullException on to GetMissingMemberException.
				throw new ArgumentNullException(missedMemberName, "OraCompositeRangePartitions must not contain null members.");
			}
			else
			{
				// Returns true whenever it returns at all; callers place it in a conditional only
				// so the check runs inside the constructor initializer, where statements are not
				// allowed.
				return true;
			}
		}

		/// <remarks>
		/// Don't use externally.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected OraCompositeRangePartitions (
			OraPartitionByRange partitionByRange, 
			OraSubPartitionOption subpartitionOption, 
			AST.SqlPunctuator lpar, 
			Sequence<OraRangePartitionDesc,AST.SqlComma> rangePartitionDescSequence, 
			AST.SqlPunctuator rpar,

			int __filler
		) : base(0)
		{
			// The unused int parameter only separates this unvalidated overload from the
			// validating five-argument one; the deserializer relies on it.
			PartitionByRange=partitionByRange;
			SubpartitionOption=subpartitionOption;
			Lpar=lpar;
			RangePartitionDescSequence=rangePartitionDescSequence;
			Rpar=rpar;
		}
		#endregion //CommonData

		#region ExplicitLocation
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		internal OraCompositeRangePartitions (
			OraPartitionByRange partitionByRange, 
			OraSubPartitionOption subpartitionOption, 
			AST.SqlPunctuator lpar, 
			Sequence<OraRangePartitionDesc,AST.SqlComma> rangePartitionDescSequence, 
			AST.SqlPunctuator rpar,

			ref LocationInfo locationInfo
		) : this
		(
			ref locationInfo,
			
			MemberValidation(partitionByRange,subpartitionOption,lpar,rangePartitionDescSequence,rpar)? partitionByRange: null, //Apply MemberValidatation
			subpartitionOption,
			lpar,
			rangePartitionDescSequence,
			rpar
		){				
		}

		/// <remarks>
		/// Don't use externally.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected OraCompositeRangePartitions (
			ref LocationInfo locationInfo,
			
			OraPartitionByRange partitionByRange, 
			OraSubPartitionOption subpartitionOption, 
			AST.SqlPunctuator lpar, 
			Sequence<OraRangePartitionDesc,AST.SqlComma> rangePartitionDescSequence, 
			AST.SqlPunctuator rpar
		) : base(ref locationInfo, false)
		{			
			//Members must not be null at this point			
			PartitionByRange=partitionByRange;
			SubpartitionOption=subpartitionOption;
			Lpar=lpar;
			RangePartitionDescSequence=rangePartitionDescSequence;
			Rpar=rpar;
		}
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected OraCompositeRangePartitions (
			ref LocationInfo locationInfo, 
			bool isError
		) : base (ref locationInfo, isError)
		{}
		#endregion //ExplicitLocation
		
		#endregion
		#region Properties

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected override int AstType{
			// Must name the same constant as Builder.TypeId so that a node and its builder report
			// the same type.
			get{return OraConstants.CompositeRangePartitions;}
		}

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			// Indices 0 to 4 must match SlotCount and the serializer's order; at index 3 the
			// sequence fills the slot itself instead of being passed to slot.Fill as a single
			// child.
			switch(index)
			{
				case 0: return slot.Fill (PartitionByRange);
				case 1: return slot.Fill (SubpartitionOption);
				case 2: return slot.Fill (Lpar);
				case 3: return RangePartitionDescSequence.Fill (ref slot);
				case 4: return slot.Fill (Rpar);

				// Any index below 0 or above 4 throws.
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount{
			// Must equal the number of cases handled in GetSlot.
			get{ return 5; }
		}
		#endregion
		#region AST Work
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		public static Factory<OraCompositeRangePartitions,OraCompositeRangePartitions.Builder> Factory
		{
			get
			{
				// Creates the NodeFactory on first access and returns the same instance
				// afterwards.
				return OraCompositeRangePartitions.factory
					?? (OraCompositeRangePartitions.factory=new NodeFactory ());
			}
		}

		/// <remarks>
		/// Note that defaults have to come with actual parameter itself or default(T)
        /// Do not set defaults for parameters assuming that the value exists in the current node
        /// in the cases when the reference is null.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		public OraCompositeRangePartitions Copy (
			OraPartitionByRange partitionByRange=null,
			OraSubPartitionOption subpartitionOption=null,
			Sequence<OraRangePartitionDesc,AST.SqlComma> rangePartitionDescSequence=null,
			ICopyTrackerTokenSource trackerTokenSource=null
		)
		{
			// A null argument means "keep this node's child", so no child can be cleared through
			// Copy; Lpar and Rpar always come from this node. For example,
			// Copy(subpartitionOption: x) gives a node with x and the other four children of this
			// node.
			OraCompositeRangePartitions that=
				OraEmit.Instance.CreateCompositeRangePartitions(
					partitionByRange?? this.PartitionByRange,
					subpartitionOption?? this.SubpartitionOption,
					this.Lpar,
					rangePartitionDescSequence?? this.RangePartitionDescSequence,
					this.Rpar
				);

			// Records the link between this node and the new copy, using the token source when one
			// is given.
			this.TrackCopy (that, trackerTokenSource);
			return that;
		}

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			// Every child, including both punctuators, goes through ctx.Apply, and a new node is
			// created from the results even when nothing changes.
			return OraEmit.Instance.CreateCompositeRangePartitions(
				ctx.Apply(this.PartitionByRange),
				ctx.Apply(this.SubpartitionOption),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.RangePartitionDescSequence),
				ctx.Apply(this.Rpar)
			);
		}
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCompositeRangePartitions,OraCompositeRangePartitions.Builder>
		{
			#region Creation

			/// <remarks/>
			protected override OraCompositeRangePartitions CreateErrorNode (
				ref LocationInfo location
			)
			{
				return new OraCompositeRangePartitions(ref location);
			}

			/// <remarks/>
			protected override OraCompositeRangePartitions CreateErrorNode (
				Sequence<PlainAtom> text
			)
			{
				return new OraCompositeRangePartitions(text);
			}
			#endregion
			#region Builder creation
			/// <remarks/>
			public override OraCompositeRangePartitions.Builder CreateBuilder (OraCompositeRangePartitions node)
			{
				// The builder starts from this node's children, so a later Build takes the copy
				// path.
				return new OraCompositeRangePartitions.Builder(node);
			}
			#endregion
		}
		#endregion
		#region Serialization
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCompositeRangePartitions>
		{
			/// <remarks/>
			public override long Key
			{
				get
				{
					return OraCompositeRangePartitions.uniqueKey;
				}
			}
			
			/// <remarks/>
			protected override void WriteChildren (OraCompositeRangePartitions node, SerializerContext ctx)
			{
				// The order here must match the reads in CreateObject: by-range part, subpartition
				// option, Lpar, sequence, Rpar.
				ctx.Write(node.PartitionByRange);
				ctx.Write(node.SubpartitionOption);
				ctx.Write(node.Lpar);
				SequenceExt.Serialize(
					node.RangePartitionDescSequence,
					ctx
				);
				ctx.Write(node.Rpar);
			}

			/// <remarks/>
			protected override OraCompositeRangePartitions CreateObject (
				SerializerContext ctx
			)
			{
				// Uses the filler overload, so children that are read back are assigned without
				// the null check.
				return new OraCompositeRangePartitions (
					(OraPartitionByRange)ctx.Read (), 
					(OraSubPartitionOption)ctx.Read (), 
					(AST.SqlPunctuator)ctx.Read (), 
					Sequence<OraRangePartitionDesc,AST.SqlComma>.Read(ctx),
					(AST.SqlPunctuator)ctx.Read (),
						0
				);
			}
		}
		#endregion
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		public class Builder:CompoundBuilder<OraCompositeRangePartitions>
		{
			#region Members

			/// <summary>
			/// The two node members can carry both a value and a child builder; the sequence is
			/// kept as a value plus a sequence builder created on demand. Lpar and Rpar have no
			/// builder state.
			/// </summary>
			private BaseBuilder.Member<OraPartitionByRange> partitionByRange;
			private BaseBuilder.Member<OraSubPartitionOption> subpartitionOption;
			private Sequence<OraRangePartitionDesc,AST.SqlComma> rangePartitionDescSequence;
			private SequenceBuilder<OraRangePartitionDesc,AST.SqlComma> rangePartitionDescSequenceBuilder;
			#endregion

			#region Constructor
			/// <remarks/>
			public Builder(OraCompositeRangePartitions origin = null)
				: base(origin)
			{
				// With no origin, every member starts at its default and must be set before
				// building.
				if (origin != null)
				{
					partitionByRange.Value = origin.PartitionByRange;
					subpartitionOption.Value = origin.SubpartitionOption;
					rangePartitionDescSequence = origin.RangePartitionDescSequence;
				}
			}
			#endregion
			#region Properties

			/// <remarks/>
			public override int TypeId
			{
				get { return OraConstants.CompositeRangePartitions; }
			}
			
			/// <remarks/>
			public OraPartitionByRange PartitionByRange
			{
				get
				{
					return partitionByRange.Value;
				}
				set
				{
					// Null is rejected with ArgumentNullException, so a member cannot be cleared
					// through this setter.
					partitionByRange.SetValue(value ?? throw new System.ArgumentNullException("value", "PartitionByRange value can't be null."), this);
				}
			}

			/// <remarks/>
			public TBuilder GetPartitionByRangeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPartitionByRange
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the member by reference so that the child builder it gets or creates
				// stays attached to this member.
				return GetBuilder(factory, ref partitionByRange);
			}

			/// <remarks/>
			public OraPartitionByRange.Builder GetPartitionByRangeBuilder()
			{
				// Uses OraPartitionByRange's own factory as the default builder source.
				return GetPartitionByRangeBuilder<OraPartitionByRange, OraPartitionByRange.Builder>(OraPartitionByRange.Factory);
			}

			/// <remarks/>
			public void SetPartitionByRangeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPartitionByRange
			{
				partitionByRange.SetBuilder(builder, this);
			}

			/// <remarks/>
			public MemberProxy<OraPartitionByRange> GetPartitionByRangeSlot()
			{				
				// The ref-returning lambda lets the proxy read and write the builder's member
				// field directly.
				return CreateMemberProxy (
					this,
					(builder => ref builder.partitionByRange)
				);
			}
			
			/// <remarks/>
			public OraSubPartitionOption SubpartitionOption
			{
				get
				{
					return subpartitionOption.Value;
				}
				set
				{
					subpartitionOption.SetValue(value ?? throw new System.ArgumentNullException("value", "SubpartitionOption value can't be null."), this);
				}
			}

			/// <remarks/>
			public TBuilder GetSubpartitionOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraSubPartitionOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref subpartitionOption);
			}

			/// <remarks/>
			public OraSubPartitionOption.Builder GetSubpartitionOptionBuilder()
			{
				return GetSubpartitionOptionBuilder<OraSubPartitionOption, OraSubPartitionOption.Builder>(OraSubPartitionOption.Factory);
			}

			/// <remarks/>
			public void SetSubpartitionOptionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraSubPartitionOption
			{
				subpartitionOption.SetBuilder(builder, this);
			}

			/// <remarks/>
			public MemberProxy<OraSubPartitionOption> GetSubpartitionOptionSlot()
			{				
				return CreateMemberProxy (
					this,
					(builder => ref builder.subpartitionOption)
				);
			}			
			/// <remarks/>
			public Zenletia.Common.AST.SequenceBuilder<OraRangePartitionDesc,AST.SqlComma> RangePartitionDescSequenceBuilder
			{
				get
				{
					// Created on first access from the current sequence and cached; BuildImpl
					// prefers this builder's result to the stored sequence.
					return rangePartitionDescSequenceBuilder ?? (rangePartitionDescSequenceBuilder = CreateSequenceBuilder<OraRangePartitionDesc,AST.SqlComma>(rangePartitionDescSequence));
				}
			}
			
			/// <remarks/>
			public Sequence<OraRangePartitionDesc,AST.SqlComma> RangePartitionDescSequence
			{
				get
				{
					return rangePartitionDescSequence;
				}
				set
				{
					// Assigning a new sequence marks the builder as modified and drops the cached
					// sequence builder, so edits made through the old builder are discarded.
					rangePartitionDescSequence = value;
					this.SetModified();
					rangePartitionDescSequenceBuilder = null;
				}
			}
			#endregion

			#region Methods
			
			/// <remarks/>
			protected override OraCompositeRangePartitions BuildImpl()
			{
				// With an origin, the node is built by copying it; any member that yields null
				// falls back to the origin's child through Copy's ?? defaults.
				if (Origin != null)
				{
					return Origin.Copy(
						(partitionByRange.Builder as IBuilder<OraPartitionByRange>)?.Build() ?? partitionByRange.Value,
						subpartitionOption.GetValue(),
						rangePartitionDescSequenceBuilder?.Build() ?? rangePartitionDescSequence,
						CopyTrackerToken
					);
				}
				// With no origin, the node comes from OraEmit together with the builder's
				// Comments.
				try
				{
					return OraEmit.Instance.CompositeRangePartitions(
						subpartitionOption.GetValue(),
						(partitionByRange.Builder as IBuilder<OraPartitionByRange>)?.Build() ?? partitionByRange.Value,
						rangePartitionDescSequenceBuilder?.Build() ?? rangePartitionDescSequence,
						Comments
					);
				}
				catch (System.ArgumentNullException exception)
				{
					// A null member reported by OraEmit is rethrown as a missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
			#endregion
		}
	}
}
