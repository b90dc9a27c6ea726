/*
 * Wraps one required INSERT statement as a data change node in the SQL syntax tree. Nodes come
 * from the validating internal constructors, the lazily created Factory, the nested Builder or the
 * Serializer, and each of these stores the single child in the readonly Insert field. GetSlot and
 * SlotCount expose that child to tree walkers as slot 0. Copy and Replace never mutate a node;
 * they rebuild one through SqlEmit.Instance around a copied or replaced child. Error nodes come
 * from the constructors taking a location, text or atom, and these leave Insert unset.
 */
using System;

namespace Miberia.AnsiSql.AST
{
	public class SqlDataInsertStatement : Miberia.AnsiSql.AST.SqlDataChangeStatement
	{
		/// <summary>
		/// The only child. It is readonly, so a changed node must be made through Copy, Replace or
		/// the Builder. It is null on error nodes, because their constructors never assign it.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlInsertStatement Insert;

		public const string NodeName = "DataInsertStatement";

		/// <summary>
		/// Filled by the Factory getter on first read and reused on every later read.
		/// </summary>
		private static SqlDataInsertStatement.NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key so the serializer can tell this node type apart from the
		/// others.
		/// </summary>
		private const long uniqueKey = 639276723485832385L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes insert
		/// on and the null branch is never taken. The extra 0 only picks the protected overload
		/// that assigns the field.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlDataInsertStatement(Miberia.AnsiSql.AST.SqlInsertStatement insert)
			: this(MemberValidation(insert) ? insert : null, 0)
		{
		}

		/// <summary>
		/// Names the missing member ("Insert") in the ArgumentNullException. It returns bool so
		/// that it can run inside a constructor initializer, before the chained constructor.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlInsertStatement insert)
		{
			string missingMemberName = (insert == null ? "Insert" : null);
			if (missingMemberName != null)
			{
				throw new System.ArgumentNullException(missingMemberName, "SqlDataInsertStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns without any check; __filler exists only to tell this overload apart from the
		/// internal one. Serializer.CreateObject also calls it, so a child read from the stream
		/// skips MemberValidation.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataInsertStatement(Miberia.AnsiSql.AST.SqlInsertStatement insert, int __filler)
			: base(0)
		{
			this.Insert = insert;
		}

		/// <summary>
		/// Validates the same way as the plain constructor, then chains with the location and an
		/// error flag of false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlDataInsertStatement(Miberia.AnsiSql.AST.SqlInsertStatement insert, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(insert) ? insert : null)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataInsertStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlInsertStatement insert)
			: base(ref locationInfo, false)
		{
			this.Insert = insert;
		}

		/// <summary>
		/// Lets subclasses pick the error flag; Insert stays null here.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataInsertStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node holding raw text instead of a parsed insert; NodeFactory uses it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlDataInsertStatement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node at a location by passing isError true; Insert is not set.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlDataInsertStatement(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataInsertStatement(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.DataInsertStatement;
			}
		}

		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
		/// ArgumentException. The two must change together if a child is added.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.Insert);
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
		public static Zenletia.Common.AST.Factory<Miberia.AnsiSql.AST.SqlDataInsertStatement, Miberia.AnsiSql.AST.SqlDataInsertStatement.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new SqlDataInsertStatement.NodeFactory());
			}
		}

		/// <summary>
		/// Each optional argument is passed unchanged to Insert.Copy together with the tracker
		/// source. The copied child is wrapped in a new node, and that node is handed to TrackCopy
		/// before it is returned.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Miberia.AnsiSql.AST.SqlDataInsertStatement Copy(Miberia.AnsiSql.AST.SqlInsertStatementStart insertStart = default, Miberia.AnsiSql.AST.SqlInsertStatementBody body = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copyNode = SqlEmit.Instance.CreateDataInsertStatement(this.Insert.Copy(insertStart, body, trackerTokenSource));
			TrackCopy(copyNode, trackerTokenSource);
			return copyNode;
		}

		/// <summary>
		/// Runs the replacer on the child and wraps the result in a new node, leaving this node
		/// untouched.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateDataInsertStatement(ctx.Apply(this.Insert));
		}

		/// <summary>
		/// Supplies the generic Factory with error nodes and builders. Both error overloads yield
		/// nodes whose Insert is null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.AnsiSql.AST.SqlDataInsertStatement, Miberia.AnsiSql.AST.SqlDataInsertStatement.Builder>
		{
			protected override SqlDataInsertStatement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlDataInsertStatement(ref location);
			}

			protected override SqlDataInsertStatement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlDataInsertStatement(text);
			}

			public override Miberia.AnsiSql.AST.SqlDataInsertStatement.Builder CreateBuilder(SqlDataInsertStatement node)
			{
				return new SqlDataInsertStatement.Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so it can be discovered and matched by
		/// Key.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.AnsiSql.AST.SqlDataInsertStatement>
		{
			public override long Key
			{
				get
				{
					return SqlDataInsertStatement.uniqueKey;
				}
			}

			/// <summary>
			/// Writes exactly one child. CreateObject must read back the same number of children in
			/// the same order.
			/// </summary>
			protected override void WriteChildren(SqlDataInsertStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlInsertStatement>(node.Insert);
			}

			protected override SqlDataInsertStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlDataInsertStatement((Miberia.AnsiSql.AST.SqlInsertStatement)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Holds a node while it is being edited. The insert member holds either a finished
		/// statement or a child builder, and BuildImpl turns it into a new node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.AnsiSql.AST.SqlDataInsertStatement>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlInsertStatement> insert;

			/// <summary>
			/// With an origin, the member starts from that node's Insert. Without one, the member
			/// starts unset.
			/// </summary>
			public Builder(SqlDataInsertStatement origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.insert.Value = origin.Insert;
				}
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.DataInsertStatement;
				}
			}

			public Miberia.AnsiSql.AST.SqlInsertStatement Insert
			{
				get
				{
					return this.insert.Value;
				}
				set
				{
					// Null is rejected here, at assignment, rather than later at build time; this
					// builder is passed as the owner.
					this.insert.SetValue(value ?? throw new System.ArgumentNullException("value", "Insert value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets a child builder for the insert member from the given factory, so the inner
			/// statement can be edited in place. The member is passed by ref so GetBuilder can
			/// store that builder in it.
			/// </summary>
			public TBuilder GetInsertBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlInsertStatement where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.insert);
			}

			/// <summary>
			/// Stores a child builder in the member in place of a finished statement.
			/// </summary>
			public void SetInsertBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlInsertStatement
			{
				this.insert.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlInsertStatement> GetInsertSlot()
			{
				// The lambda returns the insert member by reference, so the proxy works on the
				// field itself.
				return CreateMemberProxy<SqlDataInsertStatement.Builder, Miberia.AnsiSql.AST.SqlInsertStatement>(this, (SqlDataInsertStatement.Builder builder) => ref builder.insert);
			}

			/// <summary>
			/// Any ArgumentNullException raised while resolving the member or creating the node is
			/// rethrown as this builder's missing-member exception.
			/// </summary>
			protected override SqlDataInsertStatement BuildImpl()
			{
				try
				{
					return SqlEmit.Instance.DataInsertStatement(this.insert.GetValue());
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
