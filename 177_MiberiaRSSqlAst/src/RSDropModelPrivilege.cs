/*
 * Models a drop-model privilege as an immutable syntax-tree node holding a SqlKeyword Drop and an
 * RSKeyword Model. The internal constructors run MemberValidation first and reject a null child,
 * while the serializer rebuilds nodes through an unvalidated filler constructor. Copy, Replace and
 * the Builder create nodes through RSEmit, and the Builder can instead copy an origin node. Child
 * order is fixed as Drop then Model across GetSlot, WriteChildren and CreateObject.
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
		public partial class RSDropModelPrivilege : RSCompound, ISqlObjectPrivileges
		{
			#region Children
			/// <summary>
			/// The children are readonly and set only in constructors, so Copy and Replace return
			/// new nodes rather than altering this one.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="drop")]
			public readonly SqlKeyword Drop;
			public readonly RSKeyword Model;
		
			#endregion
		
			public const string NodeName = "DropModelPrivilege";
		
			private static NodeFactory factory = null;
			/// <summary>
			/// Serializer.Key returns this value to identify the node type in serialized data.
			/// </summary>
			private const long uniqueKey = 639276723832903776L;

			/// <summary>
			/// Validation happens in the argument list of the chained call, so it throws on a null
			/// child before the chained constructor runs. It never returns false, so drop is always
			/// what gets forwarded.
			/// </summary>
			[ExcludeFromCodeCoverage]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId="1", Justification="Previous validation performed in 'MemberValidation'.")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="2")]
			internal RSDropModelPrivilege(SqlKeyword drop, RSKeyword model)
				: this(MemberValidation(drop, model) ? drop : null, model, 0)
			{
			}

			/// <summary>
			/// Checks Drop before Model, so the exception names the first null child only.
			/// </summary>
			[ExcludeFromCodeCoverage]
			private static bool MemberValidation(SqlKeyword drop, RSKeyword model)
			{
				string parameterName = null;
				if (drop == null)  parameterName = "Drop";
				else if (model == null)  parameterName = "Model";
				if (parameterName != null)  throw new System.ArgumentNullException(parameterName, "RSDropModelPrivilege must not contain null members.");
			
				// The true result exists only so the call can appear inside a conditional
				// expression in constructor initializers.
				return true;
			}

			/// <summary>
			/// The int parameter is never read; it separates this overload from the internal
			/// validating one. Serializer.CreateObject passes 0, so deserialized nodes are not
			/// validated.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected RSDropModelPrivilege(SqlKeyword drop, RSKeyword model, int __filler)
				: base(0)
			{
				this.Drop = drop;
				this.Model = model;
			}

			[ExcludeFromCodeCoverage]
			internal RSDropModelPrivilege(SqlKeyword drop, RSKeyword model, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(drop, model) ? drop : null, model)
			{
			}

			/// <summary>
			/// Passes false for the base error flag, so a located node built with both children is
			/// not an error node.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected RSDropModelPrivilege(ref LocationInfo locationInfo, SqlKeyword drop, RSKeyword model)
				: base(ref locationInfo, false)
			{
				this.Drop = drop;
				this.Model = model;
			}

			[ExcludeFromCodeCoverage]
			protected RSDropModelPrivilege(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError)
			{
			}

			/// <summary>
			/// Raw-text error node with Drop and Model left null; readers of the children must
			/// handle that.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected internal RSDropModelPrivilege(Sequence<PlainAtom> text)
				: base(text)
			{
			}

			/// <summary>
			/// Marks the node as an error by passing true and sets no children.
			/// NodeFactory.CreateErrorNode uses it.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected internal RSDropModelPrivilege(ref LocationInfo locationInfo)
				: base(ref locationInfo, true)
			{
			}

			[ExcludeFromCodeCoverage]
			protected RSDropModelPrivilege(PlainAtom node) : base(node)
			{
			}

			[ExcludeFromCodeCoverage]
			protected override int AstType { get { return RSConstants.DropModelPrivilege; } }

			/// <summary>
			/// Slot 0 is Drop and slot 1 is Model, consistent with SlotCount of 2. Any other index
			/// raises ArgumentException.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				if (index == 0) return slot.Fill(this.Drop);
				if (index == 1) return slot.Fill(this.Model);
			
				throw new System.ArgumentException("Index out of bounds");
			}

			[ExcludeFromCodeCoverage]
			protected override int SlotCount { get { return 2; } }

			/// <summary>
			/// Lazily builds the factory on first use and caches it in the static field.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public static Factory<RSDropModelPrivilege, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

			/// <summary>
			/// Reuses the existing child references to emit a new node, then records it through
			/// TrackCopy. A null token source is allowed by default.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public RSDropModelPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
			{
				var copy = RSEmit.Instance.CreateDropModelPrivilege(this.Drop, this.Model);
				base.TrackCopy(copy, trackerTokenSource);
				return copy;
			}
			
			/// <summary>
			/// Each child passes through the context's Apply, and RSEmit builds a fresh node from
			/// the two results.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				return RSEmit.Instance.CreateDropModelPrivilege(ctx.Apply(this.Drop), ctx.Apply(this.Model));
			}
			[ExcludeFromCodeCoverage]
			private class NodeFactory: Factory<RSDropModelPrivilege, Builder>
			{
				protected override RSDropModelPrivilege CreateErrorNode(ref LocationInfo location)
				{
					return new RSDropModelPrivilege(ref location);
				}

				protected override RSDropModelPrivilege CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new RSDropModelPrivilege(text);
				}

				public override Builder CreateBuilder(RSDropModelPrivilege node)
					{ return new Builder(node);}
			} // end of class NodeFactory

			[ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
			internal partial class Serializer : CompoundSerializer<RSDropModelPrivilege>
			{
				/// <summary>
				/// Exported as an ISerializerDelegate, so it is found through composition and
				/// matched to this node type by Key.
				/// </summary>
				public override long Key { get { return RSDropModelPrivilege.uniqueKey; } }
				
				/// <summary>
				/// Drop is written before Model, the order CreateObject depends on when reading.
				/// </summary>
				protected override void WriteChildren(RSDropModelPrivilege node, SerializerContext ctx)
				{
					ctx.Write(node.Drop);
					ctx.Write(node.Model);
				}

				/// <summary>
				/// Reads Drop first and Model second because C# evaluates arguments left to right,
				/// then casts each to its child type.
				/// </summary>
				protected override RSDropModelPrivilege CreateObject(SerializerContext ctx)
				{
					return new RSDropModelPrivilege((SqlKeyword)ctx.Read(),(RSKeyword)ctx.Read(), 0);
				}
			} // end of class Serializer

		} // end of class RSDropModelPrivilege

		public partial class RSDropModelPrivilege
		{
			[ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<RSDropModelPrivilege>
			{
				public Builder (RSDropModelPrivilege origin = null) : base(origin) {}

				public override int TypeId { get { return RSConstants.DropModelPrivilege; } }
				/// <summary>
				/// With an Origin set, the builder returns a tracked copy of it. Otherwise the node
				/// is emitted with the builder's Comments.
				/// </summary>
				protected override RSDropModelPrivilege BuildImpl()
				{
					if (Origin != null)
						return Origin.Copy(CopyTrackerToken);

					try
					{
						return RSEmit.Instance.DropModelPrivilege(Comments);
					}
					catch (System.ArgumentNullException ex)
					{
						// An ArgumentNullException from emitting is rethrown as whatever
						// GetMissingMemberException produces.
						throw GetMissingMemberException(ex);
					}
				}
			} // end of class Builder
		} // end of class RSDropModelPrivilege
} // end of namespace Miberia.RS.Sql.Ast
