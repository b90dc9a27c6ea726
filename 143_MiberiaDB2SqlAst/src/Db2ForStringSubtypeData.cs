using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Represents a Db2ForStringSubtypeData AST node.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1295:OverrideValueTypeEqualsOnFieldTypesThatDontOverrideEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Maintainability", "CA1204:WarnOnTypesThatDontOverrideOpEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Maintainability", "CA1097:OverrideGetHashCode", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Usage", "CA2218:OverrideGetHashCodeOnOverridingEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Usage", "CA2231:OverrideOperatorEqualsOnOverridingValueTypeEquals", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Usage", "CA2226:OperatorsShouldHaveSymmetricalOverloads", Justification = "Explicitly overriden by the programmer")]
    [SuppressMessage("Microsoft.Design", "CA1066:ImplementIEquatableWhenOverridingObjectEquals", Justification = "Explicitly overriden by the programmer")]
    public partial class Db2ForStringSubtypeData : Db2Compound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        #region Children

        /// <summary>
        /// For child node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword For;

        /// <summary>
        /// StringSubtype child node.
        /// </summary>
        public readonly Db2StringSubtypeKeyword StringSubtype;

        /// <summary>
        /// Data child node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Data;

        #endregion

        #region Private fields and constants

        /// <summary>
        /// Name of this node type.
        /// </summary>
        public const string NodeName = "ForStringSubtypeData";

        /// <summary>
        /// Serializer key for this node type. It must be distinct from the other node keys and stay
        /// stable for data already serialized with it.
        /// </summary>
        private const long uniqueKey = 639276723740223777L;

        /// <summary>
        /// Created lazily by the Factory getter, without a lock.
        /// </summary>
        private static NodeFactory factory;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Db2ForStringSubtypeData"/> class.
        /// </summary>
        /// <param name="data">Data child.</param>
        /// <param name="stringSubtype">StringSubtype child.</param>
        /// <param name="for">For child.</param>
        /// <exception cref="System.ArgumentNullException">Any parameter is null</exception>
        [ExcludeFromCodeCoverage]
        internal Db2ForStringSubtypeData(Miberia.AnsiSql.AST.SqlKeyword @for, Db2StringSubtypeKeyword stringSubtype, Miberia.AnsiSql.AST.SqlKeyword data)
            : this(MemberValidation(@for, stringSubtype, data) ? @for : null, stringSubtype, data, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @for, Db2StringSubtypeKeyword stringSubtype, Miberia.AnsiSql.AST.SqlKeyword data)
        {
            // Checks the children in declaration order and reports only the first null one. For
            // example, a null StringSubtype and a null Data give "StringSubtype".
            string message = @for == null ? "For" : stringSubtype == null ? "StringSubtype" : data == null ? "Data" : null;
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "Db2ForStringSubtypeData must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Non-validating constructor, used by the serializer, so deserialized children are not
        /// null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ForStringSubtypeData(Miberia.AnsiSql.AST.SqlKeyword @for, Db2StringSubtypeKeyword stringSubtype, Miberia.AnsiSql.AST.SqlKeyword data, int __filler)
            : base(0)
        {
            this.For = @for;
            this.StringSubtype = stringSubtype;
            this.Data = data;
        }

        /// <summary>
        /// To be used for the construction of synthesized (no location info nor comments) nodes.
        /// </summary>
        /// <param name="data">Data child.</param>
        /// <param name="stringSubtype">StringSubtype child.</param>
        /// <param name="for">For child.</param>
        /// <param name="locationInfo">Location info associated with this node.</param>
        /// <exception cref="System.ArgumentNullException">Any parameter is null</exception>
        /// <exception cref="System.ArgumentException"><paramref name="locationInfo"/> is not synthesized</exception>
        [ExcludeFromCodeCoverage]
        internal Db2ForStringSubtypeData(Miberia.AnsiSql.AST.SqlKeyword @for, Db2StringSubtypeKeyword stringSubtype, Miberia.AnsiSql.AST.SqlKeyword data, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for, stringSubtype, data) ? @for : null, stringSubtype, data)
        {
        }

        /// <summary>
        /// Located, non-validating path. The false argument marks the node as not being an error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ForStringSubtypeData(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @for, Db2StringSubtypeKeyword stringSubtype, Miberia.AnsiSql.AST.SqlKeyword data)
            : base(ref locationInfo, false)
        {

            this.For = @for;
            this.StringSubtype = stringSubtype;
            this.Data = data;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="Db2ForStringSubtypeData"/> class, preserving only location information.
        /// </summary>
        /// <param name="locationInfo">Location information to be preserved.</param>
        /// <param name="isError">True if this will be an error node, false otherwise.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="locationInfo"/> is null</exception>
        /// <exception cref="System.ArgumentException"><paramref name="locationInfo"/> is synthesized</exception>
        [ExcludeFromCodeCoverage]
        protected Db2ForStringSubtypeData(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Db2ForStringSubtypeData"/> class, preserving only location information.
        /// Useful for syntax error tolerance.
        /// </summary>
        /// <param name="text">Recovered text in the place the node would have been created.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="text"/> is null</exception>
        [ExcludeFromCodeCoverage]
        protected internal Db2ForStringSubtypeData(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with location info. For, StringSubtype and Data stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ForStringSubtypeData(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a plain atom. All children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ForStringSubtypeData(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        /// <summary>
        /// AST type of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.ForStringSubtypeData;
            }
        }

        /// <summary>
        /// Returns requested child node.
        /// </summary>
        /// <param name="index">Node child index.</param>
        /// <param name="slot">Holder for the resulting node.</param>
        /// <returns>Node array index.</returns>
        /// <exception cref="System.ArgumentException"><paramref name="index"/> is out of bounds</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is For, StringSubtype, Data. This differs from the order in the
            // constructor's param docs, but it matches the constructor signature, the serializer
            // and Emit.
            switch (index)
            {
                case 0:
                    return slot.Fill(For);
                case 1:
                    return slot.Fill(StringSubtype);
                case 2:
                    return slot.Fill(Data);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Number of children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must match the three cases in GetSlot.
                return 3;
            }
        }

        /// <summary>
        /// Factory to use when building something that may include Db2ForStringSubtypeData nodes. 
        /// Depending on the use made, may or may not include location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ForStringSubtypeData, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Create a copy of this node.
        /// </summary>
        /// <param name="stringSubtype">Value that will replace the original <see cref="StringSubtype"/> child.</param>
	    /// <param name="trackerTokenSource">Object that should be used to perform copy tracking.</param>
        /// <returns>New node that is equal to this node.</returns>
        [ExcludeFromCodeCoverage]
        public Db2ForStringSubtypeData Copy(Db2StringSubtypeKeyword stringSubtype = default(Db2StringSubtypeKeyword), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // A null stringSubtype argument keeps the current child, so Copy cannot set that child
            // to null. For and Data are always shared with the original.
            Db2ForStringSubtypeData newNode = Db2Emit.Instance.CreateForStringSubtypeData(For, stringSubtype == null ? this.StringSubtype : stringSubtype, Data);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Construct a copy of this node with any inner nodes replaced according to the given context.
        /// </summary>
        /// <param name="ctx">Context that defines how to replace inner nodes.</param>
        /// <returns>New instance of this node with possibly new inner nodes.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three children is replaced in slot order.
            return Db2Emit.Instance.CreateForStringSubtypeData(ctx.Apply(For), ctx.Apply(StringSubtype), ctx.Apply(Data));
        }
    }

    // Inner NodeFactory.
    public partial class Db2ForStringSubtypeData
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ForStringSubtypeData, Db2ForStringSubtypeData.Builder>
        {
            protected override Db2ForStringSubtypeData CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ForStringSubtypeData(ref location);
            }

            protected override Db2ForStringSubtypeData CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ForStringSubtypeData(text);
            }

            public override Builder CreateBuilder(Db2ForStringSubtypeData node)
            {
                return new Db2ForStringSubtypeData.Builder(node);
            }
        }
    }

    // Inner Serializer.
    public partial class Db2ForStringSubtypeData
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ForStringSubtypeData>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must mirror the casts in CreateObject. A mismatch would make the
            /// cast of the second item fail, because its type differs from the keyword type.
            /// </summary>
            protected override void WriteChildren(Db2ForStringSubtypeData node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.StringSubtype);
                ctx.Write(node.Data);
            }

            protected override Db2ForStringSubtypeData CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads map to For, StringSubtype
                // and Data in that order.
                return new Db2ForStringSubtypeData((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Db2StringSubtypeKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }
    }

    // Inner Builder.
    public partial class Db2ForStringSubtypeData
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ForStringSubtypeData>
        {
            /// <summary>
            /// The only editable member. It starts as the origin's value, or null when there is no
            /// origin.
            /// </summary>
            private Db2StringSubtypeKeyword stringSubtype;
            public Builder(Db2ForStringSubtypeData origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    stringSubtype = origin.StringSubtype;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.ForStringSubtypeData; }
            }

            /// <summary> Gets or sets the StringSubtype property. </summary>
            ///<exception name="System.ArgumentNullException">When attempted to set below required number of elements.</exception>
            public Db2StringSubtypeKeyword StringSubtype
            {
                get
                {
                    return stringSubtype;
                }
                set
                {
                    // A null is accepted when there is an origin, because Copy then falls back to
                    // the origin's StringSubtype. Without an origin, null is rejected immediately.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "StringSubtype value can't be null.");
                    }

                    this.stringSubtype = value;
                    // Marks the builder as changed even when the new value equals the old one.
                    SetModified();
                }
            }

            protected override Db2ForStringSubtypeData BuildImpl()
            {
                //Preserve the untouched original node
                if (this.Origin != null)
                {
                    // Unlike the other builders, the origin path still applies the edited
                    // StringSubtype. Assigning null there keeps the original value.
                    return this.Origin.Copy(stringSubtype, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, StringSubtype must have been set. If it is still null,
                    // the ArgumentNullException below is reported as a missing member.
                    return Db2Emit.Instance.ForStringSubtypeData(stringSubtype, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
