/*
 * Defines the syntax-tree node for a Python "import x, y as z" statement. It holds the import
 * keyword and a comma-separated sequence of dotted names, and exposes both as two slots. GetName,
 * GetNames and GetAliasNames are read from that sequence. Checked constructors reject null
 * members, and the serializer writes and reads them in slot order. The Builder edits the sequence
 * either directly or through a lazily created sequence builder, and emits through PyEmit.Instance.
 */
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Serializer = Zenletia.Common.Serialization.Serializer;
using SerializerContext = Zenletia.Common.Serialization.SerializerContext;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
	/// <summary>
	/// Represents import_name Python node
	/// </summary>
	public class PyImportName : PyImport
	{
		public readonly PyKeyword @Import;
		/// <summary>
		/// The names separated by commas. An empty sequence makes GetName return null.
		/// </summary>
		public readonly Sequence<PyDottedAsName, PyComma> @DottedAsNames;
		/// <summary>
		/// The node name of PyImportName
		/// </summary>
		public const string NodeName = "ImportName";

		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1008:OpeningParenthesisMustBeSpacedCorrectly", Justification = "goes against StyleCop.CSharp.ReadabilityRules reason")]
		private static new Factory500 factory;
		/// <summary>
		/// Returned as the serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 638309936253372050L;
		public override string GetName()
		{
			// Uses only the first imported name. For "import a, b" it returns the name of the
			// entry for a.
			return DottedAsNames.FirstOrDefault()?.GetName();
		}

		public override string[] GetNames()
		{
			// Keeps sequence order. For two imported names, both this array and the GetAliasNames
			// array have two entries, and index i in each comes from the same element.
			return DottedAsNames.Select(n => n.GetName()).ToArray();
		}

		public override string[] GetAliasNames()
		{
			return DottedAsNames.Select(n => n.GetAlias()).ToArray();
		}

		#region Constructors

		/// <summary>
		/// The null checks run inside the initializer expression so they complete before chaining.
		/// A null sequence is rejected, but an empty one is not.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyImportName(PyKeyword import, Sequence<PyDottedAsName, PyComma> dottedAsNames)
			: this(
				  MemberValidation(import, dottedAsNames) ? import : null,
				  dottedAsNames,
				  0
			)
		{
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword import, Sequence<PyDottedAsName, PyComma> dottedAsNames)
        {
			if (import == null) { throw new System.ArgumentNullException(nameof(Import), "PyImportName must not contain null members."); }
			if (dottedAsNames == null) { throw new System.ArgumentNullException(nameof(DottedAsNames), "PyImportName must not contain null members."); }

            return true;
        }

        /// <summary>
        /// The int parameter separates this unchecked overload, which the serializer uses, from the
        /// checked one.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected PyImportName(PyKeyword import, Sequence<PyDottedAsName, PyComma> dottedAsNames, int __filler)
			: base(0)
		{
			this.Import = import;
			this.DottedAsNames = dottedAsNames;
		}

		[ExcludeFromCodeCoverage]
		internal PyImportName(PyKeyword import, Sequence<PyDottedAsName, PyComma> dottedAsNames, 
			ref LocationInfo locationInfo)
			: this(
				  ref locationInfo,
				  MemberValidation(import, dottedAsNames) ? import : null, 
				  dottedAsNames
			)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyImportName(
			ref LocationInfo locationInfo,
			PyKeyword import, Sequence<PyDottedAsName, PyComma> dottedAsNames
		)
			: base(ref locationInfo, false)
		{
			this.Import = import;
			this.DottedAsNames = dottedAsNames;
		}

		/// <summary>
		/// The placeholder constructors below leave Import and DottedAsNames null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyImportName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected internal PyImportName(Sequence<PlainAtom> text)
			: base(text)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected internal PyImportName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected PyImportName(PlainAtom node)
			: base(node)
		{
			return;
		}
		#endregion Constructors


		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.ImportName; }
		}

		/// <summary>
		/// Slot 1 is filled by the sequence itself. Indexes other than 0 and 1 throw
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Import);
				case 1: return this.DottedAsNames.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}


		/// <summary>
		/// Created on first access and cached afterward.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Zenletia.Common.AST.Factory<PyImportName, Builder> Factory
		{
			get { return factory ?? (factory = new Factory500()); }
		}

		/// <summary>
		/// A null dottedAsNames keeps the current sequence. The import keyword is always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyImportName Copy(
			Sequence<PyDottedAsName, PyComma> dottedAsNames = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyImportName copy = PyEmit.Instance.CreateImportName(
				this.Import,
				dottedAsNames ?? this.DottedAsNames
			);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to the keyword and to the whole sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateImportName(
				ctx.Apply(this.Import),
				ctx.Apply(this.DottedAsNames)
			);
		}

		[ExcludeFromCodeCoverage]
		private class Factory500 : Zenletia.Common.AST.Factory<PyImportName, Builder>
		{
			protected override PyImportName CreateErrorNode(ref LocationInfo location)
			{
				return new PyImportName(ref location);
			}

			protected override PyImportName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyImportName(text);
			}

			public override Builder CreateBuilder(PyImportName node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyImportName>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(PyImportName node, SerializerContext ctx)
			{
				ctx.Write(node.Import);
				node.DottedAsNames.Serialize(ctx);
			}

			/// <summary>
			/// Reads in the same order that WriteChildren writes: keyword, then sequence.
			/// </summary>
			protected override PyImportName CreateObject(SerializerContext ctx)
			{
				return new PyImportName(
					(PyKeyword)ctx.Read(),
					Sequence<PyDottedAsName, PyComma>.Read(ctx),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PyImportName>
		{
			/// <summary>
			/// Starts from the origin's sequence, so an unedited builder reproduces it.
			/// </summary>
			public Builder(PyImportName origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.dottedAsNames = origin.DottedAsNames;
				}
			}

			public override int TypeId
			{
				get { return PyConstants.ImportName; }
			}

			#region DottedAsNames
			/// <summary>
			/// The sequence builder is created from dottedAsNames on first access to
			/// DottedAsNamesBuilder. Once created, its output is preferred at build time even if
			/// nothing was edited.
			/// </summary>
			private Sequence<PyDottedAsName, PyComma> dottedAsNames;
			private SequenceBuilder<PyDottedAsName, PyComma> dottedAsNamesBuilder;

			public SequenceBuilder<PyDottedAsName, PyComma> DottedAsNamesBuilder
			{
				get { return this.dottedAsNamesBuilder ?? (this.dottedAsNamesBuilder = CreateSequenceBuilder(this.dottedAsNames)); }
			}

			public Sequence<PyDottedAsName, PyComma> DottedAsNames
			{
				get
				{
					return this.dottedAsNames;
				}

				set
				{
					// Replacing the sequence marks the builder modified and drops any sequence
					// builder. A later access to DottedAsNamesBuilder then starts from the new
					// value instead of the stale one.
					this.dottedAsNames = value;
					SetModified();
					this.dottedAsNamesBuilder = null;
				}
			}
			#endregion


			/// <summary>
			/// With an origin, the result is a tracked copy that keeps the origin's keyword.
			/// Otherwise a new import is emitted with the builder's comments. An
			/// ArgumentNullException is translated through GetMissingMemberException.
			/// </summary>
			protected override PyImportName BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.dottedAsNamesBuilder?.Build() ?? this.dottedAsNames,
						this.CopyTrackerToken
					);
				}

				try
				{
					return PyEmit.Instance.ImportName(
						this.dottedAsNamesBuilder?.Build() ?? this.dottedAsNames,
						this.Comments
					);
				}
				catch (System.ArgumentNullException argumentNullException)
				{
					throw GetMissingMemberException(argumentNullException);
				}
			}
		}

	}
}
