/*
 * Defines the node for a COMPRESSION_DELAY index option, which has four children: the keyword, the
 * equals operator, the delay expression and an optional MINUTES keyword. The internal constructors
 * reject a null in any of the first three members and then chain to protected overloads. GetSlot,
 * Replace and the serializer all walk the children in the same order. The nested Builder keeps
 * Delay in a Member slot that can also take a nested builder, and BuildImpl either copies the
 * origin or emits a fresh node.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Language = Zenletia.Common.AST.LanguageServices;
using System.Diagnostics.CodeAnalysis;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Represents a COMPRESSION_DELAY = delay [MINUTES] index option
	/// </summary>
	[ExcludeFromCodeCoverage()]
	public class TSqlIndexOptionCompressionDelay : TSqlIndexOption
	{
		#region Public Fields

		public readonly TSqlKeyword Compression_Delay;

		public readonly SqlOperator Equals;

		public readonly SqlExpr Delay;

		/// <summary>
		/// Empty when the MINUTES keyword is absent; it is exposed as slot 3.
		/// </summary>
		public readonly Option<TSqlKeyword> Minutes;

		public const string NodeName = "IndexOptionCompressionDelay";

		#endregion

		#region Constructors and Initializers

		internal TSqlIndexOptionCompressionDelay(TSqlKeyword compression_Delay, SqlOperator equals, SqlExpr delay, Option<TSqlKeyword> minutes)
			: this(MemberValidation(compression_Delay, equals, delay) ? compression_Delay : default(TSqlKeyword), equals, delay, minutes, 0)
		{
		}

		/// <summary>
		/// Members are checked in field order, and only the first null is named in the exception.
		/// Minutes is an Option and is not checked.
		/// </summary>
		private static bool MemberValidation(TSqlKeyword compression_Delay, SqlOperator equals, SqlExpr delay)
		{
			string nullMemberName =
				compression_Delay == null ? nameof(Compression_Delay) :
				equals == null ? nameof(Equals) :
				delay == null ? nameof(Delay) :
				default(string);
			if (nullMemberName != null)
			{
				throw new System.ArgumentNullException(nullMemberName, $"{nameof(TSqlIndexOptionCompressionDelay)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The filler overload performs no validation, and CreateObject uses it when deserializing.
		/// </summary>
		protected TSqlIndexOptionCompressionDelay(TSqlKeyword compression_Delay, SqlOperator equals, SqlExpr delay, Option<TSqlKeyword> minutes, int __filler)
			: base(0)
		{
			this.Compression_Delay = compression_Delay;
			this.Equals = equals;
			this.Delay = delay;
			this.Minutes = minutes;
		}

		internal TSqlIndexOptionCompressionDelay(TSqlKeyword compression_Delay, SqlOperator equals, SqlExpr delay, Option<TSqlKeyword> minutes, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(compression_Delay, equals, delay) ? compression_Delay : default(TSqlKeyword), equals, delay, minutes)
		{
		}

		/// <summary>
		/// Passes isError false explicitly, because nodes built from members are never error nodes.
		/// </summary>
		protected TSqlIndexOptionCompressionDelay(ref LocationInfo locationInfo, TSqlKeyword compression_Delay, SqlOperator equals, SqlExpr delay, Option<TSqlKeyword> minutes)
			: base(ref locationInfo, false)
		{
			this.Compression_Delay = compression_Delay;
			this.Equals = equals;
			this.Delay = delay;
			this.Minutes = minutes;
		}

		protected TSqlIndexOptionCompressionDelay(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		// This public constructor is required for reflective construction.
		protected internal TSqlIndexOptionCompressionDelay(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		protected internal TSqlIndexOptionCompressionDelay(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		protected TSqlIndexOptionCompressionDelay(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		#region Abstract method overrides

		protected override int AstType => TSqlConstants.IndexOptionCompressionDelay;

		/// <summary>
		/// Indices 0 to 3 map to the fields in declaration order, and any other index throws
		/// ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Compression_Delay);
				case 1:
					return slot.Fill(Equals);
				case 2:
					return slot.Fill(Delay);
				case 3:
					return Minutes.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount => 4;

		#endregion

		#region Factory

		private class NodeFactory : Factory<TSqlIndexOptionCompressionDelay, Builder>
		{
			protected override TSqlIndexOptionCompressionDelay CreateErrorNode(ref LocationInfo location) =>
				new TSqlIndexOptionCompressionDelay(ref location);

			protected override TSqlIndexOptionCompressionDelay CreateErrorNode(Sequence<PlainAtom> text) =>
				new TSqlIndexOptionCompressionDelay(text);

			public override Builder CreateBuilder(TSqlIndexOptionCompressionDelay node) => new Builder(node);
		};

		public static Factory<TSqlIndexOptionCompressionDelay, Builder> Factory => factory ?? (factory = new NodeFactory());

		private static NodeFactory factory;

		#endregion

		#region Copy System

		/// <summary>
		/// A null delay keeps the current expression, and a null minutes keeps the current Option.
		/// For example, minutes true gives Keyword.Minutes and false gives Empty, while
		/// Compression_Delay and Equals are always copied unchanged.
		/// </summary>
		public TSqlIndexOptionCompressionDelay Copy(
			SqlExpr delay = default(SqlExpr),
			bool? minutes = null,
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// Apply changes to constructor parameters
			var result = TSqlEmit.Instance.CreateIndexOptionCompressionDelay(
				this.Compression_Delay,
				this.Equals,
				delay ?? this.Delay,
				(minutes.HasValue
					? (minutes.Value
						? (Option<TSqlKeyword>)Keyword.Minutes
						: Option<TSqlKeyword>.Empty)
					: this.Minutes));

			// Track copy
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#endregion

		#region Replace

		protected override Compound Replace(ReplacerContext ctx)
		{
			// Build return tree with parameter replacements
			return TSqlEmit.Instance.CreateIndexOptionCompressionDelay(
				ctx.Apply(this.Compression_Delay),
				ctx.Apply(this.Equals),
				ctx.Apply(this.Delay),
				ctx.Apply(this.Minutes));
		}

		#endregion

		#region Builder

		public class Builder : CompoundBuilder<TSqlIndexOptionCompressionDelay>
		{
			/// <summary>
			/// The Delay slot is seeded from the origin. Minutes is set only when the origin has it
			/// and otherwise stays null, so Copy keeps the original.
			/// </summary>
			public Builder(TSqlIndexOptionCompressionDelay origin = default(TSqlIndexOptionCompressionDelay))
				: base(origin)
			{
				if (origin != null)
				{
					this.delay.Value = origin.Delay;
					if (origin.Minutes.HasValue)
					{
						this.minutes = origin.Minutes.HasValue;
					}
				}
			}

			public override int TypeId => TSqlConstants.IndexOptionCompressionDelay;

			public SqlExpr Delay
			{
				get
				{
					return delay.Value;
				}
				set
				{
					// Null is rejected at once instead of at build time. SetValue receives this
					// builder as its owner.
					delay.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Delay)} value can't be null."), this);
				}
			}

			private Member<SqlExpr> delay;

			/// <summary>
			/// Returns the builder that GetBuilder produces for the delay slot, using the given
			/// factory.
			/// </summary>
			public TBuilder GetDelayBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.delay);
			}

			public void SetDelayBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.delay.SetBuilder(builder, this);
			}

			/// <summary>
			/// The static lambda returns a reference to the delay field, so the proxy works on this
			/// builder's slot without capturing any state.
			/// </summary>
			public MemberProxy<SqlExpr> GetDelaySlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.delay);
			}

			public bool? Minutes
			{
				get
				{
					return minutes;
				}
				set
				{
					this.minutes = value;
					SetModified();
				}
			}

			private bool? minutes;

			/// <summary>
			/// With an origin, the values set on the builder go through Copy, where null means
			/// keep. Without one, an ArgumentNullException from TSqlEmit is turned into a
			/// missing-member exception.
			/// </summary>
			protected override TSqlIndexOptionCompressionDelay BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						delay.GetValue(),
						minutes,
						CopyTrackerToken);
				}
				else
				{
					try
					{
						return TSqlEmit.Instance.IndexOptionCompressionDelay(
							delay.GetValue(),
							minutes,
							Comments);
					}
					catch (System.ArgumentNullException nullException)
					{
						throw GetMissingMemberException(nullException);
					}
				}
			}
		}

		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlIndexOptionCompressionDelay>
		{
			public override long Key => uniqueKey;
			private const long uniqueKey = 639276723842174817L;

			/// <summary>
			/// Minutes serializes itself so that an empty Option is written as well, and the read
			/// order in CreateObject must match this order.
			/// </summary>
			protected override void WriteChildren(TSqlIndexOptionCompressionDelay node, SerializerContext ctx)
			{
				ctx.Write(node.Compression_Delay);
				ctx.Write(node.Equals);
				ctx.Write(node.Delay);
				node.Minutes.Serialize(ctx);
			}

			protected override TSqlIndexOptionCompressionDelay CreateObject(SerializerContext ctx)
			{
				return new TSqlIndexOptionCompressionDelay(
					(TSqlKeyword)(ctx.Read()),
					(SqlOperator)(ctx.Read()),
					(SqlExpr)(ctx.Read()),
					(Option<TSqlKeyword>.Read(ctx)),
					0);
			}
		}

		#endregion
	}
}
