/*
 * Defines the syntax-tree node for an AT TIME ZONE clause: an At keyword followed by a time zone
 * specifier, both required and read-only once set. Internal constructors check both members for
 * null before chaining to protected constructors that only assign them. The tree walks the
 * children through GetSlot and SlotCount, Copy and Replace rebuild the node through SqlEmit, and
 * the nested Serializer writes and reads the two children in a fixed order. The nested Builder
 * holds a changeable specifier, seeded from an existing node when one is given, and BuildImpl
 * either copies that node or asks SqlEmit for a fresh one.
 */
namespace Miberia.AnsiSql.AST
{
    ///<summary>Represents a SqlAtTimeZone compound</summary>
    public class SqlAtTimeZone : SqlCompound
    {
        public readonly SqlKeyword At;

        public readonly SqlTimeZoneSpecifier Specifier;

        /// <summary>Name of the SqlAtTimeZone node</summary>
        public const string NodeName = "AtTimeZone";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static SqlAtTimeZone.NodeFactory factory;

        /// <summary>
        /// The constant that the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723486527979L;

        /// <summary>
        /// Runs MemberValidation inside the constructor initializer, so the check happens before
        /// the protected constructor assigns anything. The ternary always yields at, because
        /// MemberValidation either throws or returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlAtTimeZone(SqlKeyword at, SqlTimeZoneSpecifier specifier)
            : this(MemberValidation(at, specifier) ? at : null,  specifier, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword at, SqlTimeZoneSpecifier specifier)
        {
            // At is checked first, so when both members are null the exception names "At", not
            // "Specifier".
            var paramName = at is null? @"At" : specifier is null? @"Specifier" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "SqlAtTimeZone must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating internal one; the
        /// serializer calls it directly with 0, so deserialized children are not null-checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAtTimeZone(SqlKeyword at, SqlTimeZoneSpecifier specifier, int __filler)
            : base(0)
        {
            this.At = at;
            this.Specifier = specifier;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but the node also keeps the given
        /// source location and is not marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlAtTimeZone(SqlKeyword at, SqlTimeZoneSpecifier specifier, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(at, specifier) ? at : null,  specifier)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAtTimeZone(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword at, SqlTimeZoneSpecifier specifier)
            : base(ref locationInfo, false)
        {
            this.At = at;
            this.Specifier = specifier;
        }

        /// <summary>
        /// The remaining constructors leave At and Specifier unassigned; the ones passing true to
        /// the base, or taking raw text, back the error nodes made by NodeFactory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAtTimeZone(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAtTimeZone(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAtTimeZone(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAtTimeZone(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.AtTimeZone;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Indexes follow the child order: 0 gives At and 1 gives Specifier. Any other index
            // throws, so a new child needs both a case here and a higher SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.At);
                case 1:
                    return slot.Fill(this.Specifier);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlAtTimeZone, SqlAtTimeZone.Builder> Factory
        {
            get
            {
                // Lazily creates the shared NodeFactory with the null-coalescing assignment.
                return factory ?? (factory = new SqlAtTimeZone.NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlAtTimeZone Copy(SqlTimeZoneSpecifier specifier = null,  Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the specifier can be replaced; At is always carried over. A null argument means
            // "keep the current one", so Copy() with no arguments gives a new node with the same
            // children.
            var result = SqlEmit.Instance.CreateAtTimeZone(this.At, specifier ?? this.Specifier);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes each child through the replacer context and builds a new node from the
            // results, so a replacement anywhere below this node yields a new AtTimeZone rather
            // than changing this one.
            return SqlEmit.Instance.CreateAtTimeZone(ctx.Apply(this.At),  ctx.Apply(this.Specifier));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlAtTimeZone, SqlAtTimeZone.Builder>
        {
            protected override SqlAtTimeZone CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlAtTimeZone(ref location);
            }

            protected override SqlAtTimeZone CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlAtTimeZone(text);
            }

            public override SqlAtTimeZone.Builder CreateBuilder(SqlAtTimeZone node)
            {
                return new SqlAtTimeZone.Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute lets composition find this class as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlAtTimeZone>
        {
            public override long Key
            {
                get
                {
                    return SqlAtTimeZone.uniqueKey;
                }
            }

            protected override void WriteChildren(SqlAtTimeZone node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes At and then Specifier; CreateObject reads them back in the same order, so
                // both methods must change together.
                ctx.Write(node.At);
                ctx.Write(node.Specifier);
            }

            protected override SqlAtTimeZone CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, which restores both children exactly as
                // read.
                return new SqlAtTimeZone((SqlKeyword)ctx.Read(), (SqlTimeZoneSpecifier)ctx.Read(),  0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlAtTimeZone>
        {
            /// <summary>
            /// Only the specifier is held here; the builder has no member for the At keyword.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlTimeZoneSpecifier> specifier;

            public Builder(SqlAtTimeZone origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Starting from an existing node, the builder begins with that node's
                    // specifier.
                    this.specifier.Value = origin.Specifier;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.AtTimeZone;
                }
            }
            public SqlTimeZoneSpecifier Specifier
            {
                get
                {
                    return this.specifier.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue is reached, so the
                    // builder's specifier is never set to null this way.
                    this.specifier.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Specifier value can't be null."),  this);
                }
            }

            public TBuilder GetSpecifierBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTimeZoneSpecifier where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<SqlTimeZoneSpecifier, TNode, TBuilder>(factory, ref this.specifier);
            }

            public void SetSpecifierBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlTimeZoneSpecifier
            {
                this.specifier.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlTimeZoneSpecifier> GetSpecifierSlot()
            {
                // The static lambda captures nothing and returns the field by reference, so the
                // proxy reads and writes this builder's own specifier member.
                return CreateMemberProxy<SqlAtTimeZone.Builder, SqlTimeZoneSpecifier>(this, static (builder) => ref builder.specifier);
            }

            protected override SqlAtTimeZone BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is a copy that keeps the origin's At. If GetValue
                    // returns null, Copy's null check falls back to the origin's specifier.
                    return this.Origin.Copy(this.specifier.GetValue(),  this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Only the specifier and the collected comments are passed, so the At
                        // keyword is not taken from the builder.
                        return SqlEmit.Instance.AtTimeZone(this.specifier.GetValue(), this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // An ArgumentNullException from SqlEmit is turned into the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }

    }
}
