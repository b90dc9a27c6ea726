/*
 * Defines two Oracle SQL syntax-tree nodes. The first holds a RANK() OVER (...) expression as
 * seven children: the name, two pairs of punctuators, the OVER keyword and the rank clause. The
 * second holds the ROWNUM pseudo column as a single keyword. Each node checks its children for
 * null inside the constructor chain and exposes them by index through GetSlot and SlotCount. Each
 * can be rebuilt through Copy, Replace, a nested Serializer or a nested Builder. Copy, Replace and
 * Builder create nodes through OraEmit.Instance, while the Serializer reads children back in write
 * order and calls the unchecked protected constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.Tools;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;
	using Miberia.Assessment.AssessmentMode.Attributes;

	/// <summary>
	/// Represents a RANK window function expression in the form of RANK() OVER (...)
	/// </summary>
	[Category("Functions & Expressions", true)]
	[GrammarElement("RANK")]
	public class OraRankExpression: SqlExpr, IOraAst
	{
		/// <summary>
		/// The name of the function (e.g., "RANK")
		/// </summary>
		public readonly SqlName FunctionName;
		/// <summary>
		/// The opening parenthesis for the function arguments
		/// </summary>
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// The closing parenthesis for the function arguments
		/// </summary>
		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// The OVER keyword
		/// </summary>
		public readonly SqlKeyword Over;
		/// <summary>
		/// The opening parenthesis for the analytic clause
		/// </summary>
		public readonly SqlPunctuator Lpar2;
		/// <summary>
		/// The analytic clause
		/// </summary>
		public readonly OraRankClause RankClause;
		/// <summary>
		/// The closing parenthesis for the analytic clause
		/// </summary>
		public readonly SqlPunctuator Rpar2;

		/// <summary>NodeName</summary>
		public const string NodeName = "RankExpression";

		/// <summary>
		/// Sealed at Unary, so no subclass can give a rank expression a different precedence.
		/// </summary>
		protected sealed override Precedence Precedence => Precedence.Unary;

		/// <summary>
		/// MemberValidation sits inside the this(...) argument so the null check runs before any
		/// field is stored. It either returns true or throws, so the ternary never passes null on.
		/// The trailing 0 selects the storing overload, whose parameter list is otherwise
		/// identical.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRankExpression(SqlName functionName, SqlPunctuator lpar, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar2, OraRankClause rankClause, SqlPunctuator rpar2)
			: this(MemberValidation(functionName, lpar, rpar, over, lpar2, rankClause, rpar2) ? functionName : null, lpar, rpar, over, lpar2, rankClause, rpar2, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlName functionName, SqlPunctuator lpar, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar2, OraRankClause rankClause, SqlPunctuator rpar2)
		{
			// Members are tested in declaration order and only the first null is named. For
			// example, with lpar and rankClause both null, the exception names Lpar.
			string nullArgName = functionName == null ? nameof(FunctionName) : lpar == null ? nameof(Lpar) : rpar == null ? nameof(Rpar) : over == null ? nameof(Over) : lpar2 == null ? nameof(Lpar2) : rankClause == null ? nameof(RankClause) : rpar2 == null ? nameof(Rpar2) : null;
			if(nullArgName != null)
				throw new System.ArgumentNullException(nullArgName, "OraRankExpression must not contain null members.");
			// Returns a bool only so the check can be used as an expression inside a constructor
			// initializer.
			return true;
		}

 		/// <summary>
 		/// Stores the children without any null check. Callers that reach it directly, such as
 		/// Serializer.CreateObject, skip MemberValidation.
 		/// </summary>
 		[ExcludeFromCodeCoverage]
		protected OraRankExpression(SqlName functionName, SqlPunctuator lpar, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar2, OraRankClause rankClause, SqlPunctuator rpar2, int __filler)
			: base(0)
		{
			// The read value is discarded. The static constructor has already copied
			// OraLanguageServices.InitToken before any instance constructor runs.
			_ = InitToken;

			this.FunctionName = functionName;
			this.Lpar = lpar;
			this.Rpar = rpar;
			this.Over = over;
			this.Lpar2 = lpar2;
			this.RankClause = rankClause;
			this.Rpar2 = rpar2;
		}

		/// <summary>
		/// Same validation trick as the plain constructor, then forwards to the location overload
		/// with the LocationInfo moved to the front of the argument list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRankExpression(SqlName functionName, SqlPunctuator lpar, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar2, OraRankClause rankClause, SqlPunctuator rpar2, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(functionName, lpar, rpar, over, lpar2, rankClause, rpar2) ? functionName : null, lpar, rpar, over, lpar2, rankClause, rpar2)
		{
		}

		/// <summary>
		/// Passes false as the base error flag, so this is the normal located node, unlike the
		/// overload that passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRankExpression(ref LocationInfo locationInfo, SqlName functionName, SqlPunctuator lpar, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar2, OraRankClause rankClause, SqlPunctuator rpar2)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			this.FunctionName = functionName;
			this.Lpar = lpar;
			this.Rpar = rpar;
			this.Over = over;
			this.Lpar2 = lpar2;
			this.RankClause = rankClause;
			this.Rpar2 = rpar2;
		}

		/// <summary>
		/// Assigns no children, so every child field stays null whatever isError says.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRankExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node path used by NodeFactory.CreateErrorNode(text); the seven child fields remain
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRankExpression(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Passes true as the error flag and sets no children; NodeFactory.CreateErrorNode(ref
		/// location) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRankExpression(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Leaves all child fields null and hands the PlainAtom to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRankExpression(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected sealed override int AstType => OraConstants.RankExpression;

		/// <summary>
		/// Maps indices 0 to 6 to children in source order: name, '(', ')', OVER, '(', clause, ')'.
		/// Any other index, including a negative one, throws ArgumentException. This order must
		/// stay in step with SlotCount and with the Serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(FunctionName);
				case 1: return slot.Fill(Lpar);
				case 2: return slot.Fill(Rpar);
				case 3: return slot.Fill(Over);
				case 4: return slot.Fill(Lpar2);
				case 5: return slot.Fill(RankClause);
				case 6: return slot.Fill(Rpar2);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot; adding a child means changing both.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected sealed override int SlotCount => 7;

		/// <summary>
		/// Created on the first read of Factory and returned on every later read.
		/// </summary>
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraRankExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Returned as the Serializer's Key, tying serialized data to this node type.
		/// </summary>
		const long uniqueKey = 639276723780088579L;

		/// <summary>
		/// Only FunctionName and RankClause can be swapped; a null argument keeps the current
		/// child. The punctuators and OVER are passed to the new node as the same references.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraRankExpression Copy(
			SqlName functionName = null, 
			OraRankClause rankClause = null, 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraRankExpression copy = OraEmit.Instance.CreateRankExpression(
				functionName ?? this.FunctionName, 
				this.Lpar,
				this.Rpar,
				this.Over,
				this.Lpar2,
				rankClause ?? this.RankClause,
				this.Rpar2);
			// Hands the new node and the optional token source to TrackCopy before returning it.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with every child passed through ctx.Apply in slot order, creating it
		/// through OraEmit like Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateRankExpression(
			ctx.Apply(this.FunctionName),
			ctx.Apply(this.Lpar),
			ctx.Apply(this.Rpar),
			ctx.Apply(this.Over),
			ctx.Apply(this.Lpar2),
			ctx.Apply(this.RankClause),
			ctx.Apply(this.Rpar2));

		/// <summary>
		/// Exported as an ISerializerDelegate so a MEF composition container can find it without a
		/// direct reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRankExpression>
		{
			public sealed override long Key { get => uniqueKey; }
			/// <summary>
			/// Write order must match the read order in CreateObject, or children would be cast to
			/// the wrong types.
			/// </summary>
			protected sealed override void WriteChildren(OraRankExpression node, SerializerContext ctx)
			{
				ctx.Write(node.FunctionName);
				ctx.Write(node.Lpar);
				ctx.Write(node.Rpar);
				ctx.Write(node.Over);
				ctx.Write(node.Lpar2);
				ctx.Write(node.RankClause);
				ctx.Write(node.Rpar2);
			}
			protected override OraRankExpression CreateObject(SerializerContext ctx)
			{
				// Reads seven values and casts each one, so a value of the wrong type throws
				// InvalidCastException. The trailing 0 selects the protected constructor, which
				// skips MemberValidation.
				return new OraRankExpression(
					((SqlName)ctx.Read()),
					((SqlPunctuator)ctx.Read()),
					((SqlPunctuator)ctx.Read()),
					((SqlKeyword)ctx.Read()),
					((SqlPunctuator)ctx.Read()),
					((OraRankClause)ctx.Read()),
					((SqlPunctuator)ctx.Read()),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRankExpression>
		{
			/// <summary>
			/// With an origin, only FunctionName and RankClause are loaded; the punctuators and
			/// OVER are taken from the origin later, in BuildImpl through Copy.
			/// </summary>
			public Builder(OraRankExpression origin = null) : base(origin)
			{ 
				if(origin != null) 
				{
					this.functionName.Value = origin.FunctionName;
					this.rankClause.Value = origin.RankClause;
				}
			}

			public sealed override int TypeId => OraConstants.RankExpression;

			public SqlName FunctionName
			{
				get { return this.functionName.Value; }
				// A null value throws ArgumentNullException at once rather than failing later at
				// build time.
				set { this.functionName.SetValue(value ?? throw new ArgumentNullException(nameof(value),"FunctionName value can't be null."), this); }
			}

			///<summary> Get (and assign if not already) the builder for the AST at slot FunctionName in factory <c>factory</c>.</summary>
			public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName
				where TBuilder: BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.functionName);

			///<summary> Sets the FunctionName with the specified builder. </summary>
			public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.functionName.SetBuilder(builder, this);

			///<summary>Get a reference to the value of the member FunctionName as a slot. </summary>
			public MemberProxy<SqlName> GetFunctionNameSlot() => CreateMemberProxy<Builder, SqlName>(this, static x => ref x.functionName);

			public OraRankClause RankClause
			{
				get { return this.rankClause.Value; }
				set { this.rankClause.SetValue(value ?? throw new ArgumentNullException(nameof(value),"RankClause value can't be null."), this); }
			}

			///<summary> Get (and assign if not already) the builder for the AST at slot RankClause in factory <c>factory</c>.</summary>
			public TBuilder GetRankClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: OraRankClause
				where TBuilder: BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.rankClause);
			///<summary> Equivalent to <c>GetRankClauseBuilder(OraRankClause.Factory)</c>. </summary>
			public OraRankClause.Builder GetRankClauseBuilder() => this.GetRankClauseBuilder(OraRankClause.Factory);

			///<summary> Sets the RankClause with the specified builder. </summary>
			public void SetRankClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraRankClause => this.rankClause.SetBuilder(builder, this);

			///<summary>Get a reference to the value of the member RankClause as a slot. </summary>
			public MemberProxy<OraRankClause> GetRankClauseSlot() => CreateMemberProxy<Builder, OraRankClause>(this, static x => ref x.rankClause);

			#region IAstBuilder support
			/// <summary>
			/// With an origin, returns origin.Copy with the builder's two values, so the remaining
			/// tokens come from the origin. Without one, OraEmit builds the node from the two
			/// members plus Comments. A missing member surfaces as ArgumentNullException, which
			/// GetMissingMemberException rewraps.
			/// </summary>
			protected override OraRankExpression BuildImpl()
			{
				if(this.Origin != null)
					return this.Origin.Copy(
						functionName.GetValue(),
						rankClause.GetValue(),
						this.CopyTrackerToken);
				try
				{
					return OraEmit.Instance.RankExpression(
						functionName.GetValue(),
						rankClause.GetValue(),
						this.Comments);
				}
				catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
			}
			#endregion
			/// <summary>
			/// Only these two children have builder storage; the punctuators and OVER cannot be set
			/// through the Builder.
			/// </summary>
			Member<SqlName> functionName;
			Member<OraRankClause> rankClause;
		}

		static readonly Nil InitToken;

		/// <summary>
		/// Runs before any instance constructor or static member access, so the discarded InitToken
		/// reads in the constructors always see the copied value.
		/// </summary>
		static OraRankExpression()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// Builds childless error nodes from either a location or raw text, and wraps an existing
		/// node in a Builder seeded from it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraRankExpression, Builder>
		{
			protected sealed override OraRankExpression CreateErrorNode(ref LocationInfo location)
				=> new OraRankExpression(ref location);
			protected sealed override OraRankExpression CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraRankExpression(text);
			public sealed override Builder CreateBuilder(OraRankExpression node) => new Builder(node);
		}
		[ExcludeFromCodeCoverage]
		public sealed override LanguageServices Services => OraLanguageServices.Instance;
	}

	/// <summary>
	/// Represents ROWNUM pseudo column expression in Oracle
	/// </summary>
	[Category("Functions & Expressions", true)]
	[GrammarElement("ROWNUM")]
	public class OraRowNumExpr: SqlExpr, IOraAst
	{
		/// <summary>
		/// Child slot <c>Rownum</c>: The ROWNUM keyword
		/// </summary>
		public readonly OraKeyword Rownum;

		/// <summary>NodeName</summary>
		public const string NodeName = "RowNumExpr";

		/// <summary>
		/// Fixed at Unary, the same as OraRankExpression.
		/// </summary>
		protected sealed override Precedence Precedence => Precedence.Unary;

		/// <summary>
		/// Validates the keyword before chaining to the storing constructor; the 0 picks that
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRowNumExpr(OraKeyword rownum)
			: this(MemberValidation(rownum) ? rownum : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword rownum)
		{
			// With a single member, the exception always names Rownum when it fires.
			string nullArgName = rownum == null ? nameof(Rownum) : null;
			if(nullArgName != null)
				throw new System.ArgumentNullException(nullArgName, "OraRowNumExpr must not contain null members.");
			return true;
		}

 		/// <summary>
 		/// Stores the keyword without checks; Serializer.CreateObject reaches this path directly.
 		/// </summary>
 		[ExcludeFromCodeCoverage]
		protected OraRowNumExpr(OraKeyword rownum, int __filler)
			: base(0)
		{
			_ = InitToken;

			this.Rownum = rownum;
		}

		[ExcludeFromCodeCoverage]
		internal OraRowNumExpr(OraKeyword rownum, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(rownum) ? rownum : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRowNumExpr(ref LocationInfo locationInfo, OraKeyword rownum)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			this.Rownum = rownum;
		}

		[ExcludeFromCodeCoverage]
		protected OraRowNumExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRowNumExpr(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRowNumExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraRowNumExpr(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected sealed override int AstType => OraConstants.RowNumExpr;

		/// <summary>
		/// Index 0 is the only valid slot; every other index throws ArgumentException, in step with
		/// SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Rownum);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected sealed override int SlotCount => 1;

		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraRowNumExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

		const long uniqueKey = 639276723780091166L;

		/// <summary>
		/// Nothing can be replaced, so the copy always receives this node's Rownum reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraRowNumExpr Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Creates the node through OraEmit rather than a constructor, the same path Replace
			// uses.
			OraRowNumExpr copy = OraEmit.Instance.CreateRowNumExpr(
				this.Rownum);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateRowNumExpr(
			ctx.Apply(this.Rownum));

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRowNumExpr>
		{
			public sealed override long Key { get => uniqueKey; }
			/// <summary>
			/// Writes the one keyword that CreateObject reads back and casts to OraKeyword.
			/// </summary>
			protected sealed override void WriteChildren(OraRowNumExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Rownum);
			}
			protected override OraRowNumExpr CreateObject(SerializerContext ctx)
			{
				return new OraRowNumExpr(
					((OraKeyword)ctx.Read()),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRowNumExpr>
		{
			/// <summary>
			/// No members are copied from origin because the Builder has no settable children.
			/// </summary>
			public Builder(OraRowNumExpr origin = null) : base(origin)
			{ 
			}

			public sealed override int TypeId => OraConstants.RowNumExpr;

			#region IAstBuilder support
			/// <summary>
			/// With an origin, the build is a tracked Copy. Otherwise OraEmit.Instance.RowNumExpr
			/// receives only Comments, so the Builder never supplies the keyword itself.
			/// </summary>
			protected override OraRowNumExpr BuildImpl()
			{
				if(this.Origin != null)
					return this.Origin.Copy(
						this.CopyTrackerToken);
				try
				{
					return OraEmit.Instance.RowNumExpr(
						this.Comments);
				}
				catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
			}
			#endregion
		}

		/// <summary>
		/// Copied by the static constructor below and only read, then discarded, in the
		/// constructors.
		/// </summary>
		static readonly Nil InitToken;

		static OraRowNumExpr()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// Same layout as OraRankExpression.NodeFactory: text and location error nodes, plus a
		/// Builder seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraRowNumExpr, Builder>
		{
			protected sealed override OraRowNumExpr CreateErrorNode(ref LocationInfo location)
				=> new OraRowNumExpr(ref location);
			protected sealed override OraRowNumExpr CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraRowNumExpr(text);
			public sealed override Builder CreateBuilder(OraRowNumExpr node) => new Builder(node);
		}
		[ExcludeFromCodeCoverage]
		public sealed override LanguageServices Services => OraLanguageServices.Instance;
	}
}
