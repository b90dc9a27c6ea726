/*
 * Oracle ALTER TABLE node with one child, a sequence of SQL clauses, so several alter-table
 * clauses sit under a single node. The internal constructors throw on a null sequence before
 * chaining to protected constructors that store it. NodeFactory builds error nodes that leave the
 * sequence null. Copy, Replace and Builder.BuildImpl each create a new node through
 * OraEmit.Instance instead of changing this one. The MEF-exported Serializer writes and reads the
 * single child under uniqueKey. The Builder holds either a plain sequence or a lazily created
 * SequenceBuilder over it, and builds from the SequenceBuilder when one exists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Compound = Zenletia.Common.AST.Compound;

namespace Miberia.Ora.Sql.Ast
{
    ///<summary>
    /// OraAlterTablePropertiesSequence
    /// Represents a SQL statement: OraAlterTablePropertiesSequence
    /// </summary>
    ///
    /// ASTGEN-Ignore-Line //INFO: Allows to wrap together several alter table clauses
    /// Sample: Multiple AlterTableProperties can be defined in one ALTER TABLE statement
    /// Atributtes:
    ///     - Clauses: Sequence of AlterTableProperties
    [SuppressMessage("Microsoft.Style", "CC1001:MethodMissingSemicolon",
        Justification = "Generated Code")]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable",
        Justification = "Generated Code")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Generated Code")]
    public class OraAlterTablePropertiesSequence : OraAlterTableProperties
    {
        /// <summary>
        /// The node's only child, exposed as slot 0; it is readonly, so changes go through Copy,
        /// Replace or the Builder.
        /// </summary>
        public readonly Sequence<SqlClause> Properties;

        public const string NodeName = @"AlterTablePropertiesSequence";

        /// <summary>
        /// Set on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723778223050L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes properties
        /// through. It exists to run the null check inside the constructor initializer, before the
        /// storing constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterTablePropertiesSequence(Sequence<SqlClause> properties)
            : this(MemberValidation(properties) ? properties : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SqlClause> properties)
        {
            if (properties == null) throw new ArgumentNullException("Properties", "OraAlterTablePropertiesSequence must not contain null members.");
            return true;
        }


        /// <summary>
        /// Stores the sequence without any check; the int argument only picks this overload, and
        /// Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTablePropertiesSequence(Sequence<SqlClause> properties, int __filler)
            : base(0)
        {
            this.Properties = properties;
        }

        /// <summary>
        /// Runs the same validation as the other internal constructor, but also keeps the source
        /// location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterTablePropertiesSequence(Sequence<SqlClause> properties, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(properties) ? properties : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTablePropertiesSequence(ref LocationInfo locationInfo, Sequence<SqlClause> properties)
            : base(ref locationInfo, isError: false)
        {
            this.Properties = properties;
        }

        /// <summary>
        /// Sets only the location and error flag; Properties stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTablePropertiesSequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text by NodeFactory; Properties stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterTablePropertiesSequence(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// Error node built for a location by NodeFactory; Properties stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterTablePropertiesSequence(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {

        }


        [ExcludeFromCodeCoverage]
        protected OraAlterTablePropertiesSequence(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterTablePropertiesSequence;


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // For index 0 the sequence fills the slot itself; any other index throws, which
            // matches SlotCount of 1.
            if (index == 0) return Properties.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;


        /// <summary>
        /// Creates the NodeFactory on first access and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterTablePropertiesSequence, Builder> Factory => (factory ?? (factory = new NodeFactory()));


        /// <summary>
        /// A null argument keeps the current sequence, so Copy cannot clear Properties. For
        /// example, Copy() yields a new node with the same sequence, registered through TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTablePropertiesSequence Copy(
            Sequence<SqlClause> properties = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateAlterTablePropertiesSequence(properties ?? this.Properties);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes Properties through ctx.Apply and wraps the result in a new node; this node
            // itself is left as it was.
            return OraEmit.Instance.CreateAlterTablePropertiesSequence(
                ctx.Apply(this.Properties));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterTablePropertiesSequence, Builder>
        {
            protected override OraAlterTablePropertiesSequence CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterTablePropertiesSequence(ref location);
            }

            protected override OraAlterTablePropertiesSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterTablePropertiesSequence(text);
            }
            public override Builder CreateBuilder(OraAlterTablePropertiesSequence node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate; CreateObject must read back exactly what
        /// WriteChildren writes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterTablePropertiesSequence>
        {
            public override long Key => OraAlterTablePropertiesSequence.uniqueKey;

            protected override void WriteChildren(OraAlterTablePropertiesSequence node, SerializerContext ctx)
            {
                node.Properties.Serialize(ctx);
            }

            protected override OraAlterTablePropertiesSequence CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked filler constructor, so a deserialized sequence is stored
                // without going through MemberValidation.
                return new OraAlterTablePropertiesSequence(
                    Sequence<SqlClause>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterTablePropertiesSequence>
        {
            /// <summary>
            /// The builder holds a plain sequence value and, optionally, a builder over it. Once
            /// that builder exists, BuildImpl builds from it and ignores this field.
            /// </summary>
            private Sequence<SqlClause> properties;
            private SequenceBuilder<SqlClause> propertiesBuilder;

            public Builder(OraAlterTablePropertiesSequence origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.properties = origin.Properties;
                }
            }

            public override int TypeId => OraConstants.AlterTablePropertiesSequence;

            /// <summary>
            /// Created on first access from the current properties value and kept until Properties
            /// is assigned again.
            /// </summary>
            public SequenceBuilder<SqlClause> PropertiesBuilder => this.propertiesBuilder != null ? this.propertiesBuilder : (this.propertiesBuilder = this.CreateSequenceBuilder(this.properties));

            public Sequence<SqlClause> Properties
            {
                get { return this.properties; }
                // Assigning marks the builder modified and drops any SequenceBuilder, so earlier
                // edits made through PropertiesBuilder are lost. For example, editing
                // PropertiesBuilder and then assigning X builds a node that holds X.
                set
                {
                    this.properties = value;
                    base.SetModified();
                    this.propertiesBuilder = null;
                }
            }

            protected override OraAlterTablePropertiesSequence BuildImpl()
            {
                // With an Origin, the result is a Copy of it, tracked through CopyTrackerToken.
                // Without one, OraEmit creates a fresh node.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.propertiesBuilder?.Build() ?? this.properties,
                        this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.AlterTablePropertiesSequence(
                        this.propertiesBuilder?.Build() ?? this.properties);
                }
                catch (ArgumentNullException e)
                {
                    // A null-member failure from OraEmit is rethrown as whatever
                    // GetMissingMemberException builds from it.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
