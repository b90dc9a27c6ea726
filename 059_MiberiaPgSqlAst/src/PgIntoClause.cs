/*
 * An immutable syntax-tree node for a PostgreSQL INTO clause that adds an optional table-options
 * keyword and an optional TABLE keyword to the inherited Into keyword and Arguments list. Nodes
 * come from validating constructors, from the nested factory for error nodes, from the serializer,
 * or from the Builder, which either copies an origin node or asks PgEmit for a new one. Children
 * keep one fixed order, Into, TableOptions, Table, Arguments, and GetSlot, Replace and the
 * serializer's write and read all follow that order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
	public class PgIntoClause : SqlInto
	{
		[ExcludeFromCodeCoverage]
		public static Factory<PgIntoClause, PgIntoClause.Builder> Factory => factory ?? (factory = new NodeFactory());
		public const string NodeName = "IntoClause";

		[AfterAttribute("Into")]
		public readonly Option<PgSelectIntoKeyword> TableOptions;
		public readonly Option<SqlKeyword> Table;

		static PgIntoClause()
		{
			// Reading PgLanguageServices.InitToken here forces that type to initialize before any
			// PgIntoClause is constructed; the `_ = InitToken` reads in the constructors touch
			// this field.
			InitToken = PgLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PgIntoClause, PgIntoClause.Builder>
		{
			protected override PgIntoClause CreateErrorNode(ref LocationInfo location)
			{
				return new PgIntoClause(ref location);
			}

			protected override PgIntoClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgIntoClause(text);
			}

			public override PgIntoClause.Builder CreateBuilder(PgIntoClause node)
			{
				return new PgIntoClause.Builder(node);
			}
		}

		static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key, which ties serialized data to this node type.
		/// </summary>
		const long uniqueKey = 639276723732205629L;

		#region di0nysus-generated
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes `into`
		/// on; the trailing 0 selects the unvalidated protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgIntoClause(SqlKeyword into, Option<PgSelectIntoKeyword> tableOptions, Option<SqlKeyword> table, Sequence<SqlArgumentBase, SqlComma> arguments) : this(MemberValidation(into, arguments) ? into : null, tableOptions, table, arguments, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword into, Sequence<SqlArgumentBase, SqlComma> arguments)
		{
			// Into is checked first, so when both Into and Arguments are null the exception names
			// "Into".
			var __ = into == null ? "Into" : arguments == null ? "Arguments" : null;
			if (__ != null) throw new ArgumentNullException(__, "PgIntoClause must not contain null members.");
			return true; 
		}
		
		[ExcludeFromCodeCoverage]
		protected PgIntoClause(SqlKeyword into, Option<PgSelectIntoKeyword> tableOptions, Option<SqlKeyword> table, Sequence<SqlArgumentBase, SqlComma> arguments, int __filler) : base(into, arguments, 0)
		{
			_ = InitToken;
			TableOptions = tableOptions;
			Table = table;
		}
		
		[ExcludeFromCodeCoverage]
		internal PgIntoClause(SqlKeyword into, Option<PgSelectIntoKeyword> tableOptions, Option<SqlKeyword> table, Sequence<SqlArgumentBase, SqlComma> arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(into, arguments) ? into : null, tableOptions, table, arguments)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgIntoClause(ref LocationInfo locationInfo, SqlKeyword into, Option<PgSelectIntoKeyword> tableOptions, Option<SqlKeyword> table, Sequence<SqlArgumentBase, SqlComma> arguments) : base(ref locationInfo, into, arguments)
		{
			_ = InitToken;
			TableOptions = tableOptions;
			Table = table;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgIntoClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PgIntoClause(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
			
		[ExcludeFromCodeCoverage]
		protected internal PgIntoClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected PgIntoClause(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.IntoClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// An empty Option fills its slot through its own Fill, so every index from 0 to 3 is
			// valid even when Table or TableOptions is absent.
			switch (index)
			{
				case 0:
					return slot.Fill(Into);
				case 1:
					return TableOptions.Fill(ref slot);
				case 2:
					return Table.Fill(ref slot);
				case 3:
					return Arguments.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		
		private static readonly Nil InitToken;

		#region Copy

		/// <summary>
		/// A null argument keeps the current member; `table` true inserts the TABLE keyword and
		/// false removes it. For example, Copy(table: false) on a node with TABLE returns the same
		/// clause without it. Into is always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgIntoClause Copy(Option<PgSelectIntoKeyword>? tableOptions = null, bool? table = null, Sequence<SqlArgumentBase, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PgEmit.Instance.CreateIntoClause(
				Into,
				tableOptions == null
					? TableOptions
					: tableOptions.Value,
				table == null
					? Table
					: table.Value
						? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Table
						: Option.Empty,
				arguments ?? Arguments
				);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the context in slot order, and the node is rebuilt through
			// PgEmit rather than a constructor.
			return PgEmit.Instance.CreateIntoClause(ctx.Apply(Into), ctx.Apply(TableOptions), ctx.Apply(Table), ctx.Apply(Arguments));
		}

		#endregion

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => PgLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgIntoClause>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject, or children would be read
			/// into the wrong members.
			/// </summary>
			protected override void WriteChildren(PgIntoClause node, SerializerContext ctx)
			{
				ctx.Write(node.Into);
				node.TableOptions.Serialize(ctx);
				node.Table.Serialize(ctx);
				node.Arguments.Serialize(ctx);
			}

			protected override PgIntoClause CreateObject(SerializerContext ctx)
			{
				return new PgIntoClause((SqlKeyword)ctx.Read(), Option<PgSelectIntoKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Sequence<SqlArgumentBase, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgIntoClause>
		{
			public Builder(PgIntoClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only present options are copied; for a missing Table the field stays null,
					// which makes Copy keep the origin's empty Table.
					if (origin.TableOptions.HasValue)
					{
						this.tableOptions = origin.TableOptions.Value;
					}
					if (origin.Table.HasValue)
					{
						this.table = origin.Table.HasValue;
					}
					this.arguments = origin.Arguments;
				}
			}

			public override int TypeId => PgConstants.IntoClause;

			public PgSelectIntoKeyword TableOptions
			{
				get { return tableOptions; }
				set
				{
					tableOptions = value;
					base.SetModified();
				}
			}

			public bool? Table
			{
				get { return table; }
				set
				{
					table = value;
					base.SetModified();
				}
			}

			public Zenletia.Common.AST.SequenceBuilder<SqlArgumentBase, SqlComma> ArgumentsBuilder
			{
				// Built lazily from the current Arguments; BuildImpl prefers its result over the
				// plain field.
				get => argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments));
			}

			public Zenletia.Common.AST.Sequence<SqlArgumentBase, SqlComma> Arguments
			{
				get { return arguments; }
				set
				{
					arguments = value;
					base.SetModified();
					// Dropping the builder keeps stale edits from overriding the newly assigned
					// sequence.
					argumentsBuilder = null;
				}
			}

			protected override PgIntoClause BuildImpl()
			{
				// With an origin, the clause is built through Copy, so the origin's Into keyword
				// is kept and the copy is tracked with this builder's token.
				if (base.Origin != null)
					return base.Origin.Copy(
                        tableOptions,
                        table,
                        argumentsBuilder?.Build() ?? arguments, CopyTrackerToken);
				
				// Without an origin, PgEmit assembles a new clause with the builder's comments,
				// and a null-member exception is turned into a missing-member error.
				try { return PgEmit.Instance.IntoClause(tableOptions, table, argumentsBuilder?.Build() ?? arguments, Comments); }
				catch (ArgumentNullException __)
				{
					throw GetMissingMemberException(__);
				}
			}

			PgSelectIntoKeyword tableOptions;
			bool? table;
			Zenletia.Common.AST.Sequence<SqlArgumentBase, SqlComma> arguments;
			SequenceBuilder<SqlArgumentBase, SqlComma> argumentsBuilder;
		}
		#endregion
	}
}
