/*
 * Represents a statement that drops a table function as an immutable syntax node with five
 * children: the drop, table and function keywords, an optional if-exists clause and the function
 * name. The internal constructors check the required members with MemberValidation and then pass
 * to protected constructors that only store fields. Error-node constructors store no members at
 * all. GetSlot, the serializer's write step and its read step all use the same fixed child order.
 * Nodes are never changed in place: Copy, Replace and the nested Builder each return a new node
 * created through BQEmit.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// AST node type granting ability to drop an existing table function with given name.
	/// </summary>
	/// <seealso cref="BQEmit.CreateDropTableFunction"/>
	/// <seealso cref="BQEmit.DropTableFunction(SqlName, Option&lt;SqlIfNotExists&gt;, Comments)"/>
	[Miberia.Assessment.AssessmentMode.Attributes.Category("DDL")]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("DROP FUNCTION")]
	public class BQDropTableFunction : SqlDropStatement, ISqlCodeUnit
	{
		public readonly SqlKeyword Drop;

		public readonly SqlKeyword Table;

		public readonly SqlKeyword Function;

		/// <summary>
		/// Optional clause; when it is absent, HasIfExists is false and slot 3 is filled through
		/// the Option itself rather than with a node.
		/// </summary>
		public readonly Option<SqlIfNotExists> IfExists;

		public readonly SqlName FunctionName;

		public const string NodeName = "DropTableFunction";

		/// <summary>
		/// Set in the static constructor from BQLanguageServices.InitToken, so first use of this
		/// type also reads that class's static state; every constructor reads it again and discards
		/// the value.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;

		/// <summary>
		/// Created on the first read of Factory and reused by later reads.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key so that serialized data can be matched back to this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723730094233L;

		public string CodeUnitCategory => "FUNCTION";
		/// <summary>
		/// Yields exactly one name, the dropped function's name.
		/// </summary>
		public override IEnumerable<ISqlName> GetObjectNames()
		{
            yield return FunctionName;
		}
		public override ElementKind GetElementKind()
		{
			return ElementKind.DropFunction;
		}

		public override bool HasIfExists => IfExists.HasValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="BQDropTableFunction"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQDropTableFunction(SqlKeyword drop, SqlKeyword table, SqlKeyword function, Option<SqlIfNotExists> ifExists, SqlName functionName)
			: this(MemberValidation(drop, table, function, functionName) ? drop : null, table, function, ifExists, functionName, 0)
		{
		}

		/// <summary>
		/// Checks drop, table, function and functionName in that order and throws
		/// ArgumentNullException naming the first null one, for example "Table" when only table is
		/// null. IfExists is not checked because an absent Option is allowed. It returns true so
		/// that it can run inside the constructor initializer `? drop : null`; the null branch is
		/// never reached because a failure throws instead.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, SqlKeyword table, SqlKeyword function, SqlName functionName)
		{
			string memberName = drop == null ? "Drop" : table == null ? "Table" : function == null ? "Function" : functionName == null ? "FunctionName" : null;
			if (memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "BQDropTableFunction must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQDropTableFunction"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQDropTableFunction(SqlKeyword drop, SqlKeyword table, SqlKeyword function, Option<SqlIfNotExists> ifExists, SqlName functionName, int __filler)
			: base(0)
		{
			// This constructor does no null checks. The trailing int only selects this overload,
			// and Serializer.CreateObject calls it directly, so deserialized nodes skip
			// MemberValidation.
			_ = InitToken;
			this.Drop = drop;
			this.Table = table;
			this.Function = function;
			this.IfExists = ifExists;
			this.FunctionName = functionName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQDropTableFunction"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal BQDropTableFunction(SqlKeyword drop, SqlKeyword table, SqlKeyword function, Option<SqlIfNotExists> ifExists, SqlName functionName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, table, function, functionName) ? drop : null, table, function, ifExists, functionName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQDropTableFunction"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQDropTableFunction(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword table, SqlKeyword function, Option<SqlIfNotExists> ifExists, SqlName functionName)
			: base(ref locationInfo, isError: false)
		{
			// The node takes its source location and is marked as not an error (isError false).
			_ = InitToken;
			this.Drop = drop;
			this.Table = table;
			this.Function = function;
			this.IfExists = ifExists;
			this.FunctionName = functionName;
		}

		/// <summary>
		/// Creates the error node for BQDropTableFunction.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQDropTableFunction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			// Error node: every member field stays null and IfExists keeps its default value.
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQDropTableFunction"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQDropTableFunction(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQDropTableFunction"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal BQDropTableFunction(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			// Location-only overload that always builds an error node, as
			// NodeFactory.CreateErrorNode does.
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BQDropTableFunction"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQDropTableFunction(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Gets the id of this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return BQConstants.DropTableFunction;
			}
		}

		/// <summary>
		/// Returns the child at <paramref name="index"/> position.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{

			// The indexes 0 to 4 must stay in step with SlotCount and with the order used by
			// Serializer.WriteChildren and Serializer.CreateObject; any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(Drop);
				case 1: return slot.Fill(Table);
				case 2: return slot.Fill(Function);
				case 3: return IfExists.Fill(ref slot);
				case 4: return slot.Fill(FunctionName);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Gets the number of children this <see cref="BQDropTableFunction"/> instance has.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must equal the number of cases handled in GetSlot.
				return 5;
			}
		}

		/// <summary>
		/// Gets the Factory of this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<BQDropTableFunction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Copies this <see cref="BQDropTableFunction"/> instance with the new values for the provided members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public BQDropTableFunction Copy(Option<SqlIfNotExists>? ifExists = null, SqlName functionName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Drop, Table and Function are always taken from this node. A null argument keeps the
			// current value, while an Option without a value replaces IfExists with an absent
			// clause.
			var result = BQEmit.Instance.CreateDropTableFunction(Drop, Table, Function, ifExists ?? IfExists, functionName ?? FunctionName);
			// Links the new node to the optional token source so that the copy can be traced back
			// to this node.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Replaces the children of this instance with new instances using the give ReplacerContext ctx.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Unlike Copy, every child passes through ctx, the keywords included, and the result
			// is rebuilt through the same emit call.
			return BQEmit.Instance.CreateDropTableFunction(ctx.Apply(Drop), ctx.Apply(Table), ctx.Apply(Function), ctx.Apply(IfExists), ctx.Apply(FunctionName));
		}

		/// <summary>
		/// Gets the <see cref="LanguageServices" /> instance responsible for this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return BQLanguageServices.Instance;
			}
		}

		static BQDropTableFunction()
		{
			InitToken = BQLanguageServices.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQDropTableFunction, BQDropTableFunction.Builder>
		{
			protected override BQDropTableFunction CreateErrorNode(ref LocationInfo location)
			{
				// Error nodes made by the shared factory go through the error-only constructors
				// and carry no children.
				return new BQDropTableFunction(ref location);
			}

			protected override BQDropTableFunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQDropTableFunction(text);
			}

			public override BQDropTableFunction.Builder CreateBuilder(BQDropTableFunction node)
			{
				return new BQDropTableFunction.Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "ctx", Justification = "False positive. CompundSerializer.Write already takes care of this.")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQDropTableFunction>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(BQDropTableFunction node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Writes the children in slot order; CreateObject reads them back in exactly this
				// order, so both must change together.
				ctx.Write(node.Drop);
				ctx.Write(node.Table);
				ctx.Write(node.Function);
				node.IfExists.Serialize(ctx);
				ctx.Write(node.FunctionName);
			}

			protected override BQDropTableFunction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The casts assume the stream holds the types written by WriteChildren in that
				// order.
				return new BQDropTableFunction((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Represents a builder for non-terminal node <see cref="BQDropTableFunction"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQDropTableFunction>
		{
			/// <summary>
			/// Each member holds either a finished node or a nested builder; BuildImpl prefers the
			/// builder's output when one is set.
			/// </summary>
			BaseBuilder.Member<SqlIfNotExists> ifExists;

			BaseBuilder.Member<SqlName> functionName;

			public Builder(BQDropTableFunction origin = null)
				: base(origin)
			{
				// Copies the origin's members so that unchanged members survive a build. ifExists
				// is set only when present, so an absent clause stays unset.
				if (origin != null)
				{
					if (origin.IfExists.HasValue)
					{
						this.ifExists.Value = origin.IfExists.Value;
					}
					this.functionName.Value = origin.FunctionName;
				}
			}

			public override int TypeId { get { return BQConstants.DropTableFunction; } }

			public SqlIfNotExists IfExists
			{
				get { return ifExists.Value; }
				set { ifExists.SetValue(value, this); }
			}

			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
			}

			public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlIfNotExists
			{
				ifExists.SetBuilder(builder, this);
			}

			public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
			{
				return CreateMemberProxy(this, (BQDropTableFunction.Builder builder) => ref builder.ifExists);
			}

			public SqlName FunctionName
			{
				get { return functionName.Value; }
				// A null name is rejected here at once rather than later during the build.
				set { functionName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "FunctionName value can't be null."), this); }
			}

			public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref functionName);
			}

			public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				functionName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetFunctionNameSlot()
			{
				return CreateMemberProxy(this, (BQDropTableFunction.Builder builder) => ref builder.functionName);
			}

			protected override BQDropTableFunction BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the build goes through Copy, so the origin's keywords are
					// kept and only ifExists and functionName can change.
					return Origin.Copy(ifExists: Option.New(ifExists.Builder?.Build() ?? ifExists.Value), functionName: functionName.GetValue(), CopyTrackerToken);
				}

				try
				{
					// Without an origin, only the name, the if-exists value and the comments are
					// passed; the builder never supplies keywords. An ArgumentNullException from a
					// missing member, such as an unset function name, is rethrown through
					// GetMissingMemberException.
					return BQEmit.Instance.DropTableFunction(functionName.GetValue(), ifExists.Builder?.Build() ?? ifExists.Value, this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
