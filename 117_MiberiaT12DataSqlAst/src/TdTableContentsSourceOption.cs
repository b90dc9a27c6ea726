// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// A CREATE TABLE option that holds the table contents source (AS subquery or AS table).
	/// </summary>
	public class TdTableContentsSourceOption : SqlCompound, ISqlCreateTableOption, IT12DataAst
	{
		/// <summary>
		/// The node's only child, exposed as slot 0. The error and raw-text constructors never
		/// assign it, so it is null on those nodes.
		/// </summary>
		public readonly SqlTableContentsSource Value;
		public const string NodeName = "TableContentsSourceOption";
		/// <summary>
		/// Reading TdLanguageServices.InitToken here makes type initialization depend on it. Each
		/// instance constructor reads this field, so that dependency is met before any node exists.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		/// <summary>
		/// Left null until the Factory property is first read, which then creates the NodeFactory
		/// and keeps it here.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639276780004013755L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes value
		/// through unchanged and the default branch is never taken. It only makes the null check
		/// run before the protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTableContentsSourceOption(SqlTableContentsSource value) : this(MemberValidation(value) ? value : default, 0)
		{
		}

		/// <summary>
		/// Same check as the constructor above, but the source location is also recorded and the
		/// base is called with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTableContentsSourceOption(SqlTableContentsSource value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : default)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlTableContentsSource value)
		{
			// Value is the only required member. A null value throws an ArgumentNullException
			// whose parameter name is "Value".
			string missingMember =
				value == null ? "Value" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdTableContentsSourceOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The filler argument selects the constructor that skips MemberValidation. The serializer
		/// uses it, so a stored node is rebuilt without the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTableContentsSourceOption(SqlTableContentsSource value, int __filler) : base(0)
		{
			_ = InitToken;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected TdTableContentsSourceOption(ref LocationInfo locationInfo, SqlTableContentsSource value) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected TdTableContentsSourceOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdTableContentsSourceOption(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdTableContentsSourceOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdTableContentsSourceOption(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.TableContentsSourceOption;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 is valid, and any other index throws. SlotCount must stay equal to the
			// number of handled indexes.
			return index switch
			{
				0 => slot.Fill(Value),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public static Factory<TdTableContentsSourceOption, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdTableContentsSourceOption Copy(SqlTableContentsSource value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null value keeps the current Value, so Copy cannot clear it. For example, Copy()
			// with no arguments gives a new node with the same Value and records the link to it.
			TdTableContentsSourceOption copy = TdEmit.Instance.CreateTableContentsSourceOption(value ?? Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The single child passes through the replacer, so a rewritten source is reflected in
			// the new node.
			return TdEmit.Instance.CreateTableContentsSourceOption(ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdTableContentsSourceOption, Builder>
		{
			protected override TdTableContentsSourceOption CreateErrorNode(ref LocationInfo location)
			{
				return new TdTableContentsSourceOption(ref location);
			}

			protected override TdTableContentsSourceOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdTableContentsSourceOption(text);
			}

			public override Builder CreateBuilder(TdTableContentsSourceOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdTableContentsSourceOption>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdTableContentsSourceOption node, SerializerContext ctx)
			{
				// Exactly one child is written, and CreateObject reads exactly one back. Both
				// methods must change together.
				ctx.Write(node.Value);
			}

			protected override TdTableContentsSourceOption CreateObject(SerializerContext ctx)
			{
				return new TdTableContentsSourceOption((SqlTableContentsSource)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdTableContentsSourceOption>
		{
			private BaseBuilder.Member<SqlTableContentsSource> valueMember;

			public Builder(TdTableContentsSourceOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Value is carried over from the origin, so a build without changes reproduces
					// the origin's source.
					valueMember.Value = origin.Value;
				}
			}

			public override int TypeId => TdConstants.TableContentsSourceOption;

			public SqlTableContentsSource Value
			{
				get => valueMember.Value;
				// A null value is rejected when it is assigned, not later at build time.
				set => valueMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTableContentsSource
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The explicit interface cast lets the base generic GetBuilder be called with all
				// three type arguments given.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableContentsSource, TNode, TBuilder>(factory, ref valueMember);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableContentsSource
			{
				valueMember.SetBuilder(builder, this);
			}

			protected override TdTableContentsSourceOption BuildImpl()
			{
				// The try covers both paths, so an ArgumentNullException from Copy or from the
				// emitter becomes a missing-member error for this builder.
				try
				{
					if (Origin != null)
						return Origin.Copy(valueMember.GetValue(), CopyTrackerToken);
					return TdEmit.Instance.CreateTableContentsSourceOption(valueMember.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
