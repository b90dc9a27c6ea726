/*
 * Represents a name whose grammar rule joins SqlName parts with a dot, holding all of those parts
 * in one sequence. Names yields each part's qualified text separately, while GetName joins the
 * parts' texts in order; both read NameSequence directly. Construction checks that the sequence is
 * non-null, the single slot exposes the whole sequence to tree traversal, and copying, replacement
 * and serialization each rebuild or restore the node from that sequence. The nested builder keeps
 * either the raw sequence or a sequence builder, and prefers the builder's result once one has
 * been created.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents the 'CompoundName' ast node
    /// </summary>
    /// <para>Origin Parser Node: CompoundName</para>
    /// <para>T12Data Rule [321]: CompoundName  SqlName.DOT.SqlName -> CompoundNameDotSqlName</para>
    /// <para>Original Source: %ast(CompoundName=>SqlName.SqlName)</para>
    ///
    /// <para>CST contain information about the file path, the character positions in the source code and
    /// other information of the input file.</para>
    public class TdCompoundName
        : SqlName
    {
        /// <summary>
        /// Gets the value of the <c>NameSequence</c> member.
        /// </summary>
        /// <para>T12Data Rule [321]: SqlName</para>
        /// <para>Original Source: *%cast(1:SqlName)</para>
        public readonly Sequence<SqlName> NameSequence;

        /// <summary>The name of this ast ndoe.</summary>
        public const string NodeName = "CompoundName";

        /// <summary>
        /// Holds TdLanguageServices.InitToken; reading that static field in the static constructor
        /// makes TdLanguageServices initialize before the first instance of this type is built.
        /// </summary>
        private static readonly Nil InitToken;

        static TdCompoundName()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>Gets the name in the specified format by concatenating all sub parts of the name.</summary>
        public override IEnumerable<string> Names
        {
            get
            {
                // Each part is rendered with NameFormat.Qualified whatever format the caller uses
                // elsewhere, so the result is one string per part.
                foreach (SqlName nameElement in this.NameSequence)
                {
                    yield return nameElement.GetName(NameFormat.Qualified);
                }
            }
        }

        /// <summary>Gets the name in the specified format by concatenating all sub parts of the name.</summary>
        public override string GetName(NameFormat format)
        {
            StringBuilder result = new StringBuilder(string.Empty);
            // If format lacks the Qualified flag the loop is skipped and the result is an empty
            // string; an empty sequence also gives an empty string.
            if ((format & NameFormat.Qualified) != 0)
            {
                foreach (SqlName nameElement in this.NameSequence)
                {
                    // Parts are appended with no separator added here, so any dot between them
                    // must come from each part's own GetName.
                    result.Append(nameElement.GetName(format));
                }
            }
            return result.ToString();
        }

        #region Constructors
        /// <summary>
        /// MemberValidation throws on a null sequence before the storing constructor runs. Since it
        /// either returns true or throws, the sequence is always forwarded unchanged; an empty
        /// sequence passes the check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCompoundName(Sequence<SqlName> nameSequence)
            : this(MemberValidation(nameSequence) ? nameSequence : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SqlName> nameSequence)
        {
            // Only null is rejected, and the exception's parameter name is "NameSequence".
            string ___missingMember = nameSequence == null ? "NameSequence" : null;
            if (___missingMember != null)
            {
                throw new System.ArgumentNullException(___missingMember, "TdCompoundName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the sequence without a null check; the int parameter only selects this overload.
        /// The serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCompoundName(Sequence<SqlName> nameSequence, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.NameSequence = nameSequence;
        }

        /// <summary>
        /// Same validating path as the plain overload, but also keeps the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCompoundName(Sequence<SqlName> nameSequence, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(nameSequence) ? nameSequence : null)
        {
        }

        /// <summary>
        /// Passes false as the error flag, marking a well-formed node that carries location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCompoundName(ref LocationInfo locationInfo, Sequence<SqlName> nameSequence)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.NameSequence = nameSequence;
        }

        [ExcludeFromCodeCoverage]
        protected TdCompoundName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCompoundName(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this to build error nodes; the base gets true as the error flag and
        /// NameSequence stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCompoundName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCompoundName(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region Compound overrides and properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.CompoundName; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The whole sequence occupies slot 0 and fills the slot itself. Any other index
            // throws, which matches a SlotCount of 1.
            if (index == 0)
            {
                return this.NameSequence.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        #endregion

        #region Factory
        private static NodeFactory factory;
        /// <summary>
        /// Gets a Factory instance that constructs and reuses TdCompoundName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCompoundName, Builder> Factory
        {
            // Created on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<TdCompoundName, TdCompoundName.Builder>
        {
            protected override TdCompoundName CreateErrorNode(ref LocationInfo location)
            {
                return new TdCompoundName(ref location);
            }

            protected override TdCompoundName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCompoundName(text);
            }

            public override Builder CreateBuilder(TdCompoundName node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy isolation
        /// <summary>
        /// Copy constructor isolation method.
        /// </summary>
        /// <para>Use TdEmit.Instance.CreateCompoundName to crate new nodes of this type.</para>
        [ExcludeFromCodeCoverage]
        public TdCompoundName Copy(Sequence<SqlName> nameSequence = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null nameSequence keeps the current parts; otherwise the new sequence replaces all
            // parts at once.
            var result = TdEmit.Instance.CreateCompoundName(nameSequence ?? this.NameSequence);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace isolation
        /// <summary>
        /// Replacer isolation method.
        /// </summary>
        /// <para>Use TdEmit.Instance.CreateCompoundName to crate new nodes of this type.</para>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the sequence as a whole, and a new node is always
            // emitted.
            return TdEmit.Instance.CreateCompoundName(ctx.Apply(this.NameSequence));
        }
        #endregion

        #region LanguageServices property
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        #endregion

        #region Serialization constructor
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<TdCompoundName>
        {
            public override long Key
            {
                get { return TdCompoundName.uniqueKey; }
            }

            protected override void WriteChildren(TdCompoundName node, SerializerContext ctx)
            {
                // The sequence writes itself; CreateObject reads it back with
                // Sequence<SqlName>.Read from the same position.
                node.NameSequence.Serialize(ctx);
            }

            protected override TdCompoundName CreateObject(SerializerContext ctx)
            {
                // Goes through the non-validating constructor, so the sequence that is read back
                // gets no null check.
                return new TdCompoundName(
                    Sequence<SqlName>.Read(ctx),
                 0);
            }
        }

        private const long uniqueKey = 639276723623984102;
        #endregion

        #region Builder
        /// <summary>
        /// Represents the builder for the TdCompoundName ast node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TdCompoundName>
        {
            /// <summary>
            /// Raw sequence value, used when no sequence builder has been requested.
            /// </summary>
            private Sequence<SqlName> nameSequence;
            /// <summary>
            /// Created lazily from nameSequence by NameSequenceBuilder; when present, its built
            /// result takes precedence over nameSequence.
            /// </summary>
            private SequenceBuilder<SqlName> nameSequenceBuilder;

            public Builder(TdCompoundName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.nameSequence = origin.NameSequence;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.CompoundName; }
            }

            /// <summary>
            /// Obtains the builder instance for the <c>NameSequence</c> member.
            /// </summary>
            /// <para>If the value derivates from a singleton a new instance is used instead thus the value isn't modified.</para>
            public SequenceBuilder<SqlName> NameSequenceBuilder
            {
                get
                {
                    // The first request creates the builder from the current sequence and later
                    // requests reuse it, so all edits gather in one builder.
                    return this.nameSequenceBuilder ?? (this.nameSequenceBuilder = this.CreateSequenceBuilder(this.nameSequence));
                }
            }

            /// <summary>
            /// Gets the value of the <c>NameSequence</c> member.
            /// </summary>
            public Sequence<SqlName> NameSequence
            {
                get { return this.nameSequence; }
                set
                {
                    this.nameSequence = value;
                    // Marks the builder modified, then drops any existing sequence builder;
                    // otherwise that builder's older contents would take precedence over the value
                    // just assigned when BuildImpl runs.
                    this.SetModified();
                    this.nameSequenceBuilder = null;
                }
            }

            [ExcludeFromCodeCoverage]
            protected override TdCompoundName BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the node is copied with the built or raw sequence; if both
                    // are null, Copy keeps the origin's parts.
                    return this.Origin.Copy(this.nameSequenceBuilder?.Build() ?? this.nameSequence, this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.CompoundName(this.nameSequenceBuilder?.Build() ?? this.nameSequence);
                }
                catch (System.ArgumentNullException mnException)
                {
                    // An ArgumentNullException raised during emission is converted into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(mnException);
                }
            }
        }
        #endregion
    }
}
