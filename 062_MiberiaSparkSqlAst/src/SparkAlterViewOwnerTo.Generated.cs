/*
 * Represents the OWNER TO option of a Spark ALTER VIEW statement as an immutable syntax-tree node
 * with exactly one SqlOwnerTo child. The internal constructors null-check that child and then
 * chain to protected constructors that only assign it. The serializer and error-node paths call
 * the protected constructors directly, so they skip that check. Generic traversal sees the child
 * through GetSlot and SlotCount. Copy, Replace and the Builder each create their new node through
 * SparkEmit.Instance rather than calling a constructor here.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
	[global::Miberia.Assessment.AssessmentMode.Attributes.Category("DDL Content", true, false)]
	[global::Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("ALTER VIEW OWNER TO", true, false)]
	public class SparkAlterViewOwnerTo : SparkCompound, ISqlAlterViewOption
	{
		
		/// <summary>
		/// Assigned once during construction; the error-node constructors never assign it, so it
		/// stays null on error nodes.
		/// </summary>
		public readonly SqlOwnerTo OwnerTo;

		public const string NodeName = "AlterViewOwnerTo";

		private const long uniqueKey = 639276723765215987L;

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so the null check happens
		/// before any base constructor runs; it either throws or returns true, so the ternary
		/// always forwards the original ownerTo and its null branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]   
		internal SparkAlterViewOwnerTo(global::Miberia.AnsiSql.AST.SqlOwnerTo ownerTo) : 
				this(MemberValidation(ownerTo)? ownerTo : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlOwnerTo ownerTo)
		{
			// Yields the name of the null member, which becomes the ArgumentNullException's
			// parameter name.
			var nullMember = ownerTo == null ? "OwnerTo" : null;

			if(nullMember != null)
				throw new ArgumentNullException(nullMember, $"{nameof(SparkAlterViewOwnerTo)} must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused __filler parameter only gives this assigning constructor a signature distinct
		/// from the validating internal one; the serializer calls it directly, so deserialized
		/// children are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkAlterViewOwnerTo(global::Miberia.AnsiSql.AST.SqlOwnerTo ownerTo, int __filler) : 
				base(0)
		{
			this.OwnerTo = ownerTo;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but it keeps the source location by
		/// chaining to the LocationInfo overload.
		/// </summary>
		[ExcludeFromCodeCoverage]   
		internal SparkAlterViewOwnerTo(global::Miberia.AnsiSql.AST.SqlOwnerTo ownerTo, ref LocationInfo locationInfo) : 
				this(ref locationInfo, MemberValidation(ownerTo)? ownerTo : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkAlterViewOwnerTo(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlOwnerTo ownerTo) : 
				base(ref locationInfo, false)
		{
			this.OwnerTo = ownerTo;
		}
	
		/// <summary>
		/// None of the error-node constructors assigns OwnerTo; the implicit form below always
		/// passes isError as true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkAlterViewOwnerTo(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }//explicit error node 

		[ExcludeFromCodeCoverage]
		protected internal SparkAlterViewOwnerTo(Sequence<PlainAtom> text) : base(text) { } // ErrorNode with text
	
		[ExcludeFromCodeCoverage]
		protected internal SparkAlterViewOwnerTo(ref LocationInfo locationInfo) : base (ref locationInfo, true) { }//implicit error node 

		[ExcludeFromCodeCoverage]
		protected SparkAlterViewOwnerTo(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.AlterViewOwnerTo; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) 
			{
				// Index 0 is the only slot, matching SlotCount of 1; any other index throws.
				case 0: return slot.Fill(this.OwnerTo);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#region Factory Fields ang methods
		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<SparkAlterViewOwnerTo,SparkAlterViewOwnerTo.Builder> Factory 
		{
			get
			{
				// Created on first access and reused for every later call.
				if (factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}
		#endregion
		
		#region Copy Methods
		[ExcludeFromCodeCoverage]
		public SparkAlterViewOwnerTo Copy(global::Miberia.AnsiSql.AST.SqlName newOwnerName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The child is copied with the replacement owner name, and the tracker source goes
			// both to that child copy and to TrackCopy for this node; a null newOwnerName is
			// passed through unchanged to SqlOwnerTo.Copy.
			var copy = global::Miberia.Spark.Sql.Ast.SparkEmit.Instance.CreateAlterViewOwnerTo(@OwnerTo.Copy(@newOwnerName, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion
		
		#region ReplacerContext Methods
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Always builds a new node through SparkEmit from the child as transformed by
			// ctx.Apply.
			return global::Miberia.Spark.Sql.Ast.SparkEmit.Instance.CreateAlterViewOwnerTo(ctx.Apply(@OwnerTo));
		}
		#endregion
		
		
		
		#region NodeFactory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkAlterViewOwnerTo,SparkAlterViewOwnerTo.Builder>
		{
			protected override SparkAlterViewOwnerTo CreateErrorNode(ref LocationInfo location)
			{
				return new SparkAlterViewOwnerTo(ref location);
			}
			
			protected override SparkAlterViewOwnerTo CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkAlterViewOwnerTo(text);
			}
			
			public override SparkAlterViewOwnerTo.Builder CreateBuilder(SparkAlterViewOwnerTo node)
			{
				return new SparkAlterViewOwnerTo.Builder(node);
			}
		}
		#endregion
		
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SparkAlterViewOwnerTo>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SparkAlterViewOwnerTo node, SerializerContext ctx)
			{
				ctx.Write(node.OwnerTo);
			}

			protected override SparkAlterViewOwnerTo CreateObject(SerializerContext ctx)
			{
				// Reads the single child back and uses the non-validating constructor, mirroring
				// the one Write in WriteChildren.
				return new SparkAlterViewOwnerTo((global::Miberia.AnsiSql.AST.SqlOwnerTo)ctx.Read(), 0);
			}
		}
		#endregion
		
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkAlterViewOwnerTo>
		{
			//Constructor
			public Builder(SparkAlterViewOwnerTo origin = null)
				:base(origin)
			{
				if (origin != null) {
					// Seeds the slot from an existing node, so a builder made from it starts with
					// the same owner.
					ownerTo.Value = origin.OwnerTo;
				}
			}
			
			//TypeId
			public override int TypeId { get { return SparkConstants.AlterViewOwnerTo; } }
			
			//ownerTo slot
			Member<global::Miberia.AnsiSql.AST.SqlOwnerTo> ownerTo;
			
			public global::Miberia.AnsiSql.AST.SqlOwnerTo OwnerTo
			{
				get { return ownerTo.Value; }
				// Null is refused here, so the slot cannot be cleared through this property.
				set { ownerTo.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(OwnerTo)} value can't be null."), this); }
			}
			
			public  TBuilder GetOwnerToBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
						where TNode : Miberia.AnsiSql.AST.SqlOwnerTo
						where TBuilder:BaseBuilder , IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref ownerTo);
			}
			
			public void SetOwnerToBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlOwnerTo
			{
				this.ownerTo.SetBuilder(builder, this);
			}
						
			public MemberProxy<global::Miberia.AnsiSql.AST.SqlOwnerTo> GetOwnerToSlot() { return CreateMemberProxy(this, static builder => ref builder.ownerTo); }

			//BuildImpl
			protected override SparkAlterViewOwnerTo BuildImpl()
			{
				try {
					// GetValue supplies the stored child; an ArgumentNullException raised while
					// creating the node is rethrown through GetMissingMemberException.
					return SparkEmit.Instance.AlterViewOwnerTo(ownerTo.GetValue());
				} catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}

}
