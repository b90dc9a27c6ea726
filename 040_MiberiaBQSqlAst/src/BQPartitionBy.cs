/*
 * Models a `PARTITION BY expr` table option as an immutable syntax node with three children, and
 * implements the create-table option, property and DDL option interfaces. The expression is typed
 * as IBQPartitionExpr, so any node with that interface, such as a date partition, can fill it. The
 * internal constructors validate all three children before chaining to protected constructors that
 * store them. The remaining constructors create error or raw-text nodes with unset fields. Slot
 * access, serialization and Replace all follow the order Partition, By, PartitionExpression. The
 * nested Builder edits only the expression and produces nodes through BQEmit.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

namespace Miberia.BQ.Sql.Ast
{
	[Category("DDL Content", true)]
	[GrammarElement("TABLE PARTITION BY")]
	
	
	public class BQPartitionBy : SqlCompound , ISqlCreateTableOption , ISqlCreateTableProperty , ISqlDdlOption , IBQAst 
	{
		public readonly SqlKeyword Partition;
		public readonly SqlKeyword By;
		public readonly IBQPartitionExpr PartitionExpression;
    	
    	
    	public const string NodeName = "PartitionBy";
    	
    	private static readonly Nil InitToken;
        
        [ExcludeFromCodeCoverage]
		internal BQPartitionBy(SqlKeyword partition,SqlKeyword by,IBQPartitionExpr partitionExpression)
			: this(MemberValidation(partition, by, partitionExpression) ? partition : default(SqlKeyword), by, partitionExpression ,0)
		{
		}
		
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword partition, SqlKeyword by, IBQPartitionExpr partitionExpression)
		{
			// Checks run in source order and only the first null member is reported, so with both
			// by and partitionExpression null the message names "By".
			var missingMember = partition == null ? "Partition" : by == null ? "By" : partitionExpression == null ? "PartitionExpression" : null;

			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember,
					"BQPartitionBy must not contain null members.");
			}
			return true;
		}
		
		
		private static BQPartitionBy.NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723730062461L;
		
        [ExcludeFromCodeCoverage]
		protected BQPartitionBy(SqlKeyword partition,SqlKeyword by,IBQPartitionExpr partitionExpression,int __filler) : base(0)
		{
			_ = InitToken;
			this.Partition = partition;
			this.By = by;
			this.PartitionExpression = partitionExpression;
		}

        [ExcludeFromCodeCoverage]
		internal BQPartitionBy(SqlKeyword partition,SqlKeyword by,IBQPartitionExpr partitionExpression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(partition, by, partitionExpression) ? partition : default(SqlKeyword), by, partitionExpression)
		{
		}
		
        [ExcludeFromCodeCoverage]
		protected BQPartitionBy(ref LocationInfo locationInfo,SqlKeyword partition,SqlKeyword by,IBQPartitionExpr partitionExpression) : base(ref locationInfo, isError:false)
		{
		    _ = InitToken;
			this.Partition = partition;
			this.By = by;
			this.PartitionExpression = partitionExpression;
		}

        [ExcludeFromCodeCoverage]
		protected BQPartitionBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		    _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected internal BQPartitionBy(Sequence<PlainAtom> text) : base(text)
		{
		    _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected internal BQPartitionBy(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		    _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected BQPartitionBy(PlainAtom node) : base(node)
		{
		    _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.PartitionBy;

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots follow source order, `PARTITION BY expr`, matching SlotCount of 3.
			switch (index)
			{
				case 0: return slot.Fill(this.Partition);
				case 1: return slot.Fill(this.By);
				case 2: return slot.Fill(this.PartitionExpression);
			}
			// Any index other than 0, 1 or 2 throws.
			throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount => 3; 

        [ExcludeFromCodeCoverage]
		public static Factory<BQPartitionBy, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
		public BQPartitionBy Copy(IBQPartitionExpr partitionExpression= null, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// Only the expression is replaceable; a null argument keeps the existing expression,
			// and both keywords are reused.
			var newNode = BQEmit.Instance.CreatePartitionBy(Partition, By, partitionExpression ?? PartitionExpression);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including the interface-typed expression, is passed through the
			// replacer context before a new node is emitted.
			return BQEmit.Instance.CreatePartitionBy(ctx.Apply(Partition), ctx.Apply(By), ctx.Apply(PartitionExpression));
		}

        [ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;

		static BQPartitionBy()
		{
			// Copies the shared token from BQLanguageServices, which forces that type to be
			// initialized first.
			InitToken = BQLanguageServices.InitToken;
		}
		
        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQPartitionBy, Builder>
		{
            [ExcludeFromCodeCoverage]
			protected override BQPartitionBy CreateErrorNode(ref LocationInfo location)
			{
				return new BQPartitionBy(ref location);
			}

            [ExcludeFromCodeCoverage]
			protected override BQPartitionBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQPartitionBy(text);
			}

            [ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(BQPartitionBy node)
			{
				return new Builder(node);
			}
		}

        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQPartitionBy>
		{
        	[ExcludeFromCodeCoverage]
			public override long Key { get { return uniqueKey;  } }

        	[ExcludeFromCodeCoverage]
			protected override void WriteChildren(BQPartitionBy node, SerializerContext ctx)
			{
				ctx.Write(node.Partition);
				ctx.Write(node.By);
				ctx.Write(node.PartitionExpression);
			}

        	[ExcludeFromCodeCoverage]
			protected override BQPartitionBy CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so no null validation runs on deserialized
				// children.
				return new BQPartitionBy((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(IBQPartitionExpr)ctx.Read() ,0);
			}
		}
		
        [ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<BQPartitionBy>
		{
			private Member<IBQPartitionExpr> partitionExpression;
			
        	[ExcludeFromCodeCoverage]
			public Builder(BQPartitionBy origin = null) : base(origin)
			{
				// Seeds the builder with the origin's expression so that an unchanged builder
				// rebuilds the same expression.
				if (origin != null)
				{
					partitionExpression.Value = origin.PartitionExpression;
				}
			}

        	[ExcludeFromCodeCoverage]
			public override int TypeId => BQConstants.PartitionBy;

        	[ExcludeFromCodeCoverage]
			public IBQPartitionExpr PartitionExpression
			{
				get { return partitionExpression.Value; }
				// A null assignment throws immediately instead of surfacing later at build time.
				set { partitionExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PartitionExpression value can't be null."), this); }
			}
			
        	[ExcludeFromCodeCoverage]
			public TBuilder GetPartitionExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode>  where TNode : class, IBQPartitionExpr
			{
				return GetBuilder(factory, ref partitionExpression);
			}

        	[ExcludeFromCodeCoverage]
			public void SetPartitionExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IBQPartitionExpr
			{
				partitionExpression.SetBuilder(builder, this);
			}

        	[ExcludeFromCodeCoverage]
			public MemberProxy<IBQPartitionExpr> GetPartitionExpressionSlot()
			{
				return CreateMemberProxy(this, x => ref x.partitionExpression);
			}

        	[ExcludeFromCodeCoverage]
			protected override BQPartitionBy BuildImpl()
			{
				// An origin-based build keeps the original PARTITION and BY tokens and substitutes
				// only the current expression.
				if (Origin != null)
				{
					return Origin.Copy(partitionExpression.GetValue(), CopyTrackerToken);
				}

				try
				{
					// A fresh build lets BQEmit create the keywords and attach Comments; a null
					// expression surfaces as ArgumentNullException and is turned into a
					// missing-member exception.
					return BQEmit.Instance.PartitionBy(partitionExpression.GetValue(), Comments);}
				catch (ArgumentNullException ex)
				{
				    throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
