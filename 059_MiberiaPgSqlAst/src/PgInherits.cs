/*
 * Models a tree node made of a keyword, an opening punctuator, a comma-separated sequence of names
 * and a closing punctuator, and the class can serve as a create-table option or property. Internal
 * constructors reject null members through MemberValidation before chaining to protected
 * constructors that only assign fields. The error-node constructors leave the members unset.
 * GetSlot exposes the four children in source order, and the nested serializer writes and reads
 * them in that same order. New instances come from PgEmit, directly or through Copy, Replace or
 * the nested Builder, which keeps only the name sequence editable.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    using System;

    /// <summary>
    /// Class representing a PgInherits node in the <see cref="IAst"/> tree.
    ///
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PgInherits : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, IPgAst
    {
        /// <summary>
        /// Child members in the order GetSlot and the serializer use; they stay null on nodes built
        /// by the members-less error constructors.
        /// </summary>
        public readonly PgKeyword Inherits;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlName, SqlComma> TableNames;
        public readonly SqlPunctuator Rpar;


        public const string NodeName = "Inherits";

        /// <summary>
        /// MemberValidation runs inside the chained call because a constructor initializer accepts
        /// only expressions. It returns true or throws, so inherits is passed on unchanged, and the
        /// trailing 0 selects the non-validating overload.
        /// </summary>
        internal PgInherits(
            PgKeyword inherits,
            SqlPunctuator lpar,
            Sequence<SqlName, SqlComma> tableNames,
            SqlPunctuator rpar
            )
            : this(MemberValidation(inherits, lpar, tableNames, rpar) ? inherits : null, lpar, tableNames, rpar, 0) { }
        /// <summary>
        /// Checks members in declaration order and names only the first null one; with both lpar
        /// and rpar null, the exception names Lpar. A null keyword is reported under NodeName.
        /// </summary>
        private static bool MemberValidation(
            PgKeyword inherits,
            SqlPunctuator lpar,
            Sequence<SqlName, SqlComma> tableNames,
            SqlPunctuator rpar
            )
        {
            var parameterName =
                inherits is null ? NodeName :
                lpar is null ? "Lpar" :
                tableNames is null ? "TableNames" :
                rpar is null ? "Rpar" :
                null;
            if (parameterName is not null) throw new ArgumentNullException(parameterName, "PgInherits must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns members without null checks; __filler only distinguishes this signature from the
        /// validating internal one, and the serializer calls this constructor directly.
        /// </summary>
        protected PgInherits(
            PgKeyword inherits,
            SqlPunctuator lpar,
            Sequence<SqlName, SqlComma> tableNames,
            SqlPunctuator rpar,
            int __filler
            )
            : base(0)
        {
            _ = InitToken;
            Inherits = inherits;
            Lpar = lpar;
            TableNames = tableNames;
            Rpar = rpar;
        }
        /// <summary>
        /// Same validation as the location-free overload, but the node also records the given
        /// source location, which is passed by reference to the base.
        /// </summary>
        internal PgInherits(
            PgKeyword inherits,
            SqlPunctuator lpar,
            Sequence<SqlName, SqlComma> tableNames,
            SqlPunctuator rpar, 
            ref LocationInfo locationInfo
            )
            : this(
                  ref locationInfo,
                  MemberValidation(inherits, lpar, tableNames, rpar) ? inherits : null,
                  lpar,
                  tableNames,
                  rpar
                )
        { }
        /// <summary>
        /// Location-carrying counterpart of the non-validating constructor; the false flag passed
        /// to the base marks the node as not an error.
        /// </summary>
        protected PgInherits(
            ref LocationInfo locationInfo,
            PgKeyword inherits,
            SqlPunctuator lpar,
            Sequence<SqlName, SqlComma> tableNames,
            SqlPunctuator rpar
            )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Inherits = inherits;
            Lpar = lpar;
            TableNames = tableNames;
            Rpar = rpar;
        }
        /// <summary>
        /// Takes a location and an explicit error flag but no members, so all four fields stay
        /// null.
        /// </summary>
        protected PgInherits(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error form built from raw atoms, used by the factory's CreateErrorNode(text); members
        /// stay null.
        /// </summary>
        protected internal PgInherits(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true to the base, so the node is always marked as an error; the factory uses it
        /// for location-based error nodes.
        /// </summary>
        protected internal PgInherits(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected PgInherits(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType => PgConstants.Inherits;

        /// <summary>
        /// Maps child index to member: 0 keyword, 1 opening punctuator, 2 name sequence, 3 closing
        /// punctuator. The sequence fills the slot itself because it holds names and commas rather
        /// than a single node; any index outside 0 to 3 throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Inherits);
                case 1: return slot.Fill(Lpar);
                case 2: return TableNames.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The factory for <see cref="PgInherits"/> nodes.
        /// </summary>
        public static Factory<PgInherits, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Create a copy of this node, with the option of change some members.
        /// The tree structure will be non-circular.
        /// Thus, this node will not have a parent. If the given <paramref name="tableNames"/>
        /// node has a parent prior to calling this method, it will be <c>null</c> after
        /// the call.
        /// Please check which members may be replaced as the ones accepted here
        /// may not be all possible.
        /// <param name="tableNames">The node to be used for the new <see cref="PgInherits"/> instead of the old one.</param>
        /// <param name="trackerTokenSource">
        /// Optional token source provider of the tracker for copy operation on nodes merging
        /// </param>
        [ExcludeFromCodeCoverage]
        public PgInherits Copy(
            Sequence<SqlName, SqlComma> tableNames = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword and punctuators are carried over from this node. A null tableNames
            // argument keeps the current sequence, so Copy() with no arguments rebuilds the same
            // children.
            var node = PgEmit.Instance.CreateInherits(
                Inherits,
                Lpar,
                tableNames ?? TableNames,
                Rpar
                );
            TrackCopy(node, trackerTokenSource);

            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after the replacer context has processed it, in
            // slot order.
            return PgEmit.Instance.CreateInherits(
                ctx.Apply(Inherits),
                ctx.Apply(Lpar),
                ctx.Apply(TableNames),
                ctx.Apply(Rpar)
                );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Set once by the static constructor from PgLanguageServices; every instance constructor
        /// reads it into a discard.
        /// </summary>
        static readonly Nil InitToken;
        static PgInherits() { InitToken = PgLanguageServices.InitToken; }

        /// <summary>
        /// associated factory for creating instances of <see cref="PgInherits"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgInherits, Builder>
        {
            /// <summary>
            /// Error nodes come from the members-less constructors, so their Inherits, Lpar,
            /// TableNames and Rpar stay null.
            /// </summary>
            protected override PgInherits CreateErrorNode(ref LocationInfo location)
            {
                return new PgInherits(ref location);
            }

            protected override PgInherits CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgInherits(text);
            }

            public override Builder CreateBuilder(PgInherits node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723731733410L;

        /// <summary>
        /// Serializer for <see cref="PgInherits"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgInherits>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in exactly this order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PgInherits node, SerializerContext ctx)
            {
                ctx.Write(node.Inherits);
                ctx.Write(node.Lpar);
                node.TableNames.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Goes through the filler constructor, so deserialized members are assigned without
            /// the null checks of MemberValidation.
            /// </summary>
            protected override PgInherits CreateObject(SerializerContext ctx)
            {
                return new PgInherits(
                           (PgKeyword)ctx.Read(),
                           (SqlPunctuator)ctx.Read(),
                           Sequence<SqlName, SqlComma>.Read(ctx),
                           (SqlPunctuator)ctx.Read(),
                           0);
            }
        }

        /// <summary>
        /// Builder of <see cref="PgInherits"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgInherits>
        {
            /// <summary>
            /// Starting from an existing node copies only its name sequence; without an origin, the
            /// field stays null until it is set.
            /// </summary>
            public Builder(PgInherits origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    this.tableNames = origin.TableNames;
                }
            }

            public override int TypeId => PgConstants.Inherits;

            /// <summary>
            /// Gets a new or existing builder for the member <see cref="TableNamesBuilder"/>
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> TableNamesBuilder => this.tableNamesBuilder ?? (this.tableNamesBuilder = this.CreateSequenceBuilder(this.tableNames));

            /// <summary>
            /// Gets or sets the value for the <see cref="TableNames"/> member.
            /// </summary>
            public Sequence<SqlName, SqlComma> TableNames
            {
                get { return this.tableNames; }
                // Setting a new sequence drops any pending sequence builder, so BuildImpl uses
                // this value and not builder edits made before the assignment.
                set
                {
                    this.tableNames = value;
                    this.SetModified();
                    this.tableNamesBuilder = null;
                }
            }

            /// <summary>
            /// Created lazily by TableNamesBuilder from the current tableNames; when present, its
            /// Build result takes precedence over tableNames.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> tableNamesBuilder;
            private Sequence<SqlName, SqlComma> tableNames;
            protected override PgInherits BuildImpl()
            {
                // With an origin, its keyword and punctuators are kept and only the names may
                // change; if both the builder and the field give null, Copy keeps the origin's
                // names.
                if (Origin is not null)
                    return Origin.Copy(
                        tableNames:     tableNamesBuilder?.Build() ?? tableNames,
                        trackerTokenSource: CopyTrackerToken
                        );
                try
                {
                    // Without an origin, PgEmit.Instance.Inherits receives only the names and the
                    // builder's comments.
                    return PgEmit.Instance.Inherits(
                        tableNames:     tableNamesBuilder?.Build() ?? tableNames,
                        comments:       Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while building is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
