using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
	public  class TdOldTableTransition: Miberia.AnsiSql.AST.SqlTransitionTableOrVariable, IT12DataAst
	{

		public const string NodeName = "OldTableTransition";

		[FirstAttribute()]
		public readonly TdKeyword Old_Table; 

		private static readonly Nil InitToken;

		static TdOldTableTransition()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal  TdOldTableTransition(TdKeyword old_Table, Miberia.AnsiSql.AST.SqlAsClause asClause)
			: this((MemberValidation(old_Table, asClause) ? old_Table : null), asClause, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(TdKeyword old_Table, Miberia.AnsiSql.AST.SqlAsClause asClause)
		{
			string memberName = old_Table == null ? "Old_Table" : asClause == null ? "AsClause" : null;
			if (memberName != null)
			{
				throw  new ArgumentNullException(memberName, "TdOldTableTransition must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected  TdOldTableTransition(TdKeyword old_Table, Miberia.AnsiSql.AST.SqlAsClause asClause, int __filler)
			  : base(asClause, 0)
		{
			_ = InitToken;
			Old_Table = old_Table;
		}

		[ExcludeFromCodeCoverage]
		internal  TdOldTableTransition(TdKeyword old_Table, Miberia.AnsiSql.AST.SqlAsClause asClause, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(old_Table, asClause) ?
					old_Table :
					null, 
					asClause)
		{
		}


		[ExcludeFromCodeCoverage]
		protected  TdOldTableTransition(ref LocationInfo locationInfo, TdKeyword old_Table, Miberia.AnsiSql.AST.SqlAsClause asClause)
			 : base(ref locationInfo, asClause)
		{
			_ = InitToken;
			Old_Table = old_Table;
		}

		[ExcludeFromCodeCoverage]
		protected  TdOldTableTransition(ref LocationInfo locationInfo, bool isError)
			 : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal  TdOldTableTransition(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal  TdOldTableTransition(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected  TdOldTableTransition(PlainAtom node)
			 : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.OldTableTransition; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Old_Table);
			if (index == 1)
				return slot.Fill(AsClause);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdOldTableTransition, Builder>
		{
			protected override TdOldTableTransition CreateErrorNode(ref LocationInfo location)
			{
				return new TdOldTableTransition(ref location);
			}

			protected override TdOldTableTransition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdOldTableTransition(text); 
			}
			 
			public override Builder CreateBuilder(TdOldTableTransition node)
			{
				return new Builder(node); 
			} 
		}

		private static NodeFactory factory; 
		
		public static Factory<TdOldTableTransition, Builder> Factory
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return factory ?? 
					(factory = new NodeFactory());
			}
		}

		//Overrides SqlTransitionTableOrVariable
		[ExcludeFromCodeCoverage]
		protected override Miberia.AnsiSql.AST.SqlTransitionTableOrVariable CopyTransitionTableOrVariable(
				bool? aas,
				Miberia.AnsiSql.AST.SqlName name,
			 Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(null, trackerTokenSource);
		}




		//+++ Copy(~) factory method
		[ExcludeFromCodeCoverage]
		public TdOldTableTransition Copy(
		Miberia.AnsiSql.AST.SqlAsClause asClause = null, 		Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdOldTableTransition newNode = TdEmit.Instance.CreateOldTableTransition(Old_Table, asClause ?? AsClause);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		//--- Copy(~) factory method

		//+++ Replace(~) factory method
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateOldTableTransition(
				ctx.Apply(Old_Table), 
				ctx.Apply(AsClause));
		}
		//--- Replace(~) factory method
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdOldTableTransition>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdOldTableTransition node, SerializerContext ctx)
			{
				ctx.Write(node.Old_Table);
				ctx.Write(node.AsClause);
			}

			protected override TdOldTableTransition
				CreateObject(SerializerContext ctx)
			{
				return
					new TdOldTableTransition(
						(TdKeyword) ctx.Read(),
						(Miberia.AnsiSql.AST.SqlAsClause) ctx.Read(),
						0);
			}
		}
		private const long uniqueKey = 639276723624379551;

		//+++Builder+++
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdOldTableTransition>
		{
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAsClause> asClause; 

			public Builder(TdOldTableTransition origin = null)
				: base(origin)
			{
				if (origin != null)
				{ 
					this.asClause.Value = origin.AsClause; 
				}
			}

			public override int TypeId => TdConstants.OldTableTransition;
			
			//+++property
			public Miberia.AnsiSql.AST.SqlAsClause AsClause
			{
				get { return asClause.Value; }
				set
				{
					this.asClause.SetValue(value ?? throw new System.ArgumentNullException("value", "AsClause value can't be null."), this);
				}
			}

			//GetBuilder
			public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlAsClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return (this as BaseBuilder.IBaseBuilder).GetBuilder<Miberia.AnsiSql.AST.SqlAsClause, TNode, TBuilder>(factory, ref this.asClause);
			}

			//SetBuilder
			public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlAsClause
			{
				this.asClause.SetBuilder(builder, this);
			}
			
			//GetSlot
			public MemberProxy<Miberia.AnsiSql.AST.SqlAsClause> GetAsClauseSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlAsClause>(this, (parent) => ref parent.asClause);
			}

			protected override TdOldTableTransition BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(asClause.GetValue(), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.OldTableTransition(asClause.GetValue(), Comments);
					}
					catch (ArgumentNullException e)
					{
						throw base.GetMissingMemberException(e);
					}
				}
			}
		}

		//---Builder---
	}
}
