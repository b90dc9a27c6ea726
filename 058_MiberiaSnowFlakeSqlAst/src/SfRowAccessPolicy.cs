/*
 * Defines the syntax-tree node for a Snowflake ROW ACCESS POLICY clause: an optional WITH, the
 * ROW, ACCESS, POLICY and ON keywords, a policy name and a column list. Nodes are made through
 * constructors that either run MemberValidation or skip it, and the node is exposed to the tree
 * framework as seven numbered slots. The same child order is used by GetSlot, the Serializer and
 * Replace. The nested Builder holds only WITH, the policy name and the columns as editable state;
 * Copy and BuildImpl take the other keywords from the origin node or leave them to SfEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Keyword = Miberia.AnsiSql.AST.Keyword;
using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
using SqlName = Miberia.AnsiSql.AST.SqlName;
using SqlColumnNameList = Miberia.AnsiSql.AST.SqlColumnNameList;
using SqlCompound = Miberia.AnsiSql.AST.SqlCompound;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Represents a <c>ROW ACCESS POLICY</c> clause (with or without <c>WITH</c> prefix)
	/// used in table definitions.
	/// The node contains optional keyword <c>With</c>, keyword <c>Row</c>, keyword <c>Access</c>,
	/// keyword <c>Policy</c>, identifier <c>PolicyName</c>, keyword <c>On</c>, and column name list <c>ColumnNames</c>.
	/// </summary>
	public class SfRowAccessPolicy : SqlCompound,
		Miberia.AnsiSql.AST.ISqlCreateTableOption,
		Miberia.AnsiSql.AST.ISqlCreateTableProperty,
		Miberia.AnsiSql.AST.ISqlDdlOption,
		Miberia.AnsiSql.AST.ISqlViewSpecification
	{
		/// <summary>
		/// Name used for this node kind.
		/// </summary>
		public const string NodeName = "RowAccessPolicy";

		/// <summary>
		/// Empty when the clause has no WITH prefix; stored as Option and not as null, so it is
		/// never checked by MemberValidation.
		/// </summary>
		public readonly Option<SqlKeyword> With;
		public readonly SqlKeyword Row;
		public readonly SqlKeyword Access;
		public readonly SqlKeyword Policy;
		public readonly SqlName PolicyName;
		public readonly SqlKeyword On;
		public readonly SqlColumnNameList ColumnNames;

		/// <summary>
		/// Returns true or throws, so it can be used inside a constructor-chaining expression,
		/// where it runs before the base constructor. It names the first null argument in
		/// declaration order, for example row and access present but policy null gives the
		/// parameter name "Policy".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword row, SqlKeyword access, SqlKeyword policy, SqlName policyName,
			SqlKeyword on, SqlColumnNameList columnNames)
		{
			string message = row is null ? "Row" :
				access is null ? "Access" :
				policy is null ? "Policy" :
				policyName is null ? "PolicyName" :
				on is null ? "On" :
				columnNames is null ? "ColumnNames" : null;
			if (message != null)
			{
				throw new ArgumentNullException(message, $"{nameof(SfRowAccessPolicy)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Reading this field in each constructor forces the class's static initializer, and with
		/// it SfLanguageServices.InitToken, to run before the node is used.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SfLanguageServices.InitToken;

		/// <summary>
		/// Validating constructor: the conditional only ever yields with, because MemberValidation
		/// throws rather than returning false. It then chains to the non-validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfRowAccessPolicy(Option<SqlKeyword> with, SqlKeyword row, SqlKeyword access, SqlKeyword policy, SqlName policyName, SqlKeyword on, SqlColumnNameList columnNames) : this(MemberValidation(row, access, policy, policyName, on, columnNames) ? with : default, row, access, policy, policyName, on, columnNames, 0) { }

		/// <summary>
		/// Same validation as above, but for a node that carries a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfRowAccessPolicy(Option<SqlKeyword> with, SqlKeyword row, SqlKeyword access, SqlKeyword policy, SqlName policyName, SqlKeyword on, SqlColumnNameList columnNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(row, access, policy, policyName, on, columnNames) ? with : default, row, access, policy, policyName, on, columnNames) { }

		/// <summary>
		/// The unused int only tells this overload apart from the validating one; it stores members
		/// as given with no null check. The Serializer and the validating constructor rely on it.
		/// </summary>
		[SuppressMessage("Style", "IDE0060", Justification = "Dummy parameter used to differentiate constructor for dummy nodes.")]
		[ExcludeFromCodeCoverage]
		protected SfRowAccessPolicy(Option<SqlKeyword> with, SqlKeyword row, SqlKeyword access,
				SqlKeyword policy, SqlName policyName, SqlKeyword on, SqlColumnNameList columnNames, int __filler)
			: base(0)
		{
			_ = InitToken;

			this.With = with;
			this.Row = row;
			this.Access = access;
			this.Policy = policy;
			this.PolicyName = policyName;
			this.On = on;
			this.ColumnNames = columnNames;
		}

		/// <summary>
		/// Non-validating constructor for located nodes; passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfRowAccessPolicy(ref LocationInfo locationInfo, Option<SqlKeyword> with, SqlKeyword row,
				SqlKeyword access, SqlKeyword policy, SqlName policyName, SqlKeyword on, SqlColumnNameList columnNames)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			this.With = with;
			this.Row = row;
			this.Access = access;
			this.Policy = policy;
			this.PolicyName = policyName;
			this.On = on;
			this.ColumnNames = columnNames;
		}

		/// <summary>
		/// Creates a node with no members, marked as an error or not by the caller.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfRowAccessPolicy(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node constructor built from raw text; NodeFactory uses it for CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected SfRowAccessPolicy(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always produces an error node at the given location; NodeFactory uses it when parsing
		/// fails.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected SfRowAccessPolicy(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfRowAccessPolicy(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get => SfConstants.RowAccessPolicy; }

		/// <summary>
		/// Slot index follows source order, 0 for WITH through 6 for the column list, and must
		/// match SlotCount. Slot 0 goes through Option.Fill, so an absent WITH is handled by the
		/// Option rather than by slot.Fill.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return With.Fill(ref slot);
				case 1: return slot.Fill(Row);
				case 2: return slot.Fill(Access);
				case 3: return slot.Fill(Policy);
				case 4: return slot.Fill(PolicyName);
				case 5: return slot.Fill(On);
				case 6: return slot.Fill(ColumnNames);
				// Any index outside 0 to 6 throws.
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get => 7; }

		/// <summary>
		/// Created on first access of Factory and then reused.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SfRowAccessPolicy, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfRowAccessPolicy, Builder>
		{
			protected override SfRowAccessPolicy CreateErrorNode(ref LocationInfo location)
			{
				return new SfRowAccessPolicy(ref location);
			}

			protected override SfRowAccessPolicy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfRowAccessPolicy(text);
			}

			public override SfRowAccessPolicy.Builder CreateBuilder(SfRowAccessPolicy node)
			{
				return new SfRowAccessPolicy.Builder(node);
			}
		}

		/// <summary>
		/// Key that ties serialized data to this node type's Serializer.
		/// </summary>
		private const long uniqueKey = 639276724023068902;

		/// <summary>
		/// Discovered through MEF export as a serializer delegate. WriteChildren and CreateObject
		/// must keep the same order, WITH first and columns last, or reading would cast children to
		/// the wrong types.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfRowAccessPolicy>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SfRowAccessPolicy node, SerializerContext ctx)
			{
				node.With.Serialize(ctx);
				ctx.Write(node.Row);
				ctx.Write(node.Access);
				ctx.Write(node.Policy);
				ctx.Write(node.PolicyName);
				ctx.Write(node.On);
				ctx.Write(node.ColumnNames);
			}

			protected override SfRowAccessPolicy CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized children are not re-checked for
				// null.
				return new SfRowAccessPolicy(
				Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlName)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlColumnNameList)ctx.Read(),
				0
				);
			}
		}

		/// <summary>
		/// Builder class for <see cref="SfRowAccessPolicy"/> compound AST node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SfRowAccessPolicy>
		{
			/// <summary>
			/// Null means "keep the origin's WITH" when copying; true adds WITH and false removes
			/// it, as interpreted by Copy.
			/// </summary>
			private bool? with;
			private Member<SqlName> policyName;
			private Member<SqlColumnNameList> columnNames;

			public Builder(SfRowAccessPolicy origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Only a present WITH is recorded, as true. An absent WITH leaves the field
					// null, which Copy treats as keeping the origin's empty value, so the result
					// is the same.
					if (origin.With.HasValue) { this.with = origin.With.HasValue; }
					policyName.Value = origin.PolicyName;
					columnNames.Value = origin.ColumnNames;
				}
			}

			public override int TypeId { get => SfConstants.RowAccessPolicy; }

			/// <summary>
			/// Gets or sets whether the policy clause includes a <c>WITH</c> prefix.
			/// </summary>
			public bool? With
			{
				get { return with; }
				set { with = value; SetModified(); }
			}

			/// <summary>
			/// Gets or sets the policy name (scalar data name). Can't be <c>null</c>.
			/// </summary>
			public SqlName PolicyName
			{
				get { return policyName.Value; }
				// Rejects null at once, so a builder can't be given an empty policy name.
				set { policyName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(PolicyName)} value can't be null."), this); }
			}

			/// <summary>
			/// Returns a builder for a <see cref="SqlName">PolicyName</see> node.
			/// </summary>
			public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref policyName);
			}

			/// <summary>
			/// Sets the builder for the <see cref="SqlName">PolicyName</see> node.
			/// </summary>
			public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{ policyName.SetBuilder(builder, this); }

			/// <summary>
			/// Provides access to a member proxy allowing the manipulation of the child node's builder directly from the containing parent builder.
			/// </summary>
			public MemberProxy<SqlName> GetPolicyNameSlot()
			{
				// The static lambda returns a ref to the builder's own field, so the proxy edits
				// this builder's member in place.
				return CreateMemberProxy<Builder, SqlName>(this, static (Builder builder) => ref builder.policyName);
			}

			/// <summary>
			/// Gets or sets the list of columns referenced by the row access policy. Can't be <c>null</c>.
			/// </summary>
			public SqlColumnNameList ColumnNames
			{
				get { return columnNames.Value; }
				set { columnNames.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnNames)} value can't be null."), this); }
			}

			/// <summary>
			/// Returns a builder for a <see cref="SqlColumnNameList">ColumnNames</see> node.
			/// </summary>
			public TBuilder GetColumnNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlColumnNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref columnNames);
			}

			/// <summary>
			/// Returns a builder for a <see cref="SqlColumnNameList">ColumnNames</see> node.
			/// </summary>
			public SqlColumnNameList.Builder GetColumnNamesBuilder()
			{
				// Convenience overload that uses the standard SqlColumnNameList factory.
				return GetColumnNamesBuilder(Miberia.AnsiSql.AST.SqlColumnNameList.Factory);
			}

			/// <summary>
			/// Sets the builder for the <see cref="SqlColumnNameList">ColumnNames</see> node.
			/// </summary>
			public void SetColumnNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList
			{ columnNames.SetBuilder(builder, this); }

			/// <summary>
			/// Provides access to a member proxy allowing the manipulation of the child node's builder directly from the containing parent builder.
			/// </summary>
			public MemberProxy<SqlColumnNameList> GetColumnNamesSlot()
			{
				return CreateMemberProxy<Builder, SqlColumnNameList>(this, static (Builder builder) => ref builder.columnNames);
			}

			/// <summary>
			/// With an origin, unchanged members come from the origin through Copy. Without one,
			/// SfEmit builds a new node, and a missing member such as an unset PolicyName surfaces
			/// as an ArgumentNullException. That exception is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override SfRowAccessPolicy BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						with: this.With,
						policyName: policyName.GetValue(),
						columnNames: columnNames.Builder?.Build() ?? ColumnNames,
						trackerTokenSource: CopyTrackerToken
					);
				}

				try
				{
					return SfEmit.Instance.RowAccessPolicy(
						policyName: policyName.GetValue(),
						with: this.With,
						columnNames: columnNames.Builder?.Build() ?? ColumnNames,
						comments: Comments
					);
				}
				catch (ArgumentNullException ex)
				{ throw GetMissingMemberException(ex); }
			}
		}

		/// <summary>
		/// Null arguments keep the current values. For with, null keeps this.With, true makes a
		/// WITH keyword and false makes it empty. For example, Copy(with: false) on "WITH ROW
		/// ACCESS POLICY p ON (c)" yields the clause without WITH. ROW, ACCESS, POLICY and ON are
		/// always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfRowAccessPolicy Copy(
			bool? with = default, SqlName policyName = default, SqlColumnNameList columnNames = default,
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			SfRowAccessPolicy copy = SfEmit.Instance.CreateRowAccessPolicy(
				with: with.HasValue ? (with.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : Option.Empty) : this.With,
				row: Row,
				access: Access,
				policy: Policy,
				policyName: policyName ?? PolicyName,
				on: On,
				columnNames: columnNames ?? ColumnNames
			);
			// Records the copy with the tracker source, if any, before it is returned.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with each child passed through the replacer context, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateRowAccessPolicy(
				with: ctx.Apply(this.With),
				row: ctx.Apply(Row),
				access: ctx.Apply(Access),
				policy: ctx.Apply(Policy),
				policyName: ctx.Apply(PolicyName),
				on: ctx.Apply(On),
				columnNames: ctx.Apply(ColumnNames));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;
	}
}
