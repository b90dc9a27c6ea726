/*
 * Represents the DB2 APPEND option of table creation as an immutable syntax-tree node with two
 * children: an APPEND keyword and a yes/no keyword. The internal constructors reject a null child
 * before storing it. The nested Builder either copies an existing node through Copy or asks
 * Db2Emit.Instance to emit a new one. GetSlot exposes the children to tree walkers, Replace emits
 * a new node from transformed children, and the exported Serializer writes both children and reads
 * them back in the same order through the constructor that does no checking.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;
using System.ComponentModel.Composition;


namespace Miberia.DB2.Sql.Ast
{
    using AnsiSql.AST;
    /// <summary>
    /// AST node Db2AppendOption.
    /// </summary>
    public class Db2AppendOption: SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IDb2Ast
    {
        #region Children

        ///<summary>APPEND</summary>
        public new readonly Db2Keyword APPEND;
        ///<summary>keyword</summary>
        public new readonly Db2YesNoKeyword Keyword;
        #endregion
        #region Constants

        ///<summary>Node name for Db2AppendOption.</summary>
        public new const string NodeName = "AppendOption";
        #endregion
        #region Construction

        /// <summary>
        /// Initializing this field reads Db2LanguageServices.InitToken, so Db2LanguageServices is
        /// initialized along with this type; each constructor touches the field so that this
        /// initialization has run before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;

        /// <summary>
        /// Constructs a Db2AppendOption instance.
        /// </summary>
        /// <remarks>
        /// Use <see cref="Builder"/> to create new Db2AppendOption instances.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal Db2AppendOption(Db2Keyword aPPEND, Db2YesNoKeyword keyword)
            : this(MemberValidation(aPPEND, keyword) ? aPPEND: null, keyword, 0) { }

        /// <summary>
        /// Called inside the constructor initializer so the check runs before chaining to the
        /// storing constructor. When it returns at all it returns true, so the conditional always
        /// forwards aPPEND unchanged. APPEND is checked before Keyword, so with both null the
        /// exception names APPEND.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword aPPEND, Db2YesNoKeyword keyword) {
            string nullMemberName = aPPEND is null ? "APPEND" : keyword is null ? "Keyword" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, $"Db2AppendOption must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// Stores the children with no null check; the int parameter only makes this signature
        /// differ from the validating internal constructor, and the serializer calls it with
        /// __filler: 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AppendOption(Db2Keyword aPPEND, Db2YesNoKeyword keyword, int __filler) : base(0)
        {
            GC.KeepAlive(InitToken);

            APPEND = aPPEND;
            this.Keyword = keyword;
        }
        
        // Construct node with location info.
        [ExcludeFromCodeCoverage]
        internal Db2AppendOption(Db2Keyword aPPEND, Db2YesNoKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aPPEND, keyword) ? aPPEND: null, keyword) {}

        [ExcludeFromCodeCoverage]
        protected Db2AppendOption(ref LocationInfo locationInfo, Db2Keyword aPPEND, Db2YesNoKeyword keyword)
            : base(ref locationInfo, false)
        {
            GC.KeepAlive(InitToken); // Work around CA1810

            APPEND = aPPEND;
            this.Keyword = keyword;
        }
        
        /// <summary>
        /// Leaves APPEND and Keyword unassigned, so both are null on nodes made here, as on the
        /// error, missing and rehydrated nodes below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AppendOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken); // Work around CA1810
        }

        // Construct error node.
        [ExcludeFromCodeCoverage]
        protected internal Db2AppendOption(Sequence<PlainAtom> text)
            : base(text)
        {
            GC.KeepAlive(InitToken); // Work around CA1810
        }

        // Construct missing node.
        [ExcludeFromCodeCoverage]
        protected internal Db2AppendOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken); // Work around CA1810
        }

        // Rehydration constructor.
        [ExcludeFromCodeCoverage]
        protected Db2AppendOption(PlainAtom node): base(node)
        {
            GC.KeepAlive(InitToken); // Work around CA1810
        }
        
        #endregion

        #region Compound

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.AppendOption;

        #endregion

        #region Methods

        /// <summary>
        /// Slot 0 is APPEND and slot 1 is Keyword, matching SlotCount of 2; any other index, such
        /// as 2, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(APPEND);
                case 1: return slot.Fill(Keyword);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #endregion

        #region AST Factory

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AppendOption, Builder>
        {
            protected override Db2AppendOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AppendOption(ref location);
            }

            protected override Db2AppendOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AppendOption(text);
            }

            public override Builder CreateBuilder(Db2AppendOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// AstNode factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2AppendOption, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion

        #region Copy methods

        /// <summary>
        /// Makes a copy of this instance, assigning new values to the specified child members
        /// listed below. All other children are shared by the new instances.
        ///
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AppendOption Copy(Db2YesNoKeyword keyword=null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // APPEND is always taken from this node, and a null keyword keeps the current Keyword,
            // so Copy() with no arguments yields a node with the same children, recorded by
            // TrackCopy.
            var newNode = Db2Emit.Instance.CreateAppendOption(APPEND, keyword ?? Keyword);
            TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }
        #endregion

        #region Replacement

        /// <summary>
        /// Compute a replacement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateAppendOption(
                ctx.Apply(APPEND),
                ctx.Apply(Keyword));
        }
        #endregion
        
        #region Serialization

        /// <summary>
        /// Exported as ISerializerDelegate so a composition container can discover it; it is told
        /// apart from other serializers by Key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2AppendOption> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2AppendOption node, SerializerContext ctx)
            {
                ctx.Write(node.APPEND);
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Reads APPEND then Keyword, the order WriteChildren writes them, and uses the
            /// __filler constructor, so MemberValidation does not run on deserialized children.
            /// </summary>
            protected override Db2AppendOption CreateObject(SerializerContext ctx)
            {
                return new Db2AppendOption(
                    (Db2Keyword)ctx.Read(),
                    (Db2YesNoKeyword)ctx.Read(),
                    __filler: 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
        private const long uniqueKey = 639276723740129168L;
        #endregion

        #region Builder 

        /// <summary>
        /// Builder for <see cref="Db2AppendOption" />
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<Db2AppendOption>
        {
            /// <summary>
            /// Only the yes/no keyword can be edited; APPEND has no builder field.
            /// </summary>
            private Db2YesNoKeyword keyword;

            public Builder(Db2AppendOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                }
            }

            public override int TypeId => Db2Constants.AppendOption;
            
            public Db2YesNoKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is refused only on a fresh builder; with an Origin it is accepted, and
                    // Copy then falls back to the origin's Keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"Keyword value can't be null.");

                    keyword = value;

                    SetModified();
                }
            }
            
            /// <summary>
            /// With an Origin, the node is copied and keeps its APPEND. Otherwise only keyword and
            /// Comments go to Db2Emit.Instance.AppendOption, and any ArgumentNullException it
            /// throws, for example for an unset keyword, is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override Db2AppendOption BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(keyword, CopyTrackerToken);

                try 
                {                
                    return Db2Emit.Instance.AppendOption(
                        keyword,
                        Comments
                        );
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion
    }
}
