/*
 * Represents a parsed ALTER TABLE ... TO CURRENT statement as an immutable syntax-tree node. It
 * holds five required keyword and name children, an optional WITH keyword and an optional trailing
 * value clause. Nodes come from validating internal constructors, from TdEmit (called by Copy,
 * Replace and the Builder), or from the Serializer, which reads children back in the same order
 * WriteChildren writes them. GetSlot exposes the children by fixed ordinal to the shared tree
 * machinery. The Builder lets callers change only the name, the WITH flag and the value clause
 * before it produces a new node.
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

namespace Miberia.T12Data.Sql.Ast
{
	public class TdAlterTableToCurrent : SqlAlterStatement, IT12DataAst
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Table;
		public readonly SqlName Name;
		public readonly SqlKeyword To;
		public readonly SqlKeyword Current;
		/// <summary>
		/// With and WithValue are optional and MemberValidation never checks them; the other five
		/// members are required whenever a validating constructor is used.
		/// </summary>
		public readonly Option<SqlKeyword> With;
		public readonly Option<TdAlterTableToCurrentWithValue> WithValue;

		public const string NodeName = "AlterTableToCurrent";
		/// <summary>
		/// Assigned once in the static constructor from TdLanguageServices.InitToken; every
		/// instance constructor reads it, so TdLanguageServices is type-initialized before any node
		/// of this type exists.
		/// </summary>
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized output.
		/// </summary>
		private const long uniqueKey = 639276723623926331L;

		public override ElementKind GetElementKind()
		{
			return ElementKind.AlterTable;
		}

		/// <summary>
		/// MemberValidation is evaluated as an argument of the constructor chain, so a null
		/// required child throws before the base constructor runs; the protected overload it
		/// forwards to does no checking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdAlterTableToCurrent(SqlKeyword alter, SqlKeyword table, SqlName name, SqlKeyword to, SqlKeyword current, Option<SqlKeyword> with, Option<TdAlterTableToCurrentWithValue> withValue)
			: this(MemberValidation(alter, table, name, to, current) ? alter : null, table, name, to, current, with, withValue, 0)
		{
		}

		/// <summary>
		/// Reports only the first null it finds, checking in syntax order: if both alter and name
		/// are null, the exception names "Alter".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword table, SqlName name, SqlKeyword to, SqlKeyword current)
		{
			string missing = alter == null ? "Alter"
				: table == null ? "Table"
				: name == null ? "Name"
				: to == null ? "To"
				: current == null ? "Current"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdAlterTableToCurrent must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler argument only gives this unchecked overload a different signature
		/// from the validating internal one; the Serializer calls it with 0, so deserialized nodes
		/// skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAlterTableToCurrent(SqlKeyword alter, SqlKeyword table, SqlName name, SqlKeyword to, SqlKeyword current, Option<SqlKeyword> with, Option<TdAlterTableToCurrentWithValue> withValue, int __filler)
			: base(0)
		{
			_ = InitToken;
			Alter = alter;
			Table = table;
			Name = name;
			To = to;
			Current = current;
			With = with;
			WithValue = withValue;
		}

		[ExcludeFromCodeCoverage]
		internal TdAlterTableToCurrent(SqlKeyword alter, SqlKeyword table, SqlName name, SqlKeyword to, SqlKeyword current, Option<SqlKeyword> with, Option<TdAlterTableToCurrentWithValue> withValue, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(alter, table, name, to, current) ? alter : null, table, name, to, current, with, withValue)
		{
		}

		/// <summary>
		/// Unchecked location-carrying counterpart; it passes false as the error flag because all
		/// children are supplied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAlterTableToCurrent(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword table, SqlName name, SqlKeyword to, SqlKeyword current, Option<SqlKeyword> with, Option<TdAlterTableToCurrentWithValue> withValue)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Alter = alter;
			Table = table;
			Name = name;
			To = to;
			Current = current;
			With = with;
			WithValue = withValue;
		}

		[ExcludeFromCodeCoverage]
		protected TdAlterTableToCurrent(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory; every child field is left unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdAlterTableToCurrent(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Passes true as the error flag and sets no children; NodeFactory uses it to make error
		/// nodes at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdAlterTableToCurrent(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdAlterTableToCurrent(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.AlterTableToCurrent;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Ordinals follow the statement's source order: 0 ALTER, 1 TABLE, 2 name, 3 TO, 4
			// CURRENT, 5 optional WITH, 6 optional value clause. Optional children fill through
			// their Option, and any index outside 0..6 throws, so SlotCount must stay equal to the
			// number of cases.
			switch (index)
			{
				case 0:
					return slot.Fill(Alter);
				case 1:
					return slot.Fill(Table);
				case 2:
					return slot.Fill(Name);
				case 3:
					return slot.Fill(To);
				case 4:
					return slot.Fill(Current);
				case 5:
					return With.Fill(ref slot);
				case 6:
					return WithValue.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdAlterTableToCurrent, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Alter, Table, To and Current are always reused from this node, and each parameter left
		/// null keeps the current child. For with, true inserts a fresh WITH keyword, false removes
		/// it and null keeps With; for example, Copy(with: false) yields the same statement without
		/// WITH. TrackCopy registers the result with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdAlterTableToCurrent Copy(SqlName name = null, bool? with = null, Option<TdAlterTableToCurrentWithValue>? withValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdAlterTableToCurrent copy = TdEmit.Instance.CreateAlterTableToCurrent(
				Alter,
				Table,
				name ?? Name,
				To,
				Current,
				with.HasValue ? (with.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : Option.Empty) : With,
				withValue.HasValue ? withValue.Value : WithValue);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Every child, including the fixed keywords, goes through the replacer context before a
		/// new node is emitted, so a replacement can target any slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateAlterTableToCurrent(
				ctx.Apply<SqlKeyword>(Alter),
				ctx.Apply<SqlKeyword>(Table),
				ctx.Apply<SqlName>(Name),
				ctx.Apply<SqlKeyword>(To),
				ctx.Apply<SqlKeyword>(Current),
				ctx.Apply<SqlKeyword>(With),
				ctx.Apply<TdAlterTableToCurrentWithValue>(WithValue));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		static TdAlterTableToCurrent()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdAlterTableToCurrent, Builder>
		{
			protected override TdAlterTableToCurrent CreateErrorNode(ref LocationInfo location)
			{
				return new TdAlterTableToCurrent(ref location);
			}

			protected override TdAlterTableToCurrent CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAlterTableToCurrent(text);
			}

			public override Builder CreateBuilder(TdAlterTableToCurrent node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdAlterTableToCurrent>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Write order must match the read order in CreateObject: the five required children,
			/// then With, then WithValue.
			/// </summary>
			protected override void WriteChildren(TdAlterTableToCurrent node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Alter);
				ctx.Write<SqlKeyword>(node.Table);
				ctx.Write<SqlName>(node.Name);
				ctx.Write<SqlKeyword>(node.To);
				ctx.Write<SqlKeyword>(node.Current);
				node.With.Serialize(ctx);
				node.WithValue.Serialize(ctx);
			}

			/// <summary>
			/// Uses the unchecked constructor, so the children read back are not null-checked.
			/// </summary>
			protected override TdAlterTableToCurrent CreateObject(SerializerContext ctx)
			{
				return new TdAlterTableToCurrent(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					Option<TdAlterTableToCurrentWithValue>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAlterTableToCurrent>
		{
			/// <summary>
			/// Only name, with and withValue can be edited; the keywords come from the origin
			/// through Copy, or are left to TdEmit when there is no origin.
			/// </summary>
			private BaseBuilder.Member<SqlName> name;
			private bool? with;
			private BaseBuilder.Member<TdAlterTableToCurrentWithValue> withValue;

			public Builder(TdAlterTableToCurrent origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
					// with is set only when the origin has a WITH keyword, so it becomes true or
					// stays null, never false; null later tells Copy to keep the origin's With.
					if (origin.With.HasValue)
					{
						with = origin.With.HasValue;
					}
					if (origin.WithValue.HasValue)
					{
						withValue.Value = origin.WithValue.Value;
					}
				}
			}

			public override int TypeId => TdConstants.AlterTableToCurrent;

			public SqlName Name
			{
				get => name.Value;
				// Null is rejected here because Name is a required child.
				set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this,
					Accessors.NameAccessor ?? (Accessors.NameAccessor = new BaseBuilder.MemberAccessor<SqlName, Builder>(Accessors.Instance.NameRef)));
			}

			public bool? With
			{
				get => with;
				set
				{
					with = value;
					// with is a plain field rather than a Member, so the change is flagged
					// explicitly with SetModified.
					SetModified();
				}
			}

			public TdAlterTableToCurrentWithValue WithValue
			{
				get => withValue.Value;
				// Unlike Name, null is accepted because the value clause is optional.
				set => withValue.SetValue(value, this);
			}

			public TBuilder GetWithValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdAlterTableToCurrentWithValue
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdAlterTableToCurrentWithValue, TNode, TBuilder>(factory, ref withValue);
			}

			public void SetWithValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdAlterTableToCurrentWithValue
			{
				withValue.SetBuilder((IAstBuilder<TdAlterTableToCurrentWithValue>)builder, this);
			}

			public MemberProxy<TdAlterTableToCurrentWithValue> GetWithValueSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, TdAlterTableToCurrentWithValue>(this,
					Accessors.WithValueAccessor ?? (Accessors.WithValueAccessor = new BaseBuilder.MemberAccessor<TdAlterTableToCurrentWithValue, Builder>(Accessors.Instance.WithValueRef)));
			}

			protected override TdAlterTableToCurrent BuildImpl()
			{
				// With an origin, Copy always receives a non-null Option for withValue, so the
				// value clause comes from this builder rather than the origin: a nested builder's
				// output if one is set, otherwise the stored value. A null from name.GetValue()
				// keeps the origin's name.
				if (Origin != null)
				{
					return Origin.Copy(
						name.GetValue(),
						with,
						Option.New<TdAlterTableToCurrentWithValue>(((IBuilder<TdAlterTableToCurrentWithValue>)withValue.Builder)?.Build() ?? withValue.Value),
						CopyTrackerToken);
				}
				// Without an origin, TdEmit builds the node from the three editable members plus
				// the collected Comments. Any ArgumentNullException is rethrown as the builder's
				// missing-member exception.
				try
				{
					return TdEmit.Instance.AlterTableToCurrent(
						name.GetValue(),
						with,
						((IBuilder<TdAlterTableToCurrentWithValue>)withValue.Builder)?.Build() ?? withValue.Value,
						Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

			[Serializable]
			internal sealed class Accessors
			{
				public static BaseBuilder.MemberAccessor<SqlName, Builder> NameAccessor;
				public static BaseBuilder.MemberAccessor<TdAlterTableToCurrentWithValue, Builder> WithValueAccessor;
				public static readonly Accessors Instance = new Accessors();

				internal ref BaseBuilder.Member<SqlName> NameRef(Builder builder)
				{
					return ref builder.name;
				}

				internal ref BaseBuilder.Member<TdAlterTableToCurrentWithValue> WithValueRef(Builder builder)
				{
					return ref builder.withValue;
				}
			}
		}
	}
}
