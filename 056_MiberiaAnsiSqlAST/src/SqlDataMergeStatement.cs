/*
 * Wraps one required MERGE statement as a data change node in the SQL syntax tree, following the
 * same pattern as the other data change wrappers. Construction paths are the validating internal
 * constructors, the cached Factory, the Builder and the MEF-exported Serializer, and each of them
 * sets the readonly Merge field. Tree walkers see Merge as slot 0. Copy and Replace return new
 * nodes built by SqlEmit.Instance. The constructors for error nodes record a location, text or
 * atom and leave Merge null, so code reading Merge must allow for that.
 */
using System;

namespace Miberia.AnsiSql.AST
{
	public class SqlDataMergeStatement : Miberia.AnsiSql.AST.SqlDataChangeStatement
	{
		/// <summary>
		/// The only child. It is readonly after construction and null on error nodes.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlMergeStatement Merge;

		public const string NodeName = "DataMergeStatement";

		/// <summary>
		/// Created lazily by the Factory getter and shared after that.
		/// </summary>
		private static SqlDataMergeStatement.NodeFactory factory;

		/// <summary>
		/// Serializer.Key returns this value to identify the merge wrapper among the serialized
		/// node types.
		/// </summary>
		private const long uniqueKey = 639276723485833705L;

		/// <summary>
		/// MemberValidation throws on null and otherwise returns true, so merge always reaches the
		/// assigning constructor unchanged. The 0 only selects that overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlDataMergeStatement(Miberia.AnsiSql.AST.SqlMergeStatement merge)
			: this(MemberValidation(merge) ? merge : null, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException with parameter name "Merge" on null. The bool result lets
		/// it run inside a constructor initializer.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlMergeStatement merge)
		{
			string missingMemberName = (merge == null ? "Merge" : null);
			if (missingMemberName != null)
			{
				throw new System.ArgumentNullException(missingMemberName, "SqlDataMergeStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns with no null check; __filler only separates this overload from the internal one.
		/// Serializer.CreateObject relies on it, so deserialized children skip MemberValidation.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataMergeStatement(Miberia.AnsiSql.AST.SqlMergeStatement merge, int __filler)
			: base(0)
		{
			this.Merge = merge;
		}

		/// <summary>
		/// Validates like the plain constructor, but also keeps the source location and passes an
		/// error flag of false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlDataMergeStatement(Miberia.AnsiSql.AST.SqlMergeStatement merge, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(merge) ? merge : null)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataMergeStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlMergeStatement merge)
			: base(ref locationInfo, false)
		{
			this.Merge = merge;
		}

		/// <summary>
		/// Gives subclasses control of the error flag; Merge is left unset.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataMergeStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text, used by NodeFactory; Merge stays null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlDataMergeStatement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node at a location by passing isError true; Merge is not set.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlDataMergeStatement(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlDataMergeStatement(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.DataMergeStatement;
			}
		}

		/// <summary>
		/// Only index 0 maps to a child, matching SlotCount of 1; any other index throws
		/// ArgumentException. Adding a child means updating both members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.Merge);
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
		public static Zenletia.Common.AST.Factory<Miberia.AnsiSql.AST.SqlDataMergeStatement, Miberia.AnsiSql.AST.SqlDataMergeStatement.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new SqlDataMergeStatement.NodeFactory());
			}
		}

