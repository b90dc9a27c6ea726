/*
 * Alter-action compound node with exactly one child, the Resume keyword. The internal constructors
 * validate that child and reject null. The protected constructors and the error constructors,
 * which the factory's CreateErrorNode methods use, build nodes without that check. Copy, Replace
 * and the Builder obtain new instances from SfEmit, and GetSlot exposes the single child at index
 * 0. The serializer writes and reads that child in the same single position.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfResumeAlterAction : SfCompound, ISfAlterAction
{
	public const string NodeName = "ResumeAlterAction";

	public readonly SfKeyword Resume;

	private static NodeFactory factory;

	private const long uniqueKey = 639299021125741714;

	/// <summary>
	/// member constructor.
	/// </summary>
	/// <param name="resume"></param>
	[ExcludeFromCodeCoverage]
	internal SfResumeAlterAction(SfKeyword resume) : this(MemberValidation(resume) ? resume : null, 0)
	{
	}

	/// <summary>
	/// This runs inside the initializers of both validating constructors, before the base
	/// constructor. It either throws or returns true, so their conditionals always pass resume
	/// through.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(SfKeyword resume)
	{
		// The exception reports the Resume member name, not the constructor's parameter name.
		var paramName = resume is null ? nameof(Resume) : null;
		if (paramName != null)
		{
			throw new ArgumentNullException(paramName, $"{nameof(SfResumeAlterAction)} must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// The unused int parameter only gives this overload a signature distinct from the validating
	/// one-argument constructor; this overload performs no null check.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfResumeAlterAction(SfKeyword resume, int __filler) : base(0)
	{
		this.Resume = resume;
	}

	/// <summary>
	/// Pooled member constructor.
	/// </summary>
	/// <param name="resume"></param>
	/// <param name="locationInfo"></param>
	[ExcludeFromCodeCoverage]
	internal SfResumeAlterAction(SfKeyword resume, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(resume) ? resume : null)
	{
	}

	/// <summary>
	/// Parameters are in the reverse order of the pooled internal constructor so the two overloads
	/// can coexist; this one skips validation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SfResumeAlterAction(ref LocationInfo locationInfo, SfKeyword resume) : base(ref locationInfo, false)
	{
		this.Resume = resume;
	}

	[ExcludeFromCodeCoverage]
	protected SfResumeAlterAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SfResumeAlterAction(Sequence<PlainAtom> text) : base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SfResumeAlterAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SfResumeAlterAction(PlainAtom node) : base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.ResumeAlterAction;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 0 is the only slot, in line with SlotCount of 1; any other index throws
		// ArgumentException.
		if (index == 0)
		{
			return slot.Fill(Resume);
		}

		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	/// <summary>
	/// The factory is created on first access and then kept in the static field for later calls.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SfResumeAlterAction, Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	public SfResumeAlterAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Builds the new node from the current Resume member through SfEmit, then records it with
		// TrackCopy using the optional token source.
		var node = SfEmit.Instance.CreateResumeAlterAction(Resume);
		TrackCopy(node, trackerTokenSource);
		return node;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return SfEmit.Instance.CreateResumeAlterAction(
			ctx.Apply(Resume)
		);
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SfResumeAlterAction, Builder>
	{
		protected override SfResumeAlterAction CreateErrorNode(ref LocationInfo location)
		{
			return new SfResumeAlterAction(ref location);
		}

		protected override SfResumeAlterAction CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SfResumeAlterAction(text);
		}

		public override Builder CreateBuilder(SfResumeAlterAction node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SfResumeAlterAction>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(SfResumeAlterAction node, SerializerContext ctx)
		{
			ctx.Write(node.Resume);
		}

		protected override SfResumeAlterAction CreateObject(SerializerContext ctx)
		{
			// Reads the single child written by WriteChildren and goes through the non-validating
			// constructor, so a null child is accepted, while a value that is not an SfKeyword
			// fails the cast.
			return new SfResumeAlterAction((SfKeyword)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SfResumeAlterAction>
	{
		public Builder(SfResumeAlterAction origin = null)
			: base(origin)
		{
		}

		public override int TypeId => SfConstants.ResumeAlterAction;

		protected override SfResumeAlterAction BuildImpl()
		{
			// A builder made from an existing node returns a tracked copy of it. Otherwise the
			// node comes from SfEmit, and a null-member error is converted into the builder's
			// missing-member exception.
			if (Origin != null)
			{
				return Origin.Copy(CopyTrackerToken);
			}

			try
			{
				return SfEmit.Instance.ResumeAlterAction(Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
