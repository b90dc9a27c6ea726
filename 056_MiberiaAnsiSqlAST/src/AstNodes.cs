/*
 * Defines syntax-tree nodes for an XMLTABLE call in an ANSI SQL tree. One node is a
 * column-definition option holding a keyword and an expression. Another is the XMLTABLE expression
 * with its parentheses, an optional namespace declaration and an optional comma, and the third is
 * an abstract base for its option list. Both concrete nodes check required members during
 * constructor chaining and expose their children as numbered slots. They also copy or replace
 * through SqlEmit.Instance, serialize children in a fixed order, and offer a mutable Builder that
 * copies an origin node or emits a new one.
 */
#pragma warning disable 1591
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Immutable node holding a keyword and an expression; Path and Expr are readonly and change
	/// only through Copy, Replace or Builder.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506", Justification="Machine generated")]
	public class SqlXmlRegularColumnsDefinitionPath : SqlXmlRegularColumnDefinitionOption
	{
		public const string NodeName = "XmlRegularColumnsDefinitionPath";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		public readonly SqlKeyword Path;
		public readonly SqlExpr Expr;


		/// <summary>
		/// Validation runs inside the argument expression, so a null member throws before any field
		/// is assigned; the ternary always yields path because MemberValidation returns true or
		/// throws, and the trailing 0 selects the non-validating protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlXmlRegularColumnsDefinitionPath(SqlKeyword path, SqlExpr expr)
		  : this(MemberValidation(path, expr) ? path : default(SqlKeyword), expr, 0)
		{
		}

		/// <summary>
		/// Reports only the first null in declared order; with both members null the exception
		/// names "Path".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword path, SqlExpr expr)
		{
			string nullArgument  =
				(path == null) ? "Path" :
				(expr == null) ? "Expr" :
				null;
			if (nullArgument != null) { throw new ArgumentNullException(nullArgument, "SqlXmlRegularColumnsDefinitionPath must not contain null members."); }
			return true;
		}

		/// <summary>
		/// Assigns fields without any null check; the serializer's CreateObject reaches this
		/// overload directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlXmlRegularColumnsDefinitionPath(SqlKeyword path, SqlExpr expr, int __filler)
		  : base(0)
		{
			this.Path = path;
			this.Expr = expr;
		}

		/// <summary>
		/// Same validation as the plain constructor, but it keeps source location and passes false
		/// so the node is not marked as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlXmlRegularColumnsDefinitionPath(SqlKeyword path, SqlExpr expr, ref LocationInfo locationInfo)
		  : this(ref locationInfo, MemberValidation(path, expr) ? path : default(SqlKeyword), expr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlXmlRegularColumnsDefinitionPath(ref LocationInfo locationInfo, SqlKeyword path, SqlExpr expr)
		  : base(ref locationInfo, false)
		{
			this.Path = path;
			this.Expr = expr;
		}

		/// <summary>
		/// Leaves Path and Expr null; the error flag is chosen by the caller.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlXmlRegularColumnsDefinitionPath(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{

		}

		/// <summary>
		/// Error node built from raw text, used by NodeFactory.CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlXmlRegularColumnsDefinitionPath(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location: the base receives true, and both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlXmlRegularColumnsDefinitionPath(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlXmlRegularColumnsDefinitionPath(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.XmlRegularColumnsDefinitionPath; }  }

		/// <summary>
		/// Slot 0 is Path and slot 1 is Expr, matching SlotCount 2; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) { return slot.Fill(this.Path); }
			if (index == 1) { return slot.Fill(this.Expr); }
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlXmlRegularColumnsDefinitionPath, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Only Expr can be swapped; Path is always carried over, and a null expr keeps the current
		/// Expr. TrackCopy then links the new node to this one through the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification="Used by serialization", MessageId="0")]
		public SqlXmlRegularColumnsDefinitionPath Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateXmlRegularColumnsDefinitionPath(this.Path, expr ?? this.Expr);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Each child goes through ctx.Apply in slot order, and a new node is emitted from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateXmlRegularColumnsDefinitionPath(ctx.Apply(this.Path), ctx.Apply(this.Expr));
		}

		[ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<SqlXmlRegularColumnsDefinitionPath, Builder>
		{
			protected override SqlXmlRegularColumnsDefinitionPath CreateErrorNode(ref LocationInfo location)
			{
				return new SqlXmlRegularColumnsDefinitionPath(ref location);
			}

			protected override SqlXmlRegularColumnsDefinitionPath CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlXmlRegularColumnsDefinitionPath(text);
			}


			public override Builder CreateBuilder(SqlXmlRegularColumnsDefinitionPath node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate; Key returns uniqueKey to identify this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlXmlRegularColumnsDefinitionPath>
		{
			public override long Key  { get { return uniqueKey; } }

			/// <summary>
			/// Writes Path then Expr; CreateObject must read in the same order.
			/// </summary>
			protected override void WriteChildren(SqlXmlRegularColumnsDefinitionPath node, SerializerContext ctx)
			{

				ctx.Write(node.Path);
				ctx.Write(node.Expr);
			}
			protected override SqlXmlRegularColumnsDefinitionPath CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields Path and the
				// second Expr; the 0 bypasses null validation.
				return new SqlXmlRegularColumnsDefinitionPath((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Mutable builder that tracks only Expr; Path has no setter here and comes from the origin
		/// or from SqlEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlXmlRegularColumnsDefinitionPath>
		{
			private Member<SqlExpr> expr;

			public Builder(SqlXmlRegularColumnsDefinitionPath origin = null)
			  : base(origin)
			{
				// With an origin, Expr starts as the origin's value, so building unchanged yields
				// an equal copy.
				if (origin != null) { this.expr.Value = origin.Expr; }
			}

			public override int TypeId { get { return SqlConstants.XmlRegularColumnsDefinitionPath; } }

			public SqlExpr Expr
			{
				get { return this.expr.Value; }
				// The throw expression fires before SetValue, so the stored value is left
				// unchanged on a null assignment.
				set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's field in
				// place.
				return CreateMemberProxy(this, (b) => ref b.expr);
			}

			/// <summary>
			/// With an origin, Copy keeps Path and uses the current Expr value. Otherwise SqlEmit
			/// builds the node from Expr and the attached Comments, and an ArgumentNullException
			/// for a missing member becomes the builder's missing-member exception.
			/// </summary>
			protected sealed override SqlXmlRegularColumnsDefinitionPath BuildImpl()
			{
				if (this.Origin != null) { return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken); }
				try
				{
					return SqlEmit.Instance.XmlRegularColumnsDefinitionPath(this.expr.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// Serialization key returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723485877941L;
	}

	/// <summary>
	/// Expression node for XMLTABLE: keyword, left parenthesis, optional namespace declaration,
	/// optional comma, expression, option sequence and right parenthesis, stored in that source
	/// order.
	/// </summary>
	[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Functions & Expressions", true, false)]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("XMLTABLE", true, false)]
	public class SqlXmlTableFunction : SqlExpr
	{
		public const string NodeName = "XmlTableFunction";

		private static NodeFactory factory;

		public readonly SqlKeyword Xmltable;
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// XmlNamespace and Comma are Option values, so they may be empty and are not null-checked.
		/// </summary>
		public readonly Option<SqlXmlNamespacesDeclaration> XmlNamespace;
		public readonly Option<SqlPunctuator> Comma;
		public readonly SqlExpr Expr;
		public readonly Sequence<SqlXmlTableFunctionOptions> Options;
		public readonly SqlPunctuator Rpar;


		[ExcludeFromCodeCoverage]
		internal SqlXmlTableFunction(SqlKeyword xmltable, SqlPunctuator lpar, Option<SqlXmlNamespacesDeclaration> xmlNamespace, Option<SqlPunctuator> comma, SqlExpr expr, Sequence<SqlXmlTableFunctionOptions> options, SqlPunctuator rpar)
		  : this(MemberValidation(xmltable, lpar, expr, options, rpar) ? xmltable : default(SqlKeyword), lpar, xmlNamespace, comma, expr, options, rpar, 0)
		{
		}

		/// <summary>
		/// Checks the five required members in order and throws naming the first null; the two
		/// Option members are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword xmltable, SqlPunctuator lpar, SqlExpr expr, Sequence<SqlXmlTableFunctionOptions> options, SqlPunctuator rpar)
		{
			string nullArgument  =
				(xmltable == null) ? "Xmltable" :
				(lpar == null) ? "Lpar" :
				(expr == null) ? "Expr" :
				(options == null) ? "Options" :
				(rpar == null) ? "Rpar" :
				null;
			if (nullArgument != null) { throw new ArgumentNullException(nullArgument, "SqlXmlTableFunction must not contain null members."); }
			return true;
		}

		/// <summary>
		/// Field assignment without validation, shared by the validating constructor and the
		/// serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlXmlTableFunction(SqlKeyword xmltable, SqlPunctuator lpar, Option<SqlXmlNamespacesDeclaration> xmlNamespace, Option<SqlPunctuator> comma, SqlExpr expr, Sequence<SqlXmlTableFunctionOptions> options, SqlPunctuator rpar, int __filler)
		  : base(0)
		{
			this.Xmltable = xmltable;
			this.Lpar = lpar;
			this.XmlNamespace = xmlNamespace;
			this.Comma = comma;
			this.Expr = expr;
			this.Options = options;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal SqlXmlTableFunction(SqlKeyword xmltable, SqlPunctuator lpar, Option<SqlXmlNamespacesDeclaration> xmlNamespace, Option<SqlPunctuator> comma, SqlExpr expr, Sequence<SqlXmlTableFunctionOptions> options, SqlPunctuator rpar, ref LocationInfo locationInfo)
		  : this(ref locationInfo, MemberValidation(xmltable, lpar, expr, options, rpar) ? xmltable : default(SqlKeyword), lpar, xmlNamespace, comma, expr, options, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlXmlTableFunction(ref LocationInfo locationInfo, SqlKeyword xmltable, SqlPunctuator lpar, Option<SqlXmlNamespacesDeclaration> xmlNamespace, Option<SqlPunctuator> comma, SqlExpr expr, Sequence<SqlXmlTableFunctionOptions> options, SqlPunctuator rpar)
		  : base(ref locationInfo, false)
		{
			this.Xmltable = xmltable;
			this.Lpar = lpar;
			this.XmlNamespace = xmlNamespace;
			this.Comma = comma;
			this.Expr = expr;
			this.Options = options;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected SqlXmlTableFunction(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{

		}

		[ExcludeFromCodeCoverage]
		protected internal SqlXmlTableFunction(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlXmlTableFunction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlXmlTableFunction(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Reports unary precedence for this function-call expression.
		/// </summary>
		protected internal override Precedence Precedence { get { return Precedence.Unary; } }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.XmlTableFunction; }  }

		/// <summary>
		/// Seven slots in source order; Option and Sequence members fill the slot themselves
		/// through Fill(ref slot), while plain members use slot.Fill.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Xmltable);
				case 1: return slot.Fill(this.Lpar);
				case 2: return this.XmlNamespace.Fill(ref slot);
				case 3: return this.Comma.Fill(ref slot);
				case 4: return slot.Fill(this.Expr);
				case 5: return this.Options.Fill(ref slot);
				case 6: return slot.Fill(this.Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 7; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlXmlTableFunction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Parameters set to null keep the current value. xmlNamespace is
		/// Nullable&lt;Option&lt;...&gt;&gt;, so an empty Option that is passed in still replaces
		/// the current one. For comma, true creates a new comma punctuator and false gives
		/// Option.Empty, so Copy(comma: false) drops an existing comma.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification="Used by serialization", MessageId="0")]
		public SqlXmlTableFunction Copy(Nullable<Option<SqlXmlNamespacesDeclaration>> xmlNamespace = null, Nullable<bool> comma = null, SqlExpr expr = null, Sequence<SqlXmlTableFunctionOptions> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The keyword and both parentheses always come from this node.
			var result = SqlEmit.Instance.CreateXmlTableFunction(this.Xmltable, this.Lpar, xmlNamespace.HasValue ? xmlNamespace.Value : this.XmlNamespace, comma.HasValue ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Comma : Option.Empty) : this.Comma, expr ?? this.Expr, options ?? this.Options, this.Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies ctx to all seven children, including the Option and Sequence members, in
			// slot order.
			return SqlEmit.Instance.CreateXmlTableFunction(ctx.Apply(this.Xmltable), ctx.Apply(this.Lpar), ctx.Apply(this.XmlNamespace), ctx.Apply(this.Comma), ctx.Apply(this.Expr), ctx.Apply(this.Options), ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<SqlXmlTableFunction, Builder>
		{
			protected override SqlXmlTableFunction CreateErrorNode(ref LocationInfo location)
			{
				return new SqlXmlTableFunction(ref location);
			}

			protected override SqlXmlTableFunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlXmlTableFunction(text);
			}


			public override Builder CreateBuilder(SqlXmlTableFunction node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlXmlTableFunction>
		{
			public override long Key  { get { return uniqueKey; } }

			/// <summary>
			/// Writes the children in slot order. The Option and Sequence members serialize
			/// themselves, and CreateObject reads them back with the matching static Read calls in
			/// the same order.
			/// </summary>
			protected override void WriteChildren(SqlXmlTableFunction node, SerializerContext ctx)
			{

				ctx.Write(node.Xmltable);
				ctx.Write(node.Lpar);
				node.XmlNamespace.Serialize(ctx);
				node.Comma.Serialize(ctx);
				ctx.Write(node.Expr);
				node.Options.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			protected override SqlXmlTableFunction CreateObject(SerializerContext ctx)
			{
				return new SqlXmlTableFunction((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<SqlXmlNamespacesDeclaration>.Read(ctx), Option<SqlPunctuator>.Read(ctx), (SqlExpr)ctx.Read(), Sequence<SqlXmlTableFunctionOptions>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlXmlTableFunction>
		{
			/// <summary>
			/// comma is tri-state: null means unspecified, and true or false says whether a comma
			/// is present.
			/// </summary>
			private Member<SqlXmlNamespacesDeclaration> xmlNamespace;
			private bool? comma;
			private Member<SqlExpr> expr;
			private Sequence<SqlXmlTableFunctionOptions> options;
			private SequenceBuilder<SqlXmlTableFunctionOptions> optionsBuilder;

			public Builder(SqlXmlTableFunction origin = null)
			  : base(origin)
			{
				if (origin != null) { if (origin.XmlNamespace.HasValue) { this.xmlNamespace.Value = origin.XmlNamespace.Value; } }
				// Stores HasValue, which is true here; when the origin has no comma the field
				// stays null, and Copy keeps the origin's empty Comma.
				if (origin != null) { if (origin.Comma.HasValue) { this.comma = origin.Comma.HasValue; } }
				if (origin != null) { this.expr.Value = origin.Expr; }
				// Options start as the origin's sequence; OptionsBuilder later wraps this value
				// when first read.
				if (origin != null) { this.options = origin.Options; }
			}

			public override int TypeId { get { return SqlConstants.XmlTableFunction; } }

			public SqlXmlNamespacesDeclaration XmlNamespace
			{
				get { return this.xmlNamespace.Value; }
				set { this.xmlNamespace.SetValue(value, this); }
			}

			public TBuilder GetXmlNamespaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlXmlNamespacesDeclaration
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.xmlNamespace);
			}

			public SqlXmlNamespacesDeclaration.Builder GetXmlNamespaceBuilder()
			{
				return this.GetXmlNamespaceBuilder(SqlXmlNamespacesDeclaration.Factory);
			}

			public void SetXmlNamespaceBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlXmlNamespacesDeclaration
			{
				this.xmlNamespace.SetBuilder(builder, this);
			}

			public MemberProxy<SqlXmlNamespacesDeclaration> GetXmlNamespaceSlot()
			{
				return CreateMemberProxy(this, (b) => ref b.xmlNamespace);
			}

			public bool? Comma
			{
				get { return this.comma; }
				set { this.comma = value; SetModified(); }
			}

			public SqlExpr Expr
			{
				get { return this.expr.Value; }
				set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy(this, (b) => ref b.expr);
			}

			/// <summary>
			/// Created lazily from the current options and then kept, so later edits through it
			/// take precedence over options at build time.
			/// </summary>
			public SequenceBuilder<SqlXmlTableFunctionOptions> OptionsBuilder { get { return this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(this.options)); } }

			public Sequence<SqlXmlTableFunctionOptions> Options
			{
				get { return this.options; }
				// Assigning Options discards any existing OptionsBuilder, so the next build uses
				// the assigned sequence.
				set { this.options = value; SetModified(); this.optionsBuilder = null; }
			}

			/// <summary>
			/// A namespace builder, if set, wins over a stored namespace value, and an options
			/// builder wins over the stored sequence. With an origin, the null comma flag keeps the
			/// origin's comma. Without one, comma defaults to false, the keyword and parentheses
			/// are not passed here, and a missing Expr becomes the builder's missing-member
			/// exception.
			/// </summary>
			protected sealed override SqlXmlTableFunction BuildImpl()
			{
				if (this.Origin != null) { return this.Origin.Copy(this.xmlNamespace.Builder?.Build() ?? this.xmlNamespace.Value, comma, this.expr.GetValue(), this.optionsBuilder?.Build() ?? this.options, this.CopyTrackerToken); }
				try
				{
					return SqlEmit.Instance.XmlTableFunction(this.expr.GetValue(), this.xmlNamespace.Builder?.Build() ?? this.xmlNamespace.Value, comma??false, this.optionsBuilder?.Build() ?? this.options, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// Serialization key returned by this node's Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723485879599L;
	}

	/// <summary>
	/// Abstract base for the items in SqlXmlTableFunction.Options; it defines only constructors
	/// that forward to SqlCompound.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506", Justification="Machine generated")]
	public abstract class SqlXmlTableFunctionOptions : SqlCompound
	{
		public const string NodeName = "XmlTableFunctionOptions";

		/// <summary>
		/// Non-error overload; the int only tells it apart from the other constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlXmlTableFunctionOptions(int __filler)
		  : base(0)
		{
		}

		/// <summary>
		/// Lets subclasses create a node at a source location with an explicit error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlXmlTableFunctionOptions(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{

		}

		[ExcludeFromCodeCoverage]
		protected SqlXmlTableFunctionOptions(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error-node overload: the base receives true along with the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlXmlTableFunctionOptions(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlXmlTableFunctionOptions(PlainAtom node)
			: base(node)
		{
		}
	}
}
