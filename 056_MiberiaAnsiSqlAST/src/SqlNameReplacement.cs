/*
 * Wraps one SqlIdent as a SqlName node with a single child slot, so an identifier can stand
 * wherever a name is expected. GetName and Names read the wrapped identifier's text. Nodes come
 * either from the validating internal constructors, which reject a null identifier, or from
 * SqlEmit.Instance, which Copy, Replace and the Builder call. The nested factory, serializer and
 * builder connect the node to the shared AST tooling, while the error constructors leave Name
 * null.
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
    public class SqlNameReplacement : SqlName
    {
        /// <summary>
        /// The sole child, exposed through slot 0. It is non-null when the node is built through
        /// the validating constructors and null on error nodes.
        /// </summary>
        public readonly SqlIdent Name;

        /// <summary>
        /// Inernal name for this node. Used on debugging for visualization and class naming conventions
        /// </summary>
        public new const string NodeName = "NameReplacement";
        /// <summary>
        /// A base Factory for for this node type. Allows to obtain a copy for building and check errors
        /// </summary>
        new static NodeFactory factory;
        private const long uniqueKey = 639276723486060158L;

        /// <summary>Gets the name, backquoted if necessary, with the given format.</summary>
        /// <param name="format">A ViewCommands.NameFormat value.</param>
        /// <returns></returns>
        public override string GetName(NameFormat format)
        {
            // Only the Simple bit matters here. Without it the result is empty; with it the
            // identifier text is returned, whatever other bits are set.
            if ((format & NameFormat.Simple) == 0)
            {
                return "";
            }

            return Name.Text;
        }

		/// <summary>
		/// Name in parts.
		/// </summary>
		public override IEnumerable<string> Names
		{
			get
			{
				// Yields exactly one part, the identifier text, when enumerated.
				yield return Name.Text;
			}
		}

		#region Node hooks
		/// <summary>
		/// MemberValidation runs while the chained call's arguments are evaluated, so a null name
		/// throws ArgumentNullException before any base constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlNameReplacement(SqlIdent name) : this(MemberValidation(name) ? name : default, 0) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlIdent name) 
		{
            var getName = (name is null) ? nameof(Name) : null; 
			if (getName != null)
				throw new System.ArgumentNullException(getName, "SqlNameReplacement must not contain null members.");
			return true;
		}

		/// <summary>
		/// Skips validation; the serializer calls it directly with the child it read.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNameReplacement(SqlIdent name, int __filler) 
            : base(0)
        {
            this.Name = name;
        }
        
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlNameReplacement(SqlIdent name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : default) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNameReplacement(ref LocationInfo locationInfo, SqlIdent name) 
            : base(ref locationInfo, false)
        {
            this.Name = name;
        }
		/// <summary>
		/// This constructor and those below set no Name; the factory uses two of them to make error
		/// nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNameReplacement(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlNameReplacement(Sequence<PlainAtom> text) 
            : base(text)
        { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlNameReplacement(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNameReplacement(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.NameReplacement;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
            // Only index 0 exists, matching a SlotCount of 1; any other index throws.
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
		public static Factory<SqlNameReplacement, Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static field.
				return factory ?? (factory = new NodeFactory());
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlNameReplacement Copy(SqlIdent name = default, ICopyTrackerTokenSource trackerTokenSource = null) 
		{
			// A null argument keeps the current Name, so Copy() with no arguments yields a new
			// node with the same identifier. TrackCopy then links the copy to this node through
			// the optional token source.
			var copy = SqlEmit.Instance.CreateNameReplacement(name is null ? this.Name : name);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) 
		{
			// Rebuilds a node from the replaced child instead of changing this one, since Name is
			// readonly.
			return SqlEmit.Instance.CreateNameReplacement(ctx.Apply(this.Name));
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlNameReplacement, Builder> 	
		{
			protected override SqlNameReplacement CreateErrorNode(ref LocationInfo location)
			{
				return new SqlNameReplacement(ref location);
			}

			protected override SqlNameReplacement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlNameReplacement(text);
			}
			public override Builder CreateBuilder(SqlNameReplacement node)
			{
				return new Builder(node);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[ComponentModelComposition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlNameReplacement>
		{
			public override long Key 
			{ 
				get { return uniqueKey; }
			}
			protected  override void WriteChildren(SqlNameReplacement node, SerializerContext ctx)
			{
				// Writes the one child; CreateObject must read it back from the same position.
				ctx.Write<SqlIdent>(node.Name);
			}
			protected override SqlNameReplacement CreateObject(SerializerContext ctx)
			{
				return new SqlNameReplacement((SqlIdent)ctx.Read(), 0);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlNameReplacement>
		{
			private SqlIdent name;
			public Builder(SqlNameReplacement origin = null) : base(origin)
			{
				if (origin is object)
				{
					this.name = origin.Name;
				}
			}

			public override int TypeId => SqlConstants.NameReplacement;

			public SqlIdent Name
			{
				get { return this.name; }
				set
				{
					// Null is rejected only for a fresh builder. With an origin, a null name is
					// accepted, and BuildImpl's Copy then falls back to the origin's Name.
					if (this.Origin is null && value is null)
						throw new ArgumentNullException("value", "Name value can't be null.");
					this.name = value;
					this.SetModified();
				}
			}
			
			protected override SqlNameReplacement BuildImpl()
			{
				// With an origin, the result is a tracked copy of it; otherwise a new node is
				// emitted from the name set so far.
				if (this.Origin is object)
				{
					return this.Origin.Copy(this.name, this.CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.NameReplacement(this.name);
				}
				catch (ArgumentNullException ex)
				{
					// A fresh builder whose Name was never set still holds null here; an
					// ArgumentNullException from emitting is converted by
					// GetMissingMemberException.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
