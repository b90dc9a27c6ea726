/*
 * Defines two syntax-tree nodes for PostgreSQL ALTER TABLE actions: one for SET TABLESPACE with an
 * optional NOWAIT, and one for SET WITHOUT followed by a cluster/OIDs keyword. Each node holds its
 * children in readonly fields and exposes them in the same fixed order through GetSlot, the
 * serializer and Replace. Nodes are built in three ways: validating constructors that reject null
 * children, an unchecked constructor used when deserializing, and error constructors used by the
 * factory. Changes go through a nested Builder, which either copies its origin node through Copy
 * or asks PgEmit for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	#region PgAlterTableSetTablespace

	/// <summary>
	/// Node for SET TABLESPACE name [NOWAIT]; its children are the two keywords, the new tablespace
	/// name and an optional NOWAIT node, in that slot order.
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
	public class PgAlterTableSetTablespace
		: SqlAlterTableAction, IPgAst
	{
		#region Fields

		/// <summary>
		/// The SET and TABLESPACE keyword nodes are carried over as they are by Copy; the Builder
		/// has no setter for them.
		/// </summary>
		public readonly SqlKeyword Set;
		public readonly SqlKeyword Tablespace;
		public readonly SqlName NewName;
		/// <summary>
		/// Optional, so it is left out of the null checks in MemberValidation; an Option with no
		/// value means NOWAIT was not written.
		/// </summary>
		public readonly Option<PgNoWait> NoWait;

		private static readonly Nil InitToken;
		/// <summary>
		/// Created lazily by the Factory property on first access and then reused.
		/// </summary>
		private static NodeFactory factory;

		#endregion
		#region Constants

		public new const string NodeName = "AlterTableSetTablespace";
		/// <summary>
		/// Identifies this node type's records to the serializer through Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723731478535L;

		#endregion
		#region Constructors

		/// <summary>
		/// Reads the shared language token once per type so the Pg language services are touched
		/// before any node of this type is built.
		/// </summary>
		static PgAlterTableSetTablespace()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		/// <summary>
		/// Validating entry point: MemberValidation runs inside the constructor-chain argument, so
		/// the check happens before the unchecked constructor stores anything; it either throws or
		/// returns true, so the ternary always passes set through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAlterTableSetTablespace(SqlKeyword set,
			SqlKeyword tablespace,
			SqlName newName,
			Option<PgNoWait> noWait
		)
			: this((MemberValidation(set, tablespace, newName)) ? set : null,
				tablespace,
				newName,
				noWait,
				0
			)
		{ }

		/// <summary>
		/// Checks children in the order Set, Tablespace, NewName and reports only the first null
		/// one; for example, if both tablespace and newName are null, the exception names
		/// "Tablespace".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword set,
			SqlKeyword tablespace,
			SqlName newName
		)
		{
			string argumentName =
				( set == null ) ? "Set" :
				( tablespace == null ) ? "Tablespace" :
				( newName == null ) ? "NewName" :
				null;
			
			if ( argumentName != null )
			{
				throw new ArgumentNullException(argumentName, "PgAlterTableSetTablespace must not contain null members.");
			}
			
			return true;
		}

		/// <summary>
		/// Unchecked constructor; the unused int parameter only sets its signature apart from the
		/// validating internal constructor with the same first four parameters. The serializer
		/// calls this one directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAlterTableSetTablespace(SqlKeyword set,
			SqlKeyword tablespace,
			SqlName newName,
			Option<PgNoWait> noWait,
			int __filler
		)
			: base(0)
		{
			// Touching the static field ties every construction path to the static constructor
			// above.
			_ = InitToken;
			this.Set = set;
			this.Tablespace = tablespace;
			this.NewName = newName;
			this.NoWait = noWait;
		}

		/// <summary>
		/// Same validation as the first internal constructor, but the node also records its source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAlterTableSetTablespace(SqlKeyword set,
			SqlKeyword tablespace,
			SqlName newName,
			Option<PgNoWait> noWait,
			ref LocationInfo locationInfo
		)
			: this(ref locationInfo,
				(MemberValidation(set, tablespace, newName)) ? set : null,
				tablespace,
				newName,
				noWait
			)
		{ }

		[ExcludeFromCodeCoverage]
		protected PgAlterTableSetTablespace(ref LocationInfo locationInfo,
			SqlKeyword set,
			SqlKeyword tablespace,
			SqlName newName,
			Option<PgNoWait> noWait
		)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Set = set;
			this.Tablespace = tablespace;
			this.NewName = newName;
			this.NoWait = noWait;
		}

		/// <summary>
		/// Error-node constructors: they set no children, so every child field stays at its
		/// default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAlterTableSetTablespace(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal PgAlterTableSetTablespace(Sequence<PlainAtom> text)
			: base(text)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal PgAlterTableSetTablespace(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected PgAlterTableSetTablespace(PlainAtom node)
			: base(node)
		{ _ = InitToken; }

		#endregion
		#region Methods

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.AlterTableSetTablespace; } }
		
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code is huge")]
		[SuppressMessage("Microsoft.Maintainability", "CA1510:UseArgumentExceptionThrowHelper", Justification="Exception required by test coverage")]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch ( index )
			{
				case 0: return slot.Fill(Set);
				case 1: return slot.Fill(Tablespace);
				case 2: return slot.Fill(NewName);
				// The Option fills the slot itself, so an absent NOWAIT is handled by Option
				// rather than by passing a null child.
				case 3: return NoWait.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage]
		public static Factory<PgAlterTableSetTablespace, PgAlterTableSetTablespace.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current child. noWait is a nullable Option, so an explicitly
		/// passed Option replaces NoWait even when it holds no value, while leaving it null keeps
		/// the existing one. Set and Tablespace are always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgAlterTableSetTablespace Copy(SqlName newName = null, Option<PgNoWait>? noWait = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PgEmit.Instance.CreateAlterTableSetTablespace(Set, Tablespace, newName ?? NewName, noWait.HasValue ? noWait.Value : NoWait);
			// Records the link between this node and its copy through the optional tracker token
			// source.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateAlterTableSetTablespace(
				ctx.Apply<SqlKeyword>(Set),
				ctx.Apply<SqlKeyword>(Tablespace),
				ctx.Apply<SqlName>(NewName),
				ctx.Apply<PgNoWait>(NoWait));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
		
		#endregion
		#region Factory

		/// <summary>
		/// Gives the shared Factory the error-node constructors and the Builder for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = PgConstants.AstGeneratorMessage)]
		private class NodeFactory
			: Factory<PgAlterTableSetTablespace, PgAlterTableSetTablespace.Builder>
		{
			protected override PgAlterTableSetTablespace CreateErrorNode(ref LocationInfo location)
			{ return new PgAlterTableSetTablespace(ref location); }

			protected override PgAlterTableSetTablespace CreateErrorNode(Sequence<PlainAtom> text)
			{ return new PgAlterTableSetTablespace(text); }

			public override PgAlterTableSetTablespace.Builder CreateBuilder(PgAlterTableSetTablespace node)
			{ return new PgAlterTableSetTablespace.Builder(node); }
		}
		
		#endregion
		#region Serialization
		
		/// <summary>
		/// The Export attribute lets MEF composition discover this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = PgConstants.AstGeneratorMessage)]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<PgAlterTableSetTablespace>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes children in slot order; CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(PgAlterTableSetTablespace node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				ctx.Write(node.Tablespace);
				ctx.Write(node.NewName);
				node.NoWait.Serialize(ctx);
			}
			
			/// <summary>
			/// C# evaluates arguments left to right, so the three Read calls and Option.Read
			/// consume the stream in the order WriteChildren produced. This path skips
			/// MemberValidation.
			/// </summary>
			protected override PgAlterTableSetTablespace CreateObject(SerializerContext ctx)
			{
				return new PgAlterTableSetTablespace(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					Option<PgNoWait>.Read(ctx),
					0
				);
			}
		}
		#endregion
		#region Builder

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1705:LongAcronymsMustBeginWithUpperCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1010:OpeningSquareBracketsMustBeSpacedCorrectly", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1303:ConstFieldNamesMustBeginWithUpperCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
		public new class Builder
			: CompoundBuilder<PgAlterTableSetTablespace>
		{
			/// <summary>
			/// Only the tablespace name and NOWAIT are editable; each Member can hold either a
			/// value or a nested builder.
			/// </summary>
			private Member<SqlName> newName;
			private Member<PgNoWait> noWait;
			
			/// <summary>
			/// With an origin, copies NewName and copies NoWait only when it is present; otherwise
			/// noWait keeps its default.
			/// </summary>
			public Builder(PgAlterTableSetTablespace origin = null)
				: base(origin)
			{
				if ( origin != null )
				{
					this.newName.Value = origin.NewName;
					if ( origin.NoWait.HasValue )
					{
						this.noWait.Value = origin.NoWait.Value;
					}
				}
			}
			
			public override int TypeId { get { return PgConstants.AlterTableSetTablespace; } }
			public SqlName NewName
			{
				get { return this.newName.Value; }
				// Rejects null at once, so a missing name is reported here rather than at build
				// time.
				set { this.newName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NewName value can't be null."), this); }
			}

			/// <summary>
			/// Returns a nested builder for the name, made by the given factory and stored in the
			/// newName member, so later edits to it reach this node's build.
			/// </summary>
			public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.newName); }

			public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{ this.newName.SetBuilder(builder, this); }

			/// <summary>
			/// Exposes the newName member by reference through a proxy, so callers can read or
			/// replace it without knowing the field.
			/// </summary>
			public MemberProxy<SqlName> GetNewNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(
					this,
					(builder) => ref builder.newName
				);
			}

			public PgNoWait NoWait
			{
				get { return this.noWait.Value; }
				// Unlike NewName, null is accepted here, which clears NOWAIT.
				set { this.noWait.SetValue(value, this); }
			}

			public TBuilder GetNoWaitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PgNoWait
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return this.GetBuilder<PgNoWait, TNode, TBuilder>(factory, ref this.noWait); }

			public void SetNoWaitBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PgNoWait
			{ this.noWait.SetBuilder(builder, this); }

			public MemberProxy<PgNoWait> GetNoWaitSlot()
			{
				return CreateMemberProxy<Builder, PgNoWait>(
					this,
					(builder) => ref builder.noWait
				);
			}

			/// <summary>
			/// A nested NoWait builder, when present, takes priority over a plain NoWait value in
			/// both paths.
			/// </summary>
			protected override PgAlterTableSetTablespace BuildImpl()
			{
				if ( this.Origin != null )
				{
					// With an origin, builds through Copy so the original keyword nodes are kept
					// and the copy is tracked with CopyTrackerToken.
					return this.Origin.Copy(newName: this.newName.GetValue(), noWait: Option.New(this.noWait.Builder?.Build() ?? this.noWait.Value), trackerTokenSource: this.CopyTrackerToken);
				}

				// Without an origin, PgEmit creates the node and attaches the builder's Comments;
				// a missing required member surfaces from PgEmit as ArgumentNullException and is
				// rethrown as the builder's missing-member exception.
				try { return PgEmit.Instance.AlterTableSetTablespace(this.newName.GetValue(), this.noWait.Builder?.Build() ?? this.noWait.Value, this.Comments); }
				catch ( ArgumentNullException ex ) { throw this.GetMissingMemberException(ex); }
			}
		}
		#endregion
	}

	#endregion

	#region PgAlterTableSetWithout

	/// <summary>
	/// Node for SET WITHOUT followed by a cluster/OIDs keyword; its three children are all
	/// required.
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
	public class PgAlterTableSetWithout
		: SqlAlterTableAction, IPgAst
	{
		#region Fields

		public readonly SqlKeyword Set;
		public readonly SqlKeyword Without;
		/// <summary>
		/// Holds the trailing keyword as a node; the Builder edits it as the plain
		/// ClusterOidsKeyword value taken from its Kind.
		/// </summary>
		public readonly PgClusterOidsKeyword Keyword;

		private static readonly Nil InitToken;
		private static NodeFactory factory;

		#endregion
		#region Constants

		public new const string NodeName = "AlterTableSetWithout";
		private const long uniqueKey = 639276723731480493L;

		#endregion
		#region Constructors

		/// <summary>
		/// Same static token read as in the tablespace node.
		/// </summary>
		static PgAlterTableSetWithout()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		/// <summary>
		/// Validates set, without and keyword in that order before chaining to the unchecked
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAlterTableSetWithout(SqlKeyword set,
			SqlKeyword without,
			PgClusterOidsKeyword keyword
		)
			: this((MemberValidation(set, without, keyword)) ? set : null,
				without,
				keyword,
				0
			)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword set,
			SqlKeyword without,
			PgClusterOidsKeyword keyword
		)
		{
			string argumentName =
				( set == null ) ? "Set" :
				( without == null ) ? "Without" :
				( keyword == null ) ? "Keyword" :
				null;
			
			if ( argumentName != null )
			{
				throw new ArgumentNullException(argumentName, "PgAlterTableSetWithout must not contain null members.");
			}
			
			return true;
		}

		/// <summary>
		/// Unchecked constructor; the int parameter only distinguishes it from the validating
		/// overload, and the serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAlterTableSetWithout(SqlKeyword set,
			SqlKeyword without,
			PgClusterOidsKeyword keyword,
			int __filler
		)
			: base(0)
		{
			_ = InitToken;
			this.Set = set;
			this.Without = without;
			this.Keyword = keyword;
		}

		/// <summary>
		/// Validating constructor that also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAlterTableSetWithout(SqlKeyword set,
			SqlKeyword without,
			PgClusterOidsKeyword keyword,
			ref LocationInfo locationInfo
		)
			: this(ref locationInfo,
				(MemberValidation(set, without, keyword)) ? set : null,
				without,
				keyword
			)
		{ }

		[ExcludeFromCodeCoverage]
		protected PgAlterTableSetWithout(ref LocationInfo locationInfo,
			SqlKeyword set,
			SqlKeyword without,
			PgClusterOidsKeyword keyword
		)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Set = set;
			this.Without = without;
			this.Keyword = keyword;
		}

		/// <summary>
		/// Error-node constructors with no children set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgAlterTableSetWithout(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal PgAlterTableSetWithout(Sequence<PlainAtom> text)
			: base(text)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal PgAlterTableSetWithout(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected PgAlterTableSetWithout(PlainAtom node)
			: base(node)
		{ _ = InitToken; }

		#endregion
		#region Methods

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.AlterTableSetWithout; } }
		
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code is huge")]
		[SuppressMessage("Microsoft.Maintainability", "CA1510:UseArgumentExceptionThrowHelper", Justification="Exception required by test coverage")]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch ( index )
			{
				case 0: return slot.Fill(Set);
				case 1: return slot.Fill(Without);
				case 2: return slot.Fill(Keyword);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static Factory<PgAlterTableSetWithout, PgAlterTableSetWithout.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Given a keyword value, builds a new keyword node from it through PgEmit with a default
		/// second argument; given null, reuses the current node. SET and WITHOUT are always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgAlterTableSetWithout Copy(ClusterOidsKeyword? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PgEmit.Instance.CreateAlterTableSetWithout(Set, Without, keyword.HasValue ? PgEmit.Instance.ClusterOidsKeyword(keyword.Value, default) : this.Keyword);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateAlterTableSetWithout(
				ctx.Apply<SqlKeyword>(Set),
				ctx.Apply<SqlKeyword>(Without),
				ctx.Apply<PgClusterOidsKeyword>(this.Keyword));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
		
		#endregion
		#region Factory

		/// <summary>
		/// Supplies the error nodes and Builder to the shared Factory for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = PgConstants.AstGeneratorMessage)]
		private class NodeFactory
			: Factory<PgAlterTableSetWithout, PgAlterTableSetWithout.Builder>
		{
			protected override PgAlterTableSetWithout CreateErrorNode(ref LocationInfo location)
			{ return new PgAlterTableSetWithout(ref location); }

			protected override PgAlterTableSetWithout CreateErrorNode(Sequence<PlainAtom> text)
			{ return new PgAlterTableSetWithout(text); }

			public override PgAlterTableSetWithout.Builder CreateBuilder(PgAlterTableSetWithout node)
			{ return new PgAlterTableSetWithout.Builder(node); }
		}
		
		#endregion
		#region Serialization
		
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = PgConstants.AstGeneratorMessage)]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<PgAlterTableSetWithout>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes the three children in slot order for CreateObject to read back.
			/// </summary>
			protected override void WriteChildren(PgAlterTableSetWithout node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				ctx.Write(node.Without);
				ctx.Write(node.Keyword);
			}
			
			/// <summary>
			/// Reads in the written order and skips validation through the filler constructor.
			/// </summary>
			protected override PgAlterTableSetWithout CreateObject(SerializerContext ctx)
			{
				return new PgAlterTableSetWithout(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(PgClusterOidsKeyword)ctx.Read(),
					0
				);
			}
		}
		#endregion
		#region Builder

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1705:LongAcronymsMustBeginWithUpperCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1010:OpeningSquareBracketsMustBeSpacedCorrectly", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = PgConstants.AstGeneratorMessage)]
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1303:ConstFieldNamesMustBeginWithUpperCaseLetter", Justification = PgConstants.AstGeneratorMessage)]
		public new class Builder
			: CompoundBuilder<PgAlterTableSetWithout>
		{
			/// <summary>
			/// Stored as a plain value, so a builder without an origin whose Keyword was never set
			/// builds with the type's default value.
			/// </summary>
			private ClusterOidsKeyword keyword;
			
			public Builder(PgAlterTableSetWithout origin = null)
				: base(origin)
			{
				if ( origin != null )
				{
					// Casts the node's Kind back to the value, so the builder starts from the
					// origin's keyword.
					this.keyword = (ClusterOidsKeyword)origin.Keyword.Kind;
				}
			}
			
			public override int TypeId { get { return PgConstants.AlterTableSetWithout; } }
			public ClusterOidsKeyword Keyword
			{
				get { return this.keyword; }
				set
				{
					var oldValue = this.Origin;
					this.keyword = value;
					// Marks the builder as modified after any assignment, including one that sets
					// the same value again.
					this.SetModified();
				}
			}

			/// <summary>
			/// With an origin, the keyword is always passed to Copy, so Copy always creates a new
			/// keyword node, even when the value is unchanged.
			/// </summary>
			protected override PgAlterTableSetWithout BuildImpl()
			{
				if ( this.Origin != null )
				{
					return this.Origin.Copy(keyword: this.keyword, trackerTokenSource: this.CopyTrackerToken);
				}

				// Without an origin, PgEmit builds the node from the keyword value and Comments;
				// an ArgumentNullException becomes the builder's missing-member exception.
				try { return PgEmit.Instance.AlterTableSetWithout(this.keyword, this.Comments); }
				catch ( ArgumentNullException ex ) { throw this.GetMissingMemberException(ex); }
			}
		}
		#endregion
	}

	#endregion
}
