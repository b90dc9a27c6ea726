/*
 * Models a grant node with five readonly keyword children: Update, Any, Cube and Build are
 * SqlKeyword, while Process is OraKeyword. They are exposed to tree walkers as slots 0 to 4.
 * Internal constructors check all five for null before chaining to overloads that store them, and
 * the protected, error and serializer paths bypass that check. Copy, Replace and the Builder
 * create new nodes through OraEmit.Instance rather than changing this one. The nested Serializer
 * writes the children in field order and reads them back in the same order, casting each to its
 * field type.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraUpdateCubeBuildProcessGrant: OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Update;
		public readonly SqlKeyword Any;
		public readonly SqlKeyword Cube;
		public readonly SqlKeyword Build;
		public readonly OraKeyword Process;

		/// <summary>
		/// The validation call lives in the this(...) argument because no statement may precede
		/// constructor chaining. It returns true or throws, so update is forwarded as is.
		/// </summary>
		[ExcludeFromCodeCoverage]
internal OraUpdateCubeBuildProcessGrant(SqlKeyword update, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process) : this(MemberValidation(update, any, cube, build, process) ? update : null, any, cube, build, process, 0)
		{

		}

		/// <summary>
		/// The nested conditionals stop at the first null in field order. With update set and any
		/// null, the name is "Any" even if cube, build or process are also null. Only when all five
		/// are set does it return true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword update, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process)
		{
			var parameterName = update == null ? "Update" : any == null ? "Any" : cube == null ? "Cube" : build == null ? "Build" : process == null ? "Process" : null;
			if(parameterName != null) { throw new ArgumentNullException(parameterName, "OraUpdateCubeBuildProcessGrant must not contain null members."); }
			return true;
		}
		/// <summary>
		/// Unchecked overload. The trailing int is only there to keep this signature apart from the
		/// validating one and is never read. The serializer constructs through it, so deserialized
		/// nodes are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
protected OraUpdateCubeBuildProcessGrant(SqlKeyword update, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process, int __filler) : base(0)
		{
 			Update = update;
 			Any = any;
 			Cube = cube;
 			Build = build;
 			Process = process;
		}
		/// <summary>
		/// Same five-way check, then chains to the location overload, which tells the base the node
		/// is not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
internal OraUpdateCubeBuildProcessGrant(SqlKeyword update, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(update, any, cube, build, process) ? update : null, any, cube, build, process) { }
		[ExcludeFromCodeCoverage]
		protected OraUpdateCubeBuildProcessGrant(ref LocationInfo locationInfo, SqlKeyword update, SqlKeyword any, SqlKeyword cube, SqlKeyword build, OraKeyword process) : base(ref locationInfo, false)
		{
 			Update = update;
 			Any = any;
 			Cube = cube;
 			Build = build;
 			Process = process;
		}
		[ExcludeFromCodeCoverage]
		protected OraUpdateCubeBuildProcessGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <summary>
		/// NodeFactory builds error nodes through these two constructors, from raw text or from a
		/// location. They assign no children, so all five fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraUpdateCubeBuildProcessGrant(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OraUpdateCubeBuildProcessGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraUpdateCubeBuildProcessGrant(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.UpdateCubeBuildProcessGrant; } }

		/// <summary>
		/// Slots follow field order: 0 Update, 1 Any, 2 Cube, 3 Build, 4 Process. Any other index
		/// throws, so SlotCount must stay at 5 when branches change.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0) { return slot.Fill(Update); }
			if(index == 1) { return slot.Fill(Any); }
			if(index == 2) { return slot.Fill(Cube); }
			if(index == 3) { return slot.Fill(Build); }
			if(index == 4) { return slot.Fill(Process); }
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

public const string NodeName = "UpdateCubeBuildProcessGrant";
		/// <summary>
		/// Built the first time Factory is read and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
public static Factory<OraUpdateCubeBuildProcessGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Passes the five current children to OraEmit for the new node, then calls TrackCopy with
		/// the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
public OraUpdateCubeBuildProcessGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OraEmit.Instance.CreateUpdateCubeBuildProcessGrant(Update, Any, Cube, Build, Process);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Applies ctx.Apply to every child in slot order and builds a new node from the five
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateUpdateCubeBuildProcessGrant(ctx.Apply(Update), ctx.Apply(Any), ctx.Apply(Cube), ctx.Apply(Build), ctx.Apply(Process));
		}

		[ExcludeFromCodeCoverage]
private class NodeFactory: Factory<OraUpdateCubeBuildProcessGrant, Builder>
		{
			protected override OraUpdateCubeBuildProcessGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraUpdateCubeBuildProcessGrant(ref location);
			}

			protected override OraUpdateCubeBuildProcessGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraUpdateCubeBuildProcessGrant(text);
			}

			public override Builder CreateBuilder(OraUpdateCubeBuildProcessGrant node)
			{
				return new Builder(node);
			}
		}
		const long uniqueKey = 639276723779681912L;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraUpdateCubeBuildProcessGrant>
		{
			/// <summary>
			/// Supplies this type's constant key to the serialization layer.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraUpdateCubeBuildProcessGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Update);
				ctx.Write(node.Any);
				ctx.Write(node.Cube);
				ctx.Write(node.Build);
				ctx.Write(node.Process);
			}
			/// <summary>
			/// Arguments evaluate left to right, so the five Read calls return children in the
			/// order WriteChildren wrote them. The last one is cast to OraKeyword because Process
			/// differs in type from the other four. Any reordering must be made in both methods
			/// together.
			/// </summary>
			protected override OraUpdateCubeBuildProcessGrant CreateObject(SerializerContext ctx)
			{
				return new OraUpdateCubeBuildProcessGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraUpdateCubeBuildProcessGrant>
		{
			public Builder(OraUpdateCubeBuildProcessGrant origin = null)
				: base(origin)
			{
			}

			public override int TypeId { get { return OraConstants.UpdateCubeBuildProcessGrant; } }

			/// <summary>
			/// Copies Origin if it is set. Otherwise it emits a node from Comments, and any
			/// ArgumentNullException raised there is replaced by the exception
			/// GetMissingMemberException returns.
			/// </summary>
			protected override OraUpdateCubeBuildProcessGrant BuildImpl()
			{
				if(Origin != null) { return Origin.Copy(CopyTrackerToken); }
				try
				{
					return OraEmit.Instance.UpdateCubeBuildProcessGrant(Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
