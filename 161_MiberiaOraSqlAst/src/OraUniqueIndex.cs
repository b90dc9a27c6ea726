/*
 * Models a unique constraint written as the UNIQUE keyword with an optional INDEX keyword after
 * it, as an immutable AST node that extends SqlUnique. Nodes come from the constructors, from the
 * lazily created NodeFactory, from the nested Serializer, or from the Builder. The Builder records
 * only whether INDEX is present, as a nullable bool, and rebuilds through Copy or OraEmit. Every
 * instance constructor reads the static InitToken, and the static constructor fills it from
 * OraLanguageServices. Slot order is Unique then Index, and GetSlot, Replace and the serializer
 * all use that order.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    //NOTE: this file is generated, not designed
    // @argument Option argument

    /// <summary>
    /// Represents an ORA sql unique index.
    /// </summary>
    #region ORA sql unique index syntax
    //<sql_unique_index>
    //    : <sql_unique> <kw:index?>
    //    ;
    #endregion
    /// <summary>
    /// <para>
    /// This class is OraUniqueIndex AST SqlUnique.
    /// </para>
    /// Represents an ORA sql unique index.
    /// </summary>
    public class OraUniqueIndex
        : SqlUnique
    {
        #region Children

        ///<summary>
        ///<c>OraUniqueIndex.Index</c> AST child/external slot. Represents <c>index</c> of OraUniqueIndex.
        ///</summary>
        #region ORA sql unique index syntax
        //<sql_unique_index>
        //    : <sql_unique> <kw:index?>
        //    ;
        #endregion
        public readonly Option<SqlKeyword> Index;
        #endregion

        ///<summary>
        ///When overridden in a derived class this property provides information about the specific type of unique constraint.
        ///</summary>
        public override SqlConstraintType ConstraintType => SqlConstraintType.Unique;

        /// <summary>
        /// The name of the OraUniqueIndex SqlUnique.
        /// </summary>
        public const string NodeName = "UniqueIndex";

        /// <summary>
        /// Set once by the static constructor and never used after that; instance constructors only
        /// read it.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Error nodes come either from a source location or from raw text, and builders are seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraUniqueIndex, Builder>
        {
            protected override OraUniqueIndex CreateErrorNode(ref LocationInfo location)
                => new OraUniqueIndex(ref location);

            protected override OraUniqueIndex CreateErrorNode(Sequence<PlainAtom> text)
                => new OraUniqueIndex(text);

            public override Builder CreateBuilder(OraUniqueIndex node)
                => new Builder(node);
        }

        /// <summary>
        /// Null until the Factory property first runs, then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778700424L;

        /// <summary>
        /// No documentation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        internal OraUniqueIndex(SqlKeyword unique, Option<SqlKeyword> index)
            : this(MemberValidation(unique) ? unique : default, index, 0)
        {
        }

        /// <summary>
        /// Only Unique is checked; Index is passed on unchecked. The constructors call this inside
        /// their initializer, so a null keyword throws before the base constructor runs.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062: Validate arguments of public methods.")]
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        private static bool MemberValidation(SqlKeyword unique)
        {
            // The name given to ArgumentNullException is the member name "Unique", not the
            // constructor parameter name.
            var paramName = 
                (object)unique == null ? "Unique" :
                default;

            if (!(paramName is null))
            {
                throw new ArgumentNullException(paramName, "OraUniqueIndex must not contain null members.");
            }

            // Always true when it returns, so the caller's conditional passes unique through
            // unchanged.
            return true;
        }

        /// <summary>
        /// The int parameter only makes this overload's signature distinct; it does no null check,
        /// so the serializer can build nodes through it without validation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801: Remove unused parameter", MessageId = "__filler")]
        [ExcludeFromCodeCoverage]
        protected OraUniqueIndex(SqlKeyword unique, Option<SqlKeyword> index, int __filler)
            : base(unique, 0)
        {
            // Reading the static field requires the type's static constructor to have run first.
            _ = InitToken;
            Index = index;
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        internal OraUniqueIndex(SqlKeyword unique, Option<SqlKeyword> index, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(unique) ? unique : default, index)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        protected OraUniqueIndex(ref LocationInfo locationInfo, SqlKeyword unique, Option<SqlKeyword> index)
            : base(ref locationInfo, unique)
        {
            _ = InitToken;
            Index = index;
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUniqueIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUniqueIndex(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUniqueIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUniqueIndex(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The type id stored on the node; Builder.TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.UniqueIndex;

        [SuppressMessage("Optimization", "CS0162:Unreachable code detected", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Unique. Slot 1 is filled by the Option itself, which may hold no keyword.
            switch(index)
            {
                case 0: return slot.Fill(Unique);
                case 1: return Index.Fill(ref slot);
                // Any index other than 0 or 1 throws, matching SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<OraUniqueIndex, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Index is tri-state here: null keeps the current Index, true inserts the INDEX keyword
        /// and false drops it.
        /// </summary>
        [SuppressMessage("Design", "CA1054")]
        /// <summary>
        /// <para>
        /// <br/><c>Copy</c><br/><br/>
        /// Copy this node replacing the non-null parameters.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUniqueIndex Copy(bool? index = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // For example, Copy(false) on UNIQUE INDEX gives a node with an empty Index, while
            // Copy() keeps INDEX.
            var node = OraEmit.Instance.CreateUniqueIndex(
                Unique,
                index is null ? Index : index.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Index : Option.Empty);
            // Records the new node as a copy of this one, using the token source if one is given.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each child is passed through the replacer context, and the node is rebuilt through
        /// OraEmit instead of the constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreateUniqueIndex(ctx.Apply(Unique), ctx.Apply(Index));

        #region ReflectionSupport

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        #endregion

        /// <summary>
        /// Runs once before the type is first used, so InitToken holds
        /// OraLanguageServices.InitToken from then on.
        /// </summary>
        static OraUniqueIndex()
        {
            InitToken = OraLanguageServices.InitToken;
        }
		
		#region Serialization

        /// <summary>
        /// Exported as ISerializerDelegate so it can be discovered through MEF composition.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraUniqueIndex>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Unique and then the Option; CreateObject must read them back in that same
            /// order.
            /// </summary>
            protected override void WriteChildren(OraUniqueIndex node, SerializerContext ctx)
            {
                ctx.Write(node.Unique);
                node.Index.Serialize(ctx);
            }

            /// <summary>
            /// Passing default selects the int-filler constructor, so deserialized nodes skip the
            /// Unique null check.
            /// </summary>
            protected override OraUniqueIndex CreateObject(SerializerContext ctx)
                => new OraUniqueIndex((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), default);
        }


		#endregion

        /// <summary>
        /// This class is the <c>OraUniqueIndex</c> custom purpose Builder.
        /// </summary>
        /// <seealso cref="CompoundBuilder{TNode}"/>
        /// <seealso cref="IAstCompoundBuilder"/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraUniqueIndex>
        {
            /// <summary>
            /// Null means the INDEX choice has not been set, so Copy keeps whatever the origin has.
            /// </summary>
            private bool? index;

            /// <summary>
            /// This method is the default constructor for Node Builders.
            /// </summary>
            /// <param name="origin">
            /// This parameter determines the origin OraUniqueIndex of this OraUniqueIndex Builder,  
            /// if it originally has one. Otherwise, it will be null.
            /// </param>
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            [SuppressMessage("Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
            public Builder(OraUniqueIndex origin = default)
                : base(origin)
            {  
                // A new builder with no origin leaves index null.
                if (origin != default)
                {
                    if (origin.Index.HasValue)
                    {
                      // Inside this branch the value is always true. An origin without INDEX
                      // leaves index null rather than false, which Copy treats as keeping the
                      // origin's empty Index.
                      index = origin.Index.HasValue;
                    }
                }
            }

            public override int TypeId => OraConstants.UniqueIndex;

            /// <summary>
            /// <para>Corresponds to <c>index</c> member.</para>
            /// </summary>
            public bool? Index
            {
                get { return index; }
                // Marks the builder modified even when the value does not change.
                set { index = value; base.SetModified(); }
            }

            /// <summary>
            /// Builds a possible can be null OraUniqueIndex node based on the builder settings and values.
            /// </summary>
            /// <returns>The built OraUniqueIndex node.</returns>
            protected override OraUniqueIndex BuildImpl()
            {
                // When the builder started from a node, a null index carries the origin's Index
                // through unchanged.
                if (Origin != default)
                    return Origin.Copy(index, CopyTrackerToken);

                try
                {
                    // With no origin, OraEmit builds a new node from the index flag and the
                    // builder's comments.
                    return OraEmit.Instance.UniqueIndex(
                        index,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member from OraEmit is reported as a missing-member exception from
                    // the builder.
                    throw GetMissingMemberException(ex);
                }
            }
		}}
}
