// Added: the first commit uses this node class (BQEmit.CreateTableStartOption, BQConstants.TableStartOption, the delegate
// provider, the matchers, the parser and the converter take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// TABLE opening CREATE TABLE FUNCTION (CREATE [OR REPLACE] TABLE FUNCTION name ...).
	/// </summary>
	public class BQTableStartOption : SqlStartOption, IBQAst
	{
		public readonly SqlKeyword Table;

		public const string NodeName = "TableStartOption";

		private static readonly Zenletia.Common.Nil InitToken = BQLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723798040003L;

		[ExcludeFromCodeCoverage]
		internal BQTableStartOption(SqlKeyword table)
			: this(MemberValidation(table) ? table : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword table)
		{
			string missing =
				table == null ? "Table" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "BQTableStartOption must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected BQTableStartOption(SqlKeyword table, int __filler)
			: base(0)
		{
			_ = InitToken;
			Table = table;
		}

		[ExcludeFromCodeCoverage]
		internal BQTableStartOption(SqlKeyword table, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(table) ? table : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected BQTableStartOption(ref LocationInfo locationInfo, SqlKeyword table)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Table = table;
		}

		[ExcludeFromCodeCoverage]
		protected BQTableStartOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal BQTableStartOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal BQTableStartOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected BQTableStartOption(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.TableStartOption;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					return slot.Fill(Table);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<BQTableStartOption, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public BQTableStartOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = BQEmit.Instance.CreateTableStartOption(Table);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return BQEmit.Instance.CreateTableStartOption(ctx.Apply(Table));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQTableStartOption, Builder>
		{
			protected override BQTableStartOption CreateErrorNode(ref LocationInfo location)
			{
				return new BQTableStartOption(ref location);
			}

			protected override BQTableStartOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQTableStartOption(text);
			}

			public override Builder CreateBuilder(BQTableStartOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQTableStartOption>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(BQTableStartOption node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Table);
			}

			protected override BQTableStartOption CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new BQTableStartOption((SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQTableStartOption>
		{

			public Builder(BQTableStartOption origin = null) : base(origin)
			{
				if (origin != null)
				{
				}
			}

			public override int TypeId => BQConstants.TableStartOption;

			protected override BQTableStartOption BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return BQEmit.Instance.TableStartOption(Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