		/// <summary>
		/// Each optional argument, including the nullable into flag and the optional correlation
		/// name, goes to Merge.Copy as is. The copied statement is wrapped in a new node, which
		/// TrackCopy receives with the tracker source before it is returned.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Miberia.AnsiSql.AST.SqlDataMergeStatement Copy(bool? into = default, Miberia.AnsiSql.AST.SqlMergeTarget target = default, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName>? asCorrelationName = default, Miberia.AnsiSql.AST.SqlMergeUsing mergeUsing = default, Miberia.AnsiSql.AST.SqlExpr searchCondition = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlMergeMatchOperation> mergeOperation = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copyNode = SqlEmit.Instance.CreateDataMergeStatement(this.Merge.Copy(into, target, asCorrelationName, mergeUsing, searchCondition, mergeOperation, trackerTokenSource));
			TrackCopy(copyNode, trackerTokenSource);
			return copyNode;
		}

		/// <summary>
		/// Applies the replacer to Merge and wraps the result in a fresh node. This node is not
		/// changed.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateDataMergeStatement(ctx.Apply(this.Merge));
		}

		/// <summary>
		/// Feeds the generic Factory with error nodes, whose Merge is null, and with builders
		/// seeded from an existing node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.AnsiSql.AST.SqlDataMergeStatement, Miberia.AnsiSql.AST.SqlDataMergeStatement.Builder>
		{
			protected override SqlDataMergeStatement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlDataMergeStatement(ref location);
			}

			protected override SqlDataMergeStatement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlDataMergeStatement(text);
			}

			public override Miberia.AnsiSql.AST.SqlDataMergeStatement.Builder CreateBuilder(SqlDataMergeStatement node)
			{
				return new SqlDataMergeStatement.Builder(node);
			}
		}

		/// <summary>
		/// MEF exports this as an ISerializerDelegate; Key ties it to uniqueKey.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.AnsiSql.AST.SqlDataMergeStatement>
		{
			public override long Key
			{
				get
				{
					return SqlDataMergeStatement.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the single child. CreateObject reads exactly one object back, so both sides
			/// must stay in step.
			/// </summary>
			protected override void WriteChildren(SqlDataMergeStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlMergeStatement>(node.Merge);
			}

			/// <summary>
			/// Casts the one object read to SqlMergeStatement and uses the unvalidated constructor.
			/// </summary>
			protected override SqlDataMergeStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlDataMergeStatement((Miberia.AnsiSql.AST.SqlMergeStatement)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Staging area for a merge wrapper. Its merge member holds either a finished statement or
		/// a nested builder until BuildImpl resolves it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.AnsiSql.AST.SqlDataMergeStatement>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlMergeStatement> merge;

			/// <summary>
			/// Copies Merge from the origin when one is given; otherwise the member starts unset.
			/// </summary>
			public Builder(SqlDataMergeStatement origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.merge.Value = origin.Merge;
				}
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.DataMergeStatement;
				}
			}

			public Miberia.AnsiSql.AST.SqlMergeStatement Merge
			{
				get
				{
					return this.merge.Value;
				}
				set
				{
					// Rejects null at assignment instead of at build time; this builder is passed
					// as the owner of the new value.
					this.merge.SetValue(value ?? throw new System.ArgumentNullException("value", "Merge value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets a child builder for the merge member from the given factory, so the inner
			/// statement can be edited in place. The member is passed by ref so GetBuilder can
			/// store that builder in it.
			/// </summary>
			public TBuilder GetMergeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlMergeStatement where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.merge);
			}

			/// <summary>
			/// Shortcut that passes SqlMergeStatement.Factory, cast to the builder-factory
			/// interface, to the generic overload above.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlMergeStatement.Builder GetMergeBuilder()
			{
				return this.GetMergeBuilder((Zenletia.Common.AST.IBuilderFactory<Miberia.AnsiSql.AST.SqlMergeStatement, Miberia.AnsiSql.AST.SqlMergeStatement.Builder>)AST.SqlMergeStatement.Factory);
			}

			/// <summary>
			/// Puts a child builder into the member instead of a finished statement.
			/// </summary>
			public void SetMergeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlMergeStatement
			{
				this.merge.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlMergeStatement> GetMergeSlot()
			{
				// The ref-returning lambda gives the proxy direct access to the merge field of the
				// builder it is handed.
				return CreateMemberProxy<SqlDataMergeStatement.Builder, Miberia.AnsiSql.AST.SqlMergeStatement>(this, (SqlDataMergeStatement.Builder builder) => ref builder.merge);
			}

			/// <summary>
			/// An ArgumentNullException from resolving merge or creating the node becomes the
			/// builder's missing-member exception, naming what was left unset.
			/// </summary>
			protected override SqlDataMergeStatement BuildImpl()
			{
				try
				{
					return SqlEmit.Instance.DataMergeStatement(this.merge.GetValue());
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
