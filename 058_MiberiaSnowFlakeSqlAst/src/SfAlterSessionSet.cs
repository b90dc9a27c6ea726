/*
 * Represents the SET form of an ALTER SESSION statement as an immutable syntax node. It holds the
 * SET keyword and a comma-separated sequence of parameter assignments. The internal constructors
 * check that both members are non-null before chaining to protected constructors that store them,
 * while the error-node constructors leave them unset. GetSlot exposes the children in source
 * order, and the nested Serializer writes and reads them in that same order. Copy, Replace and the
 * Builder all produce new nodes through SfEmit and never change this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfAlterSessionSet : SfAlterSessionSetOrUnset
	{
		public readonly SqlKeyword Set;
		public readonly Sequence<SfAlterSessionSetParameter, SqlComma> SetParameters;

		public const string NodeName = "AlterSessionSet";

		/// <summary>Constructs a new instance of SfAlterSessionSet.</summary>
		[ExcludeFromCodeCoverage]
		internal SfAlterSessionSet(SqlKeyword @set, Sequence<SfAlterSessionSetParameter, SqlComma> setParameters)
			: this(@set: MemberValidation(@set, setParameters) ? @set : null, setParameters, __filler:0)
		{ }

		/// <summary>
		/// Returns true only so it can sit inside the ternary of a constructor initializer. On
		/// failure it throws and names the first null member, checking Set before SetParameters, so
		/// with both null the exception names Set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @set, Sequence<SfAlterSessionSetParameter, SqlComma> setParameters)
		{
			string n = @set == null ? nameof(Set) : setParameters == null ? nameof(SetParameters) : null;
			if (n != null)
				throw new ArgumentNullException(n, $"SfAlterSessionSet must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores the members without validation. The int argument only separates this overload
		/// from the internal validating one that takes the same two members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSet(SqlKeyword @set, Sequence<SfAlterSessionSetParameter, SqlComma> setParameters, int __filler)
			: base(0)
		{
			this.Set = @set;
			this.SetParameters = setParameters;
		}

		[ExcludeFromCodeCoverage]
		internal SfAlterSessionSet(SqlKeyword @set, Sequence<SfAlterSessionSetParameter, SqlComma> setParameters, ref LocationInfo locationInfo)
			: this(locationInfo: ref locationInfo, @set: MemberValidation(@set, setParameters) ? @set : null, setParameters)
		{ }

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSet(ref LocationInfo locationInfo, SqlKeyword @set, Sequence<SfAlterSessionSetParameter, SqlComma> setParameters)
			: base(ref locationInfo, false)
		{
			this.Set = @set;
			this.SetParameters = setParameters;
		}

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSet(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SfAlterSessionSet(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error-node form: isError is passed as true, and Set and SetParameters stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfAlterSessionSet(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected SfAlterSessionSet(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.AlterSessionSet;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword and slot 1 is the parameter sequence, which fills the slot
			// itself. Any other index, for example 2, throws, so these cases must stay in step
			// with SlotCount.
			switch(index)
			{
				case 0: return slot.Fill(Set);
				case 1: return SetParameters.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created on the first read of Factory and cached here.
		/// </summary>
		static Factory<SfAlterSessionSet, Builder> factory;

		[ExcludeFromCodeCoverage]
		public static Factory<SfAlterSessionSet, Builder> Factory
			=> factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfAlterSessionSet, Builder>
		{
			/// <summary>
			/// Error nodes made here come from the constructors that leave both members null.
			/// </summary>
			protected override SfAlterSessionSet CreateErrorNode(ref LocationInfo location)
				=> new SfAlterSessionSet(ref location);

			protected override SfAlterSessionSet CreateErrorNode(Sequence<PlainAtom> text)
				=> new SfAlterSessionSet(text);

			public override Builder CreateBuilder(SfAlterSessionSet node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfAlterSessionSet>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Children are written in slot order, and CreateObject must read them back in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(SfAlterSessionSet node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				SequenceExt.Serialize(node.SetParameters, ctx);
			}

			/// <summary>
			/// Uses the constructor with the int argument, so MemberValidation is not run on the
			/// values read.
			/// </summary>
			protected override SfAlterSessionSet CreateObject(SerializerContext ctx)
				=> new SfAlterSessionSet(set: (SqlKeyword)ctx.Read(), setParameters: Sequence<SfAlterSessionSetParameter, SqlComma>.Read(ctx), __filler: 0);
		}

		const long uniqueKey = 639276724022764614L;

		[ExcludeFromCodeCoverage]
		public SfAlterSessionSet Copy(Sequence<SfAlterSessionSetParameter, SqlComma> setParameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The Set keyword is always reused, and a null setParameters argument keeps the
			// current sequence.
			var copy = SfEmit.Instance.CreateAlterSessionSet(Set, setParameters ?? SetParameters);
			this.TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> SfEmit.Instance.CreateAlterSessionSet(ctx.Apply(Set), ctx.Apply<SfAlterSessionSetParameter, SqlComma>(SetParameters));

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfAlterSessionSet>
		{
			public Builder(SfAlterSessionSet origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					setParameters = origin.SetParameters;
				}
			}

			public override int TypeId => SfConstants.AlterSessionSet;

			SequenceBuilder<SfAlterSessionSetParameter, SqlComma> setParametersBuilder;
			/// <summary>
			/// Created lazily from the current setParameters value the first time it is read.
			/// </summary>
			public SequenceBuilder<SfAlterSessionSetParameter, SqlComma> SetParametersBuilder => setParametersBuilder ?? (setParametersBuilder = CreateSequenceBuilder(setParameters));

			Sequence<SfAlterSessionSetParameter, SqlComma> setParameters;
			public Sequence<SfAlterSessionSetParameter, SqlComma> SetParameters
			{
				get { return setParameters; }
				// Assigning a new sequence drops any pending sequence builder, so BuildImpl uses
				// the assigned value.
				set { this.setParameters = value; SetModified(); setParametersBuilder = null; }
			}

			/// <summary>
			/// With an origin, the node is copied and keeps the origin's Set keyword. Without one,
			/// SfEmit creates a new node with the gathered Comments, and a null-member exception is
			/// turned into the builder's missing-member exception.
			/// </summary>
			protected override SfAlterSessionSet BuildImpl()
			{
				if (Origin != null)
				{
					// When a sequence builder exists, its built result takes precedence over the
					// plain setParameters field.
					return Origin.Copy(setParametersBuilder?.Build() ?? setParameters, CopyTrackerToken);
				}
				else
				{
					try { return SfEmit.Instance.AlterSessionSet(setParameters: setParametersBuilder?.Build() ?? setParameters, comments: Comments); }
					catch(ArgumentNullException x)
					{
						throw GetMissingMemberException(x);
					}
				}
			}
		}
	}
}
