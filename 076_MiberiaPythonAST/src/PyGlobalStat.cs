/*
 * Represents a Python global statement as a syntax-tree node that holds its keyword and a sequence
 * of names typed over PyName and PyComma. The internal constructors require both to be non-null.
 * The names fill slot 1 themselves, and the serializer writes and reads them with the sequence
 * helpers after the keyword. Copy and Replace rebuild through PyEmit. The nested Builder keeps the
 * names either as a plain sequence or as a lazily created sequence builder; setting Names discards
 * that builder, and BuildImpl prefers the builder's output over the plain sequence.
 */
using System;
using Diagnostics = global::System.Diagnostics;
using Composition = global::System.ComponentModel.Composition;

namespace Miberia.Python.AST
{
	public class PyGlobalStat : Miberia.Python.AST.PySmallStat
	{
		/// <summary>
		/// Fills slot 0. Copy always reuses this keyword.
		/// </summary>
		readonly public Miberia.Python.AST.PyKeyword Global;
		/// <summary>
		/// Fills slot 1; this is the only member a Builder can change.
		/// </summary>
		readonly public Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> Names;


		public const string NodeName = "GlobalStat";

		static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 637767891641370839L;


		#region Constructors
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyGlobalStat(Miberia.Python.AST.PyKeyword @global, Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> names) : this(MemberValidation(@global, names) ? @global : null, names, 0) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(Miberia.Python.AST.PyKeyword @global, Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> names)
		{
			// Only null is rejected, so an empty sequence is accepted. Global is checked first, so
			// when both are null the exception names "Global".
			string paramName = @global == null ? "Global" : (names == null ? "Names" : null );
			if (paramName != null) throw new global::System.ArgumentNullException(paramName, "PyGlobalStat must not contain null members.");

			return true;
		}


		/// <summary>
		/// Stores both members unchecked. The int only picks this overload, which CreateObject
		/// uses.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyGlobalStat(Miberia.Python.AST.PyKeyword @global, Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> names, int __filler) : base(0)
		{
			Global = @global;
			Names = names;
		}


		/// <summary>
		/// Validating counterpart that also records locationInfo, with the error flag passed as
		/// false.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyGlobalStat(Miberia.Python.AST.PyKeyword @global, Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> names, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@global, names) ? @global : null, names) { }
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyGlobalStat(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Python.AST.PyKeyword @global, Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> names) : base(ref locationInfo, false)
		{

			Global = @global;
			Names = names;
		}


		/// <summary>
		/// For subclasses that set the error flag themselves; both members stay null.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyGlobalStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}


		/// <summary>
		/// Error node from unparsed text, created by NodeFactory.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyGlobalStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}


		/// <summary>
		/// Error node at a location, with the error flag set and no members.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyGlobalStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyGlobalStat(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}


		#endregion Constructors


		#region Properties

		/// <summary>
		/// Must match Builder.TypeId.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Miberia.Python.AST.PyConstants.GlobalStat; }
		}

		#endregion Properties


		#region Methods


		/// <summary>
		/// Slot 1 is filled by the sequence through Names.Fill(ref slot) rather than slot.Fill.
		/// Indices other than 0 and 1 throw, in line with SlotCount of 2.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0) return slot.Fill(Global);
			else if (index == 1) return Names.Fill(ref slot);
			else throw new global::System.ArgumentException("Index out of bounds");
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}


		#endregion Methods

		#region Factory

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyGlobalStat, Builder> Factory
		{
			get
			{
				if (factory == null) factory = new NodeFactory();
				return factory;
			}
		}
		#endregion
		#region Copiers

		/// <summary>
		/// A null names argument keeps this node's Names. For example, Copy() repeats both members,
		/// while Copy(n) keeps the keyword and uses n. TrackCopy then records the new node with the
		/// tracker source.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PyGlobalStat Copy(Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> names = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Miberia.Python.AST.PyEmit.Instance.CreateGlobalStat(this.Global, names ?? this.Names);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Uses the Apply overload that takes both sequence type arguments, so the replacer context
		/// handles the names as a sequence.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => Miberia.Python.AST.PyEmit.Instance.CreateGlobalStat(ctx.Apply<Miberia.Python.AST.PyKeyword>(this.Global), ctx.Apply<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma>(this.Names));


		#endregion Copiers

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PyGlobalStat, Builder>
		{
			#region Protected Methods

			protected override PyGlobalStat CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyGlobalStat(ref location) ;
			}

			#endregion Protected Methods

			#region Internal Methods

			protected override PyGlobalStat CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyGlobalStat(text);
			}


			public override Builder CreateBuilder(PyGlobalStat node)
			{
				return node == null ? new Builder() : new Builder(node);
			}

			#endregion Internal Methods
		}

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Python.AST.PyGlobalStat>
		{

			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(Miberia.Python.AST.PyGlobalStat node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The keyword is written first and the names second; CreateObject reads them back
				// in this order.
				ctx.Write(node.Global);
				Zenletia.Common.AST.SequenceExt.Serialize(node.Names, ctx);
			}


			protected override Miberia.Python.AST.PyGlobalStat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so ctx.Read() takes the keyword before
				// Sequence.Read consumes the names.
				var node = new Miberia.Python.AST.PyGlobalStat((Miberia.Python.AST.PyKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma>.Read(ctx), 0);
				return node;
			}
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.Python.AST.PyGlobalStat>
		{
			/// <summary>
			/// Plain sequence seeded from the origin; BuildImpl uses it only while namesBuilder is
			/// null.
			/// </summary>
			private Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> names;
			/// <summary>
			/// Null until NamesBuilder is first read; once it is set, its Build output replaces
			/// names when the node is built.
			/// </summary>
			private Zenletia.Common.AST.SequenceBuilder<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> namesBuilder;
			public Builder(PyGlobalStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					names = origin.Names;
				}
			}
			public override int TypeId { get { return Miberia.Python.AST.PyConstants.GlobalStat; } }

			public Zenletia.Common.AST.SequenceBuilder<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> NamesBuilder
			{
				get
				{
					// Seeds the sequence builder from whatever names holds at first access.
					return namesBuilder ??= base.CreateSequenceBuilder(names);
				}
			}

			public Zenletia.Common.AST.Sequence<Miberia.Python.AST.PyName, Miberia.Python.AST.PyComma> Names
			{
				get { return names; }
				set
				{
					// The value is stored, the builder is marked modified, and then any sequence
					// builder is dropped so the next NamesBuilder read starts from the new value.
					// For example, reading NamesBuilder seeded from X and then setting Names to Y
					// makes BuildImpl use Y. No null check is made here.
					names = value;
					SetModified();
					namesBuilder = null;
				}
			}


			protected override PyGlobalStat BuildImpl()
			{
				// With an origin, a null result from both sources makes Copy fall back to the
				// origin's Names.
				if (Origin != null) return Origin.Copy(namesBuilder?.Build() ?? names, this.CopyTrackerToken);

				try
				{
					// Without an origin, the resolved names and the comments are passed to PyEmit.
					return Miberia.Python.AST.PyEmit.Instance.GlobalStat(namesBuilder?.Build() ?? names, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Reports a null-argument failure from PyEmit as the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}


		}
	}
}
