/*
 * Wraps another SqlName as a referenced-element node whose name queries all pass through to the
 * wrapped name. Names and GetName(format) delegate directly, and GetPartialName reaches into a
 * qualified name for its left part. Construction follows the same single-child pattern: validating
 * internal constructors reject null, SqlEmit.Instance builds copies and replacements, and a nested
 * serializer writes the one child. The Builder stores the child in a member slot that can hold
 * either a finished node or a nested builder.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using ComponentModelComposition = System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Name represented by a wrapping node
	/// </summary>
	public class SqlReferencedName : SqlName, ISqlReferencedElement, ISqlPartiallyReferencedElement
	{
        #region Node members
        /// <summary>
        /// The sole child, in slot 0. It can be any SqlName, including another SqlReferencedName.
        /// </summary>
        public readonly SqlName Name;
        #endregion
        #region Static Members
        /// <summary>
        /// Inernal name for this node. Used on debugging for visualization and class naming conventions
        /// </summary>
        public new const string NodeName = "ReferencedName";
        /// <summary>
        /// A base Factory for for this node type. Allows to obtain a copy for building and check errors
        /// </summary>
        new static NodeFactory factory;
        private const long uniqueKey = 639276723486061421L;
        #endregion

        /// <summary>
        /// Returns the wrapped name's sequence unchanged; the wrapper adds no part of its own.
        /// </summary>
        public override IEnumerable<string> Names
		{
			get
			{
				return Name.Names;
			}
		}

		/// <summary>
		/// Always false for this node, whatever name it wraps.
		/// </summary>
		public bool AllowUsePartialName
		{
			get
			{
				return false;
			}
		}


		public ISqlName GetName() 
		{
			return this.Name;
		}

		/// <summary>
		/// Gives the left part only when the wrapped name implements ISqlQualifiedName; for any
		/// other name the result is null.
		/// </summary>
		public ISqlName GetPartialName()
		{
			return (this.Name as ISqlQualifiedName)?.GetLeftPart();
		}

		/// <summary>Gets the name, backquoted if necessary, with the given format.</summary>
		/// <param name="format">A ViewCommands.NameFormat value.</param>
		/// <returns></returns>
		public override string GetName(NameFormat format)
		{
			// Format handling belongs entirely to the wrapped name. For example, a wrapped
			// SqlNameReplacement gives an empty string when the Simple bit is not set.
			return this.Name.GetName(format);
		}


		#region Node hooks
		/// <summary>
		/// Validation happens while the chained call's arguments are evaluated, so a null name
		/// throws ArgumentNullException before the base constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlReferencedName(SqlName name) : this(MemberValidation(name) ? name : default, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlName name)
		{
			var getName = name is null ? nameof(Name) : null;
			if (getName != null)
				throw new System.ArgumentNullException(getName, "SqlReferencedName must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated; both the serializer and the validating constructor end up here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlReferencedName(SqlName name, int __filler)
			: base(0)
		{
			this.Name = name;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlReferencedName(SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : default) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlReferencedName(ref LocationInfo locationInfo, SqlName name)
			: base(ref locationInfo, false)
		{
			this.Name = name;
		}

		/// <summary>
		/// This constructor and those below leave Name unset; the factory uses two of them to make
		/// error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlReferencedName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlReferencedName(Sequence<PlainAtom> text)
			: base(text)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlReferencedName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlReferencedName(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.ReferencedName;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only slot, in agreement with SlotCount; any other index throws
			// ArgumentException.
			if (index == 0)
				return slot.Fill(this.Name);
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlReferencedName, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlReferencedName Copy(SqlName name = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current Name through ??, and TrackCopy then records the
			// copy against the optional token source.
			var copy = SqlEmit.Instance.CreateReferencedName(name ?? this.Name);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a fresh node from the replaced child; this node is left untouched.
			return SqlEmit.Instance.CreateReferencedName(ctx.Apply(this.Name));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlReferencedName, Builder>
		{
			protected override SqlReferencedName CreateErrorNode(ref LocationInfo location)
			{
				return new SqlReferencedName(ref location);
			}

			protected override SqlReferencedName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlReferencedName(text);
			}
			public override Builder CreateBuilder(SqlReferencedName node)
			{
				return new Builder(node);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[ComponentModelComposition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlReferencedName>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(SqlReferencedName node, SerializerContext ctx)
			{
				// CreateObject reads back the single child written here and casts it to SqlName,
				// so the two methods must stay in step.
				ctx.Write(node.Name);
			}
			protected override SqlReferencedName CreateObject(SerializerContext ctx)
			{
				return new SqlReferencedName((SqlName)ctx.Read(), 0);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlReferencedName>
		{
			/// <summary>
			/// Holds either a finished SqlName or a nested builder for one; BuildImpl reads it
			/// through GetValue.
			/// </summary>
			BaseBuilder.Member<SqlName> name;
			public Builder(SqlReferencedName origin = null) : base(origin)
			{
				if (origin is object)
				{
					this.name.Value = origin.Name;
				}
			}

			public override int TypeId => SqlConstants.ReferencedName;

			public SqlName Name
			{
				get { return this.name.Value; }
				// Unlike the SqlNameReplacement builder, this setter refuses null even when an
				// origin exists.
				set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}
			/// <summary>
			/// Returns a builder for the child from the given factory, working on the same member
			/// slot.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			  where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetNameSlot()
			{
				// The static lambda returns a reference to the field, which lets the proxy read
				// and write this builder's slot directly.
				return CreateMemberProxy(this, static builder => ref builder.name);
			}

			protected override SqlReferencedName BuildImpl()
			{
				// With an origin, the result is a tracked copy carrying the member's current
				// value. Otherwise the node is emitted from that value, and any
				// ArgumentNullException is converted by GetMissingMemberException.
				if (this.Origin is object)
				{
					return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.ReferencedName(this.name.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
