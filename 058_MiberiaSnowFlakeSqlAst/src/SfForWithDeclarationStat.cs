/*
 * Defines an immutable syntax-tree node with three children: a required declaration statement, an
 * optional open-cursor statement, and a required FOR statement. The public constructors check the
 * two required children for null, while the protected ones and the error constructors store
 * whatever they are given. Slots 0–2, the serializer, Copy, Replace and the Builder all handle the
 * children in the same order: declaration, open cursor, FOR statement. Copy and Replace create new
 * nodes through SfEmit.Instance. The nested Builder holds mutable members and turns them back into
 * a node in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfForWithDeclarationStat : Miberia.AnsiSql.AST.SqlStat
	{
		/// <summary>
		/// Name string for this node kind; AstType and the builder's TypeId use the numeric
		/// SfConstants.ForWithDeclarationStat instead.
		/// </summary>
		public const string NodeName = "ForWithDeclarationStat";

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes
		/// declaration on. It only exists to run the null checks before chaining. The literal 0
		/// picks the overload that takes the __filler parameter.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfForWithDeclarationStat(Miberia.AnsiSql.AST.ISqlStatement declaration, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlStat> openCursor, Miberia.AnsiSql.AST.SqlForStatement forStatement) : this(MemberValidation(declaration, forStatement) ? declaration : default, openCursor, forStatement, 0)
		{
		}

		/// <summary>
		/// Set once by the static constructor from SfLanguageServices.InitToken and read by every
		/// instance constructor through GC.KeepAlive.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;

		/// <summary>
		/// Checks declaration before forStatement, so if both are null the exception names
		/// "Declaration". openCursor is an Option value and is not checked.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.ISqlStatement declaration, Miberia.AnsiSql.AST.SqlForStatement forStatement)
		{
			string reply = null;
			if (declaration is null) reply = "Declaration"; else if (forStatement is null) reply = "ForStatement";
			if (reply is { })
			{
				throw new global::System.ArgumentNullException(reply, "SfForWithDeclarationStat must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Runs no null checks. The serializer's CreateObject uses this overload, so deserialized
		/// children are stored exactly as they were read.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfForWithDeclarationStat(Miberia.AnsiSql.AST.ISqlStatement declaration, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlStat> openCursor, Miberia.AnsiSql.AST.SqlForStatement forStatement, int __filler) : base(0)
		{
			global::System.GC.KeepAlive(InitToken);
			Declaration = declaration;
			OpenCursor = openCursor;
			ForStatement = forStatement;
		}

		public readonly Miberia.AnsiSql.AST.ISqlStatement Declaration;
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlStat> OpenCursor;
		public readonly Miberia.AnsiSql.AST.SqlForStatement ForStatement;
		/// <summary>
		/// Validates, then chains to the protected overload. That overload takes locationInfo first
		/// so its signature differs from this one.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SfForWithDeclarationStat(Miberia.AnsiSql.AST.ISqlStatement declaration, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlStat> openCursor, Miberia.AnsiSql.AST.SqlForStatement forStatement, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(declaration, forStatement) ? declaration : default, openCursor, forStatement)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfForWithDeclarationStat(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.ISqlStatement declaration, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlStat> openCursor, Miberia.AnsiSql.AST.SqlForStatement forStatement) : base(ref locationInfo, false)
		{
			global::System.GC.KeepAlive(InitToken);
			Declaration = declaration;
			OpenCursor = openCursor;
			ForStatement = forStatement;
		}

		/// <summary>
		/// Only sets up the base location and error flag, so Declaration, OpenCursor and
		/// ForStatement keep their default values.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfForWithDeclarationStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			global::System.GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Builds an error node from raw text atoms, used by NodeFactory.CreateErrorNode(text). No
		/// children are set.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfForWithDeclarationStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
			global::System.GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Location-only error node: passes isError true to the base, and no children are set.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SfForWithDeclarationStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			global::System.GC.KeepAlive(InitToken);
		}

		/// <summary>
		/// Wraps a single atom through the base constructor. No children are set.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SfForWithDeclarationStat(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
			global::System.GC.KeepAlive(InitToken);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return global::Miberia.SnowFlake.Sql.Ast.SfConstants.ForWithDeclarationStat; } }

		/// <summary>
		/// Index 0 is Declaration, 1 is OpenCursor and 2 is ForStatement, matching SlotCount of 3.
		/// The Option fills the slot itself, so an absent cursor is handled inside Option.Fill.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Declaration);
				case 1: return OpenCursor.Fill(ref slot);
				case 2: return slot.Fill(ForStatement);
				// Any index outside 0–2, negative ones included, throws.
				default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Lets the generic AST layer create error nodes and builders for this type without calling
		/// its non-public constructors directly.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat, global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat.Builder>
		{
			protected override SfForWithDeclarationStat CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SfForWithDeclarationStat(ref location);
			}

			protected override SfForWithDeclarationStat CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SfForWithDeclarationStat(text);
			}

			public override global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat.Builder CreateBuilder(SfForWithDeclarationStat node)
			{
				return new global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat.Builder(node);
			}
		}

		private static NodeFactory factory;
		/// <summary>
		/// Creates the factory on first access and caches it in the static field.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SfForWithDeclarationStat, global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat.Builder> Factory { get { return factory is { } ? factory : (factory = new NodeFactory()); } }
		/// <summary>
		/// Returned by Serializer.Key to mark this type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276724023034755L;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order here must match the read order in CreateObject. Reordering one side
			/// alone would put children in the wrong fields when reading back.
			/// </summary>
			protected override void WriteChildren(global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat node, global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Declaration);
				node.OpenCursor.Serialize(ctx);
				ctx.Write(node.ForStatement);
			}

			protected override global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads the three children in the order they were written and uses the unvalidated
				// constructor, so the casts are the only check on the stored values.
				return new global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat((Miberia.AnsiSql.AST.ISqlStatement) ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlStat>.Read(ctx), (Miberia.AnsiSql.AST.SqlForStatement) ctx.Read(), 0);
			}
		}

		/// <summary>
		/// A null or default argument keeps the current child, so Declaration and ForStatement can
		/// never be replaced with null here. Passing an Option with no value for openCursor does
		/// replace the cursor, because only a null nullable falls back.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SfForWithDeclarationStat Copy(Miberia.AnsiSql.AST.ISqlStatement declaration = default, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlStat>? openCursor = default, Miberia.AnsiSql.AST.SqlForStatement forStatement = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat dummy = global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateForWithDeclarationStat(declaration ?? Declaration, openCursor ?? OpenCursor, forStatement ?? ForStatement);
			// Records the new node as a copy of this one, using the optional token source.
			TrackCopy(dummy, trackerTokenSource);
			return dummy;
		}

		/// <summary>
		/// Applies the replacer context to each child separately and always emits a new node
		/// through SfEmit.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.CreateForWithDeclarationStat(ctx.Apply(Declaration), ctx.Apply(OpenCursor), ctx.Apply(ForStatement));
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services { get { return global::Miberia.SnowFlake.Sql.Ast.SfLanguageServices.Instance; } }

		/// <summary>
		/// Mutable counterpart of the node. Each child is kept as a Member that holds either a
		/// value or a nested builder until BuildImpl runs.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SfForWithDeclarationStat>
		{
			/// <summary>
			/// Copies the origin's children. The cursor is set only when the Option has a value, so
			/// a node without a cursor yields a builder whose OpenCursor is null.
			/// </summary>
			public Builder(global::Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat origin = null) : base(origin)
			{
				if (origin is { })
				{
					declaration.Value = origin.Declaration;
					if (origin.OpenCursor.HasValue)
					{
						openCursor.Value = origin.OpenCursor.Value;
					}
					forStatement.Value = origin.ForStatement;
				}
			}

			public override int TypeId { get { return global::Miberia.SnowFlake.Sql.Ast.SfConstants.ForWithDeclarationStat; } }

		#region Members

			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.ISqlStatement> declaration;

			public Miberia.AnsiSql.AST.ISqlStatement Declaration
			{
				get
				{
					return declaration.Value;
				}

				set
				{
					// Required child: setting null throws right away instead of failing later in
					// BuildImpl.
					declaration.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "Declaration value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a nested builder for the declaration, made through the given factory, so the
			/// child can be edited in place.
			/// </summary>
			public TBuilder GetDeclarationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, Miberia.AnsiSql.AST.ISqlStatement where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref declaration);
			}

			public void SetDeclarationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, Miberia.AnsiSql.AST.ISqlStatement
			{
				declaration.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda lets the proxy read and write the builder's own declaration
			/// field rather than a copy of it.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.ISqlStatement> GetDeclarationSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.ISqlStatement>(this, builder => ref builder.declaration);
			}
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlStat> openCursor;

			public Miberia.AnsiSql.AST.SqlStat OpenCursor
			{
				get
				{
					return openCursor.Value;
				}

				set
				{
					// The cursor is optional, so this setter accepts null, unlike the other two.
					openCursor.SetValue(value, this);
				}
			}

			public TBuilder GetOpenCursorBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlStat where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref openCursor);
			}

			public void SetOpenCursorBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlStat
			{
				openCursor.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlStat> GetOpenCursorSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlStat>(this, builder => ref builder.openCursor);
			}
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlForStatement> forStatement;

			public Miberia.AnsiSql.AST.SqlForStatement ForStatement
			{
				get
				{
					return forStatement.Value;
				}

				set
				{
					forStatement.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "ForStatement value can't be null."), this);
				}
			}

			public TBuilder GetForStatementBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlForStatement where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref forStatement);
			}

			/// <summary>
			/// Shortcut that uses SqlForStatement.Factory. Only the FOR statement has this overload
			/// without a factory argument.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlForStatement.Builder GetForStatementBuilder()
			{
				return GetForStatementBuilder<Miberia.AnsiSql.AST.SqlForStatement, Miberia.AnsiSql.AST.SqlForStatement.Builder> (Miberia.AnsiSql.AST.SqlForStatement.Factory);
			}

			public void SetForStatementBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlForStatement
			{
				forStatement.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlForStatement> GetForStatementSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlForStatement>(this, builder => ref builder.forStatement);
			}
		#endregion

			/// <summary>
			/// When the builder came from a node, it rebuilds through Copy so copy tracking runs.
			/// Otherwise it emits a new node. In both paths a nested cursor builder's result is
			/// used before the stored value.
			/// </summary>
			protected override SfForWithDeclarationStat BuildImpl()
			{
				if (Origin is { })
				{
					// Option.New wraps the cursor result. A null cursor is still passed as an
					// Option, not as a null Option, so Copy does not fall back to the origin's
					// cursor.
					return Origin.Copy(declaration.GetValue(), Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlStat>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlStat>)openCursor.Builder)?.Build() ?? openCursor.Value), forStatement.GetValue(), CopyTrackerToken);
				}
				try
				{
					// SfEmit takes the cursor last, after forStatement, which differs from the
					// node's own child order.
					return global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.ForWithDeclarationStat(declaration.GetValue(), forStatement.GetValue(), ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlStat>)openCursor.Builder)?.Build() ?? openCursor.Value);
				}
				catch (global::System.ArgumentNullException ane)
				{
					// Turns a null required member into the base builder's missing-member
					// exception instead of a raw ArgumentNullException.
					throw GetMissingMemberException(ane);
				}
			}
		}

		/// <summary>
		/// Runs before any instance constructor and copies the language-services token that those
		/// constructors read.
		/// </summary>
		static SfForWithDeclarationStat()
		{
			InitToken = global::Miberia.SnowFlake.Sql.Ast.SfLanguageServices.InitToken;
		}
	}
}
