/*
 * Models a DB2 INCLUDING or EXCLUDING, optional COLUMN, DEFAULTS option of a CREATE TABLE LIKE
 * clause as an immutable syntax-tree node. It extends the ANSI SqlLikeClauseColumnDefaultOption
 * with an optional Column keyword placed between the inherited Keyword and Defaults slots. Keyword
 * and Defaults are required and are checked by MemberValidation in the internal constructors,
 * while the protected filler constructor used by the serializer only assigns. GetSlot, Copy,
 * Replace, the serializer and the Builder all keep the slot order Keyword, Column, Defaults. The
 * static constructor ties the type to Db2LanguageServices initialization.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Node that represents a DB2 '{INCLUDING | EXCLUDING} {COLUMN | DEFAULTS}' clause for a CREATE TABLE LIKE parent statement
	/// </summary>
	public class Db2LikeClauseColumnDefaultOption : SqlLikeClauseColumnDefaultOption
	{
		#region Constants

		/// <summary>Node name</summary>
		public const string NodeName = "LikeClauseColumnDefaultOption";

		/// <summary>
		/// Filled once by the static constructor; every instance constructor reads it into a
		/// discard.
		/// </summary>
		static readonly global::Zenletia.Common.Nil InitToken;

		#endregion

		#region Slots

		/// <summary>[optional] The COLUMN keyword</summary>
		[Compound.After("Keyword")]
		public readonly Option<SqlKeyword> Column;

		#endregion

		#region Constructors

		/// <summary>
		/// Reading Db2LanguageServices.InitToken here makes Db2LanguageServices initialize its
		/// static state before this type is first used.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		static Db2LikeClauseColumnDefaultOption()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// Column is optional and is not validated. Keyword and Defaults are checked inside the
		/// initializer, so a null throws before the base constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal Db2LikeClauseColumnDefaultOption(SqlIncludingOrExcludingKeyword keyword, Option<SqlKeyword> column, SqlKeyword defaults)
			: this(MemberValidation(keyword, defaults) ? keyword : null, column, defaults, 0)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		static bool MemberValidation(SqlIncludingOrExcludingKeyword keyword, SqlKeyword defaults)
		{
			// Keyword is checked before Defaults, so when both are null the exception names
			// "Keyword".
			var message = keyword == null ? "Keyword" :
				(defaults == null ? "Defaults" :
				(null));
			if(message != null)
			{
				throw new ArgumentNullException(message, "Db2LikeClauseColumnDefaultOption must not contain null members.");
			}

			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2LikeClauseColumnDefaultOption(SqlIncludingOrExcludingKeyword keyword, Option<SqlKeyword> column, SqlKeyword defaults, int __filler)
			: base(keyword, defaults, 0)
		{
			// Touches the static field, so each new instance depends on the type initializer
			// having run.
			_ = InitToken;
			Column = column;
			
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal Db2LikeClauseColumnDefaultOption(SqlIncludingOrExcludingKeyword keyword, Option<SqlKeyword> column, SqlKeyword defaults, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword, defaults) ? keyword : null, column, defaults)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2LikeClauseColumnDefaultOption(ref LocationInfo locationInfo, SqlIncludingOrExcludingKeyword keyword, Option<SqlKeyword> column, SqlKeyword defaults)
			: base(ref locationInfo, keyword, defaults)
		{
			_ = InitToken;
			Column = column;
		}

		#region Error node constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2LikeClauseColumnDefaultOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal Db2LikeClauseColumnDefaultOption(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal Db2LikeClauseColumnDefaultOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2LikeClauseColumnDefaultOption(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}// constructor

		#endregion

		#endregion

		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int AstType { get { return Db2Constants.LikeClauseColumnDefaultOption; } }

		#endregion

		#region Children

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Column sits at index 1, between the inherited Keyword and Defaults, and is
				// filled through the Option's own Fill. Indexes outside 0 to 2 throw.
				case 0: return slot.Fill(Keyword);
				case 1: return Column.Fill(ref slot);
				case 2: return slot.Fill(Defaults);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}// method

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int SlotCount { get { return 3; } }

		#endregion

		#region Node Factory

		static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public static Factory<Db2LikeClauseColumnDefaultOption, Builder> Factory
		{
			get
			{
				if(factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}// property

		// Nested Node Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<Db2LikeClauseColumnDefaultOption, Builder>
		{
			protected override Db2LikeClauseColumnDefaultOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2LikeClauseColumnDefaultOption(ref location);
			}

			protected override Db2LikeClauseColumnDefaultOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2LikeClauseColumnDefaultOption(text);
			}

			public override Builder CreateBuilder(Db2LikeClauseColumnDefaultOption node)
			{
				return new Builder(node);
			}
		}// class NodeFactory

		#endregion

		#region LanguageServices

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		#endregion

		#region Copying

		/// <summary>
		/// Overrides the base copy hook, so copying through the ANSI base type with a new Keyword
		/// still yields a DB2 node that keeps its Column.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override SqlTableLikeClauseOption CopyTableLikeClauseOption(SqlIncludingOrExcludingKeyword keyword, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(keyword: keyword, trackerTokenSource: trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public Db2LikeClauseColumnDefaultOption Copy(SqlIncludingOrExcludingKeyword keyword = null, bool? column = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null keyword falls back to the current one. For column, null keeps the current
			// Column, true puts in the shared Keyword.Column keyword, and false clears it. For
			// example, Copy(column: false) on INCLUDING COLUMN DEFAULTS gives INCLUDING DEFAULTS.
			var node = Db2Emit.Instance.CreateLikeClauseColumnDefaultOption(keyword ?? this.Keyword, column.HasValue ? (column == true ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Column : (Option<SqlKeyword>)Option.Empty) : this.Column, this.Defaults);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		#endregion

		#region Rewriting

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies ctx to all three children, including the optional Column, and rebuilds the
			// node through Db2Emit.
			return Db2Emit.Instance.CreateLikeClauseColumnDefaultOption(ctx.Apply(this.Keyword), ctx.Apply(this.Column), ctx.Apply(this.Defaults));
		}

		#endregion

		#region Serializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		[System.ComponentModel.Composition.Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2LikeClauseColumnDefaultOption>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(Db2LikeClauseColumnDefaultOption node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Written in the order CreateObject reads them back.
				ctx.Write(node.Keyword);
				// The optional Column writes itself, so the read side must use
				// Option<SqlKeyword>.Read for it.
				node.Column.Serialize(ctx);
				ctx.Write(node.Defaults);
			}

			protected override Db2LikeClauseColumnDefaultOption CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads take Keyword, Column and
				// Defaults in the order they were written. The filler constructor skips null
				// validation.
				return new Db2LikeClauseColumnDefaultOption((SqlIncludingOrExcludingKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}// method
		}// class Serializer

		const long uniqueKey = 639276723740124778L;

		#endregion

		#region Builder

		/// <summary>Node Builder</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<Db2LikeClauseColumnDefaultOption>
		{
			public Builder(Db2LikeClauseColumnDefaultOption origin = null) : base(origin)
			{
				// Only Keyword is preloaded. Column stays null, which Copy treats as keeping the
				// origin's Column.
				if (origin != null) keyword = origin.Keyword;
			}

			public override int TypeId { get { return Db2Constants.LikeClauseColumnDefaultOption; } }

			/// <summary>Gets or sets the value for the slot Keyword</summary>
			/// <remarks>The new value will replace the original node in the tree</remarks>
			public SqlIncludingOrExcludingKeyword Keyword
			{
				get { return this.keyword; }
				set
				{
					// Null is rejected only when there is no origin. With an origin, a null
					// keyword falls back to the origin's Keyword in Copy.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					}
					this.keyword = value;
					SetModified();
				}
			}

			private SqlIncludingOrExcludingKeyword keyword;

			/// <summary>Gets or sets the value for the slot Column</summary>
			/// <remarks>The new value will replace the original node in the tree</remarks>
			public bool? Column
			{
				get { return this.column; }
				set
				{
					this.column = value;
					SetModified();
				}
			}

			/// <summary>
			/// Has three states: null leaves Column as in the origin when there is one, true asks
			/// for the COLUMN keyword, and false asks for none.
			/// </summary>
			private bool? column;

			protected override Db2LikeClauseColumnDefaultOption BuildImpl()
			{
				if (Origin != null)
				{
					// Fields that were never set are null here, and Copy keeps the origin's values
					// for them.
					return Origin.Copy(keyword, column, CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, Db2Emit builds from keyword, column and Comments, and
						// any null-argument failure is rethrown as a missing-member exception.
						return Db2Emit.Instance.LikeClauseColumnDefaultOption(
							keyword,
							column,
							Comments);
					}
					catch(ArgumentNullException argNull)
					{
						throw GetMissingMemberException(argNull);
					}
				}
			}
		}// class Builder

		#endregion

	}
}
