using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <content>
	/// Node "SetContainerTriggerEvent" class definition.
	///  <code>
	///			SetContainerTriggerEvent:
	///				"SET" [container]
	/// 		;
	///  </code>
	/// </content>
	public class OraSetContainerTriggerEvent 
		: SqlTriggerEvent
	{
		/// <summary>
		/// Node's Set member field reference.
		/// </summary>
		public readonly  SqlKeyword Set;
		/// <summary>
		/// Node's Container member field reference.
		/// </summary>
		public readonly  OraKeyword Container;
   
		/// <summary>
		/// Node's name constant.
		/// </summary>
		new public const string NodeName = "SetContainerTriggerEvent";

		/// <summary>
		/// Read in every instance constructor, so the static constructor that sets it from the
		/// language services runs before any instance is built.
		/// </summary>
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type; it must stay unique and stable to keep serialized
		/// data readable.
		/// </summary>
		private const long uniqueKey = 639276723778965176L;

		#region Basic Constructors
		//
		// This block contains constructors that DO NOT allow member validation.
		// Children must have the same constructor to ensure validation is not allowed
		// through inheritance or containment into other classes.
		//
		// INTERNAL USE ONLY, DO NOT USE TO CREATE FROM OUTSIDE THIS CLASS!!
		//
	
		/// <summary>
		/// Initializes a new instance of the <see cref="OraSetContainerTriggerEvent" /> class.
		/// <br/>
		/// </summary>
		/// <param name="set">Node's <see cref="Set" /> member desired value.</param>
		/// <param name="container">Node's <see cref="Container" /> member desired value.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSetContainerTriggerEvent(SqlKeyword set, OraKeyword container)
			: this(MemberValidation(set, container) ? set : default(SqlKeyword), container, 0 /*filler*/)
		{ /*IMPORTANT - DO NOT ADD ANY CODE HERE! */ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword set, OraKeyword container)
		{
			// The first null member in order Set, Container decides the parameter name that is
			// reported.
			ArgumentNullException argumentException = set == null ? new ArgumentNullException("Set")
				: container == null ? new ArgumentNullException("Container")
				: null;

			if (argumentException != null)
				throw new ArgumentNullException(argumentException.ParamName, "OraSetContainerTriggerEvent must not contain null members.");

			return true;
		}

		/// <summary>
		/// Non-validating overload told apart by the int parameter; the serializer uses it with
		/// values read from the stream.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSetContainerTriggerEvent(SqlKeyword set, OraKeyword container, int __filler) 
			: base(0)
		{
			// The read of the static token forces the type's static initialization; the local
			// itself is unused.
			var token = InitToken;
			Set = set;
			Container = container;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSetContainerTriggerEvent(SqlKeyword set, OraKeyword container, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(set, container) ? set : default(SqlKeyword), container)
		{ /*IMPORTANT - DO NOT ADD ANY CODE HERE! */	}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSetContainerTriggerEvent(ref LocationInfo locationInfo, SqlKeyword set, OraKeyword container) 
			: base(ref locationInfo, false /*non error node*/)
		{
			var token = InitToken;
			Set = set;
			Container = container;
		}

		/// <summary>
		/// No validation and no member assignment; Set and Container stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSetContainerTriggerEvent(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{ 
			var token = InitToken;
		}
		#endregion

		#region Error Node Constructors
		//
		// This block contains constructors used to create error nodes.
		// Children must have the same constructor to ensure validation is not allowed
		// through inheritance or containment into other classes.
		//
		// INTERNAL USE ONLY, DO NOT USE TO CREATE FROM OUTSIDE THIS CLASS!!
		//
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraSetContainerTriggerEvent(Sequence<PlainAtom> text) 
			: base(text)
		{
			var token = InitToken;
			/* Do not add any code here */
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraSetContainerTriggerEvent(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true /*error node*/)
		{
			var token = InitToken;
			/* Do not add any code here */
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSetContainerTriggerEvent(PlainAtom node) : base(node)
		{
			var token = InitToken;
			/* Do not add any code here */
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.SetContainerTriggerEvent;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Set and slot 1 is Container, the same order the serializer uses; SlotCount
			// must stay 2.
			if(index == 0)return slot.Fill(this.Set);
			if(index == 1)return slot.Fill(this.Container);

			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraSetContainerTriggerEvent, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraSetContainerTriggerEvent Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copiedNode = OraEmit.Instance.CreateSetContainerTriggerEvent(
				Set,
				Container);
			TrackCopy(copiedNode, trackerTokenSource);
			return copiedNode;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateSetContainerTriggerEvent(
				ctx.Apply(Set),
				ctx.Apply(Container));
		}

		/// <summary>
		/// Ties this node to the Oracle language services instead of those inherited from the base
		/// trigger event type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get 
			{
				return OraLanguageServices.Instance; 
			}
		}

		/// <summary>
		/// Explicit static constructor, so the token is set at a fixed point before first use, not
		/// at an earlier time the runtime chooses.
		/// </summary>
		static OraSetContainerTriggerEvent()
		{
			InitToken = OraLanguageServices.InitToken;
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		new
		private class NodeFactory : Factory<OraSetContainerTriggerEvent, Builder>
		{
			protected override OraSetContainerTriggerEvent CreateErrorNode(ref LocationInfo location)
			{
				return new OraSetContainerTriggerEvent(ref location);
			}

			protected override OraSetContainerTriggerEvent CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSetContainerTriggerEvent(text);
			}

			public override Builder CreateBuilder(OraSetContainerTriggerEvent node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		new
		internal class Serializer : CompoundSerializer<OraSetContainerTriggerEvent>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraSetContainerTriggerEvent node, SerializerContext ctx)
			{
				// Set is written before Container; CreateObject reads in this order.
				ctx.Write<SqlKeyword>(node.Set);
				ctx.Write<OraKeyword>(node.Container);
			}

			protected override OraSetContainerTriggerEvent CreateObject(SerializerContext ctx)
			{
				return new OraSetContainerTriggerEvent((SqlKeyword)ctx.Read(),(OraKeyword)ctx.Read(),0);
			}
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		new
		public class Builder : CompoundBuilder<OraSetContainerTriggerEvent>
		{
		
			public Builder(OraSetContainerTriggerEvent origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.SetContainerTriggerEvent;
				}
			}

			/// <summary>
			/// With no settable members, a build with no origin makes a node that holds only the
			/// emitter's keywords and the comments.
			/// </summary>
			protected override OraSetContainerTriggerEvent BuildImpl()
			{
				if (Origin != null) // no member inspection here, as if some member has an error, Origin will never be != null.
				{
					return Origin.Copy(
						CopyTrackerToken
					);
				}
				try
				{
					// An ArgumentNullException from validation is turned into the builder's
					// missing-member error.
					return OraEmit.Instance.SetContainerTriggerEvent(
						Comments
					);
				}
				catch (ArgumentNullException argumentException)
				{
					throw GetMissingMemberException(argumentException);
				}
			}
		}
	}
}
