/*
 * Defines an expression node whose single child is a q-quoted string literal atom. Nodes come from
 * several sources: the validating internal constructors; a Builder that either emits a fresh node
 * through OraEmit or copies an origin node; Copy and Replace; and the serializer, which reads the
 * child back without the null check. Generic tree code sees the child as slot 0, the only slot.
 * Several protected constructors build error nodes whose child stays null.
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
    using Factory = Zenletia.Common.AST.Factory<OraQStringLiteralExpr, OraQStringLiteralExpr.Builder>;

    /// <summary>
    /// A node representing a q-quoted string literal used as an expression.
    /// </summary>
    public class OraQStringLiteralExpr : SqlExpr, IOraAst, IAst, IVisitable<IAst>, ILocatable
	{
		/// <summary>
		/// The only child. It is non-null for nodes made by the validating constructors and null
		/// for error nodes.
		/// </summary>
		public readonly OraQStringLiteral LiteralValue;
		/// <summary>
		/// Node name for all QStringLiteralExpr nodes.
		/// </summary>
		public new const string NodeName = "QStringLiteralExpr";
        /// <summary>
        /// Every constructor reads this field, which makes sure this type's static initializer has
        /// run before any node exists, and with it the read of OraLanguageServices.InitToken.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;

        private static NodeFactory factory;
		/// <summary>
		/// A literal is an atomic operand, so it reports Primary precedence.
		/// </summary>
		protected override Miberia.AnsiSql.AST.Precedence Precedence { get => AnsiSql.AST.Precedence.Primary; }

        /// <summary>
        /// Constructor for QStringLiteralExpr nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal OraQStringLiteralExpr(OraQStringLiteral literalValue) : this(MemberValidation(literalValue) ? literalValue : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming LiteralValue when the child is null, and otherwise
        /// returns true. This lets it run inside a constructor initializer's ternary, whose null
        /// branch is therefore never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
		static bool MemberValidation(OraQStringLiteral literalValue)
        {
			string argName = null == literalValue ? "LiteralValue" : null;
            if (argName != null) throw new System.ArgumentNullException(argName, "OraQStringLiteralExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only sets this overload apart from the validating one. The serializer
        /// calls it directly, so no null check runs on that path.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected OraQStringLiteralExpr(OraQStringLiteral literalValue, int __filler) : base(0)
        {
			_ = InitToken;
			this.LiteralValue = literalValue;
		}

        /// <summary>
        /// Validates the child, then forwards to the located constructor with the parameters
        /// swapped, which passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal OraQStringLiteralExpr(OraQStringLiteral literalValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalValue) ? literalValue : null)
        {
        }

        [ExcludeFromCodeCoverage]
		protected OraQStringLiteralExpr(ref LocationInfo locationInfo, OraQStringLiteral literalValue) : base(ref locationInfo, false)
        {
			_ = InitToken;
			this.LiteralValue = literalValue;
		}

        [ExcludeFromCodeCoverage]
		protected OraQStringLiteralExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
			_ = InitToken;
        }

        /// <summary>
        /// Error node built from raw atom text, as NodeFactory does; the child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal protected OraQStringLiteralExpr(Sequence<PlainAtom> text) : base(text)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		internal protected OraQStringLiteralExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected OraQStringLiteralExpr(PlainAtom node) : base(node)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		protected override int AstType{ get { return OraConstants.QStringLiteralExpr; } }

        /// <summary>
        /// Slot 0 is the sole child, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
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
            /// Both error-node hooks map to constructors that leave the child null.
            /// </summary>
            protected override OraQStringLiteralExpr CreateErrorNode(ref LocationInfo location) { return new OraQStringLiteralExpr(ref location); }
            protected override OraQStringLiteralExpr CreateErrorNode(Sequence<PlainAtom> text) { return new OraQStringLiteralExpr(text); }
            public override Builder CreateBuilder(OraQStringLiteralExpr node) { return new Builder(node); }
        }



        /// <summary>
        /// Exported as an ISerializerDelegate so composition can find it. It writes the one child
        /// and, when reading, rebuilds the node from that child through the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraQStringLiteralExpr>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraQStringLiteralExpr node, SerializerContext ctx)
            {
				ctx.Write(node.LiteralValue);
            }

            protected override OraQStringLiteralExpr CreateObject(SerializerContext ctx)
            {
                return new OraQStringLiteralExpr((OraQStringLiteral)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Serializer key for this node type. It must not clash with other serializers' keys and
        /// must stay fixed for data already written under it.
        /// </summary>
        const long uniqueKey = 639276723780883740L;
        #region Builder Class

        /// <summary>
        /// An instance of this class is returned by <see cref = "OraQStringLiteralExpr.Factory"/>. 
        /// It allows you to specify the children of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraQStringLiteralExpr>
        {
            OraQStringLiteral literalValue;

            /// <summary>
            /// When built from an origin, the builder starts with the origin's child, so only what
            /// a caller sets differs from it.
            /// </summary>
            public Builder(OraQStringLiteralExpr origin = null) : base(origin)
            {
            if (null != origin)
            {
				this.literalValue = origin.LiteralValue;
            }
            }

            public override int TypeId
            {
                get { return OraConstants.QStringLiteralExpr; }
            }


	/// <summary>
	/// Gets or sets the <c>LiteralValue</c> member for this builder, which corresponds
	/// with the <see cref="OraQStringLiteralExpr.LiteralValue"/> property of the node created
	/// by this builder.
	/// </summary>
	/// <remarks>Setting a non-null value will cancel inheritance.</remarks>
	/// <exception cref = "System.ArgumentNullException" >Thrown when attempting to set the value to <c>null</c> for a builder derived from an instance.</exception>
	public OraQStringLiteral LiteralValue
	{
		get { return this.literalValue; }
		set
		{
			// Null is rejected only when there is no origin. With an origin, null means keep the
			// origin's child, because Copy falls back to the current value on null.
			if (null == Origin && null == value)
				throw new System.ArgumentNullException("value", "LiteralValue value can't be null.");
			this.literalValue = value;
			SetModified();
		}
	}

            protected override OraQStringLiteralExpr BuildImpl()
            {
                // With an origin the node is copied, and a null child means the origin's own.
                // Otherwise a new node is emitted, and a missing child surfaces as the builder's
                // missing-member exception.
                if (null != Origin)
                    return Origin.Copy( literalValue, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.QStringLiteralExpr(literalValue);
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
        public OraQStringLiteralExpr Copy(OraQStringLiteral literalValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For example, Copy() with no arguments reuses this.LiteralValue and yields a new node
            // with the same child; TrackCopy then records the copy against the token source.
            var copy = OraEmit.Instance.CreateQStringLiteralExpr((literalValue == null ) ? this.LiteralValue : literalValue );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


		/// <summary>
		/// Used for duplicating nodes with new children.
		/// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
		// Runs the child through the replacer context and wraps the result in a new node.
		return OraEmit.Instance.CreateQStringLiteralExpr(ctx.Apply(LiteralValue));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    }
}
