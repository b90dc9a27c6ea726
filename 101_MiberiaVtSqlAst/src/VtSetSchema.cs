/*
 * Models an ALTER TABLE SET action that holds a SCHEMA keyword node and a schema name, as a
 * compound node with two child slots. Nodes are created through VtEmit, Copy, Replace, the
 * serializer or the nested Builder. The validating constructors reject null children, and the
 * constructors with a trailing int filler skip the check. Only the schema name can be changed
 * through the builder and Copy; the keyword node is reused as it is or supplied by the emitter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	public class VtSetSchema : VtAlterTableSetAction
	{
		/// <summary>
		/// Created on first access to Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Slot 0, the keyword node; it is kept as given and cannot be changed through the builder
		/// or Copy.
		/// </summary>
		public readonly SqlKeyword Schema;
		/// <summary>
		/// Slot 1, the schema name.
		/// </summary>
		public readonly SqlName SchemaName;

		public const string NodeName = "SetSchema";

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtSetSchema, Builder>
		{
			protected override VtSetSchema CreateErrorNode(ref LocationInfo location)
			{
				return new VtSetSchema(ref location);
			}

			protected override VtSetSchema CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtSetSchema(text);
			}

			/// <inheritdoc/>
			public override Builder CreateBuilder(VtSetSchema node)
			{
				return new Builder(node);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtSetSchema>
		{
		
			/// <inheritdoc/>
			public override long Key => uniqueKey;
		
			/// <inheritdoc/>
			protected override void WriteChildren(VtSetSchema node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject: keyword first, then
				// schema name.
				ctx.Write(node.Schema);
				ctx.Write(node.SchemaName);
			}
		
			/// <inheritdoc/>
			protected override VtSetSchema CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so children read from storage are not null-checked.
				return new VtSetSchema((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<VtSetSchema>
		{
			/// <summary>
			/// The builder tracks only the schema name; no member for the Schema keyword exists
			/// here.
			/// </summary>
			private BaseBuilder.Member<SqlName> schemaName = new BaseBuilder.Member<SqlName>();


			/// <inheritdoc/>
			public Builder(VtSetSchema origin = default(VtSetSchema)): base(origin)
			{
				if (origin != null)
				{
					schemaName.Value = origin.SchemaName;
				}
			}

			/// <inheritdoc/>
			public override int TypeId => VtConstants.SetSchema;


			/// <summary>Represent the SchemaName member of the node's builder.</summary>
			public SqlName SchemaName
			{
				get => schemaName.Value;
				set
				{
					// Null is rejected in the setter, so a missing name fails here and not during
					// the build.
					schemaName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SchemaName value can't be null."), this);
				}
			}
			
			public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref schemaName);
			}

			public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				schemaName.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetSchemaNameSlot()
			{
				// Exposes the schemaName member by reference so a proxy can read or replace it.
				return CreateMemberProxy(this, static member => ref member.schemaName);
			}

			/// <inheritdoc/>
			protected override VtSetSchema BuildImpl()
			{
				// With an origin, Copy rebuilds the node and keeps its Schema keyword. Without
				// one, the emitter gets only the schema name and comments, and a null member
				// becomes a missing-member exception.
				if (Origin != null)
				{
					return Origin.Copy(
						trackerTokenSource: CopyTrackerToken,
						schemaName: schemaName.GetValue());
				}

				try
				{
					return VtEmit.Instance.SetSchema(schemaName.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		
		
		
		private const long uniqueKey = 639276723730545736L;

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal VtSetSchema(SqlKeyword schema, SqlName schemaName)
			: this(MemberValidation(schema, schemaName) ? schema : null, schemaName, 0) // Forward to protected constructor
		{ }

		/// <summary>
		/// Throws for the first null child or returns true. The internal constructors use it inside
		/// a ternary so validation runs before chaining, and true always forwards the keyword
		/// unchanged. With both children null, the exception names Schema, since Schema is checked
		/// first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword schema, SqlName schemaName)
		{
			string argName =
				schema == null ? "Schema" :
				schemaName == null ? "SchemaName" :
				null;

			if (argName != null) {
				throw new ArgumentNullException(argName, "VtSetSchema must not contain null members.");
			}

			return true;
		}

		/// <exclude/>
		/// <param name="__filler">Unused; selects the non-validating constructor.</param>
		[ExcludeFromCodeCoverage]
		protected VtSetSchema(SqlKeyword schema, SqlName schemaName, int __filler)
			: base(0)
		{
			Schema = schema;
			SchemaName = schemaName;
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal VtSetSchema(SqlKeyword schema, SqlName schemaName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(schema, schemaName) ? schema : null, schemaName) // Forward to protected constructor
		{ }
		
		[ExcludeFromCodeCoverage]
		protected VtSetSchema(ref LocationInfo locationInfo, SqlKeyword schema, SqlName schemaName)
			: base(ref locationInfo, isError: false)
		{
			Schema = schema;
			SchemaName = schemaName;
		}
		
		[ExcludeFromCodeCoverage]
		protected VtSetSchema(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected internal VtSetSchema(Sequence<PlainAtom> text) : base(text)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected internal VtSetSchema(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected VtSetSchema(PlainAtom node) : base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.SetSchema;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Schema and slot 1 is SchemaName; any other index throws, which matches
			// SlotCount of 2.
			if (index == 0)
			{
				return slot.Fill(Schema);
			}
			if (index == 1)
			{
				return slot.Fill(SchemaName);
			}
			throw new ArgumentException("Index out of bounds");
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<VtSetSchema, Builder> Factory
		{
			get => factory ?? (factory = new NodeFactory());
		}

		/// <returns>A copy of this AST, changing the specified properties.</returns>
		/// <param name="schemaName">The new value for the `SchemaName´ property.</param>
		[ExcludeFromCodeCoverage]
		public VtSetSchema Copy(
			SqlName schemaName = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The Schema node is always carried over, and a null schemaName keeps the current
			// name, so Copy() with no arguments yields an equal node that is still a separate
			// copy.
			var copy = VtEmit.Instance.CreateSetSchema(
				Schema,
				schemaName ?? SchemaName);
			// Records the copy against the tracker source, which may be null.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to both children, the keyword included, even though Copy never
			// changes it.
			return VtEmit.Instance.CreateSetSchema(
				schema: ctx.Apply(Schema),
				schemaName: ctx.Apply(SchemaName));
		}
	}

}
