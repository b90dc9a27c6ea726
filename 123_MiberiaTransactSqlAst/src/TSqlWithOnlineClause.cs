/*
 * Holds a WITH ( online-option ) clause as an immutable syntax node with four children: the WITH
 * keyword, both parentheses and an online index option node. It derives from SqlCompound but
 * reports TSqlLanguageServices through Services. Every constructor reads a static token taken from
 * TSqlLanguageServices during type initialization. Validation, copying, replacement and
 * serialization work as in the other node classes. The Builder edits only Online, which it can
 * take either as a finished node or as a nested builder.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlWithOnlineClause:SqlCompound
  {
		public readonly Miberia.AnsiSql.AST.SqlKeyword With;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly Miberia.Transact.Sql.Ast.TSqlOnlineIndexOption Online;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		public const string NodeName = "WithOnlineClause";
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723842050466L;

		/// <summary>
		/// Reading TSqlLanguageServices.InitToken here makes that type initialize before any
		/// instance of this class is constructed.
		/// </summary>
		static TSqlWithOnlineClause()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlWithOnlineClause(SqlKeyword @with, SqlPunctuator lpar, TSqlOnlineIndexOption online, SqlPunctuator rpar)
			: this(MemberValidation(@with, lpar, online, rpar) ? @with : null, lpar, online, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @with, SqlPunctuator lpar, TSqlOnlineIndexOption online, SqlPunctuator rpar)
		{
			// Reports the first null in the order With, Lpar, Online, Rpar; for example, when
			// online and rpar are both null, the exception names Online.
			string missing = @with == null ? "With"
				: lpar == null ? "Lpar"
				: online == null ? "Online"
				: rpar == null ? "Rpar"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TSqlWithOnlineClause must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithOnlineClause(SqlKeyword @with, SqlPunctuator lpar, TSqlOnlineIndexOption online, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			// Reads the static token and discards it; nothing is stored on the instance.
			_ = InitToken;
			With = @with;
			Lpar = lpar;
			Online = online;
			Rpar = rpar;
		}

		/// <summary>
		/// Validates first, then chains to the location form, which passes isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlWithOnlineClause(SqlKeyword @with, SqlPunctuator lpar, TSqlOnlineIndexOption online, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@with, lpar, online, rpar) ? @with : null, lpar, online, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithOnlineClause(ref LocationInfo locationInfo, SqlKeyword @with, SqlPunctuator lpar, TSqlOnlineIndexOption online, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			With = @with;
			Lpar = lpar;
			Online = online;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithOnlineClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlWithOnlineClause(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node form used by NodeFactory; isError is true and all four children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlWithOnlineClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlWithOnlineClause(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.WithOnlineClause; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)With);
				case 1:
					return slot.Fill((Atom)Lpar);
				case 2:
					// Online is the only compound child, so it fills the slot as ICompound; the
					// other three fill it as Atom.
					return slot.Fill((ICompound)Online);
				case 3:
					return slot.Fill((Atom)Rpar);
				default:
					// Valid indexes are 0 to 3, matching SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TSqlWithOnlineClause, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TSqlWithOnlineClause Copy(TSqlOnlineIndexOption online = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Keeps With and both parentheses; a null online argument keeps the current Online.
			TSqlWithOnlineClause copy = TSqlEmit.Instance.CreateWithOnlineClause(With, Lpar, online ?? Online, Rpar);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateWithOnlineClause(
				ctx.Apply<SqlKeyword>(With),
				ctx.Apply<SqlPunctuator>(Lpar),
				ctx.Apply<TSqlOnlineIndexOption>(Online),
				ctx.Apply<SqlPunctuator>(Rpar));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			// The base is SqlCompound, so this override is what makes the clause report the T-SQL
			// services.
			get { return TSqlLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory:Zenletia.Common.AST.Factory<TSqlWithOnlineClause, Builder>
		{
			protected override TSqlWithOnlineClause CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlWithOnlineClause(ref location);
			}

			protected override TSqlWithOnlineClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlWithOnlineClause(text);
			}

			public override Builder CreateBuilder(TSqlWithOnlineClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer:Compound.CompoundSerializer<TSqlWithOnlineClause>
		{
			public override long Key
			{
				get { return TSqlWithOnlineClause.uniqueKey; }
			}

			protected override void WriteChildren(TSqlWithOnlineClause node, SerializerContext ctx)
			{
				// CreateObject must read the four children back in this same order.
				ctx.Write<SqlKeyword>(node.With);
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<TSqlOnlineIndexOption>(node.Online);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			protected override TSqlWithOnlineClause CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so deserialized clauses skip
				// MemberValidation.
				return new TSqlWithOnlineClause(
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(TSqlOnlineIndexOption)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder:CompoundBuilder<TSqlWithOnlineClause>
		{
			/// <summary>
			/// Seeded from the origin's Online. It is filled either by the Online setter or by
			/// SetOnlineBuilder.
			/// </summary>
			private BaseBuilder.Member<TSqlOnlineIndexOption> online;

			public Builder(TSqlWithOnlineClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					online.Value = origin.Online;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.WithOnlineClause; }
			}

			public TSqlOnlineIndexOption Online
			{
				get { return online.Value; }
				// Rejects null, so clearing Online through this setter throws.
				set { online.SetValue(value ?? throw new ArgumentNullException("value", "Online value can't be null."), this); }
			}

			public TBuilder GetOnlineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlOnlineIndexOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Obtains a builder of the requested node type for Online from the given factory,
				// passing the online member by reference.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlOnlineIndexOption, TNode, TBuilder>(factory, ref online);
			}

			public void SetOnlineBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlOnlineIndexOption
			{
				online.SetBuilder((IAstBuilder<TSqlOnlineIndexOption>)builder, this);
			}

			public MemberProxy<TSqlOnlineIndexOption> GetOnlineSlot()
			{
				// The ref-returning lambda makes the proxy act on this builder's own online field.
				return CreateMemberProxy<Builder, TSqlOnlineIndexOption>(this, builder => ref builder.online);
			}

			protected override TSqlWithOnlineClause BuildImpl()
			{
				if (Origin != null)
				{
					// If online.GetValue() returns null, Copy keeps the origin's Online.
					return Origin.Copy(online.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, only Online and Comments go to TSqlEmit; an
					// ArgumentNullException is turned into the builder's missing-member exception.
					return TSqlEmit.Instance.WithOnlineClause(online.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
