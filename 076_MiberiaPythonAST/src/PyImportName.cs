/*
 * Represents a Python "import" statement naming modules, as a syntax node holding the import
 * keyword and a Sequence of PyDottedAsName and PyComma items. Internal constructors reject a null
 * keyword or sequence, while protected ones assign directly or create error nodes. GetSlot,
 * Replace and the serializer all handle the keyword first and the sequence second. The nested
 * Builder edits the sequence either by replacing it whole or through a lazily created sequence
 * builder, and building prefers that sequence builder's output over the stored sequence.
 */
namespace Miberia.Python.AST
{
	using AST = Zenletia.Common.AST;
	using System;
	using System.ComponentModel.Composition;
	using Serialization = Zenletia.Common.Serialization;
	using Tools = Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;
	
	public class PyImportName : PyImport
	{
		public readonly PyKeyword Import;
		public readonly Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma> DottedAsNames;
		
		public const string NodeName = "ImportName";
		
		private static PyImportName.NodeFactory factory;
		
		private const long uniqueKey = 637786182913675145;
		
		[ExcludeFromCodeCoverage]
		internal PyImportName(PyKeyword import, Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma> dottedAsNames)
			: this(MemberValidation(import, dottedAsNames) ? @import : null, @dottedAsNames, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword import, Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma> dottedAsNames)
		{
			// Checks the keyword first, so when both are null the exception names "Import".
			string memberName = import == null ? "Import" : dottedAsNames == null ? "DottedAsNames" : null;
			
			if (memberName != null)
				throw new ArgumentNullException(memberName, "PyImportName must not contain null members.");
			
			return true;
		}
		
		/// <summary>
		/// Unchecked assignment used by Serializer.CreateObject; the int only separates this
		/// overload from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyImportName(PyKeyword import, Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma> dottedAsNames, int __filler)
			: base(0)
		{
			this.Import = import;
			this.DottedAsNames = dottedAsNames;
		}
		
		[ExcludeFromCodeCoverage]
		internal PyImportName(PyKeyword import, Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma> dottedAsNames, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(import, dottedAsNames) ? @import : null, @dottedAsNames)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyImportName(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKeyword import, Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma> dottedAsNames)
			: base(ref locationInfo, false)
		{
			this.Import = import;
			this.DottedAsNames = dottedAsNames;
		}
		
		[ExcludeFromCodeCoverage]
		protected PyImportName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyImportName(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyImportName(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyImportName(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.ImportName; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Import);
				// The sequence fills the slot itself, so the whole list occupies index 1.
				case 1: return this.DottedAsNames.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases handled in GetSlot.
			get { return 2; }
		}
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyImportName,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// A null sequence keeps the current one; the keyword always comes from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyImportName Copy(Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma> dottedAsNames = null, Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = PyEmit.Instance.CreateImportName(this.Import, dottedAsNames ?? this.DottedAsNames);
			TrackCopy(clone, trackerTokenSource);
			
			return clone;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Tools.ReplacerContext ctx)
		{
			// Both children go through the replacer context, the sequence through the
			// two-type-argument Apply.
			return PyEmit.Instance.CreateImportName(
				ctx.Apply<PyKeyword>(this.Import),
				ctx.Apply<PyDottedAsName,PyComma>(this.DottedAsNames));
		}
		
		/// Factory class for PyImportName nodes
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PyImportName,Builder>
		{
			protected override PyImportName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyImportName(ref location);
			}
			
			protected override PyImportName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyImportName(text);
			}
			
			public override Builder CreateBuilder(PyImportName node)
			{
				return new Builder(node);
			}
		}
		
		[Export(typeof(Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyImportName>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			
			protected override void WriteChildren(PyImportName node, Serialization.SerializerContext ctx)
			{
				ctx.Write<PyKeyword>(node.Import);
				// The sequence serializes itself after the keyword, and CreateObject reads it back
				// with Sequence.Read in the same position.
				Zenletia.Common.AST.SequenceExt.Serialize(node.DottedAsNames, ctx);
			}
			
			protected override PyImportName CreateObject(Serialization.SerializerContext ctx)
			{
				PyImportName result = new PyImportName(
					(PyKeyword)ctx.Read(),
					Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma>.Read(ctx),
					0);
				
				return result;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyImportName>
		{
			/// <summary>
			/// Stored sequence; once dottedAsNamesBuilder exists, its output replaces this value at
			/// build time.
			/// </summary>
			private Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma> dottedAsNames;
			private Zenletia.Common.AST.SequenceBuilder<PyDottedAsName,PyComma> dottedAsNamesBuilder;
			
			public Builder(PyImportName origin = null)
				: base(origin)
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
			
			public Zenletia.Common.AST.SequenceBuilder<PyDottedAsName,PyComma> DottedAsNamesBuilder
			{
				// Created on first access from the current sequence, so edits start from the
				// origin's items when there is an origin.
				get { return this.dottedAsNamesBuilder ?? (dottedAsNamesBuilder = CreateSequenceBuilder(this.dottedAsNames)); }
			}
			
			public Zenletia.Common.AST.Sequence<PyDottedAsName,PyComma> DottedAsNames
			{
				get
				{
					return this.dottedAsNames;
				}
				// Dropping the sequence builder makes the assigned sequence the one that is built;
				// otherwise an earlier builder's contents would override it.
				set
				{
					this.dottedAsNames = value;
					this.SetModified();
					this.dottedAsNamesBuilder = null;
				}
			}
			
			/// <summary>
			/// With an origin the result is a Copy keeping the origin's keyword and the tracker
			/// token; otherwise PyEmit builds the node with the builder's comments. Either way the
			/// sequence builder's output is used when it exists, and an ArgumentNullException from
			/// PyEmit is rethrown through GetMissingMemberException.
			/// </summary>
			protected override PyImportName BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.dottedAsNamesBuilder?.Build() ?? this.DottedAsNames, this.CopyTrackerToken);
				
				try
				{
					return PyEmit.Instance.ImportName(this.dottedAsNamesBuilder?.Build() ?? this.DottedAsNames, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
