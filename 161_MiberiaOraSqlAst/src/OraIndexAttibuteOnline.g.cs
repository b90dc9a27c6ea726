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
	/// Syntax-tree node for the online index attribute, holding one keyword child.
	/// </summary>
	public class OraIndexAttibuteOnline : OraIndexAttribute
	{
		#region Members

		public readonly OraKeyword Online;

		public const string NodeName = "IndexAttibuteOnline";
		
		#endregion
		#region Constructors

		/// <summary>
		/// Internal constructor that initializes the instance with the given values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIndexAttibuteOnline(OraKeyword online)
			: this(MemberValidation(online) ? online : null, 
					0) {
		}

		/// <exception cref="System.ArgumentNullException" />
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword online) {
			// Names the first null member so the exception reports which child is missing.
			string missing = 
				online == null ? "Online" :
				null;
			if (missing != null) {
			    throw new System.ArgumentNullException(missing, "OraIndexAttibuteOnline must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips validation; the serializer calls this with whatever it read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndexAttibuteOnline(OraKeyword online, int __filler)
			: base(0) {
				Online = online;
		}

		/// <summary>
		/// Validates before chaining, so a null keyword throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIndexAttibuteOnline(OraKeyword online, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(online) ? online : null) {
		}


		[ExcludeFromCodeCoverage]
		protected OraIndexAttibuteOnline(ref LocationInfo locationInfo, OraKeyword online)
			: base(ref locationInfo, false) {
				Online = online;
		}

		[ExcludeFromCodeCoverage]
		protected OraIndexAttibuteOnline(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Explicit error constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraIndexAttibuteOnline(Sequence<PlainAtom> text)
            : base(text) {
		}

		/// <summary>
		/// Partial initialization constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraIndexAttibuteOnline(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected OraIndexAttibuteOnline(PlainAtom node)
			: base(node) {
		}
		
		#endregion
		#region Accessors
		
		/// <include file='CommonNodeDoc.xml' path='CommonNodeDoc/AstNodeType/*' />
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.IndexAttibuteOnline; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(Online);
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
		public static Factory<OraIndexAttibuteOnline, OraIndexAttibuteOnline.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Serialization key for this node type; it must stay stable for stored trees to load.
		/// </summary>
		const long uniqueKey = 639276723778350277L;
		static OraIndexAttibuteOnline.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraIndexAttibuteOnline, Builder> {
			protected override OraIndexAttibuteOnline CreateErrorNode(ref LocationInfo location) {
				return new OraIndexAttibuteOnline(ref location);
			}

			protected override OraIndexAttibuteOnline CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraIndexAttibuteOnline(text);
			}

			public override OraIndexAttibuteOnline.Builder CreateBuilder(OraIndexAttibuteOnline node) {
				return new Builder(node);
			}
		}

		#endregion
		#region Copy
		
		/// <remarks>Generated auto-tracking version of the copy.</remarks>
		[ExcludeFromCodeCoverage]
		public OraIndexAttibuteOnline Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			// Reuses the same keyword instance instead of copying it; only the new node is
			// tracked.
			OraIndexAttibuteOnline newNode = OraEmit.Instance.CreateIndexAttibuteOnline(Online);
			TrackCopy(newNode,trackerTokenSource);
			return newNode;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateIndexAttibuteOnline(ctx.Apply(Online));
		}
		
		#endregion

		#region Serialization

		/// <summary>
		/// Custom serializer for OraIndexAttibuteOnline nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraIndexAttibuteOnline>
		{
			/// <summary>
			/// Ties this serializer to the key written with each node of this type.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraIndexAttibuteOnline node, SerializerContext ctx) {
				ctx.Write(node.Online);
			}

			protected override OraIndexAttibuteOnline CreateObject(SerializerContext ctx) {
				return new OraIndexAttibuteOnline((OraKeyword)ctx.Read(), 0);
			}
		}

		#endregion

		#region Builder
		
		/// <summary>
		/// Builder class for OraIndexAttibuteOnline.
		/// </summary>
	    [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraIndexAttibuteOnline> {


			/// <summary>
			/// The builder exposes no members, so a node built from an origin can only be an
			/// unchanged copy.
			/// </summary>
			public Builder(OraIndexAttibuteOnline origin = null) : base(origin) {
			}

			/// <summary>
			/// Node type id in integer token format.
			/// </summary>
			public override int TypeId { get { return OraConstants.IndexAttibuteOnline; } }

			protected override OraIndexAttibuteOnline BuildImpl() {
				if (Origin != null) {
					// Building from an origin always yields a copy with the origin's keyword.
					return Origin.Copy(CopyTrackerToken);
				}
				try {
					// Without an origin the node is built from the builder's comments alone.
					return OraEmit.Instance.IndexAttibuteOnline(Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
		
		#endregion
	}
}
