/*
 * Defines an expression node holding exactly one Unicode string literal atom as its child. Nodes
 * are made in several ways: by the validating internal constructors, by a Builder that emits
 * through OraEmit or copies its origin, by Copy, by Replace, or by the serializer, which skips
 * validation. The child is published as slot 0, the only slot, and the error-node constructors
 * leave it null.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    using Factory = Zenletia.Common.AST.Factory<OraUStringLiteralExpr, OraUStringLiteralExpr.Builder>;

    /// <summary>
    /// A node representing a Unicode string literal used as an expression.
    /// </summary>
    public class OraUStringLiteralExpr : SqlExpr, IOraAst, IAst, IVisitable<IAst>, ILocatable
	{
		/// <summary>
		/// The single child. The validating constructors guarantee it is non-null; error nodes
		/// leave it unset.
		/// </summary>
		public readonly OraUStringLiteral LiteralValue;
		/// <summary>
		/// Node name for all UStringLiteralExpr nodes.
		/// </summary>
		public new const string NodeName = "UStringLiteralExpr";
        /// <summary>
        /// Read by each constructor so this type's static initializer, including the read of
        /// OraLanguageServices.InitToken, has completed before any node is created.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;

        private static NodeFactory factory;
		/// <summary>
		/// Reports Primary precedence, the level of an atomic operand.
		/// </summary>
		protected override Miberia.AnsiSql.AST.Precedence Precedence { get => AnsiSql.AST.Precedence.Primary; }

        /// <summary>
        /// Constructor for UStringLiteralExpr nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal OraUStringLiteralExpr(OraUStringLiteral literalValue) : this(MemberValidation(literalValue) ? literalValue : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for a null child and otherwise returns true. That lets it
        /// sit in a ternary within a constructor initializer, whose null branch is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
		static bool MemberValidation(OraUStringLiteral literalValue)
        {
			string argName = null == literalValue ? "LiteralValue" : null;
            if (argName != null) throw new System.ArgumentNullException(argName, "OraUStringLiteralExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int argument only distinguishes this overload from the validating constructor.
        /// Serializer.CreateObject uses it, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected OraUStringLiteralExpr(OraUStringLiteral literalValue, int __filler) : base(0)
        {
			_ = InitToken;
			this.LiteralValue = literalValue;
		}

        /// <summary>
        /// Checks the child first, then delegates to the located constructor, which marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal OraUStringLiteralExpr(OraUStringLiteral literalValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalValue) ? literalValue : null)
        {
        }

        [ExcludeFromCodeCoverage]
		protected OraUStringLiteralExpr(ref LocationInfo locationInfo, OraUStringLiteral literalValue) : base(ref locationInfo, false)
        {
			_ = InitToken;
			this.LiteralValue = literalValue;
		}

        [ExcludeFromCodeCoverage]
		protected OraUStringLiteralExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
			_ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text, as NodeFactory does, with a null child.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal protected OraUStringLiteralExpr(Sequence<PlainAtom> text) : base(text)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		internal protected OraUStringLiteralExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected OraUStringLiteralExpr(PlainAtom node) : base(node)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		protected override int AstType{ get { return OraConstants.UStringLiteralExpr; } }

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, consistent with SlotCount of 1; other indexes throw.
            if (index != 0) throw new System.ArgumentException("Index out of bounds");
			return slot.Fill(this.LiteralValue);
        }

        [ExcludeFromCodeCoverage]
		protected override int SlotCount{ get { return 1; } }

        /// <summary>
        /// Gets the corresponding factory for this kind of nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory
        {
            /// <summary>
            /// Error nodes are created with constructors that do not set the child.
            /// </summary>
            protected override OraUStringLiteralExpr CreateErrorNode(ref LocationInfo location) { return new OraUStringLiteralExpr(ref location); }
            protected override OraUStringLiteralExpr CreateErrorNode(Sequence<PlainAtom> text) { return new OraUStringLiteralExpr(text); }
            public override Builder CreateBuilder(OraUStringLiteralExpr node) { return new Builder(node); }
        }



        /// <summary>
        /// The Export attribute lets composition discover this delegate. Children are written and
        /// read in the same single-child order, and the node is rebuilt through the filler
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraUStringLiteralExpr>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraUStringLiteralExpr node, SerializerContext ctx)
            {
				ctx.Write(node.LiteralValue);
            }

            protected override OraUStringLiteralExpr CreateObject(SerializerContext ctx)
            {
                return new OraUStringLiteralExpr((OraUStringLiteral)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Identifies this node type's serializer. It needs to be distinct from other keys and
        /// unchanged for previously written data.
        /// </summary>
        const long uniqueKey = 639276723780885484L;
        #region Builder Class

        /// <summary>
        /// An instance of this class is returned by <see cref = "OraUStringLiteralExpr.Factory"/>. 
        /// It allows you to specify the children of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraUStringLiteralExpr>
        {
            OraUStringLiteral literalValue;

            /// <summary>
            /// Copying the origin's child means an untouched builder rebuilds an equivalent node.
            /// </summary>
            public Builder(OraUStringLiteralExpr origin = null) : base(origin)
            {
            if (null != origin)
            {
				this.literalValue = origin.LiteralValue;
            }
            }

            public override int TypeId
            {
                get { return OraConstants.UStringLiteralExpr; }
            }


	/// <summary>
	/// Gets or sets the <c>LiteralValue</c> member for this builder, which corresponds
	/// with the <see cref="OraUStringLiteralExpr.LiteralValue"/> property of the node created
	/// by this builder.
	/// </summary>
	/// <remarks>Setting a non-null value will cancel inheritance.</remarks>
	/// <exception cref = "System.ArgumentNullException" >Thrown when attempting to set the value to <c>null</c> for a builder derived from an instance.</exception>
	public OraUStringLiteral LiteralValue
	{
		get { return this.literalValue; }
		set
		{
			// A builder with no origin refuses null. With an origin, null stands for the origin's
			// child, because Copy substitutes this.LiteralValue when given null.
			// LiteralUnicodeValue converts implicitly to OraUStringLiteral, so a validated literal
			// value can be assigned here directly.
			if (null == Origin && null == value)
				throw new System.ArgumentNullException("value", "LiteralValue value can't be null.");
			this.literalValue = value;
			SetModified();
		}
	}

            protected override OraUStringLiteralExpr BuildImpl()
            {
                // Copies the origin when there is one. Otherwise it emits a fresh node, and an
                // ArgumentNullException for a missing child is rethrown as the builder's
                // missing-member exception.
                if (null != Origin)
                    return Origin.Copy( literalValue, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.UStringLiteralExpr(literalValue);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
		#endregion

		/// <summary>
		/// Creates a copy of this node, optionally replacing its literal value.
		/// </summary>
        [ExcludeFromCodeCoverage]
        public OraUStringLiteralExpr Copy(OraUStringLiteral literalValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For example, Copy(null) keeps the current child, while Copy(other) swaps in other;
            // either way, TrackCopy links the copy to the token source.
            var copy = OraEmit.Instance.CreateUStringLiteralExpr((literalValue == null ) ? this.LiteralValue : literalValue );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


		/// <summary>
		/// Used for duplicating nodes with new children.
		/// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
		// Applies the replacer to the child and wraps whatever it returns in a new node.
		return OraEmit.Instance.CreateUStringLiteralExpr(ctx.Apply(LiteralValue));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    }
}
