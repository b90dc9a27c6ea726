/*
 * Models a SHOW PRIMARY KEYS [ IN [ DATABASE ] <name> ] statement as a syntax tree node with five
 * read-only keyword children, which generic tree code reads as slots 0 to 4. The internal
 * constructors run MemberValidation inside their chaining expression, so a null child throws
 * before the protected constructor assigns any field. The protected constructors skip that check,
 * and the Serializer rebuilds nodes through one of them. The Builder, Copy and Replace all create
 * nodes through SfEmit rather than through constructors, and every constructor reads InitToken so
 * the Snowflake language services are set up first.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	///  SHOW PRIMARY KEYS [ IN [ DATABASE ] &lt;name&gt; ]
	/// </summary>
	public class SfShowPrimaryKeysStatement : SqlStat, ISfAst
	{
		/// <summary>
		/// The node name tag.
		/// </summary>
		public const string NodeName = "ShowPrimaryKeysStatement";

		/// <summary>
		/// Initializer token to trigger services initialization.
		/// </summary>
		 new static private readonly Nil InitToken = SfLanguageServices.InitToken;

		/// <summary>
		/// Returned as the Serializer's Key to tag this node type in serialized data; each node
		/// class here carries its own distinct value.
		/// </summary>
		private const long uniqueKey = 639280693885836894L;

		#region Members
        /// <summary>
        /// SHOW
        /// </summary>
        public readonly SqlKeyword Show;
        /// <summary>
        /// PRIMARY
        /// </summary>
        public readonly SqlKeyword Primary;
        /// <summary>
        /// KEYS
        /// </summary>
        public readonly SqlKeyword Keys;
        /// <summary>
        /// IN
        /// </summary>
        public readonly SqlKeyword In;
        /// <summary>
        /// DATABASE
        /// </summary>
        public readonly SqlKeyword Database;
		#endregion

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the this(...) initializer, and the ternary only passes show
		/// along after the check succeeds; the trailing 0 selects the protected overload that calls
		/// base(0) without location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfShowPrimaryKeysStatement(SqlKeyword show, SqlKeyword primary, SqlKeyword keys, SqlKeyword @in, SqlKeyword database) :
			this(MemberValidation(show, primary, keys, @in, database) ? show : null, primary, keys, @in, database, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword show, SqlKeyword primary, SqlKeyword keys, SqlKeyword @in, SqlKeyword database)
		{
			// The first null argument in declaration order decides the reported name, so if both
			// Show and In are null the exception names Show.
			var nullMemberName =
				show == null ? "Show" :
				primary == null ? "Primary" :
				keys == null ? "Keys" :
				@in == null ? "In" :
				database == null ? "Database" :
				null;

			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "SfShowPrimaryKeysStatement must not contain null members.");
			// The true result only feeds the callers' ternary, since failure is reported solely by
			// the exception.
			return true;
		}

		/// <summary>
		/// The __filler argument separates this unvalidated overload from the internal
		/// five-argument one; CreateObject in the Serializer uses it, so children read back from a
		/// stream are not null-checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfShowPrimaryKeysStatement(SqlKeyword show, SqlKeyword primary, SqlKeyword keys, SqlKeyword @in, SqlKeyword database,
			System.Int32 __filler) :
			base(0)
		{
			// Discarding InitToken still reads the static field, which forces this class's static
			// initialization and with it SfLanguageServices.InitToken.
			_ = InitToken;
			this.Show = show;
			this.Primary = primary;
			this.Keys = keys;
			this.In = @in;
			this.Database = database;
		}

		/// <summary>
		/// Same null validation as the plain constructor, but it keeps the source location and
		/// yields a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfShowPrimaryKeysStatement(SqlKeyword show, SqlKeyword primary, SqlKeyword keys, SqlKeyword @in, SqlKeyword database,
			ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(show, primary, keys, @in, database) ? show : null, primary, keys, @in, database)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfShowPrimaryKeysStatement(ref LocationInfo locationInfo,SqlKeyword show, SqlKeyword primary, SqlKeyword keys, SqlKeyword @in, SqlKeyword database) :
			base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			this.Show = show;
			this.Primary = primary;
			this.Keys = keys;
			this.In = @in;
			this.Database = database;
		}

		#region Internal constructors
		[ExcludeFromCodeCoverage]
		protected SfShowPrimaryKeysStatement(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfShowPrimaryKeysStatement(Sequence<PlainAtom> text) :
			base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Creates an error node (isError: true) with every keyword field left null;
		/// NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected  internal SfShowPrimaryKeysStatement(ref LocationInfo locationInfo) :
			base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfShowPrimaryKeysStatement(PlainAtom node) :
			base(node)
		{
			_ = InitToken;
		}

		#endregion Internal constructors
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.ShowPrimaryKeysStatement;

		/// <summary>
		/// Indices follow the keyword order of the statement, agree with SlotCount (5) and with the
		/// Serializer's write order; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Show);
				case 1: return slot.Fill(Primary);
				case 2: return slot.Fill(Keys);
				case 3: return slot.Fill(In);
				case 4: return slot.Fill(Database);
				default:  throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		static private NodeFactory factory;

		/// <summary>
		/// The NodeFactory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static public Factory<SfShowPrimaryKeysStatement,Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfShowPrimaryKeysStatement, Builder>
		{
			protected override SfShowPrimaryKeysStatement CreateErrorNode(ref LocationInfo location) => new SfShowPrimaryKeysStatement(ref location);
			protected override SfShowPrimaryKeysStatement CreateErrorNode(Sequence<PlainAtom> text) => new SfShowPrimaryKeysStatement(text);
			public override Builder CreateBuilder(SfShowPrimaryKeysStatement node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfShowPrimaryKeysStatement>
		{
			public override System.Int64 Key => uniqueKey;

			/// <summary>
			/// Children are written in slot order, and CreateObject reads them back in the same
			/// order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(SfShowPrimaryKeysStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Show);
				ctx.Write(node.Primary);
				ctx.Write(node.Keys);
				ctx.Write(node.In);
				ctx.Write(node.Database);
			}

			protected override SfShowPrimaryKeysStatement CreateObject(SerializerContext ctx)
			{
				return new SfShowPrimaryKeysStatement(
					(SqlKeyword)ctx.Read(), 
					(SqlKeyword)ctx.Read(), 
					(SqlKeyword)ctx.Read(), 
					(SqlKeyword)ctx.Read(), 
					(SqlKeyword)ctx.Read(), 
					__filler: 0 
					);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfShowPrimaryKeysStatement>
		{
			public Builder(SfShowPrimaryKeysStatement origin = null) :
				base(origin)
			{
			}

			public override System.Int32 TypeId => SfConstants.ShowPrimaryKeysStatement;

			/// <summary>
			/// This builder exposes no settable members, so with an origin it just copies that
			/// node; without one it asks SfEmit for a statement carrying only the collected
			/// comments, and an ArgumentNullException from that call is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override SfShowPrimaryKeysStatement BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return SfEmit.Instance.ShowPrimaryKeysStatement(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}


		/// <summary>
		/// Rebuilds through SfEmit.CreateShowPrimaryKeysStatement with this node's five keyword
		/// children, then records the copy against the optional tracker token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfShowPrimaryKeysStatement Copy(
			ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var result = SfEmit.Instance.CreateShowPrimaryKeysStatement(
				Show,
				Primary,
				Keys,
				In,
				Database
			);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer context to each child in slot order and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateShowPrimaryKeysStatement(
				ctx.Apply(Show),
				ctx.Apply(Primary),
				ctx.Apply(Keys),
				ctx.Apply(In),
				ctx.Apply(Database)
			);
		}
		
		[ExcludeFromCodeCoverage]
		#region ISfAst Members

		public override LanguageServices Services => SfLanguageServices.Instance;

		#endregion
	}
}
