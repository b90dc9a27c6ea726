/*
 * Represents a bare identifier used as a value, with a single Id child. Visitors and mining treat
 * it as a column reference. Its simple and qualified names both come from the unbracketed
 * identifier text, while MiningIdText returns the trimmed raw text that GetMiningReadPorts
 * collects. Construction, copying, serialization and building follow the same pattern as the other
 * nodes: validating constructors reject a null Id, and edits always produce new nodes through
 * InfExprEmit.
 */
using System;
using Zenletia;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;

using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.InfExpr.AST;


public class InfExprIdAccess : InfExprExpression, INamedOperand
{
	public readonly InfExprIdent Id;
	
	public const string NodeName = "IdAccess";
	private static NodeFactory factory; 
	/// <summary>
	/// Returned as the Serializer's Key to tag this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639276723443556461L;
	
	public string GetSimpleName()
	{
		return OperandNames.Unbracketed(Id?.Text);
	}

	/// <summary>
	/// The node holds only one identifier, so the qualified name is the same as the simple name.
	/// </summary>
	public string GetQualifiedName()
	{
		return GetSimpleName();
	}

	public override ValueNode Accept(IValueExpressionVisitor visitor)
	{
		// Unlike GetSimpleName, the visitor gets the raw Id text, passed twice, without going
		// through OperandNames.Unbracketed.
		return visitor.Column(Id?.Text, Id?.Text);
	}

	public override Snowflake.Etl.AST.Mining.EtlMiningValueKind GetMiningValueKind()
	{
		return Snowflake.Etl.AST.Mining.EtlMiningValueKind.Column;
	}

	public override string GetMiningValueName()
	{
		return GetSimpleName();
	}

	/// <summary>
	/// Trims the raw text but does not unbracket it, so " Price " becomes "Price". Error nodes with
	/// no Id return null, and GetMiningReadPorts skips them.
	/// </summary>
	internal string MiningIdText()
	{
		if (Id == null || Id.Text == null)
		{
			return null;
		}
		return Id.Text.Trim();
	}
	#region Node Features

	// Validating constructor.
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal InfExprIdAccess(InfExprIdent id) : this((MemberValidation(id) ? id : null), 0)
	{
	}

	/// <summary>
	/// Throws ArgumentNullException naming Id when it is null. It returns true only so that it can
	/// be used inside the constructor initializers.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(InfExprIdent id)
	{
		string msg = (id == null) ? nameof(Id) : null;
		if (msg != null)
		  throw new System.ArgumentNullException(msg, $"{nameof(InfExprIdAccess)} must not contain null members.");
		return true;
	}

	/// <summary>
	/// Stores the Id without validation and is used by Serializer.CreateObject.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected InfExprIdAccess(InfExprIdent id, int __filler) : base(0)
	{
		this.Id = id;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal InfExprIdAccess(InfExprIdent id, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(id) ? id : null))
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected InfExprIdAccess(ref LocationInfo locationInfo, InfExprIdent id) : base(ref locationInfo, false)
	{
		this.Id = id;
	}
	/// <summary>
	/// This constructor and the text, location-only and atom constructors below leave Id null;
	/// NodeFactory uses them for error nodes.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected InfExprIdAccess(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal InfExprIdAccess(Sequence<PlainAtom> text) : base(text)
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal InfExprIdAccess(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected InfExprIdAccess(PlainAtom node) : base(node)
	{
	}
	
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return InfExprConstants.IdAccess; }
	}

	/// <summary>
	/// Index 0 is the only slot, matching SlotCount; any other index throws.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch(index)
		{
			case 0 :
				return slot.Fill(this.Id);
		}
		throw new System.ArgumentException("Index out of bounds");
	} 


	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 1; }
	}

	// Builder Infrastructure
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<InfExprIdAccess, Builder> Factory 
	{ 
		get 
		{
			// The factory is created on first access and then cached in the static field.
			return factory ?? (factory = new NodeFactory());
		}
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public InfExprIdAccess Copy(InfExprIdent id = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
	  // A null id keeps the current Id, so Copy cannot clear it; TrackCopy links the copy to this
	  // node.
	  var result = InfExprEmit.Instance.CreateIdAccess((id == null) ? this.Id : id);
	  TrackCopy(result, trackerTokenSource);
	  return result;
	} 

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Builds a new node from the replacer's result for the identifier.
		return InfExprEmit.Instance.CreateIdAccess(
			ctx.Apply(this.Id));
	}
	
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<InfExprIdAccess, InfExprIdAccess.Builder>
	{
		protected override InfExprIdAccess CreateErrorNode(ref LocationInfo location)
		{
			return new InfExprIdAccess(ref location);
		}
		protected override InfExprIdAccess CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new InfExprIdAccess(text);
		}
		
		public override InfExprIdAccess.Builder CreateBuilder(InfExprIdAccess node)
		{
			return new InfExprIdAccess.Builder(node);
		}
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<InfExprIdAccess>
	{
		public override long Key { get { return InfExprIdAccess.uniqueKey; }}
		/// <summary>
		/// Writes the single child, which CreateObject reads back and casts to InfExprIdent.
		/// </summary>
		protected override void WriteChildren(InfExprIdAccess node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.Id);
		}
		protected override InfExprIdAccess CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new InfExprIdAccess((InfExprIdent)ctx.Read(), 0);
		}
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<InfExprIdAccess>
	{
		private InfExprIdent id;
		
		/// <summary>
		/// When editing an existing node, the builder starts from that node's Id.
		/// </summary>
		public Builder(InfExprIdAccess origin = null) : base(origin)
		{
			if (origin != null)
			{
				id = origin.Id;
			}
		}

		public override int TypeId => InfExprConstants.IdAccess;

		public InfExprIdent Id
		{
			get 
			{
				return id;
			}
			set 
	  		{
				// A null Id is rejected only for a new node; with an origin, null passes to Copy,
				// which keeps the origin's Id.
				if (this.Origin == null && value == null)
				{
					throw new System.ArgumentNullException(nameof(value), $"{nameof(Id)} value can't be null.");
				}
				id = value;
				SetModified();
			}
		}

		protected override InfExprIdAccess BuildImpl()
		{
			// An origin means Copy is used; otherwise a new node is emitted. Unlike InfExprCall,
			// no comments are passed to the emitter. A null Id makes the emitter throw, and that
			// error is rethrown as a missing-member exception.
			if (this.Origin != null)
			  return this.Origin.Copy(id, this.CopyTrackerToken);
			try
			{
				return InfExprEmit.Instance.IdAccess(id);
			}
			catch (ArgumentNullException exc)
			{
				throw this.GetMissingMemberException(exc);
			}
		}
	}
}
#endregion
