using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <remarks>
	/// This is a compound node (<see cref="SfCompound" />).<br />
	/// Clients should not derive from SfStageQueryOptions. Doing so may result in undefined behavior.
	/// </remarks>
	public class SfStageQueryOptions : SfCompound, ISqlTableFactorOption
	{
		#region Members

		/// <summary>
		/// The Lpar slot can contain a node of type SqlPunctuator.
		/// </summary>
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// The Options slot can contain a node of type Sequence{SfStageQueryOption,SqlComma}.
		/// </summary>
		public readonly Sequence<SfStageQueryOption,SqlComma> Options;
		/// <summary>
		/// The Rpar slot can contain a node of type SqlPunctuator.
		/// </summary>
		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// The name of the class implementing this node.
		/// </summary>
		public new const string NodeName = "StageQueryOptions";

		/// <summary>
		/// Lazily created by the Factory getter. The check and the assignment are not atomic.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Identifies this type in serialized data. It must never change or be reused by another
		/// node.
		/// </summary>
		private const long uniqueKey = 639276724022655706L;

		#endregion

		#region Constructors

		/// <remarks>
		/// Reserved for node construction in an <see cref="Factory" />.
		/// </remarks>
		/// <exception cref="ArgumentNullException">Any of the non-optional children is null.</exception>
		[ExcludeFromCodeCoverage]
		internal SfStageQueryOptions(SqlPunctuator lpar, Sequence<SfStageQueryOption,SqlComma> options, SqlPunctuator rpar)
			: this(MemberValidation(lpar,options,rpar) ? lpar : null,options,rpar, 0)
		{			
		}

		/// <summary>
		/// A private helper method to validate constructor parameters.
		/// </summary>
		/// <returns>
		/// It always returns true.
		/// </returns>
		/// <exception cref="ArgumentNullException">Any member parameter is null, except for optional ones.</exception>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, Sequence<SfStageQueryOption,SqlComma> options, SqlPunctuator rpar)
		{
			// The first null among Lpar, Options and Rpar is the one reported. Options can be
			// empty, but it cannot be null.
			string paramName = lpar == null ? "Lpar" : options == null ? "Options" : rpar == null ? "Rpar" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SfStageQueryOptions must not contain null members.");
			// Always returns true so the check can sit inside the this(...) initializer.
			return true;
		}

		/// <remarks>
		/// Reserved for node construction used by designated constructors.
		/// Some validation is removed.
		/// Use this one (or maybe <see cref="SfStageQueryOptions(SqlPunctuator,Sequence{SfStageQueryOption,SqlComma},SqlPunctuator)" />) for completely unvalidated construction.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfStageQueryOptions(SqlPunctuator lpar, Sequence<SfStageQueryOption,SqlComma> options, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			// No validation happens here. Deserialized nodes and nodes that were already validated
			// both use this path.
			Lpar = lpar;
			Options = options;
			Rpar = rpar;
		}

		/// <remarks>
		/// Reserved for node construction in an <see cref="Factory" />.<br />
		/// Identical to <see cref="SfStageQueryOptions(SqlPunctuator,Sequence{SfStageQueryOption,SqlComma},SqlPunctuator)" /> except for additional position information.
		/// </remarks>
		/// <exception cref="ArgumentNullException">Any of the non-optional children is null.</exception>
		[ExcludeFromCodeCoverage]
		internal SfStageQueryOptions(SqlPunctuator lpar, Sequence<SfStageQueryOption,SqlComma> options, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar,options,rpar) ? lpar : null,options,rpar)
		{}

		/// <remarks>
		/// Reserved for node construction used by designated constructors.
		/// Some validation is removed.<br />
		/// Identical to <see cref="SfStageQueryOptions(SqlPunctuator,Sequence{SfStageQueryOption,SqlComma},SqlPunctuator)" /> except for additional position information.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfStageQueryOptions(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SfStageQueryOption,SqlComma> options, SqlPunctuator rpar)
			: base(ref locationInfo,false)
		{
			Lpar = lpar;
			Options = options;
			Rpar = rpar;
		}

		/// <remarks>
		/// Reserved for error node construction in an <see cref="Factory" />.
		/// It only has the added version which implicitly marks the node as erroneous.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfStageQueryOptions(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo,isError)
		{}

		/// <exception cref="ArgumentNullException"><paramref name="text" /> is <c>null</c>.</exception>
		/// <exception cref="OverflowException">The sum of the lengths of plain atoms in <paramref name="text" /> is too large.</exception>
		[ExcludeFromCodeCoverage]
		protected internal SfStageQueryOptions(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <remarks>
		/// Reserved for error node construction in an <see cref="Factory" />.
		/// It is distinguishable from the version with a Sequence parameter because of the added bool argument.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected internal SfStageQueryOptions(ref LocationInfo locationInfo)
			: base(ref locationInfo,true)
		{}

		/// <summary>
		/// Single-atom constructor. Lpar, Options and Rpar are all left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfStageQueryOptions(PlainAtom node)
			: base(node)
		{}

		#endregion

		#region Implementation of Ast

		/// <include file='Documentation/CommonDocs.xml' path='CommonComments/ComplicatedPart/AstType/*' />
		/// <include file='Documentation/CommonDocs.xml' path='CommonComments/AvailabilityOfKeyForEachClass/*' />
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must agree with Builder.TypeId.
			get { return SfConstants.StageQueryOptions; }
		}

		#endregion

		#region Implementation of Compound

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Lpar);
				case 1:
					// The sequence fills the slot itself instead of going through slot.Fill. This
					// is how the whole comma-separated list occupies slot 1.
					return Options.Fill(ref slot);
				case 2:
					return slot.Fill(Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Three slots: the open parenthesis, the option list and the close parenthesis.
			get { return 3; }
		}

		#endregion

		#region Copy methods

		[ExcludeFromCodeCoverage]
		new private class NodeFactory : Factory<SfStageQueryOptions, Builder>
		{
			protected override SfStageQueryOptions CreateErrorNode(ref LocationInfo location)
			{
				return new SfStageQueryOptions(ref location);
			}

			protected override SfStageQueryOptions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfStageQueryOptions(text);
			}
			public override Builder CreateBuilder(SfStageQueryOptions node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		///  The factory instance for creating SnowFlake SfStageQueryOptions nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfStageQueryOptions, Builder> Factory
		{
			// Lazy initialization without a lock.
			get { return factory ?? (factory = new SfStageQueryOptions.NodeFactory());}
		}

		/// <summary>
		/// Tries to create a copy of this node by replacing some of the children.
		/// </summary>
		/// <param name="options">
		/// In the copy, this will be the Options child. If this value is <c>null</c>, then the corresponding child in this instance would be used instead.
		/// </param>
		/// <returns>
		/// A node equivalent to this instance, except for the given modifications. If the child values aren't changed, then this instance can be returned.
		/// </returns>
		/// <remarks>
		/// This is the right way to make an immutable change on an immutable data structure.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		public SfStageQueryOptions Copy(Sequence<SfStageQueryOption,SqlComma> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null options argument keeps the current list. The parentheses are always reused.
			var copy = SfEmit.Instance.CreateStageQueryOptions(Lpar,options ?? Options,Rpar);
			TrackCopy(copy,trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Creates a copy of the node by replacing all children.
		/// </summary>
		/// <param name="ctx">
		/// The replacer instance which called this method. (<see cref="ReplacerContext.Apply{TNode}(TNode)" />).
		/// </param>
		/// <remarks>
		/// Clients should not override this method. Doing so may result in undefined behavior.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer is applied to the list as a whole as well as to each parenthesis.
			return SfEmit.Instance.CreateStageQueryOptions(ctx.Apply(Lpar),ctx.Apply(Options),ctx.Apply(Rpar));
		}

		#endregion
		#region Serialization

		/// <include file='Documentation/CommonDocs.xml' path='CommonComments/Serialization/*' />
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules","SA1600:ElementsMustBeDocumented",Justification = "Standard inner class for serialization")]
		internal class Serializer : CompoundSerializer<SfStageQueryOptions>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SfStageQueryOptions node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				// The sequence writes itself. It must be read back with Sequence.Read at the same
				// position in CreateObject.
				node.Options.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override SfStageQueryOptions CreateObject(SerializerContext ctx)
			{
				// Reads the children in write order: Lpar, the sequence, then Rpar. The
				// unvalidated constructor is used here.
				return new SfStageQueryOptions((SqlPunctuator)ctx.Read(),Sequence<SfStageQueryOption,SqlComma>.Read(ctx),(SqlPunctuator)ctx.Read(),0);
			}

		}

		#endregion

		#region Builder

		/// <summary>
		/// A node builder class for SfStageQueryOptions. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfStageQueryOptions>
		{
			#region Variables

			/// <summary>
			/// The list can be held directly in this field or through optionsBuilder. A builder,
			/// once created, takes precedence when building.
			/// </summary>
			private Sequence<SfStageQueryOption,SqlComma> options;
			private SequenceBuilder<SfStageQueryOption,SqlComma> optionsBuilder;
			#endregion

			/// <param name="origin">
			/// The node to be changed by the builder. <br />
			/// It is not modified by the builder. <br />
			/// When <c>null</c>,  then all attributes are initialized to their default values.
			/// </param>
			public Builder(SfStageQueryOptions origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Starts from the origin's list, so OptionsBuilder begins with the existing
					// options.
					options = origin.Options;
				}
			}

			/// <include file='Documentation/CommonDocs.xml' path='CommonComments/ComplicatedPart/TypeId/*' />
			/// <include file='Documentation/CommonDocs.xml' path='CommonComments/AvailabilityOfKeyForEachClass/*' />
			public override int TypeId
			{
				get { return SfConstants.StageQueryOptions; }
			}

			#region Slots


			/// <summary>
			/// Allows the user to set his own builder for the Options attribute. It is also considered as set (see <see cref="Options" />). <br /> 
			/// If a sequence is set indirectly (in this way), it can never be set to null.
			/// </summary>
			public SequenceBuilder<SfStageQueryOption,SqlComma> OptionsBuilder
			{
				// Created on first access from the current list. Any assignment to Options
				// afterwards discards it.
				get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
			}

			/// <summary>
			/// <inheritdoc />
			/// </summary>
			/// <remarks>
			/// This attribute can be set to null only as long as there is no builder for it.
			/// </remarks>
			public Sequence<SfStageQueryOption,SqlComma> Options
			{
				get { return options; }
				set
				{
					// Assigning the list directly drops any pending sequence builder, so the new
					// value is the one that gets built.
					options = value;
					SetModified();
					optionsBuilder = null;
				}
			}

			#endregion
			/// <summary>
			/// Constructs a node from the attributes of the builder.
			/// </summary>
			/// <exception cref="InvalidOperationException">One of the attributes wasn't set.</exception>
			/// <remarks>Clients should not override this method. Doing so may result in undefined behavior.</remarks>
			protected override SfStageQueryOptions BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(optionsBuilder?.Build() ?? options,CopyTrackerToken);
				try
				{
					// Without an origin and without any list, SfEmit throws ArgumentNullException,
					// which is reported as a missing member.
					return SfEmit.Instance.StageQueryOptions(optionsBuilder?.Build() ?? options,Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion

	}
}
