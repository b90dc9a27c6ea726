using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;


namespace Miberia.Ora.Sql.Ast
{

[Category("Statement", true, false)]
[GrammarElement("PRAGMA AUTONOMOUS_TRANSACTION", true, false)]
public class OraPlPragmaAutonomousTransaction : OraPlPragma
{
	/// <summary>
	/// Set only by the two constructors that store members, so it stays null on error nodes created
	/// from a location or from text.
	/// </summary>
	public readonly OraKeyword Autonomous_Transaction;

	public const string NodeName = "PlPragmaAutonomousTransaction";

	[ExcludeFromCodeCoverage]
	[SuppressMessage("Style", "IDE0060")]
	internal OraPlPragmaAutonomousTransaction(OraKeyword pragma, OraKeyword autonomous_Transaction) : 
			this(MemberValidation(pragma, autonomous_Transaction) ? pragma : default, autonomous_Transaction, default)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(OraKeyword pragma, OraKeyword autonomous_Transaction)
	{
		var param_name = pragma == null ? nameof(Pragma) :
							autonomous_Transaction == null ? nameof(Autonomous_Transaction) :
                            null;
		if (param_name != null)
			throw new ArgumentNullException(param_name, $"OraPlPragmaAutonomousTransaction must not contain null members.");
		return true;
	}

	/// <summary>
	/// The unused __filler parameter only sets this overload apart from the validating internal
	/// constructor with the same two keyword parameters. This overload skips the null checks, and
	/// the Serializer relies on that when rebuilding a node from stored children.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraPlPragmaAutonomousTransaction(OraKeyword pragma, OraKeyword autonomous_Transaction, int __filler):
				base(pragma, default)
	{
		this.Autonomous_Transaction = autonomous_Transaction;
	}
	[ExcludeFromCodeCoverage]
	internal OraPlPragmaAutonomousTransaction(OraKeyword pragma, OraKeyword autonomous_Transaction, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(pragma, autonomous_Transaction) ? pragma : default, autonomous_Transaction)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlPragmaAutonomousTransaction(ref LocationInfo locationInfo, OraKeyword pragma, OraKeyword autonomous_Transaction):
				base(ref locationInfo, pragma)
	{
		this.Autonomous_Transaction = autonomous_Transaction;
	}

	[ExcludeFromCodeCoverage]
	protected OraPlPragmaAutonomousTransaction(ref LocationInfo locationInfo, bool isError):
		base(ref locationInfo, isError) {}

	[ExcludeFromCodeCoverage]
	protected internal OraPlPragmaAutonomousTransaction(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal OraPlPragmaAutonomousTransaction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected OraPlPragmaAutonomousTransaction(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.PlPragmaAutonomousTransaction; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
		    case 0: return slot.Fill(this.Pragma);
		    case 1: return slot.Fill(this.Autonomous_Transaction);
		    default:
				throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

	/// <summary>
	/// Created by the Factory getter on first access and reused after that.
	/// </summary>
	private static NodeFactory factory;

	[ExcludeFromCodeCoverage]
	public static Factory<OraPlPragmaAutonomousTransaction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	private const long uniqueKey = 639276723780623674L;

	[ExcludeFromCodeCoverage]
	protected override OraPlPragma CopyPlPragma(ICopyTrackerTokenSource trackerTokenSource)
	{
		return this.Copy(trackerTokenSource);
	}

	/// <summary>
	/// Emits a new node from the same two child tokens, then records the copy with TrackCopy
	/// against the given token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraPlPragmaAutonomousTransaction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = OraEmit.Instance.CreatePlPragmaAutonomousTransaction(this.Pragma, this.Autonomous_Transaction);
		this.TrackCopy(result, trackerTokenSource); return result;
	}
	/// <summary>
	/// Each child goes through ctx.Apply in slot order and a new node is emitted; this instance is
	/// left unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return OraEmit.Instance.CreatePlPragmaAutonomousTransaction(
			ctx.Apply(Pragma),
			ctx.Apply(Autonomous_Transaction)
		);
	}
	
	
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraPlPragmaAutonomousTransaction, Builder>
	{
		protected override OraPlPragmaAutonomousTransaction CreateErrorNode(ref LocationInfo location) => new OraPlPragmaAutonomousTransaction(ref location);

		protected override OraPlPragmaAutonomousTransaction CreateErrorNode(Sequence<PlainAtom> text) => new OraPlPragmaAutonomousTransaction(text);

		public override Builder CreateBuilder(OraPlPragmaAutonomousTransaction node) => new Builder(node);
	}
	
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraPlPragmaAutonomousTransaction>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(OraPlPragmaAutonomousTransaction node, SerializerContext ctx)
		{
			ctx.Write(node.Pragma);
			ctx.Write(node.Autonomous_Transaction);
		}

		protected override OraPlPragmaAutonomousTransaction CreateObject(SerializerContext ctx)
		{
			return new OraPlPragmaAutonomousTransaction(
				pragma: (OraKeyword)ctx.Read(), 
				autonomous_Transaction: (OraKeyword)ctx.Read(), __filler: default
			);
		}
	}

	
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraPlPragmaAutonomousTransaction>
	{
		public Builder(OraPlPragmaAutonomousTransaction origin = null) : base(origin)
		{
		}

		public override int TypeId => OraConstants.PlPragmaAutonomousTransaction;

		/// <summary>
		/// When there is an origin node, the builder copies it under CopyTrackerToken. Otherwise
		/// OraEmit builds the node from the builder's comments alone, and an ArgumentNullException
		/// is rewrapped by GetMissingMemberException as a missing-member error.
		/// </summary>
		protected override OraPlPragmaAutonomousTransaction BuildImpl()
		{
			if (this.Origin != null)
			{
				return Origin.Copy(CopyTrackerToken);
			}
			
			try { return OraEmit.Instance.PlPragmaAutonomousTransaction(this.Comments); }
			catch (ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
}
}
