/*
 * Defines two immutable syntax-tree node types for a SQL dialect. The first is an outer-join
 * marker: an expression followed by a parenthesised plus. The second is a file reference: a
 * keyword, a colon, two divide operators and a path identifier. Each node keeps its children in
 * readonly fields, exposes them by index through GetSlot and SlotCount, and rebuilds itself
 * through SfEmit in Copy and Replace. A nested MEF-exported Serializer writes the children in slot
 * order and reads them back in the same order, and a nested Builder produces a new node either by
 * copying an origin or by emitting a fresh one.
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

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Node for an expression followed by the tokens "(", "+" and ")"; all four children are
	/// required by the non-error constructors.
	/// </summary>
	public class SfExprOuterJoin : SqlExpr, ISfAst
	{
		#region Members

		/// <summary>The instance of <see cref="SqlExpr"/> that can be retrieved through the member named <c>Expression</c>.</summary>
		public readonly SqlExpr Expression;
		/// <summary>The instance of <see cref="SqlPunctuator"/> that can be retrieved through the member named <c>Lpar</c>.</summary>
		public readonly SqlPunctuator Lpar;
		/// <summary>The instance of <see cref="SqlOperator"/> that can be retrieved through the member named <c>Plus</c>.</summary>
		public readonly SqlOperator Plus;
		/// <summary>The instance of <see cref="SqlPunctuator"/> that can be retrieved through the member named <c>Rpar</c>.</summary>
		public readonly SqlPunctuator Rpar;

		#endregion Members


		/// <summary>The name of this node type.</summary>
		public const string NodeName = "ExprOuterJoin";
		/// <summary>
		/// Set from SfLanguageServices.InitToken by the static constructor at the end of the class;
		/// every instance constructor reads it and discards the value.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Created on first access to Factory and cached for later calls.
		/// </summary>
		private static NodeFactory factory;
	
		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so the null check happens
		/// before the protected constructor. It either throws or returns true, so the ternary
		/// always forwards expression itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfExprOuterJoin(SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar):
			this(MemberValidation(expression, lpar, plus, rpar) ? expression : default(SqlExpr), lpar, plus, rpar , 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar) 
		{
			const string msg = "SfExprOuterJoin must not contain null members.";
			// Checks members in declaration order and reports only the first null one; with lpar
			// and rpar both null, ParamName is "Lpar".
			string member = expression == null ? "Expression" : lpar == null ? "Lpar" : plus == null ? "Plus" : rpar == null ? "Rpar" : null;
			if(member != null)
			{
				throw new ArgumentNullException(member, msg);
			}
			return true;
		}

		/// <summary>
		/// __filler only separates this signature from the internal four-argument overload and is
		/// ignored. Unlike the internal constructors, this one skips MemberValidation, so callers
		/// such as the Serializer can pass nulls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfExprOuterJoin(SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar, int __filler):
			base(0)
		{
			_ = InitToken;
			Expression = expression;
			Lpar = lpar;
			Plus = plus;
			Rpar = rpar;

		}

		/// <summary>
		/// Reports primary precedence for the whole construct whatever the precedence of
		/// Expression.
		/// </summary>
		protected override Precedence Precedence
		{
			get { return Precedence.Primary; }
		}

		/// <summary>
		/// Same null validation as the location-free constructor; the base call is given false for
		/// isError.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfExprOuterJoin(SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(expression, lpar, plus, rpar) ? expression : default(SqlExpr), lpar, plus, rpar)
		{}

		[ExcludeFromCodeCoverage]
		protected SfExprOuterJoin(ref LocationInfo locationInfo, SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar):
			base(ref locationInfo, false)
		{
			_ = InitToken;
			Expression = expression;
			Lpar = lpar;
			Plus = plus;
			Rpar = rpar;

		}

		/// <summary>
		/// Error node: only the location and isError flag reach the base, and all four child fields
		/// stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfExprOuterJoin(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node built from raw text; used by NodeFactory.CreateErrorNode(text), and the child
		/// fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfExprOuterJoin(Sequence<PlainAtom> text):
			base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node at a location with isError fixed to true; used by
		/// NodeFactory.CreateErrorNode(location).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfExprOuterJoin(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		#endregion Constructors

		[ExcludeFromCodeCoverage]
		protected SfExprOuterJoin(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builder.TypeId returns the same constant, tying builders to this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.ExprOuterJoin; } }

		/// <summary>
		/// The index order 0 to 3 matches the Serializer write order and the Replace argument
		/// order. Any other index, such as 4 or -1, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Expression);
				case 1: return slot.Fill(Lpar);
				case 2: return slot.Fill(Plus);
				case 3: return slot.Fill(Rpar);
				default: throw  new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SfExprOuterJoin, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Only Expression can be replaced. A null argument keeps the current Expression, so Copy
		/// cannot clear it, and the three tokens are reused. TrackCopy links the original to the
		/// result, using trackerTokenSource when one is supplied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfExprOuterJoin Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
				var result = SfEmit.Instance.CreateExprOuterJoin(expression != null ? expression : Expression, Lpar, Plus, Rpar);
				this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every child, tokens included, is passed through ctx.Apply before the
			// node is rebuilt.
			return SfEmit.Instance.CreateExprOuterJoin(ctx.Apply(Expression), ctx.Apply(Lpar), ctx.Apply(Plus), ctx.Apply(Rpar));
		}

		/// <summary>
		/// Supplies the Factory property: error nodes come from the protected internal
		/// constructors, and builders wrap an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfExprOuterJoin, SfExprOuterJoin.Builder>
		{
			protected override SfExprOuterJoin CreateErrorNode(ref LocationInfo location)
			{
				return new SfExprOuterJoin(ref location);
			}

			protected override SfExprOuterJoin CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfExprOuterJoin(text);
			}

			public override SfExprOuterJoin.Builder CreateBuilder(SfExprOuterJoin node)
			{
				return new SfExprOuterJoin.Builder(node);
			}
		}

		/// <summary>
		/// Represents an object which can serialize and deserialize instances of <see cref="SfExprOuterJoin"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfExprOuterJoin>
		{
			/// <summary>
			/// Returns uniqueKey, which differs from SfFile's key, so each serializer has its own
			/// key.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SfExprOuterJoin node, SerializerContext ctx)
			{
				ctx.Write(node.Expression);
				ctx.Write(node.Lpar);
				ctx.Write(node.Plus);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Arguments are evaluated left to right, so the four Read calls consume children in
			/// the order WriteChildren wrote them. The trailing 0 selects the non-validating
			/// constructor.
			/// </summary>
			protected override SfExprOuterJoin CreateObject(SerializerContext ctx)
			{
				return new SfExprOuterJoin((SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlOperator)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfExprOuterJoin>
		{
			/// <summary>
			/// Holds either a direct value or a nested builder for the Expression child.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> expression;

			/// <summary>
			/// Only Expression is seeded from origin; the tokens come from origin at build time
			/// through Copy.
			/// </summary>
			public Builder(SfExprOuterJoin origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					expression.Value = origin.Expression;
				}
			}

			public override int TypeId { get { return SfConstants.ExprOuterJoin; } }

			public SqlExpr Expression
			{
				get { return expression.Value; }
      			// Null is rejected whether or not the builder has an origin.
      			set { expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this); }
			}
			
			/// <summary>
			/// Gets a builder for the Expression child from factory through GetBuilder, storing it
			/// in the expression member.
			/// </summary>
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expression.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				// The lambda returns a reference to this builder's expression field, so the proxy
				// reads and writes that field.
				return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expression);
			}

			/// <summary>
			/// With an origin, Copy keeps its tokens and swaps in the current Expression. Without
			/// one, SfEmit.ExprOuterJoin builds the node from Expression and Comments alone. An
			/// ArgumentNullException from that path, such as from new Builder() with Expression
			/// never set, is rethrown through GetMissingMemberException.
			/// </summary>
			protected override SfExprOuterJoin BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(expression.GetValue(), CopyTrackerToken);
				}

				try
				{
				return SfEmit.Instance.ExprOuterJoin(expression.GetValue(), Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}

		/// <summary>
		/// Serializer key for this node type; it must stay distinct from other keys such as
		/// SfFile's.
		/// </summary>
		private const long uniqueKey = 639276724023025352L;


 
		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services => SfLanguageServices.Instance;

		static SfExprOuterJoin()
		{
			InitToken = SfLanguageServices.InitToken;
		}
	}

	///<summary>
    ///<para><c>&lt;FILE&gt;</c></para>
	///</summary>
	public class SfFile : SfCompound, ISfFile
	{
		#region Members

		/// <summary>The instance of <see cref="SfKeyword"/> that can be retrieved through the member named <c>FileLowerCase</c>.</summary>
		public readonly SfKeyword FileLowerCase;
		/// <summary>The instance of <see cref="SqlPunctuator"/> that can be retrieved through the member named <c>Colon</c>.</summary>
		public readonly SqlPunctuator Colon;
		/// <summary>The instance of <see cref="SqlOperator"/> that can be retrieved through the member named <c>Divide</c>.</summary>
		public readonly SqlOperator Divide;
		/// <summary>The instance of <see cref="SqlOperator"/> that can be retrieved through the member named <c>Divide2</c>.</summary>
		public readonly SqlOperator Divide2;
		/// <summary>The instance of <see cref="SqlIdent"/> that can be retrieved through the member named <c>FilePath</c>.</summary>
		public readonly SqlIdent FilePath;

		#endregion Members


		/// <summary>The name of this node type.</summary>
		public const string NodeName = "File";
		private static NodeFactory factory;
	
		#region Constructors

		/// <summary>
		/// Same pattern as SfExprOuterJoin: validation runs first, then the non-validating
		/// constructor is called with filler 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfFile(SfKeyword fileLowerCase, SqlPunctuator colon, SqlOperator divide, SqlOperator divide2, SqlIdent filePath):
			this(MemberValidation(fileLowerCase, colon, divide, divide2, filePath) ? fileLowerCase : default(SfKeyword), colon, divide, divide2, filePath , 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword fileLowerCase, SqlPunctuator colon, SqlOperator divide, SqlOperator divide2, SqlIdent filePath) 
		{
			const string msg = "SfFile must not contain null members.";
			// Reports the first null in declaration order; with divide and filePath both null,
			// ParamName is "Divide".
			string member = fileLowerCase == null ? "FileLowerCase" : colon == null ? "Colon" : divide == null ? "Divide" : divide2 == null ? "Divide2" : filePath == null ? "FilePath" : null;
			if(member != null)
			{
				throw new ArgumentNullException(member, msg);
			}
			return true;
		}

		/// <summary>
		/// Unlike SfExprOuterJoin, no SfFile constructor reads an init token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfFile(SfKeyword fileLowerCase, SqlPunctuator colon, SqlOperator divide, SqlOperator divide2, SqlIdent filePath, int __filler):
			base(0)
		{
			FileLowerCase = fileLowerCase;
			Colon = colon;
			Divide = divide;
			Divide2 = divide2;
			FilePath = filePath;

		}

		[ExcludeFromCodeCoverage]
		internal SfFile(SfKeyword fileLowerCase, SqlPunctuator colon, SqlOperator divide, SqlOperator divide2, SqlIdent filePath, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(fileLowerCase, colon, divide, divide2, filePath) ? fileLowerCase : default(SfKeyword), colon, divide, divide2, filePath)
		{}

		[ExcludeFromCodeCoverage]
		protected SfFile(ref LocationInfo locationInfo, SfKeyword fileLowerCase, SqlPunctuator colon, SqlOperator divide, SqlOperator divide2, SqlIdent filePath):
			base(ref locationInfo, false)
		{
			FileLowerCase = fileLowerCase;
			Colon = colon;
			Divide = divide;
			Divide2 = divide2;
			FilePath = filePath;

		}

		/// <summary>
		/// Error constructors leave all five child fields null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfFile(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfFile(Sequence<PlainAtom> text):
			base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfFile(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{
		}

		#endregion Constructors

		[ExcludeFromCodeCoverage]
		protected SfFile(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.File; } }

		/// <summary>
		/// Slot order 0 to 4 matches the Serializer and Replace argument order; other indexes throw
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(FileLowerCase);
				case 1: return slot.Fill(Colon);
				case 2: return slot.Fill(Divide);
				case 3: return slot.Fill(Divide2);
				case 4: return slot.Fill(FilePath);
				default: throw  new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SfFile, SfFile.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Only FilePath can be replaced, and null keeps the current one; the keyword, colon and
		/// both divide tokens are reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfFile Copy(SqlIdent filePath = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
				var result = SfEmit.Instance.CreateFile(FileLowerCase, Colon, Divide, Divide2, filePath != null ? filePath : FilePath);
				this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateFile(ctx.Apply(FileLowerCase), ctx.Apply(Colon), ctx.Apply(Divide), ctx.Apply(Divide2), ctx.Apply(FilePath));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfFile, SfFile.Builder>
		{
			protected override SfFile CreateErrorNode(ref LocationInfo location)
			{
				return new SfFile(ref location);
			}

			protected override SfFile CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfFile(text);
			}

			public override SfFile.Builder CreateBuilder(SfFile node)
			{
				return new SfFile.Builder(node);
			}
		}

		/// <summary>
		/// Represents an object which can serialize and deserialize instances of <see cref="SfFile"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfFile>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SfFile node, SerializerContext ctx)
			{
				ctx.Write(node.FileLowerCase);
				ctx.Write(node.Colon);
				ctx.Write(node.Divide);
				ctx.Write(node.Divide2);
				ctx.Write(node.FilePath);
			}

			/// <summary>
			/// Reads five children in the order WriteChildren wrote them and bypasses null
			/// validation through the filler constructor.
			/// </summary>
			protected override SfFile CreateObject(SerializerContext ctx)
			{
				return new SfFile((SfKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOperator)ctx.Read(), (SqlIdent)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfFile>
		{
			/// <summary>
			/// A plain SqlIdent field rather than a member wrapper, so this builder offers no
			/// nested builder for FilePath.
			/// </summary>
			private SqlIdent filePath;

			public Builder(SfFile origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					filePath = origin.FilePath;
				}
			}

			public override int TypeId { get { return SfConstants.File; } }

			public SqlIdent FilePath
			{
				get { return filePath; }
				set
				{
					// Null is accepted only when an origin exists. BuildImpl then passes null to
					// Copy, which keeps the origin's FilePath, so setting null means "unchanged".
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "FilePath value can't be null.");
					}
					filePath = value;
					// Marks the builder as modified after every assignment, including null.
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, Copy keeps the origin's tokens. Without one, SfEmit.File builds from
			/// filePath and Comments. A null filePath raising ArgumentNullException there is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override SfFile BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(filePath, CopyTrackerToken);
				}

				try
				{
				return SfEmit.Instance.File(filePath, Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}

		/// <summary>
		/// Serializer key for SfFile, distinct from SfExprOuterJoin's key.
		/// </summary>
		private const long uniqueKey = 639276724023027146L;
	}
}
