/*
 * Represents an ALTER TABLE action as an immutable syntax node made of a Set keyword and a
 * PgLoggedUnloggedKeyword. The internal constructors reject null members before storing them,
 * while the protected ones and the serializer store whatever they are given. Tree walkers see the
 * two keywords as slots 0 and 1, and Replace rebuilds the node from transformed keywords. Copy can
 * swap the second keyword by enum value. The nested Builder keeps only a LoggedUnloggedKeyword
 * enum value, read from the origin keyword's Kind, and turns it back into a keyword node through
 * PgEmit when it builds.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common;

namespace Miberia.Pg.Sql.Ast
{
    public class PgAlterTableSetLogged
        : SqlAlterTableAction
        , ISqlCommonSequenceGeneratorOption
    {
        #region Members definition

        /* Token: Set */
        public readonly SqlKeyword Set;

        /* Token: PgLoggedUnloggedKeyword */
        public readonly PgLoggedUnloggedKeyword Keyword;

        /// <summary>
        /// Read by every constructor so that the static initializer has run before any instance is
        /// created.
        /// </summary>
        private readonly static Nil InitToken = PgLanguageServices.InitToken;

        public const string NodeName = 
            @"AlterTableSetLogged" 
        ;

        private static NodeFactory factory;

        private const long uniqueKey = 639276723731472423L;

        #endregion
        #region Constructors

        [ExcludeFromCodeCoverage]
        internal PgAlterTableSetLogged(SqlKeyword @set
                           , PgLoggedUnloggedKeyword keyword
        )
            : this(MemberValidation(@set, keyword) ? @set : null
                , keyword
                , 0
            )
        { }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @set, PgLoggedUnloggedKeyword keyword)
        {
            // Names only the first null member found, with Set checked before Keyword.
            string paramName = @set is null
                ? "Set"
                : keyword is null
                ? "Keyword"
                : null;

            if (paramName != null)
            {
                throw new ArgumentNullException(paramName
                        , @"PgAlterTableSetLogged must not contain null members.");
            }
            return true;
        }
      
        /// <summary>
        /// The int parameter only gives this unchecked constructor its own signature, apart from
        /// the internal two-argument overload; the serializer uses this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetLogged(SqlKeyword @set
                                , PgLoggedUnloggedKeyword keyword
                                , int __filler
        )
        : base(0)
        {
            _ = InitToken;
            Set = @set;
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterTableSetLogged( SqlKeyword @set
                           , PgLoggedUnloggedKeyword keyword
                           , ref LocationInfo locationInfo
        )
            : this(ref locationInfo
                , MemberValidation(@set, keyword) ? @set : null
                , keyword
            )
        { }

        /// <summary>
        /// This constructor is unchecked and builds a non-error node: the base receives false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetLogged(ref LocationInfo locationInfo
                             , SqlKeyword @set
                             , PgLoggedUnloggedKeyword keyword
                             )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Set = @set;
            this.Keyword = keyword;
        }

        // Error node constructors
        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetLogged(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from unparsed text; neither keyword is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        PgAlterTableSetLogged(Sequence< PlainAtom > text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal
        PgAlterTableSetLogged(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected
        PgAlterTableSetLogged(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion
        #region Core methods overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableSetLogged;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Set and slot 1 is Keyword, matching SlotCount; an index of 2 or more
            // throws.
            int @return = index switch
            {
            0 => slot.Fill(Set),
            
            1 => slot.Fill(Keyword),
            
            _ => throw new ArgumentException(@"Index out of bounds"),
            };

            return @return;
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory< PgAlterTableSetLogged, PgAlterTableSetLogged.Builder > Factory 
            => factory ?? (factory = new NodeFactory()); 

        /// <summary>
        /// A null argument keeps the current Keyword node, while any enum value makes PgEmit create
        /// a new keyword node, even one equal to the current keyword. Set is always reused, and
        /// TrackCopy then links the result to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterTableSetLogged Copy
            ( LoggedUnloggedKeyword? keyword = default
            , ICopyTrackerTokenSource trackerTokenSource = default
            )
        {
            var @return = PgEmit.Instance.CreateAlterTableSetLogged(
                Set
                , keyword is null ? Keyword : PgEmit.Instance.LoggedUnloggedKeyword(keyword.Value));

            this.TrackCopy(@return, trackerTokenSource);

            return @return;
        }

        /// <summary>
        /// Rebuilds the node after ctx has applied its replacements to Set and Keyword, in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PgEmit.Instance.CreateAlterTableSetLogged(
                ctx.Apply(Set)
                , ctx.Apply(Keyword));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        #endregion
        #region Factory

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory< PgAlterTableSetLogged, PgAlterTableSetLogged.Builder >
        {
            protected override
            PgAlterTableSetLogged CreateErrorNode(ref LocationInfo location)
                => new PgAlterTableSetLogged(ref location);

            protected override
            PgAlterTableSetLogged CreateErrorNode(Sequence< PlainAtom > text)
                => new PgAlterTableSetLogged(text);

            public override 
            PgAlterTableSetLogged.Builder CreateBuilder(PgAlterTableSetLogged node) 
                => new PgAlterTableSetLogged.Builder(node);
        }

        #endregion
        #region Serialization 

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer< PgAlterTableSetLogged >
        {

            public override long Key => uniqueKey;

            protected override
            void WriteChildren(PgAlterTableSetLogged node, SerializerContext ctx)
            {
                // Set is written before Keyword, which is the order CreateObject reads them back
                // in.
                ctx.Write<SqlKeyword>(node.Set);
                ctx.Write<PgLoggedUnloggedKeyword>(node.Keyword);
            }

            /// <summary>
            /// Goes through the unchecked filler constructor, so deserialized keywords are not
            /// checked for null.
            /// </summary>
            protected override
            PgAlterTableSetLogged CreateObject(SerializerContext ctx)
                => new PgAlterTableSetLogged(
                     (SqlKeyword)ctx.Read()
                     , (PgLoggedUnloggedKeyword)ctx.Read()
                     , 0
                     );
        }

        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public
        class Builder
            : CompoundBuilder< PgAlterTableSetLogged >
        {
            /// <summary>
            /// Holds the keyword as an enum rather than a node; without an origin it starts at the
            /// enum's default value.
            /// </summary>
            LoggedUnloggedKeyword keyword;

            public Builder(PgAlterTableSetLogged origin = default)
                : base(origin)
            {
                if(origin is not null)
                {
                    // Casts the keyword node's Kind to the enum, so Kind values must line up with
                    // LoggedUnloggedKeyword members for the builder to round-trip the origin.
                    this.keyword = (LoggedUnloggedKeyword)origin.Keyword.Kind;
                }
            }

            public override int TypeId => PgConstants.AlterTableSetLogged;

            public LoggedUnloggedKeyword
            Keyword {
                get => keyword;
                // Any value is accepted, since an enum can't be null, and the builder is marked as
                // modified.
                set {
                    _ = Origin;
                    this.keyword = value;
                    SetModified();
                }
            }

            protected override
            PgAlterTableSetLogged BuildImpl() 
            {
                // The cast makes the argument non-null, so Copy always rebuilds the keyword from
                // the enum instead of reusing the origin's node; Set still comes from the origin.
                if(Origin is not null) 
                {
                    return Origin.Copy((LoggedUnloggedKeyword?)keyword
                                    , CopyTrackerToken);
                }

                // Without an origin, only the enum and Comments are passed to PgEmit, and if
                // Keyword was never set the enum's default value is used. An ArgumentNullException
                // from PgEmit becomes the builder's missing-member exception.
                try
                {
                    var @return = PgEmit.Instance.AlterTableSetLogged(
                        keyword
                            , Comments);
                    return @return;
                }
            
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }

        #endregion
    }
}
