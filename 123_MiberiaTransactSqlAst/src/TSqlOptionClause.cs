using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
	// This is an auto-generated file. DO NOT EDIT

	[CategoryAttribute("Query", true, false)]
	[GrammarElementAttribute("OPTION", true, false)]
	public class TSqlOptionClause: SqlSelectBodyClause, ITSqlAst
	{
		public readonly TSqlKeyword Option_;
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<TSqlQueryHint, SqlComma> QueryHints;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "OptionClause";

		private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		internal TSqlOptionClause(TSqlKeyword option_, SqlPunctuator lpar, Sequence<TSqlQueryHint, SqlComma> queryHints, SqlPunctuator rpar):
			this(
				
				MemberValidation(option_, lpar, queryHints, rpar) ? option_ : null, 
				lpar, 
				queryHints, 
				rpar, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword option_, SqlPunctuator lpar, Sequence<TSqlQueryHint, SqlComma> queryHints, SqlPunctuator rpar)
		{
			var memberName = 
				option_ == null ? "Option_":
				lpar == null ? "Lpar":
				queryHints == null ? "QueryHints":
				rpar == null ? "Rpar":
                null;
			if(memberName!=null) throw new ArgumentNullException(memberName, "TSqlOptionClause must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]

		protected TSqlOptionClause(TSqlKeyword option_, SqlPunctuator lpar, Sequence<TSqlQueryHint, SqlComma> queryHints, SqlPunctuator rpar, int __filler): base(0)
		{
			_ = InitToken;
			Option_ = option_;
			Lpar = lpar;
			QueryHints = queryHints;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlOptionClause(TSqlKeyword option_, SqlPunctuator lpar, Sequence<TSqlQueryHint, SqlComma> queryHints, SqlPunctuator rpar, ref LocationInfo locationInfo):
			this(
				ref locationInfo, 
				
				MemberValidation(option_, lpar, queryHints, rpar) ? option_ : null, 
				lpar, 
				queryHints, 
				rpar )
		{}

		[ExcludeFromCodeCoverage]

		protected TSqlOptionClause(ref LocationInfo locationInfo, TSqlKeyword option_, SqlPunctuator lpar, Sequence<TSqlQueryHint, SqlComma> queryHints, SqlPunctuator rpar):
			base(ref locationInfo, false)
		{
			_ = InitToken;
			Option_ = option_;
			Lpar = lpar;
			QueryHints = queryHints;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlOptionClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		
		protected internal TSqlOptionClause(Sequence<PlainAtom> text): base(text) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal TSqlOptionClause(ref LocationInfo locationInfo): base(ref locationInfo, true) { _ = InitToken; }

		[ExcludeFromCodeCoverage]

		protected TSqlOptionClause(PlainAtom node): base(node) { _ = InitToken; }


		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.OptionClause; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Option_);
				case 1: return slot.Fill(Lpar);
				case 2: return QueryHints.Fill(ref slot);
				case 3: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static new Factory<TSqlOptionClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]

		private class NodeFactory: Factory<TSqlOptionClause, Builder>
		{
			protected override TSqlOptionClause CreateErrorNode(ref LocationInfo location) { return new TSqlOptionClause(ref location); }
			protected override TSqlOptionClause CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlOptionClause(text); }
			public override Builder CreateBuilder(TSqlOptionClause node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TSqlOptionClause>
		{
			public override long Key => TSqlOptionClause.uniqueKey;

			protected override void WriteChildren(TSqlOptionClause node, SerializerContext ctx)
			{
				ctx.Write(node.Option_);
				ctx.Write(node.Lpar);
				node.QueryHints.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override TSqlOptionClause CreateObject(SerializerContext ctx)
			{
				return new TSqlOptionClause(
					(TSqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					Sequence<TSqlQueryHint, SqlComma>.Read(ctx),
					(SqlPunctuator)ctx.Read(), 0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public TSqlOptionClause Copy(
			Sequence<TSqlQueryHint, SqlComma> queryHints = null, 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateOptionClause(
				Option_, Lpar, queryHints ?? QueryHints, Rpar);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateOptionClause(
				ctx.Apply(Option_), 
				ctx.Apply(Lpar), 
				ctx.Apply(QueryHints), 
				ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlOptionClause>
		{
			private Sequence<TSqlQueryHint, SqlComma> queryHints;
			public Builder(TSqlOptionClause origin = null): base(origin)
			{
				if (origin != null)
				{
					this.queryHints = origin.QueryHints;
				}
			}

			public override int TypeId => TSqlConstants.OptionClause;

			private SequenceBuilder<TSqlQueryHint, SqlComma> queryHintsBuilder;
			public SequenceBuilder<TSqlQueryHint, SqlComma> QueryHintsBuilder
			{ get { return this.queryHintsBuilder ?? (this.queryHintsBuilder = CreateSequenceBuilder(this.queryHints)); } }

			public Sequence<TSqlQueryHint, SqlComma> QueryHints { get => this.queryHints;
				set
				{
					this.queryHints = value;
					SetModified();
					this.queryHintsBuilder = null;
				}
			}

			protected override TSqlOptionClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						queryHintsBuilder?.Build() ?? queryHints, 
						CopyTrackerToken);
				}
				try
				{ return TSqlEmit.Instance.OptionClause(
					queryHintsBuilder?.Build() ?? queryHints, 
					this.Comments); }
				catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}

		private const long uniqueKey = 639276723842532155L;
	}
}
