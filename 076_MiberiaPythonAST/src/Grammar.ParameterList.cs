/*
 * Models a parameter-list node holding one comma-separated sequence of parameters, with validated
 * internal construction, single-slot traversal, Copy and Replace through PyEmit.Instance, a
 * serializer and a builder. The builder keeps either the plain sequence or a lazily created
 * SequenceBuilder over it. At build time the sequence builder, when present, wins over the stored
 * sequence.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
	public class PyParameterList : PyCompound
	{
		[SuppressMessage("Microsoft.Performance", "CA1811")]
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyParameterList, PyParameterList.Builder>
		{
			#region IFactory Members

			protected override PyParameterList CreateErrorNode(ref LocationInfo location)
			{
				return new PyParameterList(ref location);
			}

			protected override PyParameterList CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyParameterList(text);
			}

			public override PyParameterList.Builder CreateBuilder(PyParameterList node)
			{
				return new PyParameterList.Builder(node);
			}

			#endregion

		}

		/// <summary>
		/// Parameters and the commas between them are kept in one Sequence typed with both element
		/// kinds.
		/// </summary>
		public readonly Sequence<PyDefParameter, PyComma> Parameters;
		public const string NodeName = "ParameterList";
		private const long uniqueKey = 636625024530219111L;

		[ExcludeFromCodeCoverage]
		internal PyParameterList(
			Sequence<PyDefParameter, PyComma> parameters
			) : this(MemberValidation(parameters) ? parameters : null, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
			Sequence<PyDefParameter, PyComma> parameters
		)
		{
			string nullArg = (parameters == null) ? "Parameters" : null;
			if (nullArg != null)
				throw new ArgumentNullException(nullArg, "PyParameterList must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected PyParameterList(
			Sequence<PyDefParameter, PyComma> parameters,
			int __filler
			)
			: base(0)
		{
			this.Parameters = parameters;
		}

		[ExcludeFromCodeCoverage]
		internal PyParameterList(
			Sequence<PyDefParameter, PyComma> parameters,
			ref LocationInfo locationInfo
			) : this(ref locationInfo, MemberValidation(parameters) ? parameters : null) { }

		[ExcludeFromCodeCoverage]
		protected PyParameterList(
			ref LocationInfo locationInfo,
			Sequence<PyDefParameter, PyComma> parameters
		)
			: base(ref locationInfo)
		{
			this.Parameters = parameters;
		}


		[ExcludeFromCodeCoverage]
		protected PyParameterList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyParameterList(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal PyParameterList(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected PyParameterList(PlainAtom node) : base(node) { }

		#region ICompound Members

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.ParameterList; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The whole sequence occupies slot 0 and fills it itself; SlotCount is 1, so any other
			// index throws.
			if (index == 0)
				return this.Parameters.Fill(ref slot);
			else
				throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		#endregion

		private static NodeFactory factory;

		/*=[generated non-abstract]=============================================*/
		[ExcludeFromCodeCoverage]
		public static Factory<PyParameterList, PyParameterList.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }


		[ExcludeFromCodeCoverage]
		public PyParameterList Copy(
			Sequence<PyDefParameter, PyComma> parameters = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateParameterList(parameters ?? this.Parameters);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/*=[generated non-abstract]=============================================*/
		#region ICompound Members

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateParameterList(ctx.Apply(this.Parameters));
		}
		#endregion


		[SuppressMessage("Microsoft.Performance", "CA1812")]
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyParameterList>
		{
			public override long Key
			{
				get { return PyParameterList.uniqueKey; }
			}

			protected override void WriteChildren(PyParameterList node, SerializerContext ctx)
			{
				// Delegates to the sequence's own Serialize, which CreateObject mirrors with
				// Sequence.Read.
				node.Parameters.Serialize(ctx);
			}

			protected override PyParameterList CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so whatever Read returns is stored without
				// a null check.
				PyParameterList node = new PyParameterList(
					Sequence<PyDefParameter, PyComma>.Read(ctx),
					0);
				return node;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1034")]
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyParameterList>
		{
			public Builder(PyParameterList origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Only the finished sequence is taken from the origin; a SequenceBuilder is
					// made later, on demand.
					this.parameters = origin.Parameters;
				}
			}

			public override int TypeId
			{
				get { return PyConstants.ParameterList; }
			}


			// >Sequence<PyDefParameter, PyComma Parameters
			private Sequence<PyDefParameter, PyComma> parameters;
			private SequenceBuilder<PyDefParameter, PyComma> parametersBuilder;
			public SequenceBuilder<PyDefParameter, PyComma> ParametersBuilder
			{
				// Created on first access from the current parameters and cached until Parameters
				// is assigned again.
				get { return this.parametersBuilder ?? (this.parametersBuilder = this.CreateSequenceBuilder(this.parameters)); }
			}
			public Sequence<PyDefParameter, PyComma> Parameters
			{
				get
				{
					return this.parameters;
				}
				set
				{
					this.parameters = value;
					this.SetModified();
					// Dropping the sequence builder matters: BuildImpl prefers its output, so
					// keeping it would discard the value just assigned.
					this.parametersBuilder = null;
				}
			}

			protected override PyParameterList BuildImpl()
			{
				// For example, after ParametersBuilder is read and edited, Build uses its result;
				// after a later Parameters assignment, the plain sequence is used. With an origin
				// the result goes to Copy, where a null sequence keeps the origin's Parameters.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.parametersBuilder?.Build() ?? this.parameters,
						this.CopyTrackerToken);
				try
				{
					return PyEmit.Instance.ParameterList(
						this.parametersBuilder?.Build() ?? this.parameters
					);
				}
				catch (ArgumentNullException ex)
				{
					// Converts the null-argument failure from PyEmit into the builder's own
					// missing-member exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
