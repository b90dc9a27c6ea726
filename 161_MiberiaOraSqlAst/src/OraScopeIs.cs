using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// AST node for the <see cref="!: https://docs.oracle.com/cd/B28359_01/server.111/b28286/clauses002.htm#CHDIGBDD">
	/// column inline_ref_constraint clause in Oracle</see>.
	/// </summary>
	public class OraScopeIs :
		OraColumnInlineRefConstraint
	{
		public readonly SqlKeyword Scope;
		public readonly SqlKeyword Is;
		public readonly SqlName ScopeTableName;

		public const string NodeName = "ScopeIs";

		/// <summary>
		/// Literal-children constructor. Do not call directly; use the
		/// factory delegate or the Build-based API.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraScopeIs(
			SqlKeyword scope,
			SqlKeyword @is,
			SqlName scopeTableName,
			int __filler)
			: base(0)
		{
			// Unvalidated assignment, used by deserialization; null children are stored as given.
			Scope = scope;
			Is = @is;
			ScopeTableName = scopeTableName;
		}

		/// <summary>
		/// Art.Common constructor.
		/// </summary>
		/// <param name="scope">
		/// Mandatory child <c>Scope</c>.
		/// Wrapped in <see cref="T:Zenletia.Common.AST.Option"/> only if it is declared optional
		/// in the Art.Common schema.
		/// </param>
		/// <param name="is">
		/// Mandatory child <c>Is</c>.
		/// Wrapped in <see cref="T:Zenletia.Common.AST.Option"/> only if it is declared optional
		/// in the Art.Common schema.
		/// </param>
		/// <param name="scopeTableName">
		/// Mandatory child <c>ScopeTableName</c>.
		/// Wrapped in <see cref="T:Zenletia.Common.AST.Option"/> only if it is declared optional
		/// in the Art.Common schema.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraScopeIs(
			SqlKeyword scope,
			SqlKeyword @is,
			SqlName scopeTableName)
			: this(MemberValidation(scope, @is, scopeTableName) ? scope : null, @is, scopeTableName, 0)
		{
		}

		/// <summary>
		/// Checks that no member is null.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException">Member is null.</exception>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword scope, SqlKeyword @is, SqlName scopeTableName)
		{
			// Checks members in declaration order and reports only the first null, so the
			// exception names Scope before Is before ScopeTableName.
			var nullMemberName =
				scope == null ? nameof(Scope) :
				@is == null ? nameof(Is) :
				scopeTableName == null ? nameof(ScopeTableName) :
					null;
			// Throws instead of returning false; the bool result exists only so the check can run
			// inside a constructor initializer.
			if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, $"{nameof(OraScopeIs)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Internal constructor that validates the members and receives the location.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException">Member is null.</exception>
		[ExcludeFromCodeCoverage]
		internal OraScopeIs(
			SqlKeyword scope,
			SqlKeyword @is,
			SqlName scopeTableName,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(scope, @is, scopeTableName) ? scope : null, @is, scopeTableName)
		{
		}

		/// <summary>
		/// Protected constructor that receives the members and the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraScopeIs(
			ref LocationInfo locationInfo,
			SqlKeyword scope,
			SqlKeyword @is,
			SqlName scopeTableName)
			: base(ref locationInfo, false)
		{
			Scope = scope;
			Is = @is;
			ScopeTableName = scopeTableName;
		}

		/// <summary>
		/// Protected constructor for errornode.
		/// This method must ALWAYS be called by the errornode factory methods.
		/// </summary>
		/// <param name="locationInfo"></param>
		/// <param name="isError"></param>
		[ExcludeFromCodeCoverage]
		protected OraScopeIs(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Serialization constructor, has to be visible but SHOULD NEVER BE USED.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraScopeIs(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Serialization constructor, has to be visible but SHOULD NEVER BE USED.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraScopeIs(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Protected constructor of this class. Leaks Internal Node Visibility!.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraScopeIs(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ScopeIs;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			// Slot order matches WriteChildren and CreateObject; all three children are mandatory,
			// so every slot is filled.
			case 0: return slot.Fill(Scope);
			case 1: return slot.Fill(Is);
			case 2: return slot.Fill(ScopeTableName);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraScopeIs, Builder>
		{
			protected override OraScopeIs CreateErrorNode(ref LocationInfo location)
			{
				return new OraScopeIs(ref location);
			}

			protected override OraScopeIs CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraScopeIs(text);
			}

			public override Builder CreateBuilder(OraScopeIs node)
			{
				return new Builder(node);
			}
		}

		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraScopeIs, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraScopeIs>
		{

			/// <summary>
			/// Fixed serializer key for this node type; changing it breaks reading previously
			/// serialized data.
			/// </summary>
			const long uniqueKey = 639276723778329935;
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraScopeIs node, SerializerContext ctx)
			{
				// Read back in this exact order in CreateObject; both sides must change together.
				ctx.Write(node.Scope);
				ctx.Write(node.Is);
				ctx.Write(node.ScopeTableName);
			}

			protected override OraScopeIs CreateObject(SerializerContext ctx)
			{
				return new OraScopeIs(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public OraScopeIs Copy(SqlName scopeTableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Goes through the emitter so the result is built the same way as other new nodes; a
			// null current name would be rejected there.
			var result = OraEmit.Instance.CreateScopeIs(Scope, Is, scopeTableName ?? ScopeTableName);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateScopeIs(ctx.Apply(Scope), ctx.Apply(Is), ctx.Apply(ScopeTableName));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraScopeIs>
		{

			public Builder(OraScopeIs origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// The builder holds only the table name; the keywords are not editable and
					// come from Origin or from the emitter.
					scopeTableName.Value = origin.ScopeTableName;
				}
			}
			public override int TypeId => OraConstants.ScopeIs;
			BaseBuilder.Member<SqlName> scopeTableName;
			/// <summary>
			/// Null is rejected at assignment so a missing table name fails early.
			/// </summary>
			public SqlName ScopeTableName { get => scopeTableName.Value; set => scopeTableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ScopeTableName)} value can't be null."), this); }
			public TBuilder GetScopeTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref scopeTableName); }
			public void SetScopeTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { scopeTableName.SetBuilder(builder, this); }
			public MemberProxy<SqlName> GetScopeTableNameSlot() { return CreateMemberProxy(this, static builder => ref builder.scopeTableName); }

			protected override OraScopeIs BuildImpl()
			{

				// With an origin, the existing keywords are kept by Copy and only the table name
				// is replaced.
				if (Origin != null)
				{
					return Origin.Copy(scopeTableName.GetValue(), CopyTrackerToken);
				}

				try
				{
					// Without an origin, the emitter supplies the keywords; builder Comments are
					// passed on here, unlike in the Origin branch. A missing table name becomes
					// the builder's missing-member error.
					return OraEmit.Instance.ScopeIs(scopeTableName.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
