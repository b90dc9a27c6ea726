/*
 * Models a `DATE ( body )` partition expression as an immutable syntax node with four children,
 * and implements IBQPartitionExpr so it can be used where a partition expression is expected. The
 * internal constructors validate every child and then chain to protected constructors that store
 * the fields. The other protected constructors build error or raw-text nodes that leave the fields
 * unset. GetSlot, Serializer and Replace all visit the children in the same order: Date, Lpar,
 * DatePartitionBody, Rpar. The Builder only exposes the body; Copy and BuildImpl rebuild nodes
 * through BQEmit.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

namespace Miberia.BQ.Sql.Ast
{
	public class BQDatePartition : SqlCompound , IBQPartitionExpr 
	{
		public readonly SqlKeyword Date;
		public readonly SqlPunctuator Lpar;
		public readonly BQPartitionBody DatePartitionBody;
		public readonly SqlPunctuator Rpar;
    	
    	
    	public const string NodeName = "DatePartition";
    	
    	private static readonly Nil InitToken;
        
        [ExcludeFromCodeCoverage]
		internal BQDatePartition(SqlKeyword date,SqlPunctuator lpar,BQPartitionBody datePartitionBody,SqlPunctuator rpar)
			: this(MemberValidation(date, lpar, datePartitionBody, rpar) ? date : default(SqlKeyword), lpar, datePartitionBody, rpar ,0)
		{
		}
		
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword date, SqlPunctuator lpar, BQPartitionBody datePartitionBody, SqlPunctuator rpar)
		{
			// Members are checked in source order and only the first null one is named, so with
			// both lpar and rpar null the exception names "Lpar".
			var missingMember = date == null ? "Date" : lpar == null ? "Lpar" : datePartitionBody == null ? "DatePartitionBody" : rpar == null ? "Rpar" : null;

			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember,
					"BQDatePartition must not contain null members.");
			}
			return true;
		}
		
		
		private static BQDatePartition.NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723730059571L;
		
        [ExcludeFromCodeCoverage]
		protected BQDatePartition(SqlKeyword date,SqlPunctuator lpar,BQPartitionBody datePartitionBody,SqlPunctuator rpar,int __filler) : base(0)
		{
			// The discard read touches InitToken, which the static constructor sets.
			_ = InitToken;
			this.Date = date;
			this.Lpar = lpar;
			this.DatePartitionBody = datePartitionBody;
			this.Rpar = rpar;
		}

        [ExcludeFromCodeCoverage]
		internal BQDatePartition(SqlKeyword date,SqlPunctuator lpar,BQPartitionBody datePartitionBody,SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(date, lpar, datePartitionBody, rpar) ? date : default(SqlKeyword), lpar, datePartitionBody, rpar)
		{
		}
		
        [ExcludeFromCodeCoverage]
		protected BQDatePartition(ref LocationInfo locationInfo,SqlKeyword date,SqlPunctuator lpar,BQPartitionBody datePartitionBody,SqlPunctuator rpar) : base(ref locationInfo, isError:false)
		{
		    _ = InitToken;
			this.Date = date;
			this.Lpar = lpar;
			this.DatePartitionBody = datePartitionBody;
			this.Rpar = rpar;
		}

        [ExcludeFromCodeCoverage]
		protected BQDatePartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		    _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected internal BQDatePartition(Sequence<PlainAtom> text) : base(text)
		{
		    _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected internal BQDatePartition(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		    _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected BQDatePartition(PlainAtom node) : base(node)
		{
		    _ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.DatePartition;

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order matches the written order of the syntax, `DATE ( body )`, and must stay
			// in step with SlotCount.
			switch (index)
			{
				case 0: return slot.Fill(this.Date);
				case 1: return slot.Fill(this.Lpar);
				case 2: return slot.Fill(this.DatePartitionBody);
				case 3: return slot.Fill(this.Rpar);
			}
			// Any index outside 0–3 throws rather than returning an empty slot.
			throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount => 4; 

        [ExcludeFromCodeCoverage]
		public static Factory<BQDatePartition, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
		public BQDatePartition Copy(BQPartitionBody datePartitionBody= null, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// Only the body can be swapped; passing null keeps the current body, so Copy cannot
			// clear it, and the Date, Lpar and Rpar tokens are reused as they are.
			var newNode = BQEmit.Instance.CreateDatePartition(Date, Lpar, datePartitionBody ?? DatePartitionBody, Rpar);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, and the result is a new node built by
			// BQEmit.
			return BQEmit.Instance.CreateDatePartition(ctx.Apply(Date), ctx.Apply(Lpar), ctx.Apply(DatePartitionBody), ctx.Apply(Rpar));
		}

        [ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;

		static BQDatePartition()
		{
			// Reading a static member of BQLanguageServices makes the runtime initialize that type
			// before this one finishes initializing.
			InitToken = BQLanguageServices.InitToken;
		}
		
        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQDatePartition, Builder>
		{
            [ExcludeFromCodeCoverage]
			protected override BQDatePartition CreateErrorNode(ref LocationInfo location)
			{
				return new BQDatePartition(ref location);
			}

            [ExcludeFromCodeCoverage]
			protected override BQDatePartition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQDatePartition(text);
			}

            [ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(BQDatePartition node)
			{
				return new Builder(node);
			}
		}

        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQDatePartition>
		{
        	[ExcludeFromCodeCoverage]
			public override long Key { get { return uniqueKey;  } }

        	[ExcludeFromCodeCoverage]
			protected override void WriteChildren(BQDatePartition node, SerializerContext ctx)
			{
				ctx.Write(node.Date);
				ctx.Write(node.Lpar);
				ctx.Write(node.DatePartitionBody);
				ctx.Write(node.Rpar);
			}

        	[ExcludeFromCodeCoverage]
			protected override BQDatePartition CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized children skip MemberValidation.
				return new BQDatePartition((SqlKeyword)ctx.Read(),(SqlPunctuator)ctx.Read(),(BQPartitionBody)ctx.Read(),(SqlPunctuator)ctx.Read() ,0);
			}
		}
		
        [ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<BQDatePartition>
		{
			private Member<BQPartitionBody> datePartitionBody;
			
        	/// <summary>
        	/// When built from an existing node, the builder starts with that node's body.
        	/// </summary>
        	[ExcludeFromCodeCoverage]
			public Builder(BQDatePartition origin = null) : base(origin)
			{
				if (origin != null)
				{
					datePartitionBody.Value = origin.DatePartitionBody;
				}
			}

        	[ExcludeFromCodeCoverage]
			public override int TypeId => BQConstants.DatePartition;

        	[ExcludeFromCodeCoverage]
			public BQPartitionBody DatePartitionBody
			{
				get { return datePartitionBody.Value; }
				// Null is rejected here, so a missing body can only come from never setting it.
				set { datePartitionBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DatePartitionBody value can't be null."), this); }
			}
			
        	[ExcludeFromCodeCoverage]
			public TBuilder GetDatePartitionBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode>  where TNode : BQPartitionBody
			{
				return GetBuilder(factory, ref datePartitionBody);
			}

        	[ExcludeFromCodeCoverage]
			public void SetDatePartitionBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : BQPartitionBody
			{
				datePartitionBody.SetBuilder(builder, this);
			}

        	[ExcludeFromCodeCoverage]
			public MemberProxy<BQPartitionBody> GetDatePartitionBodySlot()
			{
				return CreateMemberProxy(this, x => ref x.datePartitionBody);
			}

        	[ExcludeFromCodeCoverage]
			protected override BQDatePartition BuildImpl()
			{
				// With an origin, its Date and parentheses tokens are kept and only the body may
				// change.
				if (Origin != null)
				{
					return Origin.Copy(datePartitionBody.GetValue(), CopyTrackerToken);
				}

				try
				{
					// Without an origin, BQEmit creates the node from the body and the builder's
					// Comments; an ArgumentNullException, for example an unset body, is turned
					// into a missing-member exception.
					return BQEmit.Instance.DatePartition(datePartitionBody.GetValue(), Comments);}
				catch (ArgumentNullException ex)
				{
				    throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
