/*
 * Models a drop-schema privilege as an immutable syntax-tree node whose two children, Drop and
 * Schema, are both SqlKeyword. The internal constructors validate that neither child is null,
 * while deserialization goes through the filler constructor without that check. New nodes come
 * from RSEmit in Copy, Replace and the Builder, which can also copy an origin node. GetSlot,
 * WriteChildren and CreateObject share one child order: Drop, then Schema.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
		public partial class RSDropSchemaPrivilege : RSCompound, ISqlObjectPrivileges
		{
			#region Children
			/// <summary>
			/// The children are readonly and set only during construction, so altering either one
			/// means emitting a replacement node.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="drop")]
			public readonly SqlKeyword Drop;
			public readonly SqlKeyword Schema;
		
			#endregion
		
			public const string NodeName = "DropSchemaPrivilege";
		
			private static NodeFactory factory = null;
			/// <summary>
			/// Returned by Serializer.Key to mark serialized data as belonging to this node type.
			/// </summary>
			private const long uniqueKey = 639276723832905488L;

			/// <summary>
			/// MemberValidation is called from the chained constructor's arguments, so a null child
			/// throws before the chained constructor runs. Its only return value is true, so drop
			/// is always passed on.
			/// </summary>
			[ExcludeFromCodeCoverage]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId="1", Justification="Previous validation performed in 'MemberValidation'.")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="2")]
			internal RSDropSchemaPrivilege(SqlKeyword drop, SqlKeyword schema)
				: this(MemberValidation(drop, schema) ? drop : null, schema, 0)
			{
			}

			/// <summary>
			/// Drop is tested first, so when both children are null the exception reports Drop.
			/// </summary>
			[ExcludeFromCodeCoverage]
			private static bool MemberValidation(SqlKeyword drop, SqlKeyword schema)
			{
				string parameterName = null;
				if (drop == null)  parameterName = "Drop";
				else if (schema == null)  parameterName = "Schema";
				if (parameterName != null)  throw new System.ArgumentNullException(parameterName, "RSDropSchemaPrivilege must not contain null members.");
			
				// Always returns true so that it fits inside a conditional expression in
				// constructor initializers.
				return true;
			}

			/// <summary>
			/// The ignored int only distinguishes this unvalidated overload from the internal
			/// (drop, schema) one. The serializer calls it with 0.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected RSDropSchemaPrivilege(SqlKeyword drop, SqlKeyword schema, int __filler)
				: base(0)
			{
				this.Drop = drop;
				this.Schema = schema;
			}

			[ExcludeFromCodeCoverage]
			internal RSDropSchemaPrivilege(SqlKeyword drop, SqlKeyword schema, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(drop, schema) ? drop : null, schema)
			{
			}

			/// <summary>
			/// Passes false as the base error flag, so this is a normal node carrying a source
			/// location.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected RSDropSchemaPrivilege(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword schema)
				: base(ref locationInfo, false)
			{
				this.Drop = drop;
				this.Schema = schema;
			}

			[ExcludeFromCodeCoverage]
			protected RSDropSchemaPrivilege(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError)
			{
			}

			/// <summary>
			/// Error node made from raw text; Drop and Schema remain null, so child readers must
			/// expect null.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected internal RSDropSchemaPrivilege(Sequence<PlainAtom> text)
				: base(text)
			{
			}

			/// <summary>
			/// Passes true for the error flag and assigns no children. NodeFactory uses this for
			/// location-based error nodes.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected internal RSDropSchemaPrivilege(ref LocationInfo locationInfo)
				: base(ref locationInfo, true)
			{
			}

			[ExcludeFromCodeCoverage]
			protected RSDropSchemaPrivilege(PlainAtom node) : base(node)
			{
			}

			[ExcludeFromCodeCoverage]
			protected override int AstType { get { return RSConstants.DropSchemaPrivilege; } }

			/// <summary>
			/// Index 0 maps to Drop and 1 to Schema, agreeing with SlotCount of 2. Other indexes
			/// throw ArgumentException.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				if (index == 0) return slot.Fill(this.Drop);
				if (index == 1) return slot.Fill(this.Schema);
			
				throw new System.ArgumentException("Index out of bounds");
			}

			[ExcludeFromCodeCoverage]
			protected override int SlotCount { get { return 2; } }

			/// <summary>
			/// The NodeFactory is created on first access and then reused from the static field.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public static Factory<RSDropSchemaPrivilege, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

			/// <summary>
			/// RSEmit builds a new node from the same Drop and Schema references, which TrackCopy
			/// then records. Passing no token source is allowed.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public RSDropSchemaPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
			{
				var copy = RSEmit.Instance.CreateDropSchemaPrivilege(this.Drop, this.Schema);
				base.TrackCopy(copy, trackerTokenSource);
				return copy;
			}
			
			/// <summary>
			/// Runs the replacer context over each child and emits a new node from the results.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				return RSEmit.Instance.CreateDropSchemaPrivilege(ctx.Apply(this.Drop), ctx.Apply(this.Schema));
			}
			[ExcludeFromCodeCoverage]
			private class NodeFactory: Factory<RSDropSchemaPrivilege, Builder>
			{
				protected override RSDropSchemaPrivilege CreateErrorNode(ref LocationInfo location)
				{
					return new RSDropSchemaPrivilege(ref location);
				}

				protected override RSDropSchemaPrivilege CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new RSDropSchemaPrivilege(text);
				}

				public override Builder CreateBuilder(RSDropSchemaPrivilege node)
					{ return new Builder(node);}
			} // end of class NodeFactory

			[ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
			internal partial class Serializer : CompoundSerializer<RSDropSchemaPrivilege>
			{
				/// <summary>
				/// Exported as an ISerializerDelegate for composition, with Key identifying this
				/// node type.
				/// </summary>
				public override long Key { get { return RSDropSchemaPrivilege.uniqueKey; } }
				
				/// <summary>
				/// Writes Drop before Schema. Both children are SqlKeyword, so if CreateObject's
				/// read order ever differed, the casts would not catch it and the children would
				/// silently swap.
				/// </summary>
				protected override void WriteChildren(RSDropSchemaPrivilege node, SerializerContext ctx)
				{
					ctx.Write(node.Drop);
					ctx.Write(node.Schema);
				}

				/// <summary>
				/// Left-to-right argument evaluation makes the first Read Drop and the second Read
				/// Schema.
				/// </summary>
				protected override RSDropSchemaPrivilege CreateObject(SerializerContext ctx)
				{
					return new RSDropSchemaPrivilege((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
				}
			} // end of class Serializer

		} // end of class RSDropSchemaPrivilege

		public partial class RSDropSchemaPrivilege
		{
			[ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<RSDropSchemaPrivilege>
			{
				public Builder (RSDropSchemaPrivilege origin = null) : base(origin) {}

				public override int TypeId { get { return RSConstants.DropSchemaPrivilege; } }
				/// <summary>
				/// When Origin is set, the builder returns a tracked copy of it; otherwise RSEmit
				/// emits the node using the builder's Comments.
				/// </summary>
				protected override RSDropSchemaPrivilege BuildImpl()
				{
					if (Origin != null)
						return Origin.Copy(CopyTrackerToken);

					try
					{
						return RSEmit.Instance.DropSchemaPrivilege(Comments);
					}
					catch (System.ArgumentNullException ex)
					{
						// Any ArgumentNullException from emitting is rethrown as the exception
						// GetMissingMemberException returns.
						throw GetMissingMemberException(ex);
					}
				}
			} // end of class Builder
		} // end of class RSDropSchemaPrivilege
} // end of namespace Miberia.RS.Sql.Ast
