/*
 * Defines an immutable syntax-tree node with two optional children, a set/multiset option and a
 * table scope, along with its factory, serializer and mutable builder. Nodes are created either
 * through internal constructors that run a validation call or through protected ones that skip it,
 * which deserialization uses. Children are read through numbered slots whose order matches the
 * order the serializer writes and reads them. Copy, Replace and the builder each produce a new
 * node through TdEmit.Instance, and the readonly fields of an existing node are never reassigned.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
  [ExcludeFromCodeCoverage]
	public class TdCreateTableOptionScope: TdCreateTableAttributes
	{
  	/// <summary>
  	/// Both children are Option-wrapped, so either one may be absent, and an empty option is a
  	/// valid state for this node.
  	/// </summary>
  	public readonly Option<TdCreateSetOption> MultisetOrSet;
  	public readonly Option<SqlTableScope> TableScope;
  	public const string NodeName = "CreateTableOptionScope";
		/// <summary>
		/// Neither member is required here, so missingMember stays null and the method returns true
		/// without throwing. The internal constructors call it through a ternary because a
		/// constructor initializer can hold only an expression.
		/// </summary>
		private static bool MemberValidation()
		{
			string missingMember = null;
			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "TdCreateTableOptionScope must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		internal TdCreateTableOptionScope(Option<TdCreateSetOption> multisetOrSet, Option<SqlTableScope> tableScope) : this(MemberValidation() ? multisetOrSet : default, tableScope, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdCreateTableOptionScope(Option<TdCreateSetOption> multisetOrSet, Option<SqlTableScope> tableScope, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? multisetOrSet : default, tableScope) { }

		/// <summary>
		/// Sets the fields without validation, and the serializer builds nodes through this
		/// overload. The int parameter is ignored and only separates this overload from the
		/// internal one with the same two leading parameters.
		/// </summary>
		protected TdCreateTableOptionScope(Option<TdCreateSetOption> multisetOrSet, Option<SqlTableScope> tableScope, int __filler): base(0)
		{
			this.MultisetOrSet = multisetOrSet;
			this.TableScope = tableScope;
		}
		/// <summary>
		/// Keeps the source location and passes false as the error flag, which marks a normal,
		/// non-error node.
		/// </summary>
		protected TdCreateTableOptionScope(ref LocationInfo locationInfo, Option<TdCreateSetOption> multisetOrSet, Option<SqlTableScope> tableScope)
			  :base(ref locationInfo, false)
		{
			this.MultisetOrSet = multisetOrSet;
			this.TableScope = tableScope;
		}
		/// <summary>
		/// These overloads build error nodes from a location, raw text or a plain atom, and they
		/// leave both child fields unassigned.
		/// </summary>
		protected TdCreateTableOptionScope(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		protected internal TdCreateTableOptionScope(Sequence<PlainAtom> text) : base(text) { }
		protected internal TdCreateTableOptionScope(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected TdCreateTableOptionScope(PlainAtom node): base(node) { }

		protected override int AstType { get { return TdConstants.CreateTableOptionScope; } }

		/// <summary>
		/// Slot 0 is MultisetOrSet and slot 1 is TableScope, the same order the serializer uses.
		/// Any other index, such as 2, throws, which agrees with SlotCount.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
		  switch (index)
			{
			  case 0: return this.MultisetOrSet.Fill(ref slot);
			  case 1: return this.TableScope.Fill(ref slot);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdCreateTableOptionScope, Builder>
		{
			protected override TdCreateTableOptionScope CreateErrorNode(ref LocationInfo location) { return new TdCreateTableOptionScope(ref location); }
			protected override TdCreateTableOptionScope CreateErrorNode(Sequence<PlainAtom> text) { return new TdCreateTableOptionScope(text); }
			public override Builder CreateBuilder(TdCreateTableOptionScope node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCreateTableOptionScope>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes MultisetOrSet before TableScope. CreateObject reads them back in this exact
			/// order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(TdCreateTableOptionScope node, SerializerContext ctx)
			{
				node.MultisetOrSet.Serialize(ctx);
				node.TableScope.Serialize(ctx);
			}

			protected override TdCreateTableOptionScope CreateObject(SerializerContext ctx)
			{
				// Goes through the unvalidated constructor and passes 0 as the ignored filler
				// argument.
				return new TdCreateTableOptionScope(Option<TdCreateSetOption>.Read(ctx), Option<SqlTableScope>.Read(ctx),0);
			}
		}

		private static NodeFactory factory;
		private const long uniqueKey = 639276723623494481;
		[ExcludeFromCodeCoverage]
		public static Factory<TdCreateTableOptionScope, Builder> Factory
		{
		  // The factory is created on first access and reused on every later access.
		  get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdCreateTableOptionScope Copy(Option<TdCreateSetOption>? multisetOrSet = null, Option<SqlTableScope>? tableScope = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateCreateTableOptionScope(multisetOrSet ?? this.MultisetOrSet, tableScope ?? this.TableScope);
			// Registers the new node with TrackCopy using the supplied token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child separately and builds a fresh node from
			// the results.
			return TdEmit.Instance.CreateCreateTableOptionScope(ctx.Apply(MultisetOrSet), ctx.Apply(TableScope));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdCreateTableOptionScope>
		{
			Member<TdCreateSetOption> multisetOrSet;
			Member<SqlTableScope> tableScope;
			/// <summary>
			/// Copies only the members the origin actually holds, so an absent option leaves the
			/// matching builder member untouched.
			/// </summary>
			public Builder(TdCreateTableOptionScope origin = null): base(origin)
			{
				if (origin != null)
				{
					if (origin.MultisetOrSet.HasValue)
						multisetOrSet.Value = origin.MultisetOrSet.Value;
					if (origin.TableScope.HasValue)
						tableScope.Value = origin.TableScope.Value;
				}
			}

			public override int TypeId { get { return TdConstants.CreateTableOptionScope; } }

			public TdCreateSetOption MultisetOrSet
			{
				get { return multisetOrSet.Value; }
				set {
#pragma warning disable 0618
				      multisetOrSet.SetValue(value, this);
#pragma warning restore 0618
				}
			}

			#pragma warning disable 0618
			/// <summary>
			/// Returns a nested builder for this child. BuildImpl later prefers that builder's
			/// output over the stored value.
			/// </summary>
			public TBuilder GetMultisetOrSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCreateSetOption where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder(factory, ref multisetOrSet);

			public void SetMultisetOrSetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCreateSetOption =>
				multisetOrSet.SetBuilder(builder, this);

			public MemberProxy<TdCreateSetOption> GetMultisetOrSetSlot() => CreateMemberProxy(this, m => ref m.multisetOrSet);
			#pragma warning restore 0618

			public SqlTableScope TableScope
			{
				get { return tableScope.Value; }
				set {
#pragma warning disable 0618
				      tableScope.SetValue(value, this);
#pragma warning restore 0618
				}
			}

			#pragma warning disable 0618
			public TBuilder GetTableScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableScope where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder(factory, ref tableScope);

			public void SetTableScopeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableScope =>
				tableScope.SetBuilder(builder, this);

			public MemberProxy<SqlTableScope> GetTableScopeSlot() => CreateMemberProxy(this, m => ref m.tableScope);
			#pragma warning restore 0618

			/// <summary>
			/// With an origin, the node is rebuilt via Copy so that copy tracking applies, and each
			/// child comes from its nested builder when one exists or from the stored value
			/// otherwise. Without an origin, a new node is created through TdEmit, and any
			/// ArgumentNullException is turned into the builder's missing-member exception.
			/// </summary>
			protected override TdCreateTableOptionScope BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(Option.New(multisetOrSet.Builder?.Build() ?? multisetOrSet.Value), Option.New(tableScope.Builder?.Build() ?? tableScope.Value), CopyTrackerToken);

				try
				{
					return TdEmit.Instance.CreateTableOptionScope(multisetOrSet.Builder?.Build() ?? multisetOrSet.Value, tableScope.Builder?.Build() ?? tableScope.Value);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
