/*
 * Holds five required keyword tokens as an immutable syntax-tree node and connects it to the
 * shared node machinery. Internal constructors null-check every member before delegating to
 * protected constructors that only assign fields, while the error constructors leave all members
 * null. GetSlot, the Serializer and Replace all walk the members in the same order, All through
 * Fields2, so slot index, stream position and rebuild argument line up. Copy, Replace and
 * Builder.BuildImpl create new nodes through OraEmit.Instance rather than calling constructors
 * directly.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public  class OraFieldDefinitionAll : OraFieldDefinitionsItem
	{
		public  const string NodeName = "FieldDefinitionAll";
		public  readonly SqlKeyword All;
		public  readonly OraKeyword Fields;
		public  readonly OraKeyword Override;
		public  readonly OraKeyword These;
		public  readonly OraKeyword Fields2;

		/// <summary>
		/// Runs MemberValidation inside the this(...) argument list, so the check happens before
		/// the assigning overload runs. Validation either throws or hands all through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionAll(
			SqlKeyword all,
			OraKeyword fields,
			OraKeyword @override,
			OraKeyword these,
			OraKeyword fields2
		) : this(
				(MemberValidation(all, fields, @override, these, fields2) ? all : null),
				fields,
				@override,
				these,
				fields2, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword all,
			OraKeyword fields,
			OraKeyword @override,
			OraKeyword these,
			OraKeyword fields2)
		{
			// Checks members in declaration order and reports only the first null. With fields and
			// these both null, the exception's parameter name is Fields.
			string key =
					(all == null) ? "All" :
					(fields == null) ? "Fields" :
					(@override == null) ? "Override" :
					(these == null) ? "These" :
					(fields2 == null) ? "Fields2" :

				null;
			if (key != null) throw new ArgumentNullException(key, "OraFieldDefinitionAll must not contain null members.");
			// Returns true only so the call can sit inside a conditional expression in a
			// constructor initializer.
			return true;
		}

		/// <summary>
		/// Assigns without checking. The Serializer uses this overload, so nulls read from a stream
		/// are stored as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFieldDefinitionAll(
			SqlKeyword all,
			OraKeyword fields,
			OraKeyword @override,
			OraKeyword these,
			OraKeyword fields2, int __filler) : base(0)
		{
			this.All = all;
			this.Fields = fields;
			this.Override = @override;
			this.These = these;
			this.Fields2 = fields2;
		}

		/// <summary>
		/// Performs the same validation as the first internal constructor, but also records the
		/// given source location and passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionAll(
			SqlKeyword all,
			OraKeyword fields,
			OraKeyword @override,
			OraKeyword these,
			OraKeyword fields2,
			ref LocationInfo locationInfo
		) : this(
			ref locationInfo,
			(MemberValidation(all, fields, @override, these, fields2) ? all : null),
			fields,
			@override,
			these,
			fields2)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraFieldDefinitionAll(
			ref LocationInfo locationInfo,
			SqlKeyword all,
			OraKeyword fields,
			OraKeyword @override,
			OraKeyword these,
			OraKeyword fields2
		) : base(ref locationInfo, isError: false)
		{
			this.All = all;
			this.Fields = fields;
			this.Override = @override;
			this.These = these;
			this.Fields2 = fields2;
		}

		[ExcludeFromCodeCoverage]
		protected OraFieldDefinitionAll(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraFieldDefinitionAll(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node for a location: the base receives isError true and every member
		/// stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraFieldDefinitionAll(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraFieldDefinitionAll(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.FieldDefinitionAll;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must match the Serializer and Replace order. Any index outside 0 to 4
			// throws.
			return index switch
			{
				0 => slot.Fill(this.All),
				1 => slot.Fill(this.Fields),
				2 => slot.Fill(this.Override),
				3 => slot.Fill(this.These),
				4 => slot.Fill(this.Fields2),
				_ => throw new ArgumentException("Index out of bounds")
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraFieldDefinitionAll, Builder>
		{
			protected override OraFieldDefinitionAll CreateErrorNode(ref LocationInfo location) => new OraFieldDefinitionAll(ref location);

			protected override OraFieldDefinitionAll CreateErrorNode(Sequence<PlainAtom> text) => new OraFieldDefinitionAll(text);

			public override Builder CreateBuilder(OraFieldDefinitionAll node) => new Builder(node);
		}

		private static NodeFactory factory;

		/// <summary>
		/// Creates the factory on first access and reuses it on later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraFieldDefinitionAll, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionAll Copy(
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// Builds the copy through OraEmit from the same five members. TrackCopy then relates
			// it to this node using the optional token source.
			var result = OraEmit.Instance.CreateFieldDefinitionAll(
				this.All,
				this.Fields,
				this.Override,
				this.These,
				this.Fields2
			);

			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes each member through the replacer context before rebuilding, so replaced
			// children appear in the new node.
			return OraEmit.Instance.CreateFieldDefinitionAll(
				ctx.Apply(this.All),
				ctx.Apply(this.Fields),
				ctx.Apply(this.Override),
				ctx.Apply(this.These),
				ctx.Apply(this.Fields2)
			);
		}

		/// <summary>
		/// Returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723778519694;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraFieldDefinitionAll>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraFieldDefinitionAll node, SerializerContext ctx)
			{
				ctx.Write(node.All);
				ctx.Write(node.Fields);
				ctx.Write(node.Override);
				ctx.Write(node.These);
				ctx.Write(node.Fields2);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them. An as cast yields null on
			/// a type mismatch, and the unchecked constructor keeps that null instead of throwing.
			/// </summary>
			protected override OraFieldDefinitionAll CreateObject(SerializerContext ctx) => new OraFieldDefinitionAll(
				ctx.Read() as SqlKeyword,
				ctx.Read() as OraKeyword,
				ctx.Read() as OraKeyword,
				ctx.Read() as OraKeyword,
				ctx.Read() as OraKeyword,
				0
			)
				;
		}

		[ExcludeFromCodeCoverage]
		public  class Builder : CompoundBuilder<OraFieldDefinitionAll>
		{
			public Builder(OraFieldDefinitionAll origin = default(OraFieldDefinitionAll)) : base(origin)
			{
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId => OraConstants.FieldDefinitionAll;

			[ExcludeFromCodeCoverage]
			protected override OraFieldDefinitionAll BuildImpl()
			{
				// A builder made from an existing node copies it, passing along the builder's
				// copy-tracker token.
				if (Origin != null) return Origin.Copy(
					trackerTokenSource: CopyTrackerToken
				);

				try
				{
					return OraEmit.Instance.FieldDefinitionAll(
						comments: Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from the OraEmit call is converted by
					// GetMissingMemberException before being rethrown.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
