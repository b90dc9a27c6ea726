/*
 * Wraps one required UPDATE statement as a data change node in the SQL syntax tree. The readonly
 * Update field is filled by the validating internal constructors, the Builder, or the Serializer,
 * which reads one child and uses an unvalidated constructor. GetSlot exposes Update as the single
 * slot 0. Copy forwards its overrides to Update.Copy and wraps the result, and Replace wraps the
 * replaced child; both create new nodes through SqlEmit.Instance. The constructors for error nodes
 * leave Update null.
 */
using System;

namespace Miberia.AnsiSql.AST
{
	public class SqlDataUpdateStatement : Miberia.AnsiSql.AST.SqlDataChangeStatement
	{
		/// <summary>
		/// The only child; readonly, and null on error nodes.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlUpdateStatement Update;

		public const string NodeName = "DataUpdateStatement";

		/// <summary>
		/// Built by the Factory getter on first use and reused afterwards.
		/// </summary>
		private static SqlDataUpdateStatement.NodeFactory factory;

		/// <summary>
		/// Serializer.Key returns it so the serializer can identify this node type.
		/// </summary>
		private const long uniqueKey = 639276723485834869L;

		/// <summary>
		/// MemberValidation either throws or returns true, so update is always passed on as is. The
		/// 0 picks the protected assigning overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlDataUpdateStatement(Miberia.AnsiSql.AST.SqlUpdateStatement update)
			: this(MemberValidation(update) ? update : null, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming "Update" when the child is null. The bool return
		/// allows the call inside the constructor initializer.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlUpdateStatement update)
		{
			string missingMemberName = (update == null ? "Update" : null);
			if (missingMemberName != null)
			{
				throw new System.ArgumentNullException(missingMemberName, "SqlDataUpdateStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns without validation; __filler only keeps this signature distinct from the
		/// internal one. Serializer.CreateObject also uses it, bypassing MemberValidation.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataUpdateStatement(Miberia.AnsiSql.AST.SqlUpdateStatement update, int __filler)
			: base(0)
		{
			this.Update = update;
		}

		/// <summary>
		/// Validating constructor that also records the source location, chaining with an error
		/// flag of false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlDataUpdateStatement(Miberia.AnsiSql.AST.SqlUpdateStatement update, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(update) ? update : null)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataUpdateStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlUpdateStatement update)
			: base(ref locationInfo, false)
		{
			this.Update = update;
		}

		/// <summary>
		/// Lets subclasses set the error flag; Update is not assigned.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataUpdateStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text, used by NodeFactory; Update stays null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlDataUpdateStatement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node at a location by passing isError true; Update is not set.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlDataUpdateStatement(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataUpdateStatement(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.DataUpdateStatement;
			}
		}

		/// <summary>
		/// Index 0 is the single valid slot, in step with SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.Update);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<Miberia.AnsiSql.AST.SqlDataUpdateStatement, Miberia.AnsiSql.AST.SqlDataUpdateStatement.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new SqlDataUpdateStatement.NodeFactory());
			}
		}

		/// <summary>
		/// Each optional argument, such as the start, target tables, SET clause and options, is
		/// handed unchanged to Update.Copy with the tracker source. The copy is wrapped in a new
		/// node, which TrackCopy receives with the tracker source before it is returned.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Miberia.AnsiSql.AST.SqlDataUpdateStatement Copy(Miberia.AnsiSql.AST.SqlUpdateStart updateStart = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlUpdateTarget> targetTable = default, Miberia.AnsiSql.AST.SqlUpdateSetClause setClause = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlUpdateOption> updateOptions = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copyNode = SqlEmit.Instance.CreateDataUpdateStatement(this.Update.Copy(updateStart, targetTable, setClause, updateOptions, trackerTokenSource));
			TrackCopy(copyNode, trackerTokenSource);
			return copyNode;
		}

