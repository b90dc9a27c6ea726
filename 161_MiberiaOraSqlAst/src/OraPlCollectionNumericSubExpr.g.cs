using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Miberia.AnsiSql.AST;
using System;
using DiagnosticsLib = System.Diagnostics;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
namespace Miberia.Ora.Sql.Ast
{
	public class OraPlCollectionNumericSubExpr : SqlExpr, IOraAst
	{
		public readonly SqlExpr CollectionExpr;
		public readonly Miberia.AnsiSql.AST.SqlOperator Dot;
		public readonly OraCollectionSubExprKeyword Keyword;
		public readonly Option<Miberia.AnsiSql.AST.SqlPunctuator> Lpar;
		public readonly Option<SqlExpr> Index;
		public readonly Option<Miberia.AnsiSql.AST.SqlPunctuator> Rpar;
		public const string NodeName = "PlCollectionNumericSubExpr";
		/// <summary>
		/// Initializes a new instance of the OraPlCollectionNumericSubExpr class
		/// </summary>
		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPlCollectionNumericSubExpr(SqlExpr collectionExpr, Miberia.AnsiSql.AST.SqlOperator dot, OraCollectionSubExprKeyword keyword, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Option<SqlExpr> index, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
			: this(MemberValidation(collectionExpr, dot, keyword) ? collectionExpr : null, dot, keyword, lpar, index, rpar, 0)
		{
		}

		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr collectionExpr, Miberia.AnsiSql.AST.SqlOperator dot, OraCollectionSubExprKeyword keyword)
		{
			string member;
			if (collectionExpr == null) { member = "CollectionExpr"; } else if (dot == null) { member = "Dot"; } else if (keyword == null) { member = "Keyword"; } else { member = null; }
			if (member != null)
			{
				throw new ArgumentNullException(member, "OraPlCollectionNumericSubExpr must not contain null members."
				);
			}
			return true;
		}

		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPlCollectionNumericSubExpr(SqlExpr collectionExpr, Miberia.AnsiSql.AST.SqlOperator dot, OraCollectionSubExprKeyword keyword, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Option<SqlExpr> index, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, int __filler)
			: base(0)
		{
			_ = InitToken;
			CollectionExpr = collectionExpr;
			Dot = dot;
			Keyword = keyword;
			Lpar = lpar;
			Index = index;
			Rpar = rpar;
		}


		/// <summary>
		/// Initializes a new instance of the OraPlCollectionNumericSubExpr class.
		/// Do not use this constructor. It is used internally.
		/// </summary>
		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPlCollectionNumericSubExpr(SqlExpr collectionExpr, Miberia.AnsiSql.AST.SqlOperator dot, OraCollectionSubExprKeyword keyword, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Option<SqlExpr> index, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(collectionExpr, dot, keyword) ? collectionExpr : null, dot, keyword, lpar, index, rpar)
		{
		}
		/// <summary>
		/// Initializes a new instance of the OraPlCollectionNumericSubExpr class.
		/// </summary>
		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPlCollectionNumericSubExpr(ref LocationInfo locationInfo, SqlExpr collectionExpr, Miberia.AnsiSql.AST.SqlOperator dot, OraCollectionSubExprKeyword keyword, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Option<SqlExpr> index, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			CollectionExpr = collectionExpr;
			Dot = dot;
			Keyword = keyword;
			Lpar = lpar;
			Index = index;
			Rpar = rpar;
		}


		/// <summary>
		/// Initializes a new instance of the OraPlCollectionNumericSubExpr class.
		/// </summary>
		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPlCollectionNumericSubExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the OraPlCollectionNumericSubExpr class.
		/// This constructor is required for error node clonation.
		/// </summary>
		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPlCollectionNumericSubExpr(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPlCollectionNumericSubExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}


		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPlCollectionNumericSubExpr(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPlCollectionNumericSubExpr>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraPlCollectionNumericSubExpr node, SerializerContext ctx)
			{
				ctx.Write<SqlExpr>(node.CollectionExpr);
				ctx.Write<Miberia.AnsiSql.AST.SqlOperator>(node.Dot);
				ctx.Write<OraCollectionSubExprKeyword>(node.Keyword);
				node.Lpar.Serialize(ctx);
				node.Index.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			protected override OraPlCollectionNumericSubExpr CreateObject(SerializerContext ctx)
			{
				return new OraPlCollectionNumericSubExpr((SqlExpr)ctx.Read(),
														 (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(),
														 (OraCollectionSubExprKeyword)ctx.Read(),
														 Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx),
														 Option<SqlExpr>.Read(ctx),
														 Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx),
														 0);
			}

		}

