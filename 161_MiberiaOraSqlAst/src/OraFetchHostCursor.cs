/*
 * Represents an Oracle FETCH into a host cursor variable as a syntax tree node with exactly one
 * child, HostCursorVariable, exposed as slot 0. The internal constructors check that child for
 * null and then forward to protected constructors that store it unchecked. The remaining protected
 * constructors build error nodes from a location or from text, and NodeFactory uses them. Copy and
 * Replace both create their result through OraEmit.Instance.CreateFetchHostCursor. The Serializer
 * writes and reads the child in the same order, and the Builder collects the child before
 * BuildImpl emits a new node.
 */
namespace Miberia.Ora.Sql.Ast
{

// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7

	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using global::Miberia.AnsiSql.AST;

/* DO NOT MODIFY: This file has been generated */


// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7

	public class OraFetchHostCursor : SqlFetchTarget
	{


// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7

		private static readonly Nil InitToken;

		/// <summary>
		/// Error nodes built by the location or text constructors leave this null, because only the
		/// validating constructors assign it.
		/// </summary>
		public readonly SqlHostParameterName HostCursorVariable;

		public const string NodeName = "FetchHostCursor";

		/// <summary>
		/// The Serializer returns this value as its Key, which ties serialized data to this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723780272455L;

		static OraFetchHostCursor()
		{
			// Reading a static field of OraLanguageServices runs that type's initialization before
			// the first node of this type is created.
			InitToken = OraLanguageServices.InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		internal OraFetchHostCursor(SqlHostParameterName hostCursorVariable)
			: this(MemberValidation(hostCursorVariable) ? hostCursorVariable : null, 0)
		{
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlHostParameterName hostCursorVariable)
		{
			// Either throws or returns true, so the ternary in the calling constructor always
			// passes hostCursorVariable on unchanged; the call exists to run the check inside a
			// constructor initializer.
			string paramName = hostCursorVariable == null ? "HostCursorVariable" : null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, 
					"OraFetchHostCursor must not contain null members."
				);
			}
			return true;
		}

   
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected OraFetchHostCursor(SqlHostParameterName hostCursorVariable, int __filler)
			: base(0)
		{
			// The int parameter only tells this overload apart from the validating one, so the
			// value is stored unchecked; Serializer.CreateObject calls this overload directly.
			_ = InitToken;
			HostCursorVariable = hostCursorVariable;
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		internal OraFetchHostCursor(SqlHostParameterName hostCursorVariable, 
			ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(hostCursorVariable)
				 ? hostCursorVariable : null)
		{
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected OraFetchHostCursor(ref LocationInfo locationInfo, SqlHostParameterName hostCursorVariable)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			HostCursorVariable = hostCursorVariable;
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected OraFetchHostCursor(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected internal OraFetchHostCursor(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected internal OraFetchHostCursor (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			// Passes true as the error flag to the base, and NodeFactory.CreateErrorNode uses this
			// overload when it only has a location.
			_ = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected OraFetchHostCursor(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Builder.TypeId returns the same constant, which pairs the builder with this node
			// type.
			get { return OraConstants.FetchHostCursor; }
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid index, in line with SlotCount of 1; for example,
			// GetSlot(1, ...) throws ArgumentException.
			if (index == 0)
			{
				return slot.Fill(HostCursorVariable);
			}
			throw new ArgumentException ("Index out of bounds");
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		/// <summary>
		/// Provides access to a factory able to create and recognize a "FetchHostCursor" node. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraFetchHostCursor, OraFetchHostCursor.Builder> Factory
		{
			// The factory is created on first access and then cached in the field below.
			get { return factory ?? (factory = new NodeFactory ()); }
		}
		private static NodeFactory factory;
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraFetchHostCursor, Builder>
		{
			/// <internalonly/>
			protected override OraFetchHostCursor CreateErrorNode(ref LocationInfo location)
			{
				return new OraFetchHostCursor(ref location);
			}
			/// <internalonly/>
			protected override OraFetchHostCursor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraFetchHostCursor(text);
			}
			/// <internalonly/>
			public override OraFetchHostCursor.Builder CreateBuilder(OraFetchHostCursor node)
			{
				return new OraFetchHostCursor.Builder (node);
			}
		}
		/// <summary>
		/// Creates a new "FetchHostCursor" node. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraFetchHostCursor Copy(SqlExpr identifier = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The identifier and tracker are passed only to the child's own Copy; the new node is
			// then registered through TrackCopy with the same tracker.
			var result = OraEmit.Instance.CreateFetchHostCursor(HostCursorVariable.Copy(identifier: identifier,trackerTokenSource: trackerTokenSource));
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The node is rebuilt from whatever the context returns for the child, so an unchanged
			// child still produces a new node.
			return OraEmit.Instance.CreateFetchHostCursor(ctx.Apply(HostCursorVariable));
		}

		// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7


// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7



		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<OraFetchHostCursor>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraFetchHostCursor node, SerializerContext ctx)
			{
				// Writes exactly one child; CreateObject must read the same single value back in
				// the same position.
				ctx.Write<SqlHostParameterName>(node.HostCursorVariable);
			}
			protected override OraFetchHostCursor CreateObject(SerializerContext ctx)
			{
				return new OraFetchHostCursor((SqlHostParameterName)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraFetchHostCursor>
		{
			/// <summary>
			/// The child can be set either as a value or through SetHostCursorVariableBuilder;
			/// BuildImpl reads it with GetValue.
			/// </summary>
			private Member<SqlHostParameterName> hostCursorVariable;
			public Builder(OraFetchHostCursor origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Seeding from the origin means that building without any changes reproduces
					// the origin's child.
					hostCursorVariable.Value = origin.HostCursorVariable;
				}
			}
			/// <summary>
			/// Gets the id of the associated node type.
			/// </summary>
			public override int TypeId { get { return OraConstants.FetchHostCursor; } }

			public SqlHostParameterName HostCursorVariable
			{
				get { return hostCursorVariable.Value; }
				set
				{
					// Null is rejected when it is assigned; a member that was never set is
					// reported only when BuildImpl runs.
					hostCursorVariable.SetValue(value
						?? throw new ArgumentNullException( "value", "HostCursorVariable value can't be null."),this);
				}
			}
			
			public TBuilder GetHostCursorVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlHostParameterName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlHostParameterName, TNode, TBuilder>(factory, ref hostCursorVariable);
			}
			
			// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7
			public void SetHostCursorVariableBuilder<TNode> (IAstBuilder<TNode> builder)
				where TNode : SqlHostParameterName
			{
				hostCursorVariable.SetBuilder(builder,this);
			}
			public MemberProxy<SqlHostParameterName> GetHostCursorVariableSlot()
			{
				// The lambda returns a ref to the field, so the proxy works on the builder's own
				// member rather than on a copy of it.
				return CreateMemberProxy(this, new MemberAccessor<SqlHostParameterName, Builder>(me => ref me.hostCursorVariable));
			}
			// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7
			protected override OraFetchHostCursor BuildImpl()
			{
				try
				{
					// A new node is always emitted, even when the builder has an origin; an
					// ArgumentNullException for a missing child is turned into the exception from
					// GetMissingMemberException.
					return OraEmit.Instance.FetchHostCursor(hostCursorVariable.GetValue());
				}
				catch (ArgumentNullException exc) { throw GetMissingMemberException(exc); }
			}
		}
	}

	// --+----1----+----2----+----3----+----4----+----5----+----6----+----6----+----7

}