		/// <summary>
		/// Applies the replacer to Update and wraps the outcome in a new node, so the original
		/// stays as it was.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateDataUpdateStatement(ctx.Apply(this.Update));
		}

		/// <summary>
		/// Provides error nodes, which have a null Update, and builders for the generic Factory.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.AnsiSql.AST.SqlDataUpdateStatement, Miberia.AnsiSql.AST.SqlDataUpdateStatement.Builder>
		{
			protected override SqlDataUpdateStatement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlDataUpdateStatement(ref location);
			}

			protected override SqlDataUpdateStatement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlDataUpdateStatement(text);
			}

			public override Miberia.AnsiSql.AST.SqlDataUpdateStatement.Builder CreateBuilder(SqlDataUpdateStatement node)
			{
				return new SqlDataUpdateStatement.Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate and matched by Key.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.AnsiSql.AST.SqlDataUpdateStatement>
		{
			public override long Key
			{
				get
				{
					return SqlDataUpdateStatement.uniqueKey;
				}
			}

			/// <summary>
			/// Writes one child only. CreateObject reads one back, so the two must change together.
			/// </summary>
			protected override void WriteChildren(SqlDataUpdateStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlUpdateStatement>(node.Update);
			}

			/// <summary>
			/// Casts the single object read to SqlUpdateStatement and builds the node without
			/// validating it.
			/// </summary>
			protected override SqlDataUpdateStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlDataUpdateStatement((Miberia.AnsiSql.AST.SqlUpdateStatement)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Editable staging for an update wrapper. The update member holds a finished statement or
		/// a nested builder, and BuildImpl resolves it into a node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.AnsiSql.AST.SqlDataUpdateStatement>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlUpdateStatement> update;

			/// <summary>
			/// Starts from the origin's Update when an origin is given; otherwise the member starts
			/// unset.
			/// </summary>
			public Builder(SqlDataUpdateStatement origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.update.Value = origin.Update;
				}
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.DataUpdateStatement;
				}
			}

			public Miberia.AnsiSql.AST.SqlUpdateStatement Update
			{
				get
				{
					return this.update.Value;
				}
				set
				{
					// Null is refused at assignment, not at build time; this builder is passed as
					// the owner.
					this.update.SetValue(value ?? throw new System.ArgumentNullException("value", "Update value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets a child builder for the update member from the given factory, so the inner
			/// statement can be edited in place. The member is passed by ref so GetBuilder can
			/// store that builder in it.
			/// </summary>
			public TBuilder GetUpdateBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlUpdateStatement where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.update);
			}

			/// <summary>
			/// Convenience overload that supplies SqlUpdateStatement.Factory, cast to the
			/// builder-factory interface.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlUpdateStatement.Builder GetUpdateBuilder()
			{
				return this.GetUpdateBuilder((Zenletia.Common.AST.IBuilderFactory<Miberia.AnsiSql.AST.SqlUpdateStatement, Miberia.AnsiSql.AST.SqlUpdateStatement.Builder>)AST.SqlUpdateStatement.Factory);
			}

			/// <summary>
			/// Stores a child builder in the member in place of a finished statement.
			/// </summary>
			public void SetUpdateBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlUpdateStatement
			{
				this.update.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlUpdateStatement> GetUpdateSlot()
			{
				// The lambda returns the update field by reference, so the proxy works on the
				// builder's own member.
				return CreateMemberProxy<SqlDataUpdateStatement.Builder, Miberia.AnsiSql.AST.SqlUpdateStatement>(this, (SqlDataUpdateStatement.Builder builder) => ref builder.update);
			}

			/// <summary>
			/// An ArgumentNullException from resolving update or from creating the node is rethrown
			/// as the builder's missing-member exception.
			/// </summary>
			protected override SqlDataUpdateStatement BuildImpl()
			{
				try
				{
					return SqlEmit.Instance.DataUpdateStatement(this.update.GetValue());
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
