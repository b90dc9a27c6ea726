using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Ora.Sql.Ast
{
	public class OraOptionalHierarchiesClause : OraNameObjectOptionalField
	{
		/// <summary>
		/// Required child and this node's only slot. MemberValidation rejects null in the internal
		/// constructors, and the builder setter rejects it as well.
		/// </summary>
		public readonly OraHierarchiesClause Hierarchies;

		#region Static fields

		/// <summary>
		/// The name of the node in the serialized form for this node type.
		/// </summary>
		public const string NodeName = "OptionalHierarchiesClause";


		private static NodeFactory factory;

		private const long uniqueKey = 639276723780827869L;

		#endregion

		#region Constructors

		#region Long form constructors

		/// <summary>
		/// <para>Long form constructor.</para>
		/// <para>
		/// Used by emitters and <i>CreateXxx</i> member of <see cref="OraEmit"/> class.
		/// </para>
		/// </summary>
		/// <param name="hierarchies">
		/// A required parameter.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraOptionalHierarchiesClause(OraHierarchiesClause hierarchies) : this(MemberValidation(hierarchies) ? hierarchies : null, 0)
		{
		}


		#region Long form constructor validation
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraHierarchiesClause hierarchies)
		{
			string missingName =
				hierarchies == null ? "Hierarchies" :
				null;
			if (missingName != null)
				throw new ArgumentNullException(missingName, "OraOptionalHierarchiesClause must not contain null members.");

			return true;
		}


		#endregion

		/// <summary>
		/// <para>Long form constructor.</para>
		/// <para>
		/// Used by emitters and <i>CreateXxx</i> member of <see cref="OraEmit"/> class.
		/// </para>
		/// </summary>
		/// <param name="hierarchies">
		/// A required parameter.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraOptionalHierarchiesClause(OraHierarchiesClause hierarchies, int __filler) : base(0)
		{
			
			Hierarchies = hierarchies;
		}

		/// <summary>
		/// <para>Long form constructor.</para>
		/// <para>
		/// Used by emitters and <i>CreateXxx</i> member of <see cref="OraEmit"/> class.
		/// </para>
		/// </summary>
		/// <param name="hierarchies">
		/// A required parameter.
		/// </param>
		/// <param name="locationInfo">
		/// Parameter passed to the base class' constructor.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraOptionalHierarchiesClause(OraHierarchiesClause hierarchies, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(hierarchies) ? hierarchies : null)
		{
		}

		/// <summary>
		/// <para>Long form constructor.</para>
		/// <para>
		/// Used by emitters and <i>CreateXxx</i> member of <see cref="OraEmit"/> class.
		/// </para>
		/// </summary>
		/// <param name="hierarchies">
		/// A required parameter.
		/// </param>
		/// <param name="locationInfo">
		/// Parameter passed to the base class' constructor.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraOptionalHierarchiesClause(ref LocationInfo locationInfo, OraHierarchiesClause hierarchies) : base(ref locationInfo, false)
		{
			Hierarchies = hierarchies;
		}

		#endregion

		/// <summary>
		/// <para>Constructor that flags the created node as an error node.</para>
		/// <para>
		/// Used by internal infrastructure like the parser and
		/// <see cref="Factory{TNode,TBuilder}.Error(LocationInfo)"/>
		/// methods of <see cref="OraOptionalHierarchiesClause.Factory"/>.
		/// </para>
		/// </summary>
		/// <param name="locationInfo">
		/// Parameter passed to the base class' constructor.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraOptionalHierarchiesClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// <para>Constructor that flags the created node as an error node.</para>
		/// <para>Used by GLR parser error recovery mechanism.</para>
		/// </summary>
		/// <param name="text">
		/// Sequence with raw text enclosing the error to recover from.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected internal OraOptionalHierarchiesClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// <para>Constructor that flags the created node as an error node.</para>
		/// <para>
		/// Used by some language implementations as a classic
		/// parser error recovery mechanism.
		/// </para>
		/// <para>
		/// Parameter <paramref name="locationInfo"/> is a out parameter
		/// that is updated so that the error node spans from the current
		/// point until the end of the input. Since it's an out parameter,
		/// it should be passed it with a <c>ref</c> modifier, actually.
		/// </para>
		/// </summary>
		/// <param name="locationInfo">
		/// A <b>ref</b> parameter that is updated to anticipate
		/// the node's end to the end of the input stream.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected internal OraOptionalHierarchiesClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// <para>Merging constructor.</para>
		/// <para>
		/// Used by internal infrastructure like the parser and
		/// <see cref="Factory{TNode,TBuilder}.MergingFactory(Sequence{PlainAtom})"/>
		/// for ambiguity resolution.
		/// </para>
		/// </summary>
		/// <param name="node">
		/// The canonical node.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraOptionalHierarchiesClause(PlainAtom node) : base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.OptionalHierarchiesClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 is valid, matching SlotCount of 1. Any other index fails.
			if (index == 0) return slot.Fill(Hierarchies);
			Debug.Fail("Index out of bounds");
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		#region Static members

		[ExcludeFromCodeCoverage]
		public static Factory<OraOptionalHierarchiesClause, OraOptionalHierarchiesClause.Builder> Factory
		{
			get
			{
				// This lazy init is unsynchronized, so racing first calls may create more than one
				// NodeFactory.
				return factory ?? (factory = new NodeFactory());
			}
		}
		#endregion

		#region Transformation members

		/// <summary>
		/// Retrieves a copy of this node, replacing any of the member by its new
		/// values specified by the parameters. Use <c>default</c> for models
		/// in C#, or <c>Nothing</c> for models in VB.NET, to specify a no-replacement.
		/// </summary>
        [ExcludeFromCodeCoverage]
		public OraOptionalHierarchiesClause Copy(SqlColumnNameList hierarchiesElements = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{

			// The hierarchies elements are replaced by copying the nested Hierarchies node, not by
			// swapping it out. A null argument passes through to that nested Copy.
			var res = OraEmit.Instance.CreateOptionalHierarchiesClause(Hierarchies.Copy(hierarchiesElements, trackerTokenSource));

			// The outer copy is tracked as well, using the same token source passed to the nested
			// copy.
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateOptionalHierarchiesClause(
				ctx.Apply(Hierarchies));
		}

		#endregion

		/// <summary>
		/// Instances of this class are the only supported way to
		/// create new nodes of type <see cref="OraOptionalHierarchiesClause"/>.
		/// </summary>
		/// <see cref="OraOptionalHierarchiesClause.Factory"/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraOptionalHierarchiesClause, OraOptionalHierarchiesClause.Builder>
		{
			protected override OraOptionalHierarchiesClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraOptionalHierarchiesClause(ref location);
			}

			protected override OraOptionalHierarchiesClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraOptionalHierarchiesClause(text);
			}

			public override Builder CreateBuilder(OraOptionalHierarchiesClause node)
			{
				return new Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraOptionalHierarchiesClause>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(OraOptionalHierarchiesClause node, SerializerContext ctx)
			{
				// The single child is written untyped. CreateObject casts it back, so the stored
				// node must be an OraHierarchiesClause.
				ctx.Write(node.Hierarchies);
			}

			protected override OraOptionalHierarchiesClause CreateObject(SerializerContext ctx)
			{
				return new OraOptionalHierarchiesClause(
					(OraHierarchiesClause)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOptionalHierarchiesClause>
		{
			Member<OraHierarchiesClause> hierarchies;

			public Builder(OraOptionalHierarchiesClause origin = default)
				:base(origin)
			{
				if (origin != null)
				{
					
					// The origin is stored but never consulted by BuildImpl, which always emits a
					// new node from the member's builder or value.
					hierarchies.Value = origin.Hierarchies;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.OptionalHierarchiesClause;
				}
			}

			public OraHierarchiesClause Hierarchies
			{
				get
				{
					return hierarchies.Value;
				}

				set
				{
					// Null is rejected here immediately, before the emitter's own validation gets
					// a chance to see it.
					hierarchies.SetValue(value ?? throw new ArgumentNullException("value", "Hierarchies value can't be null."), this);
				}
			}

			public TBuilder GetHierarchiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraHierarchiesClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref hierarchies);
			}

			public OraHierarchiesClause.Builder GetHierarchiesBuilder()
			{
				return GetHierarchiesBuilder(OraHierarchiesClause.Factory);
			}

			public void SetHierarchiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraHierarchiesClause
			{
				hierarchies.SetBuilder(builder, this);
			}

			public MemberProxy<OraHierarchiesClause> GetHierarchiesSlot()
			{
				return CreateMemberProxy<Builder, OraHierarchiesClause>(this, builder => ref builder.hierarchies);
			}

			protected override OraOptionalHierarchiesClause BuildImpl()
			{
				try
				{
					// The member's builder, when present, takes precedence over its stored value.
					// A null result from both surfaces as ArgumentNullException, which is
					// converted below.
					return OraEmit.Instance.OptionalHierarchiesClause(
						((IBuilder<OraHierarchiesClause>)hierarchies.Builder)?.Build() ?? hierarchies.Value);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
