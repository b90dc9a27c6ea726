/*
 * Represents an ALTER SESSION UNSET statement as an immutable syntax node that holds the UNSET
 * keyword and a comma-separated list of parameter names. The internal constructors check that both
 * members are non-null, then pass them to protected constructors that assign the readonly fields.
 * Other constructors build error nodes from a location or from raw text, and these leave both
 * members null. GetSlot exposes the two children by index, and the Serializer writes and reads
 * them in that same order. Copy, Replace and the Builder each produce a new node through SfEmit
 * instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfAlterSessionUnset : SfAlterSessionSetOrUnset
	{
		public readonly SfKeyword Unset;
		public readonly Sequence<SqlName, SqlComma> ParameterNames;
		
		public const string NodeName = "AlterSessionUnset";
		private static NodeFactory factory;
		/// <summary>
		/// Used for serialization and deserialization.
		/// </summary>
		private const long uniqueKey = 639276724022767113L;
		
		/// <summary>
		/// Validation runs inside the constructor initializer, so a null member throws before any
		/// base constructor runs. The ternary always yields unset, because MemberValidation either
		/// returns true or throws. The trailing 0 selects the protected overload instead of
		/// recursing.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfAlterSessionUnset(SfKeyword unset, Sequence<SqlName, SqlComma> parameterNames)
			: this((MemberValidation(unset, parameterNames) ? unset : null), parameterNames, 0)
		{
		}
		
		/// <summary>
		/// Reports only the first null member, checking Unset before ParameterNames. For example,
		/// if both are null, the exception's parameter name is "Unset".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword unset, Sequence<SqlName, SqlComma> parameterNames)
		{
			string message;

			message =
				unset is null ? "Unset" :
				parameterNames is null ? "ParameterNames" :
				null;
			if (message != null) throw new ArgumentNullException(message, "SfAlterSessionUnset must not contain null members.");
			return true;
		}

		#region Constructors and "With" methods
		
		/// <summary>
		/// The int argument only tells this signature apart from the validating one. This overload
		/// skips the null checks, and the deserializer's CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfAlterSessionUnset(SfKeyword unset, Sequence<SqlName, SqlComma> parameterNames, int __filler)
			: base(0)
		{
			Unset = unset;
			ParameterNames = parameterNames;
		}
				

		/// <summary>
		/// Follows the same validation path as the first constructor but keeps the source location,
		/// forwarding it to the overload that takes the location first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfAlterSessionUnset(SfKeyword unset, Sequence<SqlName, SqlComma> parameterNames, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(unset, parameterNames) ? unset : null), parameterNames)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SfAlterSessionUnset(ref LocationInfo locationInfo, SfKeyword unset, Sequence<SqlName, SqlComma> parameterNames)
			: base(ref locationInfo, isError: false)
		{
			Unset = unset;
			ParameterNames = parameterNames;
		}
		#endregion
		
		
		[ExcludeFromCodeCoverage]
		protected SfAlterSessionUnset(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SfAlterSessionUnset(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node (isError true) with no children assigned, so Unset and
		/// ParameterNames stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfAlterSessionUnset(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SfAlterSessionUnset(PlainAtom node)
			: base(node)
		{
		}

		#region Node management
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SfConstants.AlterSessionUnset; }
		}
		
		/// <summary>
		/// Slot 0 is the keyword and slot 1 is the name list. Any index other than 0 or 1 throws,
		/// matching SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Unset);
				case 1:
					return this.ParameterNames.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		#endregion

		#region Helpers
		
		[ExcludeFromCodeCoverage]
		public static Factory<SfAlterSessionUnset, Builder> Factory
		{
 			// The factory is created on first access and then reused.
 			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/*
		 * This factory shouldn't create empty nodes, because all the Builders are passed to a non-default constructor
		 * that checks for nulls.
		 */
		[ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<SfAlterSessionUnset, Builder>
		{
			protected override SfAlterSessionUnset CreateErrorNode(ref LocationInfo location)
			{
				return new SfAlterSessionUnset(ref location);
			}

			protected override SfAlterSessionUnset CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfAlterSessionUnset(text);
			}

			public override Builder CreateBuilder(SfAlterSessionUnset node)
			{
				return new Builder(node);
			}
			
		}
			

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<SfAlterSessionUnset>
		{
			/// <summary>
			/// This key identifies the node type in a serialized stream and must be the same on the
			/// writing side and the reading side.
			/// </summary>
			public override long Key
			{
				get
				{
					return SfAlterSessionUnset.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the keyword and then the list. CreateObject reads them in that order, so
			/// changing one order without the other breaks round-tripping.
			/// </summary>
			protected override void WriteChildren(SfAlterSessionUnset node, SerializerContext ctx)
			{
				ctx.Write(node.Unset);
				SequenceExt.Serialize<SqlName, SqlComma>(node.ParameterNames, ctx);
			}

			protected override SfAlterSessionUnset CreateObject(SerializerContext ctx)
			{
				return new SfAlterSessionUnset(
					(SfKeyword)ctx.Read(),
					Sequence<SqlName, SqlComma>.Read(ctx),
					0);
			}
		}
		#endregion
		
		/// <summary>
		/// Always keeps the current Unset keyword. A null parameterNames argument keeps the
		/// existing list, and TrackCopy links the new node to this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfAlterSessionUnset Copy(Sequence<SqlName, SqlComma> parameterNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SfAlterSessionUnset copy = SfEmit.Instance.CreateAlterSessionUnset(this.Unset, parameterNames ?? ParameterNames);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each child and builds a fresh node from the results.
			return SfEmit.Instance.CreateAlterSessionUnset(ctx.Apply(Unset), ctx.Apply(ParameterNames));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfAlterSessionUnset>
		{
			private Sequence<SqlName, SqlComma> parameterNames;
			private SequenceBuilder<SqlName, SqlComma> parameterNamesBuilder;
			
			/// <summary>
			/// When built from an existing node, the builder starts with that node's list;
			/// otherwise the list starts as null.
			/// </summary>
			public Builder(SfAlterSessionUnset origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					this.parameterNames = origin.ParameterNames;
				}
			}

			public override int TypeId
			{
				get { return SfConstants.AlterSessionUnset; }
			}

			public SequenceBuilder<SqlName, SqlComma> ParameterNamesBuilder
			{
				get
				{
					// The sequence builder is created lazily from the current list.
					return this.parameterNamesBuilder ?? (this.parameterNamesBuilder = this.CreateSequenceBuilder(this.parameterNames));
				}
			}
			public Sequence<SqlName, SqlComma> ParameterNames
			{
				get { return parameterNames; }
				set
				{
					parameterNames = value;
					// Clearing the sequence builder stops a stale builder from overriding the
					// newly assigned list in BuildImpl.
					SetModified();
					parameterNamesBuilder = null;
				}
			}

			/// <summary>
			/// A pending sequence builder takes priority over the plain list. With an origin, the
			/// node is copied and keeps the origin's keyword. Without one, SfEmit creates the node,
			/// and a null list surfaces as a missing-member exception.
			/// </summary>
			protected override SfAlterSessionUnset BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(parameterNamesBuilder?.Build() ?? parameterNames, CopyTrackerToken);
				}

				try
				{
					return SfEmit.Instance.AlterSessionUnset(
						parameterNamesBuilder?.Build() ?? parameterNames, Comments);
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
		
	}
}
