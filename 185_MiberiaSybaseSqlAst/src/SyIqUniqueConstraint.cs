/*
 * Models a syntax node with five children kept in source order: IQ, Unique, Lpar, Size and Rpar.
 * The internal constructors check that no child is null and then hand off to protected overloads
 * that assign the fields. The error-node overloads build a node with no children at all. GetSlot,
 * Replace, Copy and the Serializer all walk the children in that same order. Changes go through
 * Builder, which can edit only Size and then either copies an origin node or asks SyEmit for a new
 * one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Sybase.Sql.Ast
{
	public class SyIqUniqueConstraint : SqlTableConstraint, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
	{

		public readonly SyKeyword IQ;
		public readonly SqlKeyword Unique;
		public readonly SqlPunctuator Lpar;
		public readonly SqlExpr Size;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "IqUniqueConstraint";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		
		/// <summary>
		/// Reading SyLanguageServices.InitToken here makes that type initialize before any instance
		/// of this node is constructed.
		/// </summary>
		static SyIqUniqueConstraint()
		{
			InitToken = SyLanguageServices.InitToken;
		}
		
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always forwards iQ
		/// unchanged to the filler overload.
		/// </summary>
		internal SyIqUniqueConstraint(SyKeyword iQ, SqlKeyword unique, SqlPunctuator lpar, SqlExpr size, SqlPunctuator rpar) 
			: this(MemberValidation(iQ, unique, lpar, size, rpar) ? iQ : default(SyKeyword), unique, lpar, size, rpar, 0)
		{
		}
		
		/// <summary>
		/// Children are checked in declaration order and only the first null one is named; with
		/// lpar and size both null, the exception reports "Lpar".
		/// </summary>
		private static bool MemberValidation(SyKeyword iQ, SqlKeyword unique, SqlPunctuator lpar, SqlExpr size, SqlPunctuator rpar)
		{
			String missingMember = iQ == default(SyKeyword) ? "IQ" : unique == default(SqlKeyword) ? "Unique" : lpar == default(SqlPunctuator) ? "Lpar" : size == default(SqlExpr) ? "Size" : rpar == default(SqlPunctuator) ? "Rpar" : default(String);
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "SyIqUniqueConstraint must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Assigns without validation; the trailing int only tells this overload apart from the
		/// validating one, and the Serializer builds nodes through it.
		/// </summary>
		protected SyIqUniqueConstraint(SyKeyword iQ, SqlKeyword unique, SqlPunctuator lpar, SqlExpr size, SqlPunctuator rpar, int __filler) : base(0)
		{
			Nil _ = InitToken;
			IQ = iQ;
			Unique = unique;
			Lpar = lpar;
			Size = size;
			Rpar = rpar;
		}

		internal SyIqUniqueConstraint(SyKeyword iQ, SqlKeyword unique, SqlPunctuator lpar, SqlExpr size, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(iQ, unique, lpar, size, rpar) ? iQ : default(SyKeyword), unique, lpar, size, rpar)
		{
		}
		
		protected SyIqUniqueConstraint(ref LocationInfo locationInfo, SyKeyword iQ, SqlKeyword unique, SqlPunctuator lpar, SqlExpr size, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			Nil _ = InitToken;
			IQ = iQ;
			Unique = unique;
			Lpar = lpar;
			Size = size;
			Rpar = rpar;
		}
		
		/// <summary>
		/// This and the following error-node constructors set no child, so IQ through Rpar stay
		/// null.
		/// </summary>
		protected SyIqUniqueConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			Nil _ = InitToken;
		}
		
		protected internal SyIqUniqueConstraint(Sequence<PlainAtom> text) : base(text)
		{
			Nil _ = InitToken;
		}
		
		protected internal SyIqUniqueConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			Nil _ = InitToken;
		}
		
		protected SyIqUniqueConstraint(PlainAtom node) : base(node)
		{
			Nil _ = InitToken;
		}
		
		protected override Int32 AstType
		{
			get { return SyConstants.IqUniqueConstraint; }
		}

		/// <summary>
		/// Indices 0 to 4 follow source order and must stay in step with SlotCount, Replace and the
		/// Serializer; any other index throws.
		/// </summary>
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(IQ);
			case 1: return slot.Fill(Unique);
			case 2: return slot.Fill(Lpar);
			case 3: return slot.Fill(Size);
			case 4: return slot.Fill(Rpar);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		protected override Int32 SlotCount
		{
			get { return 5; }
		}
		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		public static new Factory<SyIqUniqueConstraint, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private sealed class NodeFactory : Factory<SyIqUniqueConstraint, Builder>
		{
			protected override SyIqUniqueConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new SyIqUniqueConstraint(ref location);
			}
			
			protected override SyIqUniqueConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyIqUniqueConstraint(text);
			}
			
			public override Builder CreateBuilder(SyIqUniqueConstraint node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Only Size can be swapped, and passing null keeps the current Size; the four tokens are
		/// reused and the result is passed to TrackCopy with the optional token source.
		/// </summary>
		public SyIqUniqueConstraint Copy(SqlExpr size = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SyIqUniqueConstraint result = SyEmit.Instance.CreateIqUniqueConstraint(IQ, Unique, Lpar, size ?? Size, Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Each child goes through ctx.Apply, and SyEmit creates a new node from the results.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return (SyEmit.Instance.CreateIqUniqueConstraint(ctx.Apply(IQ), ctx.Apply(Unique), ctx.Apply(Lpar), ctx.Apply(Size), ctx.Apply(Rpar)));
		}

		public override LanguageServices Services
		{
			get { return SyLanguageServices.Instance; }
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<SyIqUniqueConstraint>
		{
			
			public override Int64 Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes children in slot order, and CreateObject reads them back in that same order,
			/// so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(SyIqUniqueConstraint node, SerializerContext ctx)
			{
				ctx.Write(node.IQ);
				ctx.Write(node.Unique);
				ctx.Write(node.Lpar);
				ctx.Write(node.Size);
				ctx.Write(node.Rpar);
			}

			protected override SyIqUniqueConstraint CreateObject(SerializerContext ctx)
			{
				// Uses the filler overload, so deserialized children skip MemberValidation.
				return new SyIqUniqueConstraint((SyKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Key that the Serializer reports for this node type.
		/// </summary>
		private const long uniqueKey = 639276723919635361L;
		
		public new class Builder : CompoundBuilder<SyIqUniqueConstraint>
		{
			
			/// <summary>
			/// Seeds Size from the origin, so a builder for an existing node starts with that
			/// node's value.
			/// </summary>
			public Builder(SyIqUniqueConstraint origin = null) : base(origin)
			{
				if (origin != null)
				{
					size.Value = origin.Size;
				}
			}
			
			public override Int32 TypeId
			{
				get { return SyConstants.IqUniqueConstraint; }
			}
			
			private Member<SqlExpr> size;
			
			public SqlExpr Size
			{
				get
				{
					return size.Value;
				}
				set
				{
					// Null is rejected here even when an origin exists, unlike Copy, which treats
					// null as "keep".
					if (value == null)
						throw new ArgumentNullException("value", "Size value can't be null.");
					size.SetValue(value, this);
				}
			}
			
			public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref size);
			}
			
			public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				size.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetSizeSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.size);
			}
			
			/// <summary>
			/// With an origin, the other four tokens come from it and only Size comes from the
			/// builder. Without one, SyEmit builds the whole node from Size and Comments, and any
			/// ArgumentNullException is turned into a missing-member exception.
			/// </summary>
			protected override SyIqUniqueConstraint BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(size.GetValue(), CopyTrackerToken);
				}
				else
				{
					try
					{
						return SyEmit.Instance.IqUniqueConstraint(size.GetValue(), Comments);
					}
					catch (ArgumentNullException ane)
					{
						throw this.GetMissingMemberException(ane);
					}
				}
			}
		}
	}
}