		protected override Miberia.AnsiSql.AST.Precedence Precedence
		{
			get
			{
				return (Miberia.AnsiSql.AST.Precedence)(11);
			}
		}
		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.PlCollectionNumericSubExpr; } }
		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(CollectionExpr);
				case 1:
					return slot.Fill(Dot);

				case 2:
					return slot.Fill(Keyword);

				case 3:
					return Lpar.Fill(ref slot);

				case 4:
					return Index.Fill(ref slot);

				case 5:
					return Rpar.Fill(ref slot);

			}
			throw new ArgumentException("Index out of bounds");
		}
		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		private static NodeFactory factory;

		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraPlCollectionNumericSubExpr, OraPlCollectionNumericSubExpr.Builder> Factory => factory ??= new NodeFactory();

		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlCollectionNumericSubExpr, OraPlCollectionNumericSubExpr.Builder>
		{
			protected override OraPlCollectionNumericSubExpr CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlCollectionNumericSubExpr(ref location);
			}

			protected override OraPlCollectionNumericSubExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlCollectionNumericSubExpr(text);
			}
			public override Builder CreateBuilder(OraPlCollectionNumericSubExpr node)
			{
				return new Builder(node);
			}
		}

		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlCollectionNumericSubExpr>
		{
			private OraCollectionSubExprKeyword keyword;
			private bool? lpar;
			private bool? rpar;
			public Builder(OraPlCollectionNumericSubExpr origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					collectionExpr.Value = origin.CollectionExpr;
					keyword = origin.Keyword;
					if (origin.Lpar.HasValue)
					{
						lpar = origin.Lpar.HasValue;
					}
					if (origin.Index.HasValue)
					{
						index.Value = origin.Index.Value;
					}
					if (origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
				}
			}
			public override int TypeId { get { return OraConstants.PlCollectionNumericSubExpr; } }
			private BaseBuilder.Member<SqlExpr> collectionExpr;
			public SqlExpr CollectionExpr
			{
				get { return collectionExpr.Value; }
				set
				{
					collectionExpr.SetValue(value ?? throw new ArgumentNullException("value", "CollectionExpr value can't be null.")
					, this);
				}
			}
			public TBuilder GetCollectionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref collectionExpr);
			}
			public void SetCollectionExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				collectionExpr.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<SqlExpr> GetCollectionExprSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.collectionExpr);
			}
			public OraCollectionSubExprKeyword Keyword
			{
				get { return keyword; }
				set
				{
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}
			public bool? Lpar
			{
				get { return lpar; }
				set
				{
					lpar = value;
					SetModified();
				}
			}
			private BaseBuilder.Member<SqlExpr> index;
			public SqlExpr Index
			{
				get { return index.Value; }
				set
				{
					index.SetValue(value
					, this);
				}
			}
			public TBuilder GetIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref index);
			}
			public void SetIndexBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				index.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<SqlExpr> GetIndexSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.index);
			}
			public bool? Rpar
			{
				get { return rpar; }
				set
				{
					rpar = value;
					SetModified();
				}
			}
			protected override OraPlCollectionNumericSubExpr BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(collectionExpr.GetValue(), keyword, lpar, Option.New<SqlExpr>(((IBuilder<SqlExpr>)index.Builder)?.Build() ?? index.Value), rpar, CopyTrackerToken);
				}

				try
				{
					return OraEmit.Instance.PlCollectionNumericSubExpr(collectionExpr.GetValue(), keyword, lpar, ((IBuilder<SqlExpr>)index.Builder)?.Build() ?? index.Value, rpar, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// Copy this OraPlCollectionNumericSubExpr node optionally replacing any of its
		/// members.
		/// </summary>
		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		public OraPlCollectionNumericSubExpr Copy(SqlExpr collectionExpr = null, OraCollectionSubExprKeyword keyword = null, bool? lpar = null, Option<SqlExpr>? index = null, bool? rpar = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreatePlCollectionNumericSubExpr(collectionExpr ?? CollectionExpr,
																			Dot,
																			keyword ?? this.Keyword,
																			(lpar) == null ? this.Lpar : (bool)lpar ? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty,
																			index ?? Index,
																			(rpar) == null ? this.Rpar : (bool)rpar ? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePlCollectionNumericSubExpr(ctx.Apply(CollectionExpr),
																	  ctx.Apply(Dot),
																	  ctx.Apply(Keyword),
																	  ctx.Apply(Lpar),
																	  ctx.Apply(Index),
																	  ctx.Apply(Rpar));
		}

		[DiagnosticsLib::CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;
		private const long uniqueKey = 639276723780370586L;
		private static readonly Nil InitToken;
		static OraPlCollectionNumericSubExpr()
		{
			InitToken = OraLanguageServices.InitToken;
		}
	}
}
