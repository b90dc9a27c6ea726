/*
 * Defines two syntax-tree node types for table DDL options: a DISTKEY option made of a keyword, a
 * parenthesised column name and the closing parenthesis, and a DISTSTYLE option made of a keyword
 * and a style keyword. Each node keeps its children in readonly fields and exposes them through
 * GetSlot in the same fixed order that its Serializer writes and reads them. New nodes come from
 * RSEmit or from the nested Builder. The parameterless-location, location-only and text
 * constructors used by NodeFactory produce error nodes whose child fields stay null.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.RS.Sql.Ast
{
#line default
#line hidden
	/// <summary>
	/// Node for a DISTKEY(column) option; the keyword and both parentheses are fixed syntax, so the
	/// column is the only child that Copy and the Builder let a caller change.
	/// </summary>
	[CategoryAttribute("DDL Content", true, false), GrammarElementAttribute("DISTKEY", true, false)]
	public class RSDistkeyOption : global::Miberia.AnsiSql.AST.SqlCompound, global::Miberia.AnsiSql.AST.ISqlCreateTableOption, global::Miberia.AnsiSql.AST.ISqlCreateTableProperty, global::Miberia.AnsiSql.AST.ISqlDdlOption, global::Miberia.AnsiSql.AST.ISqlCompound, global::Zenletia.Common.AST.ICompound, global::Zenletia.Common.AST.IAst, global::Zenletia.Common.Visitor.IVisitable<global::Zenletia.Common.AST.IAst>, global::Zenletia.Common.AST.ILocatable, global::Miberia.AnsiSql.AST.ISql, global::Miberia.AnsiSql.AST.ISqlViewSpecification, global::Miberia.RS.Sql.Ast.IRSAst
	{
		/// <summary>
		/// Hides the base class constant, so code holding a base-typed reference still sees the
		/// base name.
		/// </summary>
		public new const string NodeName = "DistkeyOption";

		/// <summary>
		/// Every constructor reads this field, so RSLanguageServices.InitToken is read before any
		/// node of this type is built.
		/// </summary>
		private static readonly global::Zenletia.Common.Nil InitToken = RSLanguageServices.InitToken;
#line default
#line hidden
		/// <summary>
		/// Children are listed in source order (keyword, left parenthesis, column, right
		/// parenthesis); GetSlot, the Serializer and Replace all depend on this order.
		/// </summary>
		public readonly global::Miberia.RS.Sql.Ast.RSKeyword Distkey;
		public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly global::Miberia.AnsiSql.AST.SqlName Column;
		public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;

#line default
#line hidden
		/// <summary>
		/// MemberValidation runs inside the argument list, before chaining, so a null child throws
		/// before any field is assigned; the ternary always passes distkey through because
		/// validation either returns true or throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSDistkeyOption(global::Miberia.RS.Sql.Ast.RSKeyword distkey, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlName column, global::Miberia.AnsiSql.AST.SqlPunctuator rpar) : this((MemberValidation(distkey, lpar, column, rpar) ? distkey : null), lpar, column, rpar, 0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.RS.Sql.Ast.RSKeyword distkey, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlName column, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// The first null argument in declaration order wins, so with both lpar and column null
			// the exception names "Lpar".
			string parameterName = (object)distkey == null ? "Distkey" : (object)lpar == null ? "Lpar" : (object)column == null ? "Column" : (object)rpar == null ? "Rpar" : null;
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "RSDistkeyOption must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int parameter gives this constructor a signature distinct from the internal
		/// validating one with the same four children; it skips validation and passes 0 to the
		/// base, which sets no location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSDistkeyOption(global::Miberia.RS.Sql.Ast.RSKeyword distkey, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlName column, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0)
		{
			// Read only to reference InitToken; the local is discarded.
			var ____ = InitToken;
			Distkey = distkey;
			Lpar = lpar;
			Column = column;
			Rpar = rpar;
		}

		/// <summary>
		/// Same validation as the first constructor, but the resulting node also carries the given
		/// source location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSDistkeyOption(global::Miberia.RS.Sql.Ast.RSKeyword distkey, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlName column, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(distkey, lpar, column, rpar) ? distkey : null), lpar, column, rpar)
		{
		}

		/// <summary>
		/// Unvalidated counterpart that passes the location with isError set to false, marking a
		/// well-formed node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSDistkeyOption(ref LocationInfo locationInfo, global::Miberia.RS.Sql.Ast.RSKeyword distkey, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlName column, global::Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			var ____ = InitToken;
			Distkey = distkey;
			Lpar = lpar;
			Column = column;
			Rpar = rpar;
		}

		/// <summary>
		/// Lets derived types pick the error flag themselves; no child fields are assigned here.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSDistkeyOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var ____ = InitToken;
		}

		/// <summary>
		/// Error node built from raw text atoms; used by NodeFactory and leaves every child null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSDistkeyOption(Sequence<PlainAtom> text) : base(text)
		{
			var ____ = InitToken;
		}

		/// <summary>
		/// Error node with only a location: isError is passed as true and every child stays null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSDistkeyOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var ____ = InitToken;
		}

		/// <summary>
		/// Wraps a single atom through the base constructor and assigns no children.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSDistkeyOption(PlainAtom node) : base(node)
		{
			var ____ = InitToken;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				// Builder.TypeId returns the same constant, which pairs a builder with the node
				// type it produces.
				return RSConstants.DistkeyOption;
			}
		}

		/// <summary>
		/// Maps slot index to child: 0 keyword, 1 left parenthesis, 2 column, 3 right parenthesis;
		/// the value returned is whatever slot.Fill reports for that child.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Distkey);
				case 1:
					return slot.Fill(Lpar);
				case 2:
					return slot.Fill(Column);
				case 3:
					return slot.Fill(Rpar);
				default:
					// Any index outside 0..3 throws instead of returning an empty slot; SlotCount
					// below bounds valid callers.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must equal the number of cases handled in GetSlot.
				return 4;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<RSDistkeyOption, RSDistkeyOption.Builder> Factory
		{
			get
			{
				// The factory is created on first read and cached in the static field; later reads
				// reuse that instance.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null column argument keeps the current Column, so Copy() with no arguments yields a
		/// new node with the same four children.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSDistkeyOption Copy(global::Miberia.AnsiSql.AST.SqlName column = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = RSEmit.Instance.CreateDistkeyOption(Distkey, Lpar, (column ?? Column), Rpar);
			// Registers the new node as a copy of this one with the given token source, which may
			// be null.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes every child, including the fixed keyword and parentheses, through the replacer
		/// and rebuilds the node from the results.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return RSEmit.Instance.CreateDistkeyOption(ctx.Apply(Distkey), ctx.Apply(Lpar), ctx.Apply(Column), ctx.Apply(Rpar));
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return RSLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Backing field for the lazily created Factory.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Supplies error nodes from a location or from raw text, and builders seeded with an
		/// existing node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSDistkeyOption, Builder>
		{
			protected override RSDistkeyOption CreateErrorNode(ref LocationInfo location)
			{
				return new RSDistkeyOption(ref location);
			}

			protected override RSDistkeyOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSDistkeyOption(text);
			}

			public override RSDistkeyOption.Builder CreateBuilder(RSDistkeyOption node)
			{
				return new RSDistkeyOption.Builder(node);
			}
		}
#line default
#line hidden
		/// <summary>
		/// Returned as Key so this type's serializer has its own identifier; the other node type in
		/// this file uses a different value.
		/// </summary>
		private const long uniqueKey = 639276723832980310;

		/// <summary>
		/// Exported to the composition container as a serializer delegate, so it is found through
		/// MEF rather than referenced directly.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<global::Miberia.RS.Sql.Ast.RSDistkeyOption>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes the four children in slot order; CreateObject must read them back in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(global::Miberia.RS.Sql.Ast.RSDistkeyOption node, SerializerContext ctx)
			{
				ctx.Write(node.Distkey);
				ctx.Write(node.Lpar);
				ctx.Write(node.Column);
				ctx.Write(node.Rpar);
			}

			protected override global::Miberia.RS.Sql.Ast.RSDistkeyOption CreateObject(SerializerContext ctx)
			{
				// Uses the constructor with the unused int, so children read from the stream are
				// assigned without the null checks of the internal constructors.
				return new global::Miberia.RS.Sql.Ast.RSDistkeyOption((global::Miberia.RS.Sql.Ast.RSKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Mutable builder that tracks only the column; the keyword and parentheses are not
		/// settable through it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSDistkeyOption>
		{
			/// <summary>
			/// When seeded with a node, starts from that node's column so that an unchanged Build
			/// reproduces it.
			/// </summary>
			public Builder(RSDistkeyOption origin = null) : base(origin)
			{
				if ((object)origin != null)
				{
					column.Value = origin.Column;
				}
			}

			public override int TypeId
			{
				get
				{
					return RSConstants.DistkeyOption;
				}
			}
#line default
#line hidden
			/// <summary>
			/// Holds either a direct column value or a child builder that yields one; GetValue in
			/// BuildImpl resolves whichever was set.
			/// </summary>
			private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> column;

			public global::Miberia.AnsiSql.AST.SqlName Column
			{
				get
				{
					return column.Value;
				}
				set
				{
					// Null is rejected in every case, even when an Origin exists.
					column.SetValue(value ?? throw new System.ArgumentNullException("value", "Column value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a nested builder for the column, created from the given factory through the
			/// shared member helper.
			/// </summary>
			public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref column);
			}

			/// <summary>
			/// Makes the column come from another builder instead of a fixed value.
			/// </summary>
			public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlName
			{
				column.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy keeps a by-ref accessor to the column member, so writes through it change
			/// this builder's state.
			/// </summary>
			public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetColumnSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.column);
			}
#line default
#line hidden
			/// <summary>
			/// With an Origin the result is a copy of it with the current column; without one a new
			/// node is emitted from the column and the collected comments.
			/// </summary>
			protected override RSDistkeyOption BuildImpl()
			{
				if ((object)Origin != null)
				{
					// The origin supplies the keyword and parentheses unchanged; only the column
					// and the copy-tracking token come from the builder.
					return Origin.Copy(column.GetValue(), CopyTrackerToken);
				}

				try
				{
					// Only the column and comments are passed, so the remaining children come from
					// RSEmit.
					return RSEmit.Instance.DistkeyOption(column.GetValue(), Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// A null reported during emission, such as an unset column, is rethrown as a
					// missing-member error from the builder.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
#line default
#line hidden
	/// <summary>
	/// Node for a DISTSTYLE option: the DISTSTYLE keyword followed by a keyword choosing the style,
	/// which is the only child Copy and the Builder let a caller change.
	/// </summary>
	[CategoryAttribute("DDL Content", true, false), GrammarElementAttribute("DISTSTYLE", true, false)]
	public class RSDistStyleOption : global::Miberia.AnsiSql.AST.SqlCompound, global::Miberia.AnsiSql.AST.ISqlCreateTableOption, global::Miberia.AnsiSql.AST.ISqlCreateTableProperty, global::Miberia.AnsiSql.AST.ISqlDdlOption, global::Miberia.AnsiSql.AST.ISqlCompound, global::Zenletia.Common.AST.ICompound, global::Zenletia.Common.AST.IAst, global::Zenletia.Common.Visitor.IVisitable<global::Zenletia.Common.AST.IAst>, global::Zenletia.Common.AST.ILocatable, global::Miberia.AnsiSql.AST.ISql, global::Miberia.AnsiSql.AST.ISqlViewSpecification, global::Miberia.RS.Sql.Ast.IRSAst
	{
		public new const string NodeName = "DistStyleOption";

		private static readonly global::Zenletia.Common.Nil InitToken = RSLanguageServices.InitToken;
#line default
#line hidden
		/// <summary>
		/// Slot order is keyword first, then the style keyword; GetSlot and the Serializer both
		/// follow it.
		/// </summary>
		public readonly global::Miberia.RS.Sql.Ast.RSKeyword Diststyle;
		public readonly global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword DistStyleOptionKeyword;

		/// <summary>
		/// Declared with new, so it hides rather than overrides the base method: it runs only
		/// through a reference typed as RSDistStyleOption.
		/// </summary>
		public new global::Miberia.AnsiSql.AST.ElementKind GetElementKind()
		{
			return global::Miberia.AnsiSql.AST.ElementKind.DistStyle;
		}
#line default
#line hidden
		/// <summary>
		/// Validates both children before chaining; the ternary always yields diststyle since
		/// validation either returns true or throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSDistStyleOption(global::Miberia.RS.Sql.Ast.RSKeyword diststyle, global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword distStyleOptionKeyword) : this((MemberValidation(diststyle, distStyleOptionKeyword) ? diststyle : null), distStyleOptionKeyword, 0)
		{
		}

		/// <summary>
		/// Checks diststyle first, so when both are null the exception names "Diststyle".
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.RS.Sql.Ast.RSKeyword diststyle, global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword distStyleOptionKeyword)
		{
			string parameterName = (object)diststyle == null ? "Diststyle" : (object)distStyleOptionKeyword == null ? "DistStyleOptionKeyword" : null;
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "RSDistStyleOption must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Unvalidated constructor used by the Serializer; the int only separates its signature
		/// from the internal one.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSDistStyleOption(global::Miberia.RS.Sql.Ast.RSKeyword diststyle, global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword distStyleOptionKeyword, int __filler) : base(0)
		{
			var ____ = InitToken;
			Diststyle = diststyle;
			DistStyleOptionKeyword = distStyleOptionKeyword;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal RSDistStyleOption(global::Miberia.RS.Sql.Ast.RSKeyword diststyle, global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword distStyleOptionKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(diststyle, distStyleOptionKeyword) ? diststyle : null), distStyleOptionKeyword)
		{
		}

		/// <summary>
		/// Location-carrying form with isError false; reached only after MemberValidation when
		/// called from the internal constructor.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSDistStyleOption(ref LocationInfo locationInfo, global::Miberia.RS.Sql.Ast.RSKeyword diststyle, global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword distStyleOptionKeyword) : base(ref locationInfo, false)
		{
			var ____ = InitToken;
			Diststyle = diststyle;
			DistStyleOptionKeyword = distStyleOptionKeyword;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSDistStyleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var ____ = InitToken;
		}

		/// <summary>
		/// Error node from raw text; both children stay null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSDistStyleOption(Sequence<PlainAtom> text) : base(text)
		{
			var ____ = InitToken;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal RSDistStyleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var ____ = InitToken;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected RSDistStyleOption(PlainAtom node) : base(node)
		{
			var ____ = InitToken;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return RSConstants.DistStyleOption;
			}
		}

		/// <summary>
		/// Index 0 is the DISTSTYLE keyword and 1 the style keyword; any other index throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Diststyle);
				case 1:
					return slot.Fill(DistStyleOptionKeyword);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must match the two cases in GetSlot.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<RSDistStyleOption, RSDistStyleOption.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null argument keeps the current style keyword.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public RSDistStyleOption Copy(global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword distStyleOptionKeyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The object casts compare references directly, bypassing any equality operator the
			// keyword type might define.
			var result = RSEmit.Instance.CreateDistStyleOption(Diststyle, ((object)distStyleOptionKeyword == null ? DistStyleOptionKeyword : distStyleOptionKeyword));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Rebuilds from both children after the replacer has been applied to each.
			return RSEmit.Instance.CreateDistStyleOption(ctx.Apply(Diststyle), ctx.Apply(DistStyleOptionKeyword));
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return RSLanguageServices.Instance;
			}
		}

		private static NodeFactory factory;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSDistStyleOption, RSDistStyleOption.Builder>
		{
			protected override RSDistStyleOption CreateErrorNode(ref LocationInfo location)
			{
				return new RSDistStyleOption(ref location);
			}

			protected override RSDistStyleOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSDistStyleOption(text);
			}

			public override RSDistStyleOption.Builder CreateBuilder(RSDistStyleOption node)
			{
				return new RSDistStyleOption.Builder(node);
			}
		}
#line default
#line hidden
		/// <summary>
		/// Serializer key for this type, distinct from the DISTKEY serializer's value.
		/// </summary>
		private const long uniqueKey = 639276723832982318;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<global::Miberia.RS.Sql.Ast.RSDistStyleOption>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes keyword then style keyword; CreateObject reads back in the same order.
			/// </summary>
			protected override void WriteChildren(global::Miberia.RS.Sql.Ast.RSDistStyleOption node, SerializerContext ctx)
			{
				ctx.Write(node.Diststyle);
				ctx.Write(node.DistStyleOptionKeyword);
			}

			protected override global::Miberia.RS.Sql.Ast.RSDistStyleOption CreateObject(SerializerContext ctx)
			{
				// Goes through the unvalidated constructor, so null children from the stream are
				// not rejected here.
				return new global::Miberia.RS.Sql.Ast.RSDistStyleOption((global::Miberia.RS.Sql.Ast.RSKeyword)ctx.Read(), (global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Builder tracking only the style keyword; the DISTSTYLE keyword is not settable through
		/// it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSDistStyleOption>
		{
			public Builder(RSDistStyleOption origin = null) : base(origin)
			{
				if ((object)origin != null)
				{
					// Assigns the field directly rather than through the setter, so seeding from
					// an origin does not call SetModified.
					distStyleOptionKeyword = origin.DistStyleOptionKeyword;
				}
			}

			public override int TypeId
			{
				get
				{
					return RSConstants.DistStyleOption;
				}
			}
#line default
#line hidden
			private global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword distStyleOptionKeyword;

			public global::Miberia.RS.Sql.Ast.RSDistStyleOptionKeyword DistStyleOptionKeyword
			{
				get
				{
					return distStyleOptionKeyword;
				}
				set
				{
					// Null is rejected only when there is no Origin; with an Origin, null is
					// allowed and later makes Copy keep the origin's keyword.
					if ((object)Origin == null && (object)value == null)
					{
						throw new System.ArgumentNullException("value", "DistStyleOptionKeyword value can't be null.");
					}
					distStyleOptionKeyword = value;
					// Marks the builder as changed after every accepted assignment, including a
					// null one.
					SetModified();
				}
			}
#line default
#line hidden
			/// <summary>
			/// Example: seed the builder with an existing node, set DistStyleOptionKeyword to null,
			/// and Build returns a copy with the original keyword, because Copy treats null as
			/// keep.
			/// </summary>
			protected override RSDistStyleOption BuildImpl()
			{
				if ((object)Origin != null)
				{
					return Origin.Copy(distStyleOptionKeyword, CopyTrackerToken);
				}

				try
				{
					// Reached only without an Origin; a missing keyword surfaces as an
					// ArgumentNullException and is rethrown as a missing-member error below.
					return RSEmit.Instance.DistStyleOption(distStyleOptionKeyword, Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
#line default
#line hidden
}
