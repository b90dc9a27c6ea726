/*
 * Models a node with three fixed, non-null children in a set order: a TdKeyword, an SqlOperator
 * and an SqlLiteral, reachable by slot index 0 to 2. The internal constructors check all three for
 * null and then hand off to protected constructors that only assign the fields, while the error
 * constructors create nodes without children. Nodes are never changed after creation: Copy,
 * Replace and the nested Builder each produce a new instance through TdEmit.Instance, and Builder
 * can change only the literal. The nested Serializer writes and reads the children in slot order,
 * and the lazily created NodeFactory hands out error nodes and builders.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// This class represents an AST node.
	/// <br />
	/// &lt;TimeDateWZControl&gt; ::= TIMEDATEWZ &lt;Equal&gt;  &lt;TimeDateNumber&gt; 
	/// </summary>
	public class TdTimeDateWZControl : SqlCompound, IT12DataAst
	{
		#region Node members definition


		/// <summary>
		/// &lt;TimeDateWZControl&gt; ::= <LeftHandSide/> 
		/// </summary> 
		public readonly TdKeyword TimeDateWZControl; 
		/// <summary>
		/// &lt;TimeDateWZControl&gt; ::=  &lt;Equal&gt; <LeftHandSide/> 
		/// </summary> 
		public readonly SqlOperator Equal; 
		/// <summary>
		/// &lt;TimeDateWZControl&gt; ::=  &lt;Equal&gt;  &lt;TimeDateNumber&gt; <LeftHandSide/> 
		/// </summary> 
		public readonly SqlLiteral TimeDateNumber;
		/// <summary>
		/// Also serves as the parameter name in the ArgumentNullException raised when the keyword
		/// is null.
		/// </summary>
		public const string NodeName = "TimeDateWZControl";
		#endregion
		#region Constructors


		/// <summary>
		/// MemberValidation runs in the constructor initializer, before the protected constructor
		/// assigns anything; it either throws or returns true, so the ternary always forwards
		/// timeDateWZControl and a null child never reaches the fields through this path. The
		/// literal 0 selects the overload with the filler parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTimeDateWZControl
			(TdKeyword timeDateWZControl, SqlOperator equal, SqlLiteral timeDateNumber)
			: this(
				MemberValidation(timeDateWZControl, equal, timeDateNumber) ? timeDateWZControl : null, 
				equal,
				timeDateNumber, 
				0)
		{
		
		}


		//To avoid recursive constructor call pattern
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation
			(TdKeyword timeDateWZControl, SqlOperator equal, SqlLiteral timeDateNumber)
		{
			// Only the first null in the order keyword, Equal, TimeDateNumber is reported; for
			// example, with both Equal and TimeDateNumber null the exception names Equal.
			string errorMemberName =
				timeDateWZControl == null ? NodeName :
				equal == null ? nameof(Equal) :
				timeDateNumber == null ? nameof(TimeDateNumber) :
				null;
			if (errorMemberName != null)
				throw new System.ArgumentNullException(errorMemberName, $"{nameof(TdTimeDateWZControl)} must not contain null members.");
		
			return true;
		}


		//The extra argument is to avoid calling this version from default ctor
		//unintentionally.
		[ExcludeFromCodeCoverage]
		protected TdTimeDateWZControl
			(TdKeyword timeDateWZControl, SqlOperator equal, SqlLiteral timeDateNumber, int __filler)
			: base(0)
		{
			// Reading the static field makes sure InitToken, taken from
			// TdLanguageServices.InitToken, has been initialized before the node is used; the
			// discard performs the read without a local.
			_ = InitToken;
		
			this.TimeDateWZControl = timeDateWZControl;
			this.Equal = equal;
			this.TimeDateNumber = timeDateNumber;
		}


		/// <summary>
		/// Same validation as the plain constructor, but the source location is passed on to the
		/// base as well.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTimeDateWZControl
			(
			TdKeyword timeDateWZControl,
			SqlOperator equal,
			SqlLiteral timeDateNumber,
			ref LocationInfo locationInfo)
				: this(
					ref locationInfo,
					MemberValidation(timeDateWZControl, equal, timeDateNumber) ? timeDateWZControl : null,
					equal,
					timeDateNumber) { }



		/// <summary>
		/// Passes false as isError, so the result is a well-formed node that carries a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeDateWZControl
			(
			ref LocationInfo locationInfo,
			TdKeyword timeDateWZControl,
			SqlOperator equal,
			SqlLiteral timeDateNumber)
				: base(ref locationInfo, false)
		{
			_ = InitToken;
		
			this.TimeDateWZControl = timeDateWZControl;
			this.Equal = equal;
			this.TimeDateNumber = timeDateNumber;
		}


		[ExcludeFromCodeCoverage]
		protected TdTimeDateWZControl(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		
		}

		/// <summary>
		/// Error node built from raw atom text instead of a location; the three child fields stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdTimeDateWZControl(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		
		}

		/// <summary>
		/// Error node with a location and no children; NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdTimeDateWZControl(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		
		}

		[ExcludeFromCodeCoverage]
		protected TdTimeDateWZControl(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		
		}
		#endregion
		#region Slot access


		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.TimeDateWZControl;

		[ExcludeFromCodeCoverage]

		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes must agree with SlotCount: 0 is the keyword, 1 is Equal and 2 is
			// TimeDateNumber; any other index throws.
			switch (index)
			{
			case 0:
				return slot.Fill(this.TimeDateWZControl);
			case 1:
				return slot.Fill(this.Equal);
			case 2:
				return slot.Fill(this.TimeDateNumber);
			default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		#endregion

		private static readonly Nil InitToken = TdLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdTimeDateWZControl, Builder>
		{
			protected override TdTimeDateWZControl CreateErrorNode
				(ref LocationInfo location)
			{
				return new TdTimeDateWZControl(ref location);
			}
			protected override TdTimeDateWZControl CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdTimeDateWZControl(text);
			}

			public override Builder CreateBuilder(TdTimeDateWZControl node)
			{
				return new Builder(node);
			}

		}


		#region Singleton creator and uniqueness

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdTimeDateWZControl, Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion
		#region Copy mechanism

		[ExcludeFromCodeCoverage]
		public TdTimeDateWZControl Copy
			(SqlLiteral timeDateNumber = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The keyword and Equal always come from this node; a null timeDateNumber keeps the
			// current literal, so Copy() with no arguments yields a separate node with the same
			// children.
			TdTimeDateWZControl copy =  TdEmit.Instance.CreateTimeDateWZControl
				(
				this.TimeDateWZControl,
				this.Equal,
				timeDateNumber == null ? this.TimeDateNumber : timeDateNumber);
			// Links the copy to this node through the given token source; Builder passes its
			// CopyTrackerToken here.
			TrackCopy (copy, trackerTokenSource);
			return copy;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child goes through the replacer context, and a new node is built even when
			// none of them changes.
			return TdEmit.Instance.CreateTimeDateWZControl
				(
				ctx.Apply(this.TimeDateWZControl),
				ctx.Apply(this.Equal),
				ctx.Apply(this.TimeDateNumber));
		}


		#endregion
		#region Serialization support

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdTimeDateWZControl> 
		{
			[ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(TdTimeDateWZControl node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.TimeDateWZControl);
				ctx.Write(node.Equal);
				ctx.Write(node.TimeDateNumber);
			}


			[ExcludeFromCodeCoverage]
			protected override TdTimeDateWZControl CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized children bypass MemberValidation;
				// the casts throw if the stream holds nodes of other types at these positions.
				return new TdTimeDateWZControl(
					(TdKeyword)ctx.Read(), 
					(SqlOperator)ctx.Read(), 
					(SqlLiteral)ctx.Read(), 
					0);
			}

		}
		private const long uniqueKey = 639276723624309139L;


		#endregion
		#region Language services

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;
		#endregion
		#region Builder class

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdTimeDateWZControl>
		{
			private SqlLiteral timeDateNumber;

			#region Constructors
			public Builder(TdTimeDateWZControl origin = null)
				: base(origin)
			{
				// With an origin, the builder starts from the origin's literal, so building
				// without setting anything reproduces it.
				if (origin != null)
				{
					this.timeDateNumber = origin.TimeDateNumber;
				}
			}


			#endregion
			#region Properties

			public override int TypeId => TdConstants.TimeDateWZControl;

			/// <summary>
			/// Gets or sets the resulting  &lt;TimeDateNumber&gt; node.
			/// Once it has been accessed, the node can't be modified.
			/// </summary>
			public SqlLiteral TimeDateNumber
			{
				get => timeDateNumber;
				set 
				{
					// Null is refused only when building from scratch; with an origin, null
					// reaches Copy, which then keeps the origin's literal.
					if (Origin == null && value == null) 
						throw new System.ArgumentNullException("value", "TimeDateNumber value can't be null.");
					timeDateNumber = value;	
					SetModified();
				}
			}
		#endregion
			#region Implementation

			protected override TdTimeDateWZControl BuildImpl()
			{
				// Copying keeps the origin's keyword and operator; only the literal can differ.
				if (Origin != null)
				{
					return Origin.Copy(
						this.timeDateNumber, 
						this.CopyTrackerToken);
				}
				try
				{
					// Only the literal and the comments are passed, so TdEmit.Instance supplies
					// the keyword and operator; any ArgumentNullException from it is rethrown
					// through GetMissingMemberException.
					return TdEmit.Instance.TimeDateWZControl
						(
						timeDateNumber,
						base.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
			#endregion
		}
		#endregion
	}
}
