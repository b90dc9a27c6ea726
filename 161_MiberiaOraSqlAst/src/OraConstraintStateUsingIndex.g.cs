using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Miberia.Ora.Sql.Ast
{

	/// <summary>
	/// Syntax-tree node holding exactly one index clause child, and it is never null on a node
	/// built through the validating constructors.
	/// </summary>
	public class OraConstraintStateUsingIndex : OraConstraintStateItem
	{
		#region Members

		public readonly OraUsingIndexClause UsingIndexClause;

		public const string NodeName = "ConstraintStateUsingIndex";
		
		#endregion
		#region Constructors

		/// <summary>
		/// Internal constructor that initializes the instance with the given values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstraintStateUsingIndex(OraUsingIndexClause usingIndexClause)
			: this(MemberValidation(usingIndexClause) ? usingIndexClause : null, 
					0) {
		}

		/// <exception cref="System.ArgumentNullException" />
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraUsingIndexClause usingIndexClause) {
			// Names the first null member so the exception reports which child is missing.
			string missing = 
				usingIndexClause == null ? "UsingIndexClause" :
				null;
			if (missing != null) {
			    throw new System.ArgumentNullException(missing, "OraConstraintStateUsingIndex must not contain null members.");
			}
			// Returns true only so the check can run inside a constructor initializer before the
			// chained constructor is called.
			return true;
		}

		/// <summary>
		/// Stores the child without validation; the serializer uses this path, so a null read from
		/// the stream is not rejected here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraintStateUsingIndex(OraUsingIndexClause usingIndexClause, int __filler)
			: base(0) {
				UsingIndexClause = usingIndexClause;
		}

		/// <summary>
		/// Validates before chaining, so a null clause throws instead of producing a node with a
		/// missing child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstraintStateUsingIndex(OraUsingIndexClause usingIndexClause, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(usingIndexClause) ? usingIndexClause : null) {
		}


		/// <summary>
		/// Passes false as the error flag because a node built with its child is complete.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraintStateUsingIndex(ref LocationInfo locationInfo, OraUsingIndexClause usingIndexClause)
			: base(ref locationInfo, false) {
				UsingIndexClause = usingIndexClause;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintStateUsingIndex(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Explicit error constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstraintStateUsingIndex(Sequence<PlainAtom> text)
            : base(text) {
		}

		/// <summary>
		/// Partial initialization constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstraintStateUsingIndex(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintStateUsingIndex(PlainAtom node)
			: base(node) {
		}
		
		#endregion
		#region Accessors
		
		/// <include file='CommonNodeDoc.xml' path='CommonNodeDoc/AstNodeType/*' />
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ConstraintStateUsingIndex; } }

		/// <summary>
		/// Slot 0 is the only child; any other index throws, matching SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(UsingIndexClause);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		#endregion
		#region Factory

		/// <summary>
		/// The node factory for this type of node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraConstraintStateUsingIndex, OraConstraintStateUsingIndex.Builder> Factory {
			// Lazily creates the factory on first use; the check and assignment are not
			// synchronized, so two threads may each create one.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Identifies this node type in serialized data; changing it leaves earlier serialized
		/// trees unreadable by this serializer.
		/// </summary>
		const long uniqueKey = 639276723778348107L;
		static OraConstraintStateUsingIndex.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraConstraintStateUsingIndex, Builder> {
			protected override OraConstraintStateUsingIndex CreateErrorNode(ref LocationInfo location) {
				return new OraConstraintStateUsingIndex(ref location);
			}

			protected override OraConstraintStateUsingIndex CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraConstraintStateUsingIndex(text);
			}

			public override OraConstraintStateUsingIndex.Builder CreateBuilder(OraConstraintStateUsingIndex node) {
				return new Builder(node);
			}
		}

		#endregion
		#region Copy
		
		/// <remarks>Generated auto-tracking version of the copy.</remarks>
		[ExcludeFromCodeCoverage]
		public OraConstraintStateUsingIndex Copy(Option<OraUsingIndexElement>? indexElement = default, ICopyTrackerTokenSource trackerTokenSource = null) {
			// Copies the child clause too, passing the index element option and tracker down so
			// the nested copy is tracked as well.
			OraConstraintStateUsingIndex newNode = OraEmit.Instance.CreateConstraintStateUsingIndex(UsingIndexClause.Copy(indexElement, trackerTokenSource));
			TrackCopy(newNode,trackerTokenSource);
			return newNode;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Rebuilds the node from whatever the replacer returns for the child.
			return OraEmit.Instance.CreateConstraintStateUsingIndex(ctx.Apply(UsingIndexClause));
		}
		
		#endregion

		#region Serialization

		/// <summary>
		/// Custom serializer for OraConstraintStateUsingIndex nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraConstraintStateUsingIndex>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraConstraintStateUsingIndex node, SerializerContext ctx) {
				ctx.Write(node.UsingIndexClause);
			}

			protected override OraConstraintStateUsingIndex CreateObject(SerializerContext ctx) {
				// Reads children in the same order WriteChildren wrote them.
				return new OraConstraintStateUsingIndex((OraUsingIndexClause)ctx.Read(), 0);
			}
		}

		#endregion

		#region Builder
		
		/// <summary>
		/// Builder class for OraConstraintStateUsingIndex.
		/// </summary>
	    [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraConstraintStateUsingIndex> {

			Member<OraUsingIndexClause> usingIndexClause;

			public Builder(OraConstraintStateUsingIndex origin = null) : base(origin) {
				if (origin != null) {
					usingIndexClause.Value = origin.UsingIndexClause;
				}
			}

			/// <summary>
			/// Node type id in integer token format.
			/// </summary>
			public override int TypeId { get { return OraConstants.ConstraintStateUsingIndex; } }
			
			/// <include file='CommonNodeDoc.xml' path='CommonNodeDoc/BuilderProperties/*' />
			public OraUsingIndexClause UsingIndexClause {
				get { return usingIndexClause.Value; }
				// Rejects null at assignment so a missing clause is caught here rather than at
				// build time.
				set { usingIndexClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "UsingIndexClause value can't be null."), this); }
			}

			/// <include file='CommonNodeDoc.xml' path='CommonNodeDoc/BuilderGetterAndSetter/*' />
			public TBuilder GetUsingIndexClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : OraUsingIndexClause
					where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref usingIndexClause);
			}

			/// <include file='CommonNodeDoc.xml' path='CommonNodeDoc/BuilderGetterAndSetter/*' />
			public void SetUsingIndexClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraUsingIndexClause {
				usingIndexClause.SetBuilder(builder, this);
			}

			/// <summary>
			/// Retrieves the slot mapped to the child node <see cref="UsingIndexClause" />.
			/// </summary>
			public MemberProxy<OraUsingIndexClause> GetUsingIndexClauseSlot() {
				return CreateMemberProxy<Builder, OraUsingIndexClause>(this, builder => ref builder.usingIndexClause);
			}

			protected override OraConstraintStateUsingIndex BuildImpl() {
				try {
					// A child builder, if set, takes precedence over a plain value; a null
					// argument becomes a missing-member error.
					return OraEmit.Instance.ConstraintStateUsingIndex(usingIndexClause.Builder?.Build() ?? usingIndexClause.Value);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
		
		#endregion
	}
}
