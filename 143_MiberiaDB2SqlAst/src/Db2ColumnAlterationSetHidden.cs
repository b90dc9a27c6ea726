/*
 * Models a DB2 ALTER COLUMN action made of a SET keyword and a hidden column option as an
 * immutable syntax-tree node. The internal constructors validate both children, while the
 * protected ones just store them or build error nodes without children. The slots, the serializer
 * and Copy/Replace all handle the children in the same order: Set, then Hidden. The nested Builder
 * exposes only the hidden option and builds either from an origin node or through Db2Emit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2ColumnAlterationSetHidden : SqlAlterColumnAction, IDb2Ast
	{

		public readonly SqlKeyword Set;
		public readonly Db2ColumnOptionHidden Hidden;
		public new const string NodeName = "ColumnAlterationSetHidden";

		/// <summary>
		/// MemberValidation throws on a null child and otherwise returns true. The conditional
		/// therefore forwards set unchanged to the assigning constructor selected by the 0
		/// argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ColumnAlterationSetHidden(SqlKeyword set, Db2ColumnOptionHidden hidden) : this(
			MemberValidation((set), (hidden)) ? (set) : null, (hidden), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword set, Db2ColumnOptionHidden hidden)
		{
			// Checks Set before Hidden, so when both are null the reported parameter is Set.
			var paramName = (set == null) ? "Set" : (hidden == null) ? "Hidden" : null;
			if (paramName != null) {
				throw new System.ArgumentNullException(paramName, "Db2ColumnAlterationSetHidden must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores the children unchecked. This path serves validated callers and the serializer's
		/// CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ColumnAlterationSetHidden(SqlKeyword set, Db2ColumnOptionHidden hidden, int __filler) : base(0)
		{
			var init = InitToken;
			// Set:
			Set = set;
			// Hidden:
			Hidden = hidden;
		}


		/// <summary>
		/// Validates like the constructor above, keeps the location, and marks the node as not an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ColumnAlterationSetHidden(SqlKeyword set, Db2ColumnOptionHidden hidden, ref LocationInfo locationInfo) : this(ref locationInfo,
			MemberValidation((set), (hidden)) ? (set) : null, (hidden))
		{ }

		[ExcludeFromCodeCoverage]
		protected Db2ColumnAlterationSetHidden(ref LocationInfo locationInfo, SqlKeyword set, Db2ColumnOptionHidden hidden) : base(ref locationInfo, false)
		{
			var init = InitToken;

			// Set:
			Set = set;
			// Hidden:
			Hidden = hidden;
		}

		/// <summary>
		/// Error and raw-text constructors leave both children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ColumnAlterationSetHidden(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var init = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ColumnAlterationSetHidden(Sequence<PlainAtom> text) : base(text)
		{
			var init = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2ColumnAlterationSetHidden(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var init = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2ColumnAlterationSetHidden(PlainAtom node) : base(node)
		{
			var init = InitToken;
		}

		protected override int AstType {
			[ExcludeFromCodeCoverage]
			get {
				return Db2Constants.ColumnAlterationSetHidden;
			}
		}
		/// <summary>
		/// Maps 0 to Set and 1 to Hidden, in line with SlotCount 2. Any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				// Set:
			case 0:
				return slot.Fill(Set);
				// Hidden:
			case 1:
				return slot.Fill(Hidden);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Filled on the first read of Factory. Later reads return the cached instance.
		/// </summary>
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<Db2ColumnAlterationSetHidden, Builder> Factory => factory ?? (factory = new NodeFactory());

		private class NodeFactory : Zenletia.Common.AST.Factory<Db2ColumnAlterationSetHidden, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override Db2ColumnAlterationSetHidden CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ColumnAlterationSetHidden(ref location);
			}
			[ExcludeFromCodeCoverage]
			protected override Db2ColumnAlterationSetHidden CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ColumnAlterationSetHidden(text);
			}
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(Db2ColumnAlterationSetHidden node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		// Generated for serialization and deserialization capabilities.
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ColumnAlterationSetHidden>
		{
			public override long Key => Db2ColumnAlterationSetHidden.uniqueKey;

			/// <summary>
			/// The write order here must match the read order in CreateObject, because children are
			/// read back positionally.
			/// </summary>
			protected override void WriteChildren(Db2ColumnAlterationSetHidden node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				ctx.Write(node.Hidden);
			}

			protected override Db2ColumnAlterationSetHidden CreateObject(SerializerContext ctx)
			{
				return new Db2ColumnAlterationSetHidden((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Passing null for hidden keeps the existing option. The keyword is taken from this node,
		/// and the copy is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ColumnAlterationSetHidden Copy(Db2ColumnOptionHidden hidden = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var _replacement = Db2Emit.Instance.CreateColumnAlterationSetHidden(Set, hidden ?? Hidden);
			this.TrackCopy(_replacement, trackerTokenSource);
			return _replacement;
		}

		/// <summary>
		/// Each child is passed through the replacer context before a new node is emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateColumnAlterationSetHidden(ctx.Apply(Set), ctx.Apply(Hidden));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ColumnAlterationSetHidden>
		{
			/// <summary>
			/// The builder stores only the hidden option. The keyword is not editable here.
			/// </summary>
			BaseBuilder.Member<Db2ColumnOptionHidden> hidden;

			public Builder(Db2ColumnAlterationSetHidden origin = null) : base(origin)
			{
				if (origin != null) {
					this.hidden.Value = origin.Hidden;
				}
			}

			public override int TypeId {
				get { return Db2Constants.ColumnAlterationSetHidden; }
			}

			public Db2ColumnOptionHidden Hidden {
				get { return hidden.Value; }
				// Null is rejected at assignment rather than at build time.
				set { hidden.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Hidden value can't be null."), this); }
			}
			public TBuilder GetHiddenBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2ColumnOptionHidden
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<Db2ColumnOptionHidden, TNode, TBuilder>(factory, ref this.hidden);
			}

			public void SetHiddenBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Db2ColumnOptionHidden
			{
				this.hidden.SetBuilder(builder, this);
			}
			public MemberProxy<Db2ColumnOptionHidden> GetHiddenSlot()
			{
				// Binds the proxy to the hidden field by reference, so assignments through it
				// update this builder.
				return BaseBuilder.CreateMemberProxy(this, static aa => ref aa.hidden);
			}
			/// <summary>
			/// An origin makes the result a Copy of that origin with the current option and tracker
			/// token. Otherwise Db2Emit creates the node with the builder's comments, and a missing
			/// value surfaces as a missing-member exception instead of a bare
			/// ArgumentNullException.
			/// </summary>
			protected override Db2ColumnAlterationSetHidden BuildImpl()
			{
				if (base.Origin != null) {
					return base.Origin.Copy(this.hidden.GetValue(), this.CopyTrackerToken);
				}
				try {
					return Db2Emit.Instance.ColumnAlterationSetHidden(this.hidden.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException x) {
					throw this.GetMissingMemberException(x);
				}
			}
		}

		public override LanguageServices Services => Db2LanguageServices.Instance;
		/// <summary>
		/// The serializer keys this type by uniqueKey. The static constructor fills InitToken from
		/// Db2LanguageServices.
		/// </summary>
		private const long uniqueKey = 639276723739931942L; static readonly Nil InitToken;
		static Db2ColumnAlterationSetHidden()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
	}
}
